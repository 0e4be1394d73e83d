/*
 * Drives the main window end to end for the live view: one fixture builds the window in USB Sink
 * mode, and each test clears the static sensor list, the sensor grid and the graph before it
 * starts. Packets come in two ways. Some tests write them through a socat pseudo-terminal pair
 * into the terminal's serial port and then pump the message loop. Others hand them straight to
 * CPacket.Parse. Results are read back from private controls and statics by reflection. A test
 * must call OpenPort before Send, and Answer before the click that shows a message box.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using NSAllClasses;
using NSDemoDisplay;
using NSMotionDT;
using NSMyParser;
using NSSerialTerminal;
using Xunit;

namespace BrimeDex.Tests
{
    /// <summary>The main window in USB Sink mode, made once: the terminal it embeds is a static singleton.</summary>
    public sealed class LiveWindow : IDisposable
    {
        /// <summary>
        /// Shared by every test in the class, so changes one test makes to the window's controls
        /// can carry over to the next unless the test constructor resets them.
        /// </summary>
        public readonly frmDemoDisplay Form;

        /// <summary>
        /// The radio button is set only after the start-up pump. It is then pumped again so that
        /// its change handlers run before any test uses the window.
        /// </summary>
        public LiveWindow()
        {
            Form = MainWindow.Create();
            Priv.Pump(800);   // FormLoadTimer (500 ms) runs the start-up work
            Priv.Get<RadioButton>(Form, "rbUSBSink").Checked = true;
            Priv.Pump(300);
        }

        /// <summary>
        /// The embedded terminal is taken out of the tab before the form is disposed, because
        /// disposing a form also disposes the controls it still contains, and the terminal is a
        /// static singleton.
        /// </summary>
        public void Dispose()
        {
            if (frmTerminal.comport.IsOpen)
                frmDemoDisplay.new_frmTerminal.FASerialPortOpenClose(null, EventArgs.Empty);   // the terminal's own close: its reader stops too
            Priv.Get<TabPage>(Form, "tabSerialPort").Controls.Remove(frmDemoDisplay.new_frmTerminal);
            Form.Dispose();
        }
    }

    /// <summary>
    /// xunit makes a new instance for each test, so the constructor and Dispose run around every
    /// test, while the window itself comes from the fixture once.
    /// </summary>
    public class LiveTests : IClassFixture<LiveWindow>, IDisposable
    {
        /// <summary>
        /// Site ID used by most packets; it also appears in the export file name
        /// "AA-BB---21-00-00-03.xlsx".
        /// </summary>
        const ushort SiteAABB = 0xAABB;
        readonly frmDemoDisplay form;
        /// <summary>
        /// One entry for each message box that Answer has pressed, so Assert.Single checks that
        /// exactly one box appeared.
        /// </summary>
        readonly List<string> shown = new List<string>();
        PtyPair pty;
        FileStream sink;

        public LiveTests(LiveWindow window)
        {
            form = window.Form;
            AllClasses.DemoSensorList = new AllClasses.SensorList();
            frmDemoDisplay.SensorListToBeShown.Clear();
            Grid("dgSensorList").Rows.Clear();
            Click("toolStripButton7_Click_1");   // the graph's Clear: no curves left from another test
        }

        /// <summary>
        /// The port is closed through the window's own button before the writer and socat go, so
        /// the program's reader stops before the device behind it disappears.
        /// </summary>
        public void Dispose()
        {
            if (frmTerminal.comport.IsOpen)
                Click("btnOpenClosePort_Click");
            if (sink != null)
                sink.Dispose();
            if (pty != null)
                pty.Dispose();
        }

        // ---- helpers ----

        static byte[] Packet(uint did, ushort sid, byte seq, params byte[] payload)
        {
            // Layout: a 4-byte device ID and a 2-byte site ID, both high byte first, then a length
            // byte counting the 8-byte header, then the sequence number, then the payload. A
            // 12-byte Tilt payload gives p.Length 20, so p[6] = 20. The payload must stay within
            // 247 bytes for the length to fit in one byte.
            byte[] p = new byte[8 + payload.Length];
            p[0] = (byte)(did >> 24); p[1] = (byte)(did >> 16); p[2] = (byte)(did >> 8); p[3] = (byte)did;
            p[4] = (byte)(sid >> 8); p[5] = (byte)sid;
            p[6] = (byte)p.Length;
            p[7] = seq;
            payload.CopyTo(p, 8);
            return p;
        }

        /// <summary>Tag 3 (lqi 2: firmware 2 on an odd sequence number) and tag 2 (tilt x, y, z).</summary>
        static byte[] Tilt(uint did, byte seq, short x)
        {
            // x is written low byte first, and y and z are zero. For example, x = 500 becomes
            // 0xF4, 0x01, and the first test reads 500 back from stream 2001.
            return Packet(did, SiteAABB, seq, 3, 2, 0x19, 0xB4, 2, 1, (byte)x, (byte)(x >> 8), 0, 0, 0, 0);
        }

        static bool Parse(byte[] packet)
        {
            // Bypasses the serial port: it takes one packet from the raw bytes and parses it in
            // the configured mode. The result says whether the parser accepted it.
            return CPacket.Parse(CPacket.ExtractOnePacket(packet), CPacket.Constants.ParserMode);
        }

        static AllClasses.DeviceClass Device(string hex)
        {
            // An index that is not below Count is taken as not found, and then null is returned.
            int i = AllClasses.DemoSensorList.GetSensorIndxFromHexID(hex);
            return i < AllClasses.DemoSensorList.Sensor.Count ? AllClasses.DemoSensorList.Sensor[i] : null;
        }

        DataGridView Grid(string name)
        {
            return Priv.Get<DataGridView>(form, name);
        }

        void Click(string handler)
        {
            // Priv.Call picks the first method whose name and argument count match, and passes the
            // form as sender.
            Priv.Call(form, handler, form, EventArgs.Empty);
        }

        /// <summary>Types the stand-in's port in the Serial Port tab and presses Open.</summary>
        void OpenPort()
        {
            // The program opens end B and the test writes to end A, which socat relays. The assert
            // stops the test before any write if the open failed.
            pty = new PtyPair();
            Priv.Get<ComboBox>(frmDemoDisplay.new_frmTerminal, "cmbPortName").Text = pty.B;
            Click("btnOpenClosePort_Click");
            Assert.True(frmTerminal.comport.IsOpen);
            sink = new FileStream(pty.A, FileMode.Open, FileAccess.Write);
        }

        void Send(byte[] bytes, int pumpMs = 400)
        {
            // Flushing sends the bytes at once. The pump then lets the reader's queued UI work and
            // the timers run; pumpMs sets how long.
            sink.Write(bytes, 0, bytes.Length);
            sink.Flush();
            Priv.Pump(pumpMs);
        }

        void SelectSensor(string hex)
        {
            DataGridView grid = Grid("dgSensorList");
            // First throws if no row has that ID in column 1, so the sensor list must be refreshed
            // first, either by AutomaticUpdateSensorList or by the plot timer.
            int row = grid.Rows.Cast<DataGridViewRow>().First(r => hex.Equals(r.Cells[1].Value)).Index;
            // Setting CurrentCell selects the row as a click would. The pump lets the selection
            // handlers fill dgQuantity.
            grid.CurrentCell = grid[1, row];
            Priv.Pump(100);
        }

        void SelectQuantity(string name)
        {
            DataGridView grid = Grid("dgQuantity");
            grid.CurrentCell = grid[0, grid.Rows.Cast<DataGridViewRow>().First(r => name.Equals(r.Cells[0].Value)).Index];
        }

        /// <summary>Answers the next message box with the button of that text and records its message.</summary>
        void Answer(string button)
        {
            // Must be called before the action, because a message box blocks inside its handler.
            // The timer ticks on the loop the box runs, and it stops at the first matching box, so
            // only one box is answered. InvokeRequired on the box records whether it was made on
            // another thread.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    Button b = AllControls(f).OfType<Button>().FirstOrDefault(x => x.Text == button);
                    // Only forms whose type name contains "MessageBox" are pressed, so other open
                    // windows with an OK button are left alone.
                    if (f.GetType().Name.Contains("MessageBox") && b != null)
                    {
                        timer.Stop();
                        shown.Add(string.Join(" ", AllControls(f).Select(c => c.Text)) + " " + f.Text + (f.InvokeRequired ? " on a worker thread" : " on the window's thread"));
                        b.PerformClick();
                    }
                }
            };
            timer.Start();
        }

        /// <summary>Runs an export as its menu item does, on the export worker, until the worker is done.</summary>
        void Export(string handler)
        {
            Click(handler);
            // Pumping while the worker is busy lets its progress and completion handlers run on
            // the window's thread.
            while (frmDemoDisplay.ExcelExport_worker.IsBusy)
                Priv.Pump(50);
        }

        /// <summary>
        /// Depth first, each parent before its children, so a message box's text and buttons are
        /// all found.
        /// </summary>
        static IEnumerable<Control> AllControls(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control g in AllControls(child))
                    yield return g;
            }
        }

        int CurvePoints()
        {
            // Only the newest chart in main_charts is counted, with the points of all its series
            // summed.
            var charts = Priv.Get<List<System.Windows.Forms.DataVisualization.Charting.Chart>>(form, "main_charts");
            return charts[charts.Count - 1].Series.Sum(s => s.Points.Count);
        }

        /// <summary>Opens the port, lets a tilt sensor report, and adds its Tilt X curve to the graph.</summary>
        void AddTiltCurve()
        {
            OpenPort();
            // Three samples, 100, 200 and 300, with sequence numbers 1 to 3 so none is dropped as
            // a repeat.
            for (byte seq = 1; seq <= 3; seq++)
                Send(Tilt(0x21000001, seq, (short)(100 * seq)), 150);
            // Refreshes the list at once instead of waiting for the plot timer's five-second tick.
            Priv.Call(form, "AutomaticUpdateSensorList", 0);
            SelectSensor("21-00-00-01");
            SelectQuantity("Tilt X");
            Click("toolStripButton2_Click_1");
            Priv.Pump(1200);   // the plot timer (1 s) moves the window's end past the newest samples
        }

        // ---- the live jobs ----

        [Fact]
        public void UsbSink_OpenPort_SensorsAppearWithTheirQuantities()
        {
            // Confirms the fixture's USB Sink choice took effect before any data is sent.
            Assert.Equal(frmDemoDisplay.Constants.LIVE_DATA_SOURCE, frmDemoDisplay.Variables.SelectedDataSource);
            OpenPort();
            // Two sensors; the second packet arrives in two pieces, the reader joins them by the length byte.
            byte[] strain = Packet(0x21000002, SiteAABB, 1, 3, 2, 0x19, 0xB4, 1, 1, 0, 0, 0, 0, 0x39, 0x30);
            // The first write carries a whole tilt packet plus 5 bytes of the strain packet, which
            // stops before its length byte at index 6. The second write brings the rest.
            Send(Tilt(0x21000001, 1, 500).Concat(strain.Take(5)).ToArray(), 100);
            Send(strain.Skip(5).ToArray());
            // The plot timer refreshes the sensor list every fifth second of the clock.
            for (int i = 0; i < 60 && Grid("dgSensorList").Rows.Count < 3; i++)
                Priv.Pump(100);

            string[] ids = Grid("dgSensorList").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToArray();
            Assert.Contains("21-00-00-01", ids);
            Assert.Contains("21-00-00-02", ids);
            // Stream 2001 holds Tilt X, the 500 written by Tilt.
            Assert.Equal(500, Device("21-00-00-01").Data.GetLastMeas(2001));
            // The last two payload bytes, 0x39 and 0x30, read low byte first, give 0x3039 = 12345.
            Assert.Equal(12345, Device("21-00-00-02").Data.GetLastMeas(1));
            SelectSensor("21-00-00-01");
            string[] quantities = Grid("dgQuantity").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
            Assert.Contains("Tilt X", quantities);
            Assert.Contains("Tilt Z", quantities);
        }

        [Fact]
        public void OpenPort_PortThatDoesNotExist_ShowsComPortUnavailable()
        {
            Priv.Get<ComboBox>(frmDemoDisplay.new_frmTerminal, "cmbPortName").Text = "/dev/ttyLiveTestsNoSuchPort";
            Answer("OK");
            Click("btnOpenClosePort_Click");
            Assert.False(frmTerminal.comport.IsOpen);
            // The text must match the program's message exactly as it is spelled there.
            Assert.Contains("COM Port Unavalible", Assert.Single(shown));
            Assert.Contains("Open", Priv.Get<Button>(form, "btnOpenClosePort").Text);
        }

        [Fact]
        public void AddChart_CurveGrowsWhileThePortIsOpen()
        {
            AddTiltCurve();
            // AddTiltCurve's three samples must already be on the curve, so later growth is
            // measured from a non-zero count.
            int before = CurvePoints();
            Assert.True(before > 0);
            for (byte seq = 4; seq <= 5; seq++)
                Send(Tilt(0x21000001, seq, (short)(100 * seq)), 100);
            Priv.Pump(1200);
            // The 1.2 s pump spans at least one one-second plot tick, which draws samples 4 and 5.
            Assert.True(CurvePoints() > before);
        }

        [Fact]
        public void PausePlay_StopsAndResumesTheCurve()
        {
            AddTiltCurve();
            Click("btnPlayPause_Click");
            // The ampersand is the button's keyboard mnemonic and is part of its Text.
            Assert.Equal("&Play", Priv.Get<Button>(form, "btnPlayPause").Text);
            int paused = CurvePoints();
            // The pump spans a plot tick, so an unchanged count shows that the pause held back the
            // new sample.
            Send(Tilt(0x21000001, 4, 400), 1200);
            Assert.Equal(paused, CurvePoints());
            Click("btnPlayPause_Click");
            Priv.Pump(1300);
            Assert.True(CurvePoints() > paused);
        }

        [Fact]
        public void PortLost_WhenTheStandInStops_ThePortClosesAndOpenIsOffered()
        {
            OpenPort();
            // One packet first, so the port has been read from before its far end vanishes.
            Send(Tilt(0x21000001, 1, 1));
            sink.Dispose();
            sink = null;
            // Killing socat removes the pseudo-terminal under the open port, and the pump gives
            // the program time to notice.
            pty.Dispose();
            Priv.Pump(1500);
            Assert.False(frmTerminal.comport.IsOpen);
            Assert.Equal("Open", Priv.Get<Button>(form, "btnOpenClosePort").Text);
            Assert.Equal("Serial port lost.", Priv.Get<Label>(frmDemoDisplay.new_frmTerminal, "lblStatus").Text);
        }

        [Fact]
        public void ExportSelectedThenAll_WritesTheDeviceLog_AndAppendsAfterTheOverwritePrompt()
        {
            string file = Path.Combine(Directory.GetCurrentDirectory(), "Data", "Log", "AA-BB---21-00-00-03.xlsx");
            // File.Delete raises no error when the file does not exist, so the first run needs no
            // special case.
            File.Delete(file);
            for (byte seq = 1; seq <= 4; seq++)
                Assert.True(Parse(Tilt(0x21000003, seq, (short)(10 * seq))));
            Priv.Call(form, "AutomaticUpdateSensorList", 0);
            SelectSensor("21-00-00-03");

            // The first export fills the workbook the parser began (quantity rows from 13, record count in column D).
            Export("selectedToolStripMenuItem_Click");
            Assert.Equal("Tilt X", NSMyXMLOperations.Excel.GetCellValue(file, "Info", "A13"));
            Assert.Equal("21-00-00-03", NSMyXMLOperations.Excel.GetCellValue(file, "Info", "B6"));
            // Column D counts the records of each quantity: 4 here, and 8 after the append below.
            Assert.Equal("4", NSMyXMLOperations.Excel.GetCellValue(file, "Info", "D13"));

            // The next export asks before appending, on the window's thread; OK appends the samples again,
            // here on a machine whose decimal separator is a comma.
            Answer("OK");
            // The default culture covers new threads that do not set their own, such as the export
            // worker. It is reset to null right after.
            CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
            Export("allToolStripMenuItem_Click");
            CultureInfo.DefaultThreadCurrentCulture = null;
            Assert.EndsWith("Overwrite! on the window's thread", Assert.Single(shown));
            Assert.Equal("8", NSMyXMLOperations.Excel.GetCellValue(file, "Info", "D13"));
            AllClasses.DeviceClass device = Device("21-00-00-03");
            List<DateTime> times = device.Data.GetStream(2001).Time;
            // B5 holds the first time as an OLE Automation date written with a point, even though
            // the export ran under de-DE.
            Assert.Equal(times[0].ToOADate().ToString(CultureInfo.InvariantCulture), NSMyXMLOperations.Excel.GetCellValue(file, "_Tilt X_", "B5"));

            // The log reads back there too: its first and last times, and its records in a time range.
            CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The read-back runs on this thread, so its own culture is switched and then restored
            // after the three reads.
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            Assert.InRange(NSMyXMLOperations.Excel.GetWorkMinTime(device).value, times[0].AddSeconds(-1), times[0].AddSeconds(1));
            Assert.InRange(NSMyXMLOperations.Excel.GetWorkMaxTime(device).value, times[3].AddSeconds(-1), times[3].AddSeconds(1));
            Assert.True(NSMyXMLOperations.Excel.GetWorkSheetData(device, 2001, times[0].AddMinutes(-1), times[3].AddMinutes(1)));
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            Assert.Equal(new[] { 10, 20, 30, 40, 10, 20, 30, 40 }, device.Data.GetStream(2001).Value);
            File.Delete(file);
        }

        [Fact]
        public void DeleteSelectedDevice_ThenAllDevices()
        {
            Assert.True(Parse(Tilt(0x21000004, 1, 7)));
            Assert.True(Parse(Tilt(0x21000005, 1, 8)));
            Priv.Call(form, "AutomaticUpdateSensorList", 0);
            SelectSensor("21-00-00-04");

            // Removing the selected device clears only its data: the device stays in the list, and
            // the other device keeps its sample.
            Click("selectedDeviceToolStripMenuItem_Click");
            Assert.Empty(Device("21-00-00-04").Data.GetStream(2001).Value);
            Assert.Single(Device("21-00-00-05").Data.GetStream(2001).Value);

            Click("allDevicesToolStripMenuItem_Click");
            Assert.Empty(AllClasses.DemoSensorList.Sensor);
            // Device returns null once the list is empty.
            Assert.Null(Device("21-00-00-05"));
        }

        [Fact]
        public void MotionAndActuation_ReachTheRegisteredMotionDetectionPanels()
        {
            MotionDTPnl sensorPanel = Priv.Get<MotionDTPnl>(form, "MD_SensorPnl0_Site0");
            MotionDTPnl actuatorPanel = Priv.Get<MotionDTPnl>(form, "MD_ActuatorPnl0_Site1");
            // Motion (tag 11) from a sensor of the first site, AA-AA.
            Assert.True(Parse(Packet(0x2100000A, 0xAAAA, 1, 3, 2, 0x19, 0xB4, 11, 0, 0, 0)));
            Assert.Equal("21-00-00-0A", sensorPanel.OneMDDevice.DID_in_Hex);
            Assert.Equal("AA-AA", sensorPanel.OneMDDevice.SID_in_Hex);
            // The next motion report shows its time as the last detection.
            Assert.True(Parse(Packet(0x2100000A, 0xAAAA, 2, 3, 2, 0x19, 0xB4, 11, 0, 0, 0)));
            Assert.Equal(Device("21-00-00-0A").Data.GetLastMeasTime(11).value, sensorPanel.OneMDDevice.LastDetectionOrActuationTime);

            // Actuation on (notification 0x06) for site 11-22, set as the second site's ID.
            frmDemoDisplay.MotionDTSiteList.Site[1].SiteID = "11-22";
            Assert.True(Parse(Packet(0x2100000B, 0x1122, 1, 3, 2, 0x19, 0xB4, 12, 1, 0, 0)));
            // A notification packet with site 0xFEFE. Its last two bytes, 0x11 0x22, match the
            // site set above.
            Assert.True(Parse(Packet(0x2100000B, 0xFEFE, 2, 0xFE, 0xFE, 0xFE, 0xFE, 0x06, 0, 0x11, 0x22)));
            Assert.Equal("21-00-00-0B", actuatorPanel.OneMDDevice.DID_in_Hex);
            // The first packet reported 1; after the notification the stored last value is 2.
            Assert.Equal(2, Device("21-00-00-0B").Data.GetLastMeas(12));
            frmDemoDisplay.MotionDTSiteList.Site[1].SiteID = "BB-BB";
            actuatorPanel.ResetThePanel();
            sensorPanel.ResetThePanel();
        }

        // ---- the parser's acceptance rules the live view rests on ----

        [Fact]
        public void Parse_RejectsAnUnknownField_AndIgnoresARepeatedSequenceNumber()
        {
            // Tag 4 is no field the parser knows: ParseCheck fails and the device is not added.
            Assert.False(Parse(Packet(0x21000006, SiteAABB, 1, 3, 2, 0x19, 0xB4, 4, 0, 0, 0)));
            // A rejected packet adds no device to the list.
            Assert.Null(Device("21-00-00-06"));

            Assert.True(Parse(Tilt(0x21000007, 1, 10)));
            // The result of the repeat is not checked; only the stream, which must still hold one
            // value, is checked.
            Parse(Tilt(0x21000007, 1, 20));
            Assert.Single(Device("21-00-00-07").Data.GetStream(2001).Value);
            Assert.True(Parse(Tilt(0x21000007, 2, 30)));
            // The 20 from the repeated sequence number 1 is missing, and sequence number 2 is
            // kept.
            Assert.Equal(new[] { 10, 30 }, Device("21-00-00-07").Data.GetStream(2001).Value);
        }

        [Fact]
        public void Parse_SuperGenericField_EmptyLoopBack_AndXyzVibrationTimes()
        {
            // Tag 60: 16-byte header (2-byte samples, average 100, 2 samples, interval 1), then the samples 4 and 6.
            Assert.True(Parse(Packet(0x21000008, SiteAABB, 1, 3, 2, 0x19, 0xB4,
                60, 0, 1, 0, 100, 0, 0, 0, 0, 0, 0, 0, 2, 0, 1, 0, 4, 0, 6, 0)));
            // Each sample is added to the average: 100 + 4 = 104 and 100 + 6 = 106.
            Assert.Equal(new[] { 104, 106 }, Device("21-00-00-08").Data.GetStream(60000).Value);

            // A leading loop-back field of length 0 is rejected.
            var loopBack = System.Threading.Tasks.Task.Run(() => Parse(Packet(0x21000009, SiteAABB, 1, 0x0F, 0, 0, 0, 3, 2, 0x19, 0xB4)));
            Assert.True(loopBack.Wait(5000));
            Assert.False(loopBack.Result);

            // XYZ vibration notification (0x14), 10 ms apart: its 21 samples end at the packet's arrival.
            Assert.True(Parse(Tilt(0x2100000C, 1, 1)));
            Assert.True(Parse(Packet(0x2100000C, 0xFEFE, 2, 0, 0, 0, 0, 0x14, 10, 0, 0)));
            List<DateTime> times = Device("21-00-00-0C").Data.GetStream(15).Time;
            // With 10 ms between samples, the 21 samples span 200 ms ending at arrival, so all
            // fall inside the window checked below.
            Assert.Equal(21, times.Count);
            Assert.All(times, t => Assert.InRange(t, DateTime.UtcNow.AddSeconds(-10), DateTime.UtcNow));
        }
    }
}
