/*
 * Supplies in-memory sample lists of members and functions for data binding. Each member's
 * FunctionID equals the FunctionID of one function, so a member can be joined to a function name
 * through that number. GetSomeMembers builds a new list on every call. GetFunctions builds its
 * list once under a lock and returns that same shared list to every later caller.
 */
using System.Collections.Generic;
using System.Web;

namespace TestComboLabel
{
    public class TestData
    {
        public class Members
        {
            private string m_strName;
            private int m_nFunctionID;
            public string Name
            {
                get { return m_strName; }
                set { m_strName = value; }
            }
            public int FunctionID
            {
                get { return m_nFunctionID; }
                set { m_nFunctionID = value; }
            }
        }

        public class Functions
        {
            private int m_nFunctionID;
            private string m_strFunctionName;
            public int FunctionID
            {
                get { return m_nFunctionID; }
                set { m_nFunctionID = value; }
            }
            public string FunctionName
            {
                get { return m_strFunctionName; }
                set { m_strFunctionName = value; }
            }
        }

        /// <summary>
        /// A new list is built on each call, so one caller's changes never reach another caller's
        /// list.
        /// </summary>
        static public List<Members> GetSomeMembers()
        {
            var lMembers = new List<Members>();
            // FunctionIDs here run from 0 to 3, and each one names an entry from GetFunctions; for
            // example, "Four" with 2 maps to "Officer".
            lMembers.Add(new Members { Name = "One", FunctionID = 0 });
            lMembers.Add(new Members { Name = "Two", FunctionID = 1 });
            lMembers.Add(new Members { Name = "Three", FunctionID = 2 });
            lMembers.Add(new Members { Name = "Four", FunctionID = 2 });
            lMembers.Add(new Members { Name = "Five", FunctionID = 0 });
            lMembers.Add(new Members { Name = "Six", FunctionID = 3 });
            lMembers.Add(new Members { Name = "Seven", FunctionID = 0 });
            lMembers.Add(new Members { Name = "Eight", FunctionID = 3 });
            return lMembers;
        }

        /// <summary>
        /// Stays null until the first GetFunctions call fills it, and is then shared for the life
        /// of the process.
        /// </summary>
        static List<Functions> m_lFuncs;
        /// <summary>
        /// Held while m_lFuncs is checked and filled, so that no caller sees it half filled.
        /// </summary>
        static readonly object m_oFuncsLock = new object();

        static public List<Functions> GetFunctions()
        {
            lock (m_oFuncsLock)
            {
                // Checking for null inside the lock means two first callers cannot both build and
                // assign a list.
                if (m_lFuncs == null)
                {
                    m_lFuncs = new List<Functions>();
                    m_lFuncs.Add(new Functions { FunctionName = "Chief", FunctionID = 0 });
                    m_lFuncs.Add(new Functions { FunctionName = "Manager", FunctionID = 1 });
                    m_lFuncs.Add(new Functions { FunctionName = "Officer", FunctionID = 2 });
                    m_lFuncs.Add(new Functions { FunctionName = "Slave", FunctionID = 3 });
                }
            }
            // The list is returned after the lock is released, so callers receive the same list
            // object and a change made by one is seen by all.
            return m_lFuncs;
        }
    }
}
