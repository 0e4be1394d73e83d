/*
 * Builds a GET request for the rain-flow counting service from the configured base address and the
 * caller's parameters, sends it through one shared HttpClient, and turns the plain-text reply into
 * a list of trimmed, non-empty lines. Every failure, from the request itself to a non-success
 * status, is logged and reported as null, so null means failure while an empty list means a
 * successful reply with no bins.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using BrimeDex;

namespace NSWebAPIAccess
{
    /// <summary>
    /// Client of the analysis web service. Its base address is the RainFlowServiceURI entry of
    /// Config\config.json.
    /// </summary>
    public class MyWebAPIAccess
    {
        public static class Constants
        {
            public const string RainFlowCountingPath = "rainflow";
            public const int RequestTimeOut_s = 120;
        }

        /// <summary>
        /// One client serves every call; a request still running after 120 s is cancelled, which
        /// lands in the catch below and yields null.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(Constants.RequestTimeOut_s) };

        /// <summary>
        /// Asks the service for the rain-flow counting of one device quantity (with an optional
        /// second quantity, 0 = none) between two UTC times ("yyyy-MM-dd HH:mm:ss"). Sent as
        /// GET {base}rainflow?name=..&amp;ctxID=..&amp;quantityID1=..&amp;quantityID2=..&amp;startDate=..
        /// &amp;endDate=..&amp;mode=..&amp;setting=..&amp;parameter=..&amp;ymodule=..; the answer is one
        /// "bin count" line per bin. Returns the non-empty lines, or null when the request fails.
        /// </summary>
        public async Task<List<string>> start_RainFlowCounting(string name, string ctxID, uint quantityID1, uint quantityID2, string startDate, string endDate, int rainflowMode, string rainflowSetting, double rainflowParameter, double yModule)
        {
            string baseAddress = NSLogin.frmLogin.ReadConfigEntry(NSLoginConfig.frmLoginConfig.Constants.RainFlowServiceEntry, "");
            // Makes a base address with or without a trailing slash give the same URL, with
            // exactly one slash before the path.
            if (!baseAddress.EndsWith("/"))
                baseAddress += "/";

            StringBuilder url = new StringBuilder(baseAddress + Constants.RainFlowCountingPath);
            // Text values are percent-escaped and null becomes an empty value, so a name of "a
            // b&c" is sent as "a%20b%26c" and cannot break the query string.
            url.Append("?name=").Append(Uri.EscapeDataString(name ?? ""));
            url.Append("&ctxID=").Append(Uri.EscapeDataString(ctxID ?? ""));
            url.Append("&quantityID1=").Append(quantityID1.ToString(CultureInfo.InvariantCulture));
            url.Append("&quantityID2=").Append(quantityID2.ToString(CultureInfo.InvariantCulture));
            url.Append("&startDate=").Append(Uri.EscapeDataString(startDate ?? ""));
            url.Append("&endDate=").Append(Uri.EscapeDataString(endDate ?? ""));
            url.Append("&mode=").Append(rainflowMode.ToString(CultureInfo.InvariantCulture));
            url.Append("&setting=").Append(Uri.EscapeDataString(rainflowSetting ?? ""));
            // "R" with the invariant culture sends the double at full round-trip precision with a
            // '.' decimal point whatever the local culture, e.g. 0.1 goes out as "0.1", never
            // "0,1".
            url.Append("&parameter=").Append(rainflowParameter.ToString("R", CultureInfo.InvariantCulture));
            url.Append("&ymodule=").Append(yModule.ToString("R", CultureInfo.InvariantCulture));

            try
            {
                using (HttpResponseMessage response = await client.GetAsync(url.ToString()).ConfigureAwait(false))
                {
                    // A non-success status throws here, so it also ends in the catch and returns
                    // null.
                    response.EnsureSuccessStatusCode();
                    string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);

                    List<string> lines = new List<string>();
                    using (StringReader reader = new StringReader(body))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Lines are trimmed and blank ones dropped, so padding spaces and
                            // empty lines in the reply add no entries.
                            if (line.Trim().Length > 0)
                                lines.Add(line.Trim());
                        }
                    }
                    return lines;
                }
            }
            catch (Exception ex)
            {
                MyErrorLog ErrorLog = new MyErrorLog();
                ErrorLog.log_error_to_local_file(ex, "MyWebAPIAccess.cs@start_RainFlowCounting");
                return null;
            }
        }
    }
}
