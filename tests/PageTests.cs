/*
 * An end-to-end test that starts the site with run.sh on a free loopback port and downloads
 * Default.aspx. It then posts the page back with its hidden fields and checks both grids' rows in
 * the first response and in the postback. Rows pulls each pair of cells out of the table with the
 * given id. The host process is killed in the finally block, even when a request fails.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace TestComboLabel.Tests
{
    public class PageTests
    {
        /// <summary>
        /// These are the expected rows, in grid order, as "member function"; the rgTestCL grid is
        /// expected to show the same text with the function inside a span.
        /// </summary>
        static readonly string[] s_lMembersWithFunctions =
        {
            "One Chief", "Two Manager", "Three Officer", "Four Officer",
            "Five Chief", "Six Slave", "Seven Chief", "Eight Slave"
        };

        /// <summary>
        /// Runs the README's start command on a free port and reads Default.aspx from it, then posts
        /// the page back with its hidden fields, as a postback from the browser would.
        /// </summary>
        [Fact]
        public void DefaultPageListsEachMemberWithItsFunctionInBothGrids()
        {
            string strRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(strRoot, "run.sh")))
            {
                // TrimEnd removes any trailing slash, so GetDirectoryName drops the last folder
                // and the loop climbs one level per pass.
                strRoot = Path.GetDirectoryName(strRoot.TrimEnd('/'));
            }
            // Binding to port 0 lets the OS pick a free port; the listener is stopped again so the
            // host can bind that port.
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
            string strPostBack;
            try
            {
                var wc = new WebClient();
                // With no proxy set, the loopback requests go straight to the host.
                wc.Proxy = null;
                // The download is retried once a second while the host starts. The exception is
                // rethrown when nTry reaches 180 (181 attempts, roughly three minutes) or as soon
                // as the host process has exited.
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
                var nvcForm = new NameValueCollection();
                // The pattern expects the attributes in the order type, name, id, value. Values
                // are HTML-decoded so that the form posts raw text, for example "&amp;" goes back
                // as "&".
                foreach (Match mField in Regex.Matches(strPage, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                {
                    nvcForm.Add(mField.Groups[1].Value, WebUtility.HtmlDecode(mField.Groups[2].Value));
                }
                strPostBack = Encoding.UTF8.GetString(wc.UploadValues("http://127.0.0.1:" + nPort + "/Default.aspx", nvcForm));
            }
            finally
            {
                // The TERM signal goes to the bash process started above; the test then waits up
                // to 30 seconds for it to exit.
                Process.Start("kill", "-TERM " + procHost.Id).WaitForExit();
                procHost.WaitForExit(30000);
            }

            var lWithSpans = new List<string>();
            foreach (string strRow in s_lMembersWithFunctions)
            {
                // For example, "Three Officer" becomes "Three <span>Officer</span>".
                string[] lParts = strRow.Split(' ');
                lWithSpans.Add(lParts[0] + " <span>" + lParts[1] + "</span>");
            }
            Assert.Equal(s_lMembersWithFunctions, Rows(strPage, "rgTestGDDC"));
            Assert.Equal(lWithSpans, Rows(strPage, "rgTestCL"));
            // A postback does not bind the grids again: each ComboLabel shows its text from view state.
            Assert.Equal(s_lMembersWithFunctions, Rows(strPostBack, "rgTestGDDC"));
            Assert.Equal(lWithSpans, Rows(strPostBack, "rgTestCL"));
        }

        /// <summary>
        /// The two cells of each data row of the grid strGridID, trimmed and joined by a space.
        /// </summary>
        static List<string> Rows(string strPage, string strGridID)
        {
            // The lazy match with Singleline ends at the first "</table>" after the grid's id; if
            // the id is not found, the result is empty and Rows returns an empty list.
            string strTable = Regex.Match(strPage, "<table[^>]* id=\"" + strGridID + "\".*?</table>", RegexOptions.Singleline).Value;
            var lRows = new List<string>();
            // Only adjacent pairs of td cells count as a row, and each cell's text is trimmed
            // before the two are joined.
            foreach (Match mRow in Regex.Matches(strTable, "<td>(.*?)</td><td>(.*?)</td>", RegexOptions.Singleline))
            {
                lRows.Add(mRow.Groups[1].Value.Trim() + " " + mRow.Groups[2].Value.Trim());
            }
            return lRows;
        }
    }
}
