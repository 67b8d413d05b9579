using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace TestComboLabel.Tests
{
    public class PageTests
    {
        static readonly string[] s_lMembersWithFunctions =
        {
            "One Chief", "Two Manager", "Three Officer", "Four Officer",
            "Five Chief", "Six Slave", "Seven Chief", "Eight Slave"
        };

        /// <summary>
        /// Runs the README's start command on a free port and reads Default.aspx from it.
        /// </summary>
        [Fact]
        public void DefaultPageListsEachMemberWithItsFunctionInBothGrids()
        {
            string strRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(strRoot, "run.sh")))
            {
                strRoot = Path.GetDirectoryName(strRoot.TrimEnd('/'));
            }
            var tlPort = new TcpListener(IPAddress.Loopback, 0);
            tlPort.Start();
            int nPort = ((IPEndPoint)tlPort.LocalEndpoint).Port;
            tlPort.Stop();

            Process procHost = Process.Start(new ProcessStartInfo("bash", "run.sh " + nPort)
            {
                WorkingDirectory = strRoot,
                UseShellExecute = false
            });
            string strPage = null;
            try
            {
                var wc = new WebClient();
                wc.Proxy = null;
                for (int nTry = 0; strPage == null; nTry++)
                {
                    try
                    {
                        strPage = wc.DownloadString("http://127.0.0.1:" + nPort + "/Default.aspx");
                    }
                    catch (WebException)
                    {
                        if (nTry == 180 || procHost.HasExited)
                            throw;
                        Thread.Sleep(1000);
                    }
                }
            }
            finally
            {
                Process.Start("kill", "-TERM " + procHost.Id).WaitForExit();
                procHost.WaitForExit(30000);
            }

            var lWithSpans = new List<string>();
            foreach (string strRow in s_lMembersWithFunctions)
            {
                string[] lParts = strRow.Split(' ');
                lWithSpans.Add(lParts[0] + " <span>" + lParts[1] + "</span>");
            }
            Assert.Equal(s_lMembersWithFunctions, Rows(strPage, "rgTestGDDC"));
            Assert.Equal(lWithSpans, Rows(strPage, "rgTestCL"));
        }

        /// <summary>
        /// The two cells of each data row of the grid strGridID, trimmed and joined by a space.
        /// </summary>
        static List<string> Rows(string strPage, string strGridID)
        {
            string strTable = Regex.Match(strPage, "<table[^>]* id=\"" + strGridID + "\".*?</table>", RegexOptions.Singleline).Value;
            var lRows = new List<string>();
            foreach (Match mRow in Regex.Matches(strTable, "<td>(.*?)</td><td>(.*?)</td>", RegexOptions.Singleline))
            {
                lRows.Add(mRow.Groups[1].Value.Trim() + " " + mRow.Groups[2].Value.Trim());
            }
            return lRows;
        }
    }
}
