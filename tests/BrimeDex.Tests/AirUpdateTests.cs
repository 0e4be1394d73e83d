/*
 * Drives each tab of the Air Update window by calling its private handlers by name, with the
 * serial terminal opened on one end of a PtyPair while the test reads and writes the other end as
 * the USB sink. Every packet on that link is an 8-byte header (device ID and site ID big-endian,
 * total length, sequence number) followed by the payload; Received parses commands sent by the
 * window, and Answer and Notify build replies. A 100 ms timer closes any message box and records
 * its text, so refusals can be checked through messages. Each test gets a fresh window from the
 * constructor, and Dispose closes the port and the pty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using NSAirUpdate;
using NSDemoDisplay;
using NSSerialTerminal;
using Xunit;

namespace BrimeDex.Tests
{
    /// <summary>
    /// The Air Update window's tabs through their own handlers, with the terminal on a pty pair whose other
    /// end plays the USB sink: it reads the commands and answers them.
    /// </summary>
    public class AirUpdateTests : IDisposable
    {
        /// <summary>
        /// Sequence byte placed in byte 7 of every reply; being static it carries on across tests
        /// and wraps from 255 to 0.
        /// </summary>
        static byte seq = 100;
        readonly frmAirUpdate form;
        readonly List<string> messages = new List<string>();
        readonly Timer messageTimer;
        PtyPair pty;
        FileStream sinkIn;
        FileStream sinkOut;

        /// <summary>
        /// SenSpot_ARG_List and SylaTra_ARG are static, so they are reset here; otherwise entries
        /// and flags from an earlier test would show up in the next one.
        /// </summary>
        public AirUpdateTests()
        {
            frmAirUpdate.SenSpot_ARG_List.Clear();
            frmAirUpdate.SylaTra_ARG = new AirUpdateSylaTra();
            frmAirUpdate.Constants.SylaTraDiagDeviceID = "00-00-00-00";
            form = new frmAirUpdate(new frmAirUpdate.AirUpdateInputArg());
            form.Show();
            messageTimer = new Timer { Interval = 100 };
            messageTimer.Tick += (s, e) =>
            {
                // ToList takes a snapshot first, because closing a form while enumerating
                // OpenForms itself would change the collection being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (f.GetType().Name == "MessageBoxForm" && f.Visible)
                    {
                        // Each visible message box's msgbox_text field is recorded before it is
                        // closed, so messages.Last() is always the most recent refusal.
                        messages.Add(Priv.Get<string>(f, "msgbox_text"));
                        f.Close();
                    }
                }
            };
            messageTimer.Start();
            Priv.Pump(100);
        }

        /// <summary>
        /// The order matters: the message timer is stopped first, the window's timers are stopped
        /// before the port is closed, and the pty goes last, after the sink stream opened on it.
        /// </summary>
        public void Dispose()
        {
            messageTimer.Stop();
            Priv.Call(form, "frmAirUpdate_FormClosed", form, null);   // stops the window's timers
            if (frmTerminal.comport.IsOpen)
                frmDemoDisplay.new_frmTerminal.FASerialPortOpenClose(null, EventArgs.Empty);   // the terminal's own close: its reader stops too
            form.Dispose();
            if (sinkOut != null)
                sinkOut.Dispose();
            if (pty != null)
                pty.Dispose();
        }

        // ---- helpers ----

        void OpenPort()
        {
            // The terminal opens pty.B like any serial port; the test keeps pty.A as the sink
            // side.
            pty = new PtyPair();
            Priv.Get<ComboBox>(frmDemoDisplay.new_frmTerminal, "cmbPortName").Text = pty.B;
            Priv.Call(frmDemoDisplay.new_frmTerminal, "btnOpenClose_Click", this, EventArgs.Empty);
            Assert.True(frmTerminal.comport.IsOpen);
            // The sink side is opened twice, once for reading and once for writing;
            // FileShare.ReadWrite lets both handles coexist on the same pty end.
            sinkIn = new FileStream(pty.A, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            sinkOut = new FileStream(pty.A, FileMode.Open, FileAccess.Write, FileShare.ReadWrite);
        }

        void ShowTab(string name)
        {
            Get<TabControl>("tabControl1").SelectedTab = Get<TabPage>(name);
            Priv.Pump(50);
        }

        void Click(string handler)
        {
            Priv.Call(form, handler, this, EventArgs.Empty);
        }

        T Get<T>(string name)
        {
            return Priv.Get<T>(form, name);
        }

        /// <summary>
        /// A single read may return fewer bytes than asked, so reads repeat until count reaches
        /// zero; each read may wait up to 3 seconds before the test fails with "the sink received
        /// nothing".
        /// </summary>
        void ReadExactly(byte[] buf, int offset, int count)
        {
            while (count > 0)
            {
                Task<int> read = sinkIn.ReadAsync(buf, offset, count);
                Assert.True(read.Wait(3000), "the sink received nothing");
                offset += read.Result;
                count -= read.Result;
            }
        }

        /// <summary>The next command the sink receives: a bare packet, delimited by its length byte.</summary>
        byte[] Received()
        {
            // Byte 6 of the header holds the length of the whole packet, header included; for
            // example a value of 16 makes pkt 16 bytes long and 8 more bytes are read after the
            // header.
            byte[] header = new byte[8];
            ReadExactly(header, 0, 8);
            byte[] pkt = new byte[header[6]];
            header.CopyTo(pkt, 0);
            ReadExactly(pkt, 8, pkt.Length - 8);
            return pkt;
        }

        /// <summary>
        /// Builds a packet as the sink would send it: for did 0x01020304 and sid 0xAABB the header
        /// starts 01-02-03-04-AA-BB, and a 14-byte payload gives 22 in byte 6.
        /// </summary>
        void Answer(uint did, ushort sid, params byte[] payload)
        {
            byte[] p = new byte[8 + payload.Length];
            p[0] = (byte)(did >> 24); p[1] = (byte)(did >> 16); p[2] = (byte)(did >> 8); p[3] = (byte)did;
            p[4] = (byte)(sid >> 8); p[5] = (byte)sid;
            p[6] = (byte)p.Length;
            p[7] = seq++;
            payload.CopyTo(p, 8);
            sinkOut.Write(p, 0, p.Length);
            sinkOut.Flush();
            Priv.Pump(400);
        }

        /// <summary>Notification from a device: target (little-endian), type, status.</summary>
        void Notify(uint did, uint target, byte type, byte status)
        {
            // Site 0xFEFE marks the packet as a notification; the target is stored low byte first,
            // so 0xFEFEFEFE goes out as FE-FE-FE-FE, followed by type, status and two zero bytes,
            // 16 bytes in total.
            Answer(did, 0xFEFE, (byte)target, (byte)(target >> 8), (byte)(target >> 16), (byte)(target >> 24), type, status, 0, 0);
        }

        static string Hex(byte[] b, int from, int count)
        {
            // BitConverter.ToString writes uppercase hex pairs separated by dashes, such as
            // "01-02-03-04", which is the form the assertions compare against.
            return BitConverter.ToString(b, from, count);
        }

        // ---- Opening ----

        static void SelectSensor(frmDemoDisplay main, string hex)
        {
            DataGridView grid = Priv.Get<DataGridView>(main, "dgSensorList");
            // Finds the row whose column 1 holds exactly this device ID string and makes that cell
            // current; First throws if no such row exists.
            grid.CurrentCell = grid[1, grid.Rows.Cast<DataGridViewRow>().First(r => hex.Equals(r.Cells[1].Value)).Index];
            Priv.Pump(100);
        }

        [Fact]
        public void Opening_NeedsAnOpenPortAndFollowsTheSelectedSensor()
        {
            frmDemoDisplay main = MainWindow.Create();
            frmAirUpdate window = frmDemoDisplay.new_frmAirUpdate;
            try
            {
                Priv.Pump(800);
                Priv.Get<RadioButton>(main, "rbUSBSink").Checked = true;
                Priv.Pump(300);
                // With the USB sink chosen but no port open yet, the menu command must leave the
                // window closed.
                Priv.Call(main, "airUpdateToolStripMenuItem_Click", main, EventArgs.Empty);
                Assert.False(frmDemoDisplay.frmAirUpdate_IsOpen);
                Assert.False(window.Visible);

                OpenPort();
                // Restarts the sequence numbering at 1 for the two sync packets below.
                seq = 1;
                // Two sync packets from devices ...04 and ...05 on site AA-BB give
                // AutomaticUpdateSensorList two rows to pick from.
                Answer(0x01020304, 0xAABB, 3, 2, 0x19, 0xB4, 2, 1, 0x10, 0, 0, 0, 0, 0);
                Answer(0x01020305, 0xAABB, 3, 2, 0x19, 0xB4, 2, 1, 0x10, 0, 0, 0, 0, 0);
                Priv.Call(main, "AutomaticUpdateSensorList", 0);
                SelectSensor(main, "01-02-03-04");
                Priv.Call(main, "airUpdateToolStripMenuItem_Click", main, EventArgs.Empty);
                Assert.True(window.Visible);
                Assert.Equal("01-02-03-04", Priv.Get<MaskedTextBox>(window, "txtDeviceID2").Text);
                Assert.Equal("AA-BB", Priv.Get<MaskedTextBox>(window, "txtSiteID2").Text);

                SelectSensor(main, "01-02-03-05");                      // Auto Select is ticked
                Assert.Equal("01-02-03-05", Priv.Get<MaskedTextBox>(window, "txtDeviceID2").Text);
                Priv.Get<CheckBox>(window, "chbxAutoSelect2").Checked = false;
                SelectSensor(main, "01-02-03-04");
                // With Auto Select cleared, choosing another sensor in the main window leaves the
                // Air Update fields as they were.
                Assert.Equal("01-02-03-05", Priv.Get<MaskedTextBox>(window, "txtDeviceID2").Text);
            }
            finally
            {
                // The main window and the Air Update window are shared statics, so this resets the
                // window's timers, its open flag and the terminal's parent before disposing the
                // main window.
                Priv.Call(window, "frmAirUpdate_FormClosed", window, null);
                window.Hide();
                frmDemoDisplay.frmAirUpdate_IsOpen = false;
                Priv.Get<TabPage>(main, "tabSerialPort").Controls.Remove(frmDemoDisplay.new_frmTerminal);
                main.Dispose();
            }
        }

        // ---- SenSpot ----

        [Fact]
        public void SenSpot_ReconfigurationGoesFromDongleToUpdated()
        {
            OpenPort();
            Get<MaskedTextBox>("txtDeviceID2").Text = "01-02-03-04";
            Get<MaskedTextBox>("txtSiteID2").Text = "AA-BB";
            Get<CheckBox>("chbxTxInterval2").Checked = true;
            Get<TextBox>("txtTxInterval2").Text = "2";
            Click("btnApply2_Click");

            // The command is addressed to the device with site FE-FE; the Tx period of 2 entered
            // above is carried in byte 17.
            byte[] cmd = Received();
            Assert.Equal("01-02-03-04-FE-FE", Hex(cmd, 0, 6));
            Assert.Equal("FE-FE-FE-FE-F0-04-AA-BB", Hex(cmd, 8, 8));   // target, air config, Tx period selected, site
            Assert.Equal(2, cmd[17]);
            AirUpdateSenSpot info = frmAirUpdate.SenSpot_ARG_List.Single();
            // Once sent, the entry waits in the dongle and is not yet marked updated.
            Assert.True(info.InDongle);
            Assert.False(info.Successfully_Updated);

            // A notification of type 0x01 with status 0 from the device is the success reply that
            // sets Successfully_Updated.
            Notify(0x01020304, 0xFEFEFEFE, 0x01, 0);
            Assert.True(info.Successfully_Updated);
            Click("StatusQuery_timer_Tick");
            // With the only pending entry confirmed, the status query stops the SenSpot packet
            // timer.
            Assert.False(Get<Timer>("SenSpotPKT_timer").Enabled);
            Click("SenSpotListUpdate_timer_Tick");
            Assert.Equal("Updated", Get<DataGridView>("dgAirUpdateList")[0, 0].Value);

            Get<DataGridView>("dgAirUpdateList").Rows[0].Selected = true;
            Click("btnRemFromlist_Click");
            Assert.Empty(frmAirUpdate.SenSpot_ARG_List);
        }

        [Fact]
        public void SenSpot_RefusesWithoutPortOrDeviceOrWithTxPeriodOutOfRange()
        {
            // Checks run in this order: open port, device ID, then the Tx period range; each step
            // passes the one before it.
            Click("btnApply2_Click");
            Assert.Equal("Please Open A Serial Port First", messages.Last());

            OpenPort();
            Click("btnApply2_Click");
            Assert.Equal("Please Choose Device ID", messages.Last());

            Get<MaskedTextBox>("txtDeviceID2").Text = "01-02-03-04";
            Get<CheckBox>("chbxTxInterval2").Checked = true;
            Get<TextBox>("txtTxInterval2").Text = "9";
            Click("btnApply2_Click");
            Assert.StartsWith("Tx Period must be between 1 and 5", messages.Last());
            // A refused apply adds nothing to the list.
            Assert.Empty(frmAirUpdate.SenSpot_ARG_List);
        }

        // ---- SylaTra ----

        [Fact]
        public void SylaTra_GatewaySettingsAreSentAndConfirmed()
        {
            OpenPort();
            Get<MaskedTextBox>("txtDeviceID1").Text = "01-02-03-05";
            Get<CheckBox>("chbxIPAddrwifi").Checked = true;
            Get<TextBox>("txtIPAddress1_wifi").Text = "host.example";
            Get<CheckBox>("chbxPortNowifi").Checked = true;
            Get<TextBox>("txtPortNo1_wifi").Text = "5555";
            Click("btnApply1_Click");

            byte[] cmd = Received();
            Assert.Equal("01-02-03-05-FE-FE", Hex(cmd, 0, 6));
            // Byte 12 is the config code, and byte 13 selects the link type.
            Assert.Equal(0xF0, cmd[12]);
            Assert.Equal(0x01, cmd[13]);   // cellular
            // Code page 28591 maps each byte to the character of the same value, so raw bytes can
            // be searched for: 0x0C is the length 12 of "host.example", and B3 15 is port 5555
            // (0x15B3) stored low byte first.
            Assert.Contains("\x0Chost.example\xB3\x15", Encoding.GetEncoding(28591).GetString(cmd));
            Assert.True(frmAirUpdate.SylaTra_ARG.InDongle);

            // The gateway confirms with notification type 0x01, status 0, which sets the flag and
            // turns lblUpdated1 green on the next air Tx tick.
            Notify(0x01020305, 0xFEFEFEFE, 0x01, 0);
            Assert.True(frmAirUpdate.SylaTra_ARG.Successfully_Updated);
            Click("SylaTraAirTx_timer_Tick");
            Assert.Equal(System.Drawing.Color.Green, Get<Label>("lblUpdated1").ForeColor);
        }

        [Fact]
        public void SylaTra_MissingDeviceIdIsMarkedAndAFailureIsNotConfirmed()
        {
            OpenPort();
            ShowTab("tabSylaTra");
            Click("btnApply1_Click");
            // With no device ID, the window shows the DID_Forgotten1 marker instead of sending
            // anything.
            Assert.True(Get<Label>("DID_Forgotten1").Visible);

            Get<MaskedTextBox>("txtDeviceID1").Text = "01-02-03-09";
            Click("btnApply1_Click");
            // The command has to be read off the link before the reply is sent, but its content
            // does not matter here.
            Received();
            // Notification type 0x02 is treated as a failure: a message box is shown and the
            // update is not confirmed.
            Notify(0x01020309, 0xFEFEFEFE, 0x02, 0);
            Assert.Contains(messages, m => m.Contains("Canot update the flash"));
            Assert.False(frmAirUpdate.SylaTra_ARG.Successfully_Updated);
        }

        // ---- Diagnostic ----

        [Fact]
        public void Diagnostic_ShowsTheTunedDeviceTrafficAndRunsAnInteractiveSession()
        {
            OpenPort();
            ShowTab("tabSylaTraDiag");
            Get<CheckBox>("chbxHex").Checked = true;
            Get<MaskedTextBox>("txtDiagnosticDeviceID").Text = "01-02-03-04";
            // Tuning to ...04 means only that device's packets reach the terminal view.
            Click("button1_Click");                                     // Tune
            // Payload bytes 0x41 0x42 are ASCII "AB" and 0x43 0x44 are "CD", so the text shows
            // which device's packet was displayed.
            Answer(0x01020304, 0xAABB, 3, 2, 0x19, 0xB4, 0x41, 0x42);   // sync
            Answer(0x01020305, 0xAABB, 3, 2, 0x19, 0xB4, 0x43, 0x44);   // another device
            Click("Main_timer_Tick");
            string text = Get<RichTextBox>("rtfAsciiTerminal").Text;
            Assert.Contains("[Tuned to 01-02-03-04]", text);
            Assert.Contains("[HEX-S", text);
            Assert.Contains("AB", text);
            Assert.DoesNotContain("CD", text);

            // With the filter set to notifications, a later sync packet ("EF") from the tuned
            // device no longer appears.
            Get<ComboBox>("cmbxDiagFilter").Text = "Notif";
            Answer(0x01020304, 0xAABB, 3, 2, 0x19, 0xB4, 0x45, 0x46);
            Click("Main_timer_Tick");
            Assert.DoesNotContain("EF", Get<RichTextBox>("rtfAsciiTerminal").Text);

            Click("Interactive_Click");
            byte[] cmd = Received();
            Assert.Equal("01-02-03-04-FE-FE", Hex(cmd, 0, 6));
            Assert.Equal("12-01", Hex(cmd, 12, 2));
            // A notification of type 0x12, status 0x02 targeted at the device itself is the reply
            // that opens the interactive session and enables Send.
            Notify(0x01020304, 0x01020304, 0x12, 0x02);
            Click("SylaTraInterActivePKT_timer_Tick");
            Assert.True(Get<Button>("btnDiagSend").Enabled);

            Get<TextBox>("txtAsciiSend").Text = "status";
            Click("btnDiagSend_Click");
            cmd = Received();
            Assert.Equal("12-03", Hex(cmd, 12, 2));
            // In a session, typed text goes out as a 12-03 command with the ASCII text starting at
            // byte 16.
            Assert.Equal("status", Encoding.ASCII.GetString(cmd, 16, 6));

            Click("btnAsciiClear_Click");
            Assert.Equal("", Get<RichTextBox>("rtfAsciiTerminal").Text);
            Get<MaskedTextBox>("txtDiagnosticDeviceID").Text = "";
            Click("button1_Click");
            Assert.True(Get<Label>("DID_Forgotten3").Visible);
        }

        // ---- Packet generator ----

        [Fact]
        public void PacketGenerator_SendsTheGeneratedCommandNTimes()
        {
            OpenPort();
            Get<MaskedTextBox>("maskedTextBoxToUpdateSylaTraDeviceID").Text = "01-02-03-05";
            Get<MaskedTextBox>("maskedTextBoxToUpdateSylaTraSiteID").Text = "12-34";
            Get<TextBox>("textBoxSylaTraNewTXInterval").Text = "60";
            Click("buttonGenerateSylaTraUpdateInteval_Click");
            Get<TextBox>("textBoxPacketCount").Text = "3";
            Get<TextBox>("textBoxPacketInterval").Text = "50";
            Click("button2_Click");
            Priv.Pump(400);
            for (int i = 0; i < 3; i++)
            {
                byte[] cmd = Received();
                Assert.Equal("01-02-03-05-FE-FE", Hex(cmd, 0, 6));
                // The generated command carries site 12-34 at bytes 14-15 and the interval 60 as
                // 3C-00, low byte first.
                Assert.Equal("F0-40-12-34-3C-00", Hex(cmd, 12, 6));
            }
            // After the requested three sends, the generator timer switches itself off.
            Assert.False(Get<Timer>("PacketGenerator_timer").Enabled);

            // "0G" is not a hex byte, so the send is refused before anything is written.
            Get<RichTextBox>("richTextBoxTXPacket").Text = "01 0G";
            Click("button2_Click");
            Assert.Equal("TX Packet must be hexadecimal bytes", messages.Last());
        }

        // ---- Test console ----

        [Fact]
        public void TestConsole_DownloadWritesTheTestAsCsv()
        {
            OpenPort();
            Get<MaskedTextBox>("EnhancedVibDeviceID").Text = "01-02-03-08";
            Get<MaskedTextBox>("enhancedSiteID").Text = "92-92";
            Get<TextBox>("tstname2").Text = "TEST0001-261213-10:00:00";
            Click("button6_Click");                                     // Download
            byte[] cmd = Received();
            Assert.Equal("01-02-03-08-92-92", Hex(cmd, 0, 6));
            // The 24-character test name is sent as ASCII starting at byte 15, right after the 7
            // bytes checked next.
            Assert.Equal("TEST0001-261213-10:00:00", Encoding.ASCII.GetString(cmd, 15, 24));
            Assert.Equal("01-02-03-08-26-25-01", Hex(cmd, 8, 7));         // device, text packet, '%', one test

            // Text replies begin with the device ID and type 38 (0x26), followed by the message
            // text.
            List<byte> text = new List<byte> { 1, 2, 3, 8, 38 };
            Answer(0x01020308, 0x9292, text.Concat(Encoding.ASCII.GetBytes("SENDING TEST DATA. PLEASE WAIT")).ToArray());
            byte[] block = new byte[72];
            block[0] = 1; block[1] = 2; block[2] = 3; block[3] = 8; block[4] = 31;
            Encoding.ASCII.GetBytes("TEST0001-261213-10:00:00").CopyTo(block, 8);
            // The header block carries the test name at offset 8, the sample count at 36 and the
            // interval at 40; block type 31 is at offset 4.
            block[36] = 32; block[40] = 20;                             // 32 samples, interval 20
            Answer(0x01020308, 0x9292, block);
            for (byte axis = 0; axis < 3; axis++)
            {
                block = new byte[72];
                block[0] = 1; block[1] = 2; block[2] = 3; block[3] = 8; block[4] = 31;
                // Byte 5 selects the axis (0 to 2), and the 32 samples follow as 16-bit values,
                // low byte first, from offset 8.
                block[5] = axis; block[6] = 1;
                for (int i = 0; i < 32; i++)
                    block[8 + 2 * i] = (byte)(16 * (axis + 1));         // 16, 32, 48 counts = 1, 2, 3 mg
                Answer(0x01020308, 0x9292, block);
            }
            string dir = Path.Combine(Directory.GetCurrentDirectory(), "Data", "Log");
            Directory.CreateDirectory(dir);
            // The CSV name is the device ID, two dashes, the test name with its colons removed,
            // and "-UTC".
            string csv = Path.Combine(dir, "01-02-03-08--TEST0001-261213-100000-UTC.csv");
            // An old file is removed before "DATA SENT" arrives, so the read below only succeeds
            // if that reply writes the file again.
            File.Delete(csv);
            Answer(0x01020308, 0x9292, text.Concat(Encoding.ASCII.GetBytes("DATA SENT")).ToArray());

            string[] lines = File.ReadAllLines(csv);
            File.Delete(csv);
            // 33 lines are a header line plus one row for each of the 32 samples; the first row
            // puts the time from "261213-10:00:00" beside the three axis values 1, 2 and 3.
            Assert.Equal(33, lines.Length);
            Assert.Equal("2026-12-13 10:00:00.0000,1,2,3", lines[1]);
            Click("Main_timer_Tick");
            Assert.Contains("Saved data", Get<RichTextBox>("vib_box_txt").Text);

            // A test named with a slash is saved in the log folder, under its name without the slash.
            Answer(0x01020308, 0x9292, text.Concat(Encoding.ASCII.GetBytes("SENDING TEST DATA. PLEASE WAIT")).ToArray());
            block = new byte[72];
            block[0] = 1; block[1] = 2; block[2] = 3; block[3] = 8; block[4] = 31;
            Encoding.ASCII.GetBytes("PIER/01A-261213-10:00:00").CopyTo(block, 8);
            block[36] = 32; block[40] = 20;
            Answer(0x01020308, 0x9292, block);
            csv = Path.Combine(dir, "01-02-03-08--PIER01A-261213-100000-UTC.csv");
            File.Delete(csv);
            Answer(0x01020308, 0x9292, text.Concat(Encoding.ASCII.GetBytes("DATA SENT")).ToArray());
            Assert.Equal(33, File.ReadAllLines(csv).Length);
            File.Delete(csv);
        }

        [Fact]
        public void TestConsole_CommandsNeedADeviceAndSite()
        {
            OpenPort();
            Get<MaskedTextBox>("EnhancedVibDeviceID").Text = "";
            Click("button5_Click");                                     // Show tests
            // The device ID is checked first, so the empty site below is only reported once a
            // device is given.
            Assert.Equal("Please Choose Device ID", messages.Last());
            Get<MaskedTextBox>("EnhancedVibDeviceID").Text = "01-02-03-08";
            Get<MaskedTextBox>("enhancedSiteID").Text = "";
            Click("button9_Click");                                     // Show status
            Assert.Equal("Please Choose Site ID", messages.Last());
            Get<MaskedTextBox>("enhancedSiteID").Text = "92-92";
            Click("Activate_Click");
            // With both IDs filled in, Activate sends its own code in the same 7-byte field that
            // the download command uses.
            Assert.Equal("01-02-03-08-26-45-00", Hex(Received(), 8, 7));
        }
    }
}
