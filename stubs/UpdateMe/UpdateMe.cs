// Stand-in for the UpdateMe updater library (namespaces UpdateMe and teboweb), whose source and
// binaries are not available. It is written for this program from its callers
// (NSDemoDisplay/frmDemoDisplay.MainChartsAndPlotTimer.cs UpdateSetUpFileCheck,
// frmDemoDisplay.ToolbarUpdatesAndStatistics.cs installUpdateNow and UpdateQuantityBank) and has only the members they use: it downloads a file over HTTP with
// WebClient into a folder, reading the update manifest UM.txt, and downloads and starts an installer.
//
// UM.txt, the manifest on the update server, is plain text, one item a line. getUpdateInfo is
// called with startLine 1, so line 0 is a title line and the list the callers get is:
//   list[0] product name
//   list[1] version, compared as a string with the program's file version (any difference offers the update)
//   list[2] release date
//   list[3] download location: the URL of the folder holding the installer
//   list[4] installer file name, downloaded into Update\Version<list[1]>\ and started
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;

namespace UpdateMe
{
    public static class update
    {
        /// <summary>
        /// Downloads url + file into the folder (replacing the copy there) and returns the file's
        /// lines from index startLine on. Returns null when the server cannot be reached or the file
        /// cannot be written; webdata.SetUp_Status then says why.
        /// </summary>
        public static List<string> getUpdateInfo(string downloadsURL, string versionFile, string resourceDownloadFolder, int startLine, BackgroundWorker worker)
        {
            string localFile;
            try
            {
                localFile = teboweb.webdata.DownloadFile(downloadsURL, versionFile, resourceDownloadFolder, worker);
            }
            catch (WebException e)
            {
                teboweb.webdata.SetUp_Status = "Update server not reachable: " + e.Message;
                return null;
            }
            catch (IOException e)
            {
                teboweb.webdata.SetUp_Status = "Could not save " + versionFile + ": " + e.Message;
                return null;
            }
            catch (UnauthorizedAccessException e)
            {
                teboweb.webdata.SetUp_Status = "Could not save " + versionFile + ": " + e.Message;
                return null;
            }

            string[] lines = File.ReadAllLines(localFile);
            List<string> info = new List<string>();
            for (int i = Math.Max(0, startLine); i < lines.Length; i++)
            {
                info.Add(lines[i].Trim());
            }
            return info;
        }

        /// <summary>
        /// Downloads the installer downloadsURL + filename into downloadTo, reporting progress
        /// through the worker, and starts it: in a normal window when show is true, hidden when it
        /// is false. Download errors are thrown to the caller, which shows their message.
        /// </summary>
        public static void installUpdateNow(string downloadsURL, string filename, string downloadTo, bool show, BackgroundWorker worker)
        {
            string installer = teboweb.webdata.DownloadFile(downloadsURL, filename, downloadTo, worker);

            ProcessStartInfo start = new ProcessStartInfo(installer);
            start.UseShellExecute = true;
            start.WorkingDirectory = Path.GetDirectoryName(installer);
            start.WindowStyle = show ? ProcessWindowStyle.Normal : ProcessWindowStyle.Hidden;
            Process.Start(start);

            teboweb.webdata.SetUp_Status = "Installer started: " + installer;
        }
    }
}

namespace teboweb
{
    public static class webdata
    {
        /// <summary>Text describing what the updater is doing or what went wrong last.</summary>
        public static string SetUp_Status = "";

        /// <summary>
        /// Downloads url + file into folder and returns the local path. The data goes to a
        /// ".part" file first, so a failed download leaves an earlier copy in place. Progress
        /// (0-100) is reported through the worker when it reports progress and the server gives the
        /// length.
        /// </summary>
        internal static string DownloadFile(string url, string file, string folder, BackgroundWorker worker)
        {
            // The program builds its folders with Windows "\" separators.
            if (Path.DirectorySeparatorChar == '/')
            {
                folder = folder.Replace('\\', '/');
            }
            Directory.CreateDirectory(folder);

            string address = url.EndsWith("/", StringComparison.Ordinal) ? url + file : url + "/" + file;
            string target = Path.Combine(folder, file);
            string part = target + ".part";
            bool reportProgress = worker != null && worker.WorkerReportsProgress;

            SetUp_Status = "Downloading " + address;
            using (WebClient client = new WebClient())
            using (Stream input = client.OpenRead(address))
            using (FileStream output = File.Create(part))
            {
                long total;
                if (!long.TryParse(client.ResponseHeaders[HttpResponseHeader.ContentLength], out total))
                {
                    total = -1;
                }

                byte[] buffer = new byte[81920];
                long done = 0;
                int lastPercent = -1;
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                    done += read;

                    if (reportProgress && total > 0)
                    {
                        int percent = (int)Math.Min(100, done * 100 / total);
                        if (percent != lastPercent)
                        {
                            worker.ReportProgress(percent);
                            lastPercent = percent;
                        }
                    }
                }
            }

            if (File.Exists(target))
            {
                File.Delete(target);
            }
            File.Move(part, target);

            SetUp_Status = "Downloaded " + file;
            return target;
        }
    }
}
