using System;
using System.ComponentModel;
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
                var tabs = Priv.Get<TabControl>(form, "tcMainPanel");
                Assert.Contains(tabs.TabPages.Cast<TabPage>(), p => p.Name == "tabGraph");
                Assert.Contains(tabs.TabPages.Cast<TabPage>(), p => p.Name == "tabSerialPort");
                Assert.True(Priv.Get<DataGridView>(form, "dgSensorList").Visible);
                Assert.Equal("Open", Priv.Get<Button>(form, "btnOpenClosePort").Text);
                Assert.NotEmpty(NSAllClasses.AllClasses.QuantityBank.Bank);
            }
        }

        [Fact]
        public void UpdateCheck_ReadsTheManifestTheUpdateServerServes()
        {
            string folder = Path.Combine(Path.GetTempPath(), "upd" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.WriteAllLines(Path.Combine(folder, "UM.txt"), new[] { "manifest", "BrimeDex", "9.9.9.9", "2030-01-01", "http://www.vendor.example/Software/BrimeDex/", "Setup.exe" });
            int port = FreePort();
            var server = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(TestAccountDb.RepoRoot(), "stubs", "update-server", "update_server.py") + "\" " + port + " \"" + folder + "\"") { UseShellExecute = false });
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            try
            {
                using (var form = MainWindow.Create())
                {
                    while (NSDemoDisplay.frmDemoDisplay.UpdateSetUpFileCheck_worker.IsBusy)
                        Priv.Pump(50);
                    WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
                    string manifest = Path.Combine(Application.StartupPath, "UM.txt");
                    File.Delete(manifest);
                    Priv.Call(form, "UpdateSetUpFileCheck", new BackgroundWorker { WorkerReportsProgress = true });
                    Assert.Equal("9.9.9.9", File.ReadAllLines(manifest)[2]);
                }
            }
            finally
            {
                WebRequest.DefaultWebProxy = proxy;
                server.Kill();
            }
        }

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
