/*
 * Tests that the main window starts up as Program would create it, and that its update check
 * offers a newer version. The second test serves a manifest and an installer from a temp folder
 * through a local Python stub set as the default web proxy. It pumps messages until the balloon
 * appears, clicks it, answers the confirmation box from a timer, and checks the downloaded file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace BrimeDex.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindow_ComesUpWithItsTabsAndTheSensorList()
        {
            using (var form = MainWindow.Create())
            {
                // Controls are found by their private designer field names, so renaming a designer
                // field breaks these asserts.
                var tabs = Priv.Get<TabControl>(form, "tcMainPanel");
                Assert.Contains(tabs.TabPages.Cast<TabPage>(), p => p.Name == "tabGraph");
                Assert.Contains(tabs.TabPages.Cast<TabPage>(), p => p.Name == "tabSerialPort");
                Assert.True(Priv.Get<DataGridView>(form, "dgSensorList").Visible);
                Assert.Equal("Open", Priv.Get<Button>(form, "btnOpenClosePort").Text);
                // The static quantity bank is expected to hold entries once the window is up.
                Assert.NotEmpty(NSAllClasses.AllClasses.QuantityBank.Bank);
            }
        }

        [Fact]
        public void UpdateOffer_IsABalloonOnTheWindowsThread_WhoseClickDownloadsTheInstaller()
        {
            string folder = Path.Combine(Path.GetTempPath(), "upd" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, "UM.txt"), new[] { "manifest", "BrimeDex", "9.9.9.9", "2030-01-01", "http://www.vendor.example/Software/BrimeDex/", "Setup.exe" });
            File.WriteAllText(Path.Combine(folder, "Setup.exe"), "installer");
            string installer = Path.Combine(Application.StartupPath, "Update", "Version9.9.9.9", "Setup.exe");
            // Deleting first means the later read proves a fresh download; File.Delete does not
            // throw when the file is absent.
            File.Delete(installer);
            int port = FreePort();
            var server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(TestAccountDb.RepoRoot(), "stubs", "update-server", "update_server.py") + "\" " + port + " \"" + folder + "\"") { UseShellExecute = false });
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            try
            {
                // Requests for the vendor URL now reach the stub; the finally block restores the
                // old proxy so later tests are unaffected.
                WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
                // Gives the Python server time to start listening.
                Thread.Sleep(500);
                using (var form = MainWindow.Create())
                {
                    // The window's own update check, on its worker, offers the newer version in a balloon.
                    Form balloon = null;
                    // Up to 100 pumps of 100 ms, about ten seconds in all.
                    for (int i = 0; i < 100 && balloon == null; i++)
                    {
                        Priv.Pump(100);
                        balloon = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "BalloonWindow");
                    }
                    Assert.NotNull(balloon);
                    // InvokeRequired is false only if the balloon was made on this thread.
                    Assert.False(balloon.InvokeRequired);

                    // A click asks before downloading; OK downloads the installer the manifest names.
                    string asked = null;
                    var answer = new System.Windows.Forms.Timer { Interval = 100 };
                    // The message box is modal, so a timer ticking inside its loop finds it, reads
                    // its text and presses OK, then stops.
                    answer.Tick += (s, e) =>
                    {
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                        if (box == null)
                            return;
                        answer.Stop();
                        asked = Priv.Get<string>(box, "msgbox_text");
                        box.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    };
                    answer.Start();
                    Priv.Call(balloon, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                    // Waits until the box was answered and the download worker is idle, or about
                    // ten seconds pass.
                    for (int i = 0; i < 100 && !(asked != null && !NSDemoDisplay.frmDemoDisplay.installUpdateNow_worker.IsBusy); i++)
                        Priv.Pump(100);
                    Assert.Contains("Are You Sure To Download", asked);
                    Assert.Equal("installer", File.ReadAllText(installer));
                }
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                server.Kill();
            }
        }

        /// <summary>
        /// Port 0 lets the OS pick a free loopback port; the listener stops so the stub server can
        /// bind that port.
        /// </summary>
        static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
