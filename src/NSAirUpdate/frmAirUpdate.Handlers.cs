/*
 * Handles every tab of the air update window: queued SenSpot reconfigurations, one pending SylaTra
 * gateway configuration, the diagnostic terminal with its interactive mode, a raw packet generator
 * and the vibration test console. Packets are built either by BuildNotifCommand or as
 * sensor-format ActualPktStruct packets, and all of them leave through SendToDongle on the serial
 * port owned by the terminal window. Apply and Start handlers send once at once and then start
 * timers that retry until a write succeeds. Other timers poll shared static state
 * (SenSpot_ARG_List, SylaTra_ARG, INTERACTIVE_MODE_STATE, HighPerfVibMKK_ARG, download_pending) to
 * update labels, progress and the next step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

namespace NSAirUpdate
{
    public partial class frmAirUpdate
    {
        /// <summary>
        /// Pre-selection handed over by the main window (IDs and addresses of the selected sensor).
        /// </summary>
        public class AirUpdateInputArg
        {
            public string SenSpot_DeviceID = "";
            public string SenSpot_SiteID = "";
            public string SenSpot_LocalAddr = "";
            public string SenSpot_RepeaterAddr = "";
            public string SenSpot_OPTION_BYTE1 = "";
            public string SenSpot_OPTION_BYTE2 = "";
            public bool IsRepeated = false;
            public string SylaTra_DeviceID = "";
            public string SylaTra_SiteID = "";
            public string Diagnostic_DeviceID = "";
        }

        /// <summary>
        /// These members are static, so the queues, buffers and states are shared by every instance
        /// of the form.
        /// </summary>
        public static class Constants
        {
            /// <summary>
            /// Lines waiting for Main_timer_Tick to draw them. Every reader and writer in this
            /// class locks the list object itself, and the tick swaps the contents out so that
            /// drawing happens outside the lock.
            /// </summary>
            public static List<MyrtfString> AsciiDataToBeShown = new List<MyrtfString>();
            public static List<MyrtfString> HiPerfVibMSGToBeShown = new List<MyrtfString>();

            /// <summary>
            /// The device the diagnostic terminal follows. Tune and Interactive overwrite it with
            /// the dashed hex text of the ID entered, and the interactive timers and Send parse it
            /// again, so it must stay in the four-byte form that HexIDToString produces.
            /// </summary>
            public static string SylaTraDiagDeviceID = "00-00-00-00";
            /// <summary>
            /// The device and site of the last test console command, written by
            /// SendHighPerfVibCommand before it sends.
            /// </summary>
            public static string HighPerfVibDevID = "00-00-00-00";
            public static string HighPerfVibSiteID = "92-92";

            /// <summary>Largest number of tests fetched by one "download all".</summary>
            public static int BLOCK_NUMBER = 32;
            /// <summary>
            /// 262144 = 128 x 2048, which is why Start accepts at most 128 for Num samples; each of
            /// the three axis buffers holds that many floats, 1 MiB apiece.
            /// </summary>
            public const int MAX_HPVIB_SAMPLES = 262144;
            public static float[] hpvib_x_data = new float[MAX_HPVIB_SAMPLES];
            public static float[] hpvib_y_data = new float[MAX_HPVIB_SAMPLES];
            public static float[] hpvib_z_data = new float[MAX_HPVIB_SAMPLES];

            /// <summary>0x01 while the diagnostic device is in interactive mode (set by CPacket).</summary>
            public static int INTERACTIVE_MODE_STATE = 0x00;

            // Air configuration command (NotifPacketClass, type NOTIF_AIR_CONFIG_COMMAND): selection bits
            public const byte SENSPOT_SEL_SITE_ID = 0x01;
            /// <summary>
            /// Each SENSPOT_SEL bit marks one field as selected, and BuildSenSpotPacket ORs them
            /// into the status byte: Site ID plus Tx interval gives 0x01 | 0x04 = 0x05.
            /// </summary>
            public const byte SENSPOT_SEL_LOCAL_ADDR = 0x02;
            public const byte SENSPOT_SEL_TX_INTERVAL = 0x04;
            public const byte SENSPOT_SEL_NEXT_HOP = 0x08;
            public const byte SENSPOT_SEL_OPTION_BYTE1 = 0x10;
            public const byte SENSPOT_SEL_OPTION_BYTE2 = 0x20;
            /// <summary>
            /// This is the whole status byte of the interval command built on the packet generator
            /// tab, not a bit combined with the SenSpot bits.
            /// </summary>
            public const byte SYLATRA_TX_INTERVAL_UPDATE = 0x40;
            /// <summary>
            /// The status byte of the gateway configuration, chosen by the Cellular/WiFi radio
            /// buttons. These are the same numbers as the SenSpot bits but belong to a different
            /// command.
            /// </summary>
            public const byte SYLATRA_CONNECTION_CELLULAR = 0x01;
            public const byte SYLATRA_CONNECTION_WIFI = 0x02;
            /// <summary>
            /// Sent in a one-byte option slot the user left unticked, so an unset value differs
            /// from a real one.
            /// </summary>
            public const byte NOT_SELECTED = 0xFF;

            // Interactive mode command (type NOTIF_SENMAX_INTEACTIVE_COMMAND): request status
            public const byte INTERACTIVE_ENTER = 0x01;
            /// <summary>
            /// The status byte of interactive commands. ENTER is repeated until the device reports
            /// the mode, COMMAND carries a typed text line, and LEAVE ends the session when it
            /// times out.
            /// </summary>
            public const byte INTERACTIVE_COMMAND = 0x03;
            public const byte INTERACTIVE_LEAVE = 0x04;

            // High-performance vibration test console: payload[4] of a text command/reply
            public const byte HPVIB_TEXT_PKT = 38;
            /// <summary>
            /// Each command letter goes out as one ASCII byte right after HPVIB_TEXT_PKT, followed
            /// by a sub-command byte.
            /// </summary>
            public const char HPVIB_CMD_SET_NAME = 'N';
            public const char HPVIB_CMD_START_TEST = 'T';
            public const char HPVIB_CMD_STOP_TEST = 'P';
            public const char HPVIB_CMD_LIST_TESTS = 'L';
            public const char HPVIB_CMD_STATUS = 'S';
            public const char HPVIB_CMD_DELETE_TEST = 'D';
            public const char HPVIB_CMD_DELETE_ALL_TESTS = 'X';
            public const char HPVIB_CMD_ENABLE = 'E';
            public const char HPVIB_CMD_DISABLE = 'F';
            public const char HPVIB_CMD_DELETE_ALL_DEVICES = 'R';
            public const char HPVIB_CMD_DOWNLOAD = '%';
            /// <summary>
            /// These are sub-commands of a '%' download. HPVIB_DOWNLOAD_ONE names a test in its
            /// argument, ZIGBEE carries a block number, and the others carry no argument.
            /// </summary>
            public const int HPVIB_DOWNLOAD_ONE = 1;
            public const int HPVIB_DOWNLOAD_WIFI = 2;
            public const int HPVIB_DOWNLOAD_ZIGBEE = 3;
            public const int HPVIB_DOWNLOAD_EVEN = 4;
            public const int HPVIB_DOWNLOAD_ODD = 5;
        }

        /// <summary>
        /// Because the list is static, the queue and its progress outlive a hidden or closed
        /// window; Load finds pending requests there and restarts the timers.
        /// </summary>
        public static List<AirUpdateSenSpot> SenSpot_ARG_List = new List<AirUpdateSenSpot>();
        /// <summary>
        /// Each Apply or Stop replaces this object as a whole, which also resets its InDongle and
        /// Successfully_Updated flags.
        /// </summary>
        public static AirUpdateSylaTra SylaTra_ARG = new AirUpdateSylaTra();
        public static AirUpdateDiagnostic Diagnostic_ARG = new AirUpdateDiagnostic();
        public static EnhancedDeviceTestArg EnhancedDeviceTest_ARG = new EnhancedDeviceTestArg();
        public static HighPerfVibMKKArg HighPerfVibMKK_ARG = new HighPerfVibMKKArg();
        /// <summary>1 while another block of a "download all" has to be requested, 2 once requested.</summary>
        public static int download_pending = 0;

        /// <summary>
        /// Every command this class builds shares this counter. It starts at 0, so the first packet
        /// gets 1, and as a byte it wraps from 255 back to 0 in the default unchecked context.
        /// </summary>
        private static byte TxSeqNo = 0;
        /// <summary>
        /// Blink phases of the two In Air labels, flipped on each status tick.
        /// </summary>
        private bool SenSpotInAirBlink = false;
        private bool SylaTraInAirBlink = false;
        /// <summary>
        /// Packets the generator still has to send; the count goes down only on successful writes.
        /// </summary>
        private int PacketGeneratorRemaining = 0;
        private byte[] PacketGeneratorPacket = null;
        /// <summary>
        /// The time of the last SylaTra Apply, shown as elapsed seconds in the In Air tooltip.
        /// </summary>
        private DateTime SylaTraStartTime = DateTime.Now;

        //  --------------------------------------------------------
        //  Helpers
        //  --------------------------------------------------------

        /// <summary>
        /// Wire-order bytes of a hex ID such as "01-02-03-04" or "AA-BB".
        /// </summary>
        private static bool TryParseHexID(string text, int byteCount, out List<byte> id)
        {
            id = new List<byte>();
            // Dashes and spaces are stripped first, so "01-02-03-04", "01 02 03 04" and "01020304"
            // all give 01,02,03,04. The text must then have exactly two digits per byte, so
            // "1-2-3-4" fails. On any failure id is an empty list, never null.
            string hex = (text ?? "").Replace("-", "").Replace(" ", "").Trim();
            if (hex.Length != byteCount * 2)
                return false;
            for (int i = 0; i < byteCount; i++)
            {
                byte b;
                // Each pair is parsed without a 0x prefix. A non-hex pair such as "G1" clears what
                // was already collected, so callers never see a partial ID.
                if (!byte.TryParse(hex.Substring(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out b))
                {
                    id.Clear();
                    return false;
                }
                id.Add(b);
            }
            return true;
        }

        private static string HexIDToString(List<byte> id)
        {
            // The inverse of TryParseHexID: upper-case dashed text such as "0A-1B-2C-3D". This
            // text is also the equality key between queued requests.
            return BitConverter.ToString(id.ToArray());
        }

        private static bool TryParseByte(string text, out byte value)
        {
            // Accepts decimal 0 to 255 with surrounding spaces allowed. "256" or an empty text
            // fails and leaves value at 0.
            return byte.TryParse((text ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
        }

        private static byte NextSeqNo()
        {
            TxSeqNo++;
            return TxSeqNo;
        }

        private static bool IsPortOpen()
        {
            // The terminal window owns the port. A null or closed port makes every send in this
            // class return false without writing.
            SerialPort port = NSSerialTerminal.frmTerminal.comport;
            return port != null && port.IsOpen;
        }

        /// <summary>
        /// Tells the user to open the serial port when it is closed.
        /// </summary>
        private bool CheckPortOpen()
        {
            if (IsPortOpen())
                return true;
            MessageBox.Show("Please Open A Serial Port First", "AirUpdate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        /// <summary>
        /// Writes one packet to the USB sink as it is: its length byte delimits it, as on the receive side.
        /// </summary>
        private static bool SendToDongle(byte[] pkt)
        {
            // Empty packets and a closed port are refused. The bool lets the timers retry on the
            // next tick, because InDongle is set only when this returns true.
            if (pkt == null || pkt.Length == 0 || !IsPortOpen())
                return false;
            NSSerialTerminal.frmTerminal.comport.Write(pkt, 0, pkt.Length);
            return true;
        }

        /// <summary>
        /// A notification-format command (SID 0xFEFE) for the device whose wire-order ID is given.
        /// </summary>
        private static byte[] BuildNotifCommand(List<byte> deviceID, byte notifType, byte status, byte reserved2, byte reserved3, List<byte> options)
        {
            // deviceID needs at least four bytes or ToUInt32 throws; every caller in this class
            // checks for exactly four. ToUInt32 reads in machine byte order, so on a little-endian
            // PC 01-02-03-04 becomes 0x04030201. The sequence number is taken once per packet
            // built.
            NSMyParser.CPacket.NotifPacketClass pkt = new NSMyParser.CPacket.NotifPacketClass(
                BitConverter.ToUInt32(deviceID.ToArray(), 0), NSMyParser.CPacket.Constants.NOTIFICATION_SITE_ID, 16, NextSeqNo(), 0xFEFEFEFE);
            pkt.notif_type = notifType;
            pkt.notif_status = status;
            pkt.reserved2 = reserved2;
            pkt.reserved3 = reserved3;
            // Options follow the fixed header. The SylaTra Apply checks them against
            // NOTIFICATION_OPTION_LENGTH before calling here.
            pkt.AddList(options);
            return pkt.getAllBytes();
        }

        private static void AddString(List<byte> buf, string text)
        {
            // Writes length-prefixed ASCII: "abc" becomes 03 61 62 63, and an empty or null text
            // becomes a single 00. Text over 255 bytes is cut to 255 so the prefix stays right.
            // Encoding.ASCII writes non-ASCII characters as '?'.
            byte[] str = Encoding.ASCII.GetBytes(text ?? "");
            buf.Add((byte)Math.Min(str.Length, 255));
            for (int i = 0; i < str.Length && i < 255; i++)
                buf.Add(str[i]);
        }

        private static void AddIPAddress(List<byte> buf, string text)
        {
            // Always appends exactly four bytes: "192.168.1" gives C0 A8 01 00. A part that is
            // empty or over 255 becomes 0, because TryParseByte leaves 0 on failure. Spaces from
            // the masked boxes are removed first, so "192.168.  1.  5" still reads 192,168,1,5.
            string[] parts = (text ?? "").Replace(" ", "").Split('.');
            for (int i = 0; i < 4; i++)
            {
                byte b = 0;
                if (i < parts.Length)
                    TryParseByte(parts[i], out b);
                buf.Add(b);
            }
        }

        private static void FilterDigits(KeyPressEventArgs e)
        {
            // Control keys such as Backspace must pass or the box could not be edited; any other
            // non-digit key is swallowed.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private static void FilterHexDigits(KeyPressEventArgs e)
        {
            if (!Uri.IsHexDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }

        private static void ShowStatus(Label inDongle, Label inAir, Label updated, bool isInDongle, bool isInAir, bool isUpdated)
        {
            // Green marks a stage reached and gray one not reached; all three labels are written
            // on every call.
            inDongle.ForeColor = isInDongle ? Color.Green : Color.Gray;
            inAir.ForeColor = isInAir ? Color.Green : Color.Gray;
            updated.ForeColor = isUpdated ? Color.Green : Color.Gray;
        }

        //  --------------------------------------------------------
        //  Form
        //  --------------------------------------------------------
        /// <summary>
        /// Reconfiguration needs the USB sink, which is not there in Server mode.
        /// </summary>
        private void ShowAvailability()
        {
            // In Server mode the three tabs show their not-available pictures instead of the
            // controls. This is checked on Load and on every activation, since the data source can
            // change while the window is hidden.
            bool remote = NSDemoDisplay.frmDemoDisplay.Variables.SelectedDataSource == NSDemoDisplay.frmDemoDisplay.Constants.REMOTE_DATA_SOURCE;
            picSenspotNotAvailbale.Visible = remote;
            picSylatraNotAvailbale.Visible = remote;
            picDiagnosticNotAvailbale.Visible = remote;
            gBxSenspot.Visible = !remote;
            gBxSylatra.Visible = !remote;
            gBxDiagnostic.Visible = !remote;
        }

        private void frmAirUpdate_Load(object sender, EventArgs e)
        {
            ShowAvailability();
            // Copies the designer's checkbox state into the shared flags so they agree before any
            // CheckedChanged fires.
            Diagnostic_ARG.showHex = chbxHex.Checked;
            Diagnostic_ARG.showText = chbxText.Checked;
            // IP settings apply to WiFi only.
            chkbxIPSettings.Enabled = rbwifi.Checked;
            ShowStatus(lblInDongle2, lblInAir2, lblUpdated2, false, false, false);
            ShowStatus(lblInDongle1, lblInAir1, lblUpdated1, false, false, false);
            RefreshAirUpdateList();

            // MainTimer and the list refresh always run. The SenSpot send and status timers start
            // only when the static queue already has entries.
            MainTimer.Start();
            SenSpotListUpdate_timer.Start();
            if (SenSpot_ARG_List.Count > 0)
            {
                SenSpotPKT_timer.Start();
                SenSpotAirTx_timer.Start();
                StatusQuery_timer.Start();
            }
        }

        private void frmAirUpdate_Activated(object sender, EventArgs e)
        {
            ShowAvailability();
            RefreshAirUpdateList();
            // The main window clears InDongle when it shows the window again: hand those requests over again
            foreach (AirUpdateSenSpot info in SenSpot_ARG_List)
            {
                // One request that is neither in the dongle nor confirmed is enough to restart all
                // three timers. StatusQuery_timer stops them again once everything is confirmed.
                if (!info.InDongle && !info.Successfully_Updated)
                {
                    SenSpotPKT_timer.Start();
                    SenSpotAirTx_timer.Start();
                    StatusQuery_timer.Start();
                    break;
                }
            }
        }

        private void frmAirUpdate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The main window keeps one instance and shows it again, so a user close only hides it
            NSDemoDisplay.frmDemoDisplay.frmAirUpdate_IsOpen = false;
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Any other close reason lets the close go ahead, and FormClosed then stops every
                // timer.
                e.Cancel = true;
                Hide();
            }
        }

        private void frmAirUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Every timer of the form is stopped so no tick runs against closed controls.
            MainTimer.Stop();
            StatusQuery_timer.Stop();
            SenSpotAirTx_timer.Stop();
            SenSpotPKT_timer.Stop();
            SenSpotListUpdate_timer.Stop();
            SylaTraPKT_timer.Stop();
            SylaTraAirTx_timer.Stop();
            SylaTraInterActivePKT_timer.Stop();
            SylaTraInterActiveInit_timer.Stop();
            InterActiveGrandTimer.Stop();
            PacketGenerator_timer.Stop();
            PacketSchedulerMK_timer.Stop();
            progressBar_timer.Stop();
        }

        //  --------------------------------------------------------
        //  SenSpot tab
        //  --------------------------------------------------------

        /// <summary>
        /// Reads the SenSpot tab into a new AirUpdateSenSpot.
        /// </summary>
        public AirUpdateSenSpot GetFormAirUpdateInfo()
        {
            // Each field is set only when its text parses. An unreadable Device ID leaves DeviceID
            // empty, which btnApply2_Click rejects; an unreadable address leaves 0.
            AirUpdateSenSpot info = new AirUpdateSenSpot();
            List<byte> id;
            if (TryParseHexID(txtDeviceID2.Text, 4, out id))
                info.DeviceID = id;
            if (TryParseHexID(txtSiteID2.Text, 2, out id))
                info.SiteID = id;
            byte value;
            if (TryParseByte(txtLocalAddr2.Text, out value))
                info.LocalAddr = value;
            if (TryParseByte(txtTxInterval2.Text, out value))
                info.TxInterval = value;
            if (TryParseByte(txtRepeaterAddr2.Text, out value))
                info.NextHopAddr = value;
            // Option bytes are held as lists of zero or one value here; the packet and the list
            // use the last entry.
            if (TryParseByte(txtSensorOPTION_BYTE1.Text, out value))
                info.OPTION_BYTE1.Add(value);
            if (TryParseByte(txtSensorOPTION_BYTE2.Text, out value))
                info.OPTION_BYTE2.Add(value);
            info.SiteIDSelected = chbxSiteID2.Checked;
            info.LocalAddrSelected = chbxLocalAddr2.Checked;
            info.TxIntervalSelected = chbxTxInterval2.Checked;
            info.NextHopAddrSelected = chbxRepeaterAddr2.Checked;
            // A ticked option box counts only while it is enabled, and it is enabled only when a
            // sensor-specific type is chosen.
            info.OPTION_BYTE1Selected = chbxSensorOPTION_BYTE1.Enabled && chbxSensorOPTION_BYTE1.Checked;
            info.OPTION_BYTE2Selected = chbxSensorOPTION_BYTE2.Enabled && chbxSensorOPTION_BYTE2.Checked;
            info.IsRepeated = chbxRouting2.Checked;
            info.DeviceType = cmbxSensorSpecific.Text.Trim();
            return info;
        }

        /// <summary>
        /// Shows the sensor-specific part of an AirUpdateSenSpot on the SenSpot tab.
        /// </summary>
        public void RefreshSenSpotTabInfo(AirUpdateSenSpot info)
        {
            chbxRouting2.Checked = info.IsRepeated;
            // Only vibration sensors report option bytes and a trigger threshold step
            bool isVibration = (info.DeviceType != null && info.DeviceType.IndexOf("Vibration", StringComparison.OrdinalIgnoreCase) >= 0)
                || info.TriggerTresholdStep != 0;
            if (isVibration)
                cmbxSensorSpecific.SelectedIndex = 0;
            else
                cmbxSensorSpecific.SelectedIndex = -1;
            // Also called directly, because setting SelectedIndex to the value it already has
            // raises no SelectedIndexChanged.
            SetSensorSpecificControls(isVibration);
            if (info.OPTION_BYTE1.Count > 0)
                txtSensorOPTION_BYTE1.Text = info.OPTION_BYTE1[info.OPTION_BYTE1.Count - 1].ToString();
            if (info.OPTION_BYTE2.Count > 0)
                txtSensorOPTION_BYTE2.Text = info.OPTION_BYTE2[info.OPTION_BYTE2.Count - 1].ToString();
            // The step has no field of its own on the tab, so it is shown only as a tooltip.
            toolTipAddresses.SetToolTip(txtSensorOPTION_BYTE1, "Trigger threshold step: " + info.TriggerTresholdStep.ToString());
        }

        private void SetSensorSpecificControls(bool enabled)
        {
            chbxSensorOPTION_BYTE1.Enabled = enabled;
            chbxSensorOPTION_BYTE2.Enabled = enabled;
            txtSensorOPTION_BYTE1.Enabled = enabled;
            txtSensorOPTION_BYTE2.Enabled = enabled;
        }

        private static byte[] BuildSenSpotPacket(AirUpdateSenSpot info)
        {
            // The option-byte bits are set only when a value was parsed, so a ticked but empty
            // Spec field is not marked as selected.
            byte selection = 0;
            if (info.SiteIDSelected) selection |= Constants.SENSPOT_SEL_SITE_ID;
            if (info.LocalAddrSelected) selection |= Constants.SENSPOT_SEL_LOCAL_ADDR;
            if (info.TxIntervalSelected) selection |= Constants.SENSPOT_SEL_TX_INTERVAL;
            if (info.NextHopAddrSelected) selection |= Constants.SENSPOT_SEL_NEXT_HOP;
            if (info.OPTION_BYTE1Selected && info.OPTION_BYTE1.Count > 0) selection |= Constants.SENSPOT_SEL_OPTION_BYTE1;
            if (info.OPTION_BYTE2Selected && info.OPTION_BYTE2.Count > 0) selection |= Constants.SENSPOT_SEL_OPTION_BYTE2;

            // All five option bytes are always sent in this order, selected or not, and missing
            // option values go as 0. The selection bits mark which of them are selected.
            List<byte> options = new List<byte>();
            options.Add(info.LocalAddr);
            options.Add(info.TxInterval);
            options.Add(info.NextHopAddr);
            options.Add(info.OPTION_BYTE1.Count > 0 ? info.OPTION_BYTE1[info.OPTION_BYTE1.Count - 1] : (byte)0);
            options.Add(info.OPTION_BYTE2.Count > 0 ? info.OPTION_BYTE2[info.OPTION_BYTE2.Count - 1] : (byte)0);
            // The site ID has no option slot. Its two bytes go in reserved2 and reserved3, in
            // typed order, or as 0,0 when the ID is not two bytes.
            byte site_hi = info.SiteID.Count == 2 ? info.SiteID[0] : (byte)0;
            byte site_lo = info.SiteID.Count == 2 ? info.SiteID[1] : (byte)0;
            return BuildNotifCommand(info.DeviceID, NSMyParser.CPacket.Constants.NOTIF_AIR_CONFIG_COMMAND, selection, site_hi, site_lo, options);
        }

        /// <summary>
        /// Apply: queues the reconfiguration of the sensor and hands it to the dongle.
        /// </summary>
        private void btnApply2_Click(object sender, EventArgs e)
        {
            // The checks run in this order: port, device ID, site ID (only if selected), Tx
            // interval (only if selected). The first failure shows a message and queues nothing.
            if (!CheckPortOpen())
                return;
            AirUpdateSenSpot info = GetFormAirUpdateInfo();
            if (info.DeviceID.Count != 4)
            {
                MessageBox.Show("Please Choose Device ID", "AirUpdate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (info.SiteIDSelected && info.SiteID.Count != 2)
            {
                MessageBox.Show("Please Choose Site ID", "AirUpdate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Allows 1 to 5 steps of 6 s, that is 6 to 30 s.
            if (info.TxIntervalSelected && (info.TxInterval < 1 || info.TxInterval > 5))
            {
                MessageBox.Show("Tx Period must be between 1 and 5 (x 6s)", "AirUpdate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A new request for the same device replaces the one still pending
            for (int i = SenSpot_ARG_List.Count - 1; i >= 0; i--)
            {
                // Requests are matched by their dashed hex text. Confirmed ones stay as history,
                // so a device can appear once as Updated and once as pending. Walking backwards
                // keeps the remaining indices valid while removing.
                if (!SenSpot_ARG_List[i].Successfully_Updated && HexIDToString(SenSpot_ARG_List[i].DeviceID) == HexIDToString(info.DeviceID))
                    SenSpot_ARG_List.RemoveAt(i);
            }
            // The elapsed column counts from this moment.
            info.StartTime = DateTime.Now;
            SenSpot_ARG_List.Add(info);
            RefreshAirUpdateList();

            // Sends at once instead of waiting for the first timer tick.
            SenSpotPKT_timer_Tick(sender, e);
            SenSpotPKT_timer.Start();
            SenSpotAirTx_timer.Start();
            StatusQuery_timer.Start();
        }

        private void btnStop2_Click(object sender, EventArgs e)
        {
            // Only the timers stop; queued entries stay, and Activated or Load restarts the timers
            // while any entry is unsent.
            SenSpotPKT_timer.Stop();
            SenSpotAirTx_timer.Stop();
            StatusQuery_timer.Stop();
            ShowStatus(lblInDongle2, lblInAir2, lblUpdated2, false, false, false);
        }

        /// <summary>
        /// Hands every pending request not yet in the dongle to the dongle.
        /// </summary>
        private void SenSpotPKT_timer_Tick(object sender, EventArgs e)
        {
            // A request becomes InDongle only after a successful write, and a failed write is
            // tried again on the next tick. Entries already in the dongle are not resent.
            foreach (AirUpdateSenSpot info in SenSpot_ARG_List)
            {
                if (!info.Successfully_Updated && !info.InDongle && info.DeviceID.Count == 4)
                {
                    if (SendToDongle(BuildSenSpotPacket(info)))
                        info.InDongle = true;
                }
            }
        }

        /// <summary>
        /// Blinks "In Air" while a request is on its way to the sensor.
        /// </summary>
        private void SenSpotAirTx_timer_Tick(object sender, EventArgs e)
        {
            AirUpdateSenSpot info = GetSelectedSenSpot();
            if (info == null)
            {
                ShowStatus(lblInDongle2, lblInAir2, lblUpdated2, false, false, false);
                return;
            }
            // The phase flips on every tick, so In Air flashes while a request is in the dongle
            // but unconfirmed and stays green once it is updated.
            SenSpotInAirBlink = !SenSpotInAirBlink;
            bool inAir = info.InDongle && !info.Successfully_Updated;
            // For example, in the dongle and not updated: In Dongle green, In Air alternating,
            // Updated gray. Once updated, all three are green.
            ShowStatus(lblInDongle2, lblInAir2, lblUpdated2, info.InDongle || info.Successfully_Updated, info.Successfully_Updated || (inAir && SenSpotInAirBlink), info.Successfully_Updated);
        }

        /// <summary>
        /// Stops the transmit timers once every queued request is confirmed.
        /// </summary>
        private void StatusQuery_timer_Tick(object sender, EventArgs e)
        {
            // An empty queue counts as all updated and also stops the timers.
            bool allUpdated = true;
            foreach (AirUpdateSenSpot info in SenSpot_ARG_List)
            {
                if (!info.Successfully_Updated)
                    allUpdated = false;
            }
            if (allUpdated)
            {
                SenSpotPKT_timer.Stop();
                SenSpotAirTx_timer.Stop();
                StatusQuery_timer.Stop();
                // One last paint, so the labels show the final state after the blinking timer has
                // stopped.
                SenSpotAirTx_timer_Tick(sender, e);
            }
        }

        private void SenSpotListUpdate_timer_Tick(object sender, EventArgs e)
        {
            RefreshAirUpdateList();
        }

        /// <summary>
        /// The request of the selected row of the list, or the last one queued.
        /// </summary>
        private AirUpdateSenSpot GetSelectedSenSpot()
        {
            if (SenSpot_ARG_List.Count == 0)
                return null;
            // Row i shows SenSpot_ARG_List[i] because RefreshAirUpdateList keeps them in step. The
            // bounds check covers a row index past the list, and with no current row the newest
            // request is used.
            if (dgAirUpdateList.CurrentRow != null && dgAirUpdateList.CurrentRow.Index < SenSpot_ARG_List.Count)
                return SenSpot_ARG_List[dgAirUpdateList.CurrentRow.Index];
            return SenSpot_ARG_List[SenSpot_ARG_List.Count - 1];
        }

        /// <summary>
        /// Shows SenSpot_ARG_List in the list, one row per request, coloured by its status.
        /// </summary>
        private void RefreshAirUpdateList()
        {
            // Rows are trimmed or added at the end until they match the list count, so row i
            // always mirrors list entry i.
            while (dgAirUpdateList.Rows.Count > SenSpot_ARG_List.Count)
                dgAirUpdateList.Rows.RemoveAt(dgAirUpdateList.Rows.Count - 1);
            while (dgAirUpdateList.Rows.Count < SenSpot_ARG_List.Count)
                dgAirUpdateList.Rows.Add();

            for (int i = 0; i < SenSpot_ARG_List.Count; i++)
            {
                AirUpdateSenSpot info = SenSpot_ARG_List[i];
                DataGridViewRow row = dgAirUpdateList.Rows[i];
                TimeSpan elapsed = DateTime.Now - info.StartTime;
                // Pending rows show elapsed time as hours:minutes:seconds, with hours not wrapped
                // at 24: 26 h 5 min 3 s gives "26:05:03". Confirmed rows show "Updated".
                SetCell(row, ElapsedTime.Index, info.Successfully_Updated ? "Updated" : ((int)elapsed.TotalHours).ToString("00") + ":" + elapsed.Minutes.ToString("00") + ":" + elapsed.Seconds.ToString("00"));
                SetCell(row, DeviceID.Index, HexIDToString(info.DeviceID));
                // Unselected fields show empty, although BuildSenSpotPacket still sends their
                // values.
                SetCell(row, SiteID.Index, info.SiteIDSelected ? HexIDToString(info.SiteID) : "");
                SetCell(row, TxInterval.Index, info.TxIntervalSelected ? info.TxInterval.ToString() : "");
                SetCell(row, LocalAddr.Index, info.LocalAddrSelected ? info.LocalAddr.ToString() : "");
                SetCell(row, NextHubAddr.Index, info.NextHopAddrSelected ? info.NextHopAddr.ToString() : "");
                SetCell(row, Spec1.Index, info.OPTION_BYTE1Selected && info.OPTION_BYTE1.Count > 0 ? info.OPTION_BYTE1[info.OPTION_BYTE1.Count - 1].ToString() : "");
                SetCell(row, Spec2.Index, info.OPTION_BYTE2Selected && info.OPTION_BYTE2.Count > 0 ? info.OPTION_BYTE2[info.OPTION_BYTE2.Count - 1].ToString() : "");
                // Green means confirmed, yellow means in the dongle, and white means still waiting
                // to be handed over.
                Color back = info.Successfully_Updated ? Color.LightGreen : (info.InDongle ? Color.LightYellow : Color.White);
                // Cells and colour are written only when they change, so a tick that changes
                // nothing leaves the grid untouched.
                if (row.DefaultCellStyle.BackColor != back)
                    row.DefaultCellStyle.BackColor = back;
            }
        }

        private static void SetCell(DataGridViewRow row, int column, string value)
        {
            // The static Equals also handles a null cell value.
            if (!Equals(row.Cells[column].Value, value))
                row.Cells[column].Value = value;
        }

        private void btnRemFromlist_Click(object sender, EventArgs e)
        {
            // Indices are sorted and removed from the highest down, so selected rows 1 and 3
            // remove entry 3 and then entry 1, and neither removal shifts the other.
            List<int> rows = new List<int>();
            foreach (DataGridViewRow row in dgAirUpdateList.SelectedRows)
                rows.Add(row.Index);
            rows.Sort();
            for (int i = rows.Count - 1; i >= 0; i--)
            {
                // Skips a selected grid row that has no list entry.
                if (rows[i] < SenSpot_ARG_List.Count)
                    SenSpot_ARG_List.RemoveAt(rows[i]);
            }
            RefreshAirUpdateList();
            // Repaints the status labels for whichever request is now selected.
            SenSpotAirTx_timer_Tick(sender, e);
        }

        /// <summary>
        /// All: selects every row of the list.
        /// </summary>
        private void button1_Click_1(object sender, EventArgs e)
        {
            dgAirUpdateList.SelectAll();
        }

        private void chbxAutoSelect2_CheckedChanged(object sender, EventArgs e)
        {
            // Only ticking the box passes the main window's Arg to RefreshArgs; unticking leaves
            // the fields as they are.
            if (chbxAutoSelect2.Checked)
                RefreshArgs(NSDemoDisplay.frmDemoDisplay.Arg);
        }

        private void cmbxSensorSpecific_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any chosen type enables the option controls, and SelectedIndex -1 disables them.
            SetSensorSpecificControls(cmbxSensorSpecific.SelectedIndex >= 0);
        }

        private void txtLocalAddr2_TextChanged(object sender, EventArgs e)
        {
            byte value;
            // Red marks text that is not a number from 0 to 255, such as "300"; the box stays
            // editable.
            txtLocalAddr2.ForeColor = TryParseByte(txtLocalAddr2.Text, out value) ? SystemColors.WindowText : Color.Red;
        }

        private void txtLocalAddr2_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            FilterDigits(e);
        }

        private void txtRepeaterAddr2_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            FilterDigits(e);
        }

        private void txtSensorOPTION_BYTE1_KeyPress(object sender, KeyPressEventArgs e)
        {
            FilterDigits(e);
        }

        private void txtSensorOPTION_BYTE2_KeyPress(object sender, KeyPressEventArgs e)
        {
            FilterDigits(e);
        }

        private void txtSiteID2_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {
            // Shows the hint for 3 s, 20 px above the box.
            toolTipAddresses.Show("Site ID: hexadecimal digits, e.g. 02-02", txtSiteID2, 0, -20, 3000);
        }

        private void lblInAir2_Click(object sender, EventArgs e)
        {
            // Clicking forces a status repaint, which also advances the blink phase.
            SenSpotAirTx_timer_Tick(sender, e);
        }

        //  --------------------------------------------------------
        //  SylaTra tab
        //  --------------------------------------------------------

        /// <summary>
        /// The option bytes of the gateway configuration: connection (cellular or WiFi) then remote host.
        /// Unticked text fields are sent empty, unticked choices as NOT_SELECTED.
        /// </summary>
        private List<byte> BuildSylaTraOptions()
        {
            // Cellular layout: band byte, APN, user name, password. WiFi layout: SSID, security
            // type byte, key, IP mode byte, then IP, netmask, gateway and DNS as four bytes each.
            // Both layouts end with the remote host string and a two-byte port.
            List<byte> options = new List<byte>();
            if (rBCellular.Checked)
            {
                // A chosen band sends its index. If the text was typed instead, its position in
                // Items is used; text not in the list gives IndexOf -1, which the byte cast turns
                // into 0xFF, the same as NOT_SELECTED.
                options.Add(chbxFrequencyBand.Checked && cmbxFrequencyBand.SelectedIndex >= 0 ? (byte)cmbxFrequencyBand.SelectedIndex
                    : (chbxFrequencyBand.Checked ? (byte)cmbxFrequencyBand.Items.IndexOf(cmbxFrequencyBand.Text) : Constants.NOT_SELECTED));
                AddString(options, chbxAPNName.Checked ? txtAPNName.Text : "");
                AddString(options, chbxUserName.Checked ? txtUserName.Text : "");
                // The user-name box gates the password too, so both go or neither does.
                AddString(options, chbxUserName.Checked ? txtPassword.Text : "");
            }
            else
            {
                AddString(options, chbxSSID.Checked ? txtSSID.Text : "");
                int secType = cmbxSecType.Items.IndexOf(cmbxSecType.Text);
                // An unticked box, or a security type not found in the list, sends NOT_SELECTED.
                options.Add(chkbx_WLAN_Security.Checked && secType >= 0 ? (byte)secType : Constants.NOT_SELECTED);
                // The key goes only while its box is enabled, that is, while the security type is
                // not "Open".
                AddString(options, chkbx_WLAN_Security.Checked && txtKeyNum.Enabled ? txtKeyNum.Text : "");
                // Sends 1 for DHCP, 0 for static, and NOT_SELECTED when IP settings are unticked.
                if (chkbxIPSettings.Checked)
                    options.Add(rbDHCP.Checked ? (byte)1 : (byte)0);
                else
                    options.Add(Constants.NOT_SELECTED);
                // The four addresses are always appended, 16 bytes, even when their boxes are
                // disabled, so the layout after them stays fixed.
                AddIPAddress(options, maskedIP.Text);
                AddIPAddress(options, maskedNM.Text);
                AddIPAddress(options, maskedGW.Text);
                AddIPAddress(options, maskedDNS.Text);
            }
            AddString(options, chbxIPAddrwifi.Checked ? txtIPAddress1_wifi.Text : "");
            // The port goes little-endian: 8080 = 0x1F90 is sent as 90 1F, and an unticked or
            // unparsable port sends 00 00. With every box unticked, the cellular list is 1 + 1 + 1
            // + 1 + 1 + 2 = 7 bytes.
            ushort port = 0;
            if (chbxPortNowifi.Checked)
                ushort.TryParse(txtPortNo1_wifi.Text.Trim(), out port);
            options.Add((byte)(port & 0xFF));
            options.Add((byte)(port >> 8));
            return options;
        }

        /// <summary>
        /// Apply: sends the gateway settings; the Updated notification confirms them.
        /// </summary>
        private void btnApply1_Click(object sender, EventArgs e)
        {
            if (!CheckPortOpen())
                return;
            List<byte> deviceID;
            // The Forgotten markers are set on every click, so a corrected field clears its
            // marker.
            bool forgotten = !TryParseHexID(txtDeviceID1.Text, 4, out deviceID);
            DID_Forgotten1.Visible = forgotten;
            if (forgotten)
                return;
            List<byte> siteID;
            // The site ID is checked only when its box is ticked.
            forgotten = chbxSiteID1.Checked && !TryParseHexID(txtSiteID1.Text, 2, out siteID);
            SID_Forgotten.Visible = forgotten;
            if (forgotten)
                return;

            byte onDuration = Constants.NOT_SELECTED;
            byte onPeriod = Constants.NOT_SELECTED;
            // Unticked values go as NOT_SELECTED. A ticked box whose text is not 0 to 255 stops
            // the Apply.
            if (chbxOnDuration.Checked && !TryParseByte(txtOnDuration.Text, out onDuration))
            {
                MessageBox.Show("Param 1 must be a number from 0 to 254", "AirUpdate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (chbxOnPeriod1.Checked && !TryParseByte(txtOnPeriod1.Text, out onPeriod))
            {
                MessageBox.Show("Param 2 must be a number from 0 to 254", "AirUpdate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The options are built and measured before anything is sent, so an over-long
            // configuration is never queued.
            List<byte> options = BuildSylaTraOptions();
            if (options.Count > NSMyParser.CPacket.Constants.NOTIFICATION_OPTION_LENGTH)
            {
                lblWarning.Text = "The settings are too long for one command";
                lblWarning.Visible = true;
                return;
            }
            byte connection = rBCellular.Checked ? Constants.SYLATRA_CONNECTION_CELLULAR : Constants.SYLATRA_CONNECTION_WIFI;

            // A fresh object starts with InDongle and Successfully_Updated cleared, so the new
            // settings go through In Dongle again.
            SylaTra_ARG = new AirUpdateSylaTra();
            SylaTra_ARG.DeviceID = deviceID;
            // The status byte carries the connection type, and reserved2 and reserved3 carry the
            // two parameters.
            SylaTra_ARG.Packet = BuildNotifCommand(deviceID, NSMyParser.CPacket.Constants.NOTIF_AIR_CONFIG_COMMAND, connection, onDuration, onPeriod, options);
            SylaTraStartTime = DateTime.Now;

            // Sends at once instead of waiting for the first tick.
            SylaTraPKT_timer_Tick(sender, e);
            SylaTraPKT_timer.Start();
            SylaTraAirTx_timer.Start();
        }

        private void btnStop1_Click(object sender, EventArgs e)
        {
            SylaTraPKT_timer.Stop();
            SylaTraAirTx_timer.Stop();
            // The fresh object has Packet null, so any tick still running sends nothing.
            SylaTra_ARG = new AirUpdateSylaTra();
            ShowStatus(lblInDongle1, lblInAir1, lblUpdated1, false, false, false);
        }

        /// <summary>
        /// Hands the gateway settings to the dongle until it has them.
        /// </summary>
        private void SylaTraPKT_timer_Tick(object sender, EventArgs e)
        {
            // Writes until one write succeeds, then waits. The timer stops once the gateway is
            // confirmed.
            if (SylaTra_ARG.Packet != null && !SylaTra_ARG.InDongle && !SylaTra_ARG.Successfully_Updated)
            {
                if (SendToDongle(SylaTra_ARG.Packet))
                    SylaTra_ARG.InDongle = true;
            }
            if (SylaTra_ARG.Successfully_Updated)
                SylaTraPKT_timer.Stop();
        }

        /// <summary>
        /// Shows In Dongle -> In Air -> Updated for the gateway settings.
        /// </summary>
        private void SylaTraAirTx_timer_Tick(object sender, EventArgs e)
        {
            SylaTraInAirBlink = !SylaTraInAirBlink;
            bool inAir = SylaTra_ARG.InDongle && !SylaTra_ARG.Successfully_Updated;
            ShowStatus(lblInDongle1, lblInAir1, lblUpdated1, SylaTra_ARG.InDongle || SylaTra_ARG.Successfully_Updated,
                SylaTra_ARG.Successfully_Updated || (inAir && SylaTraInAirBlink), SylaTra_ARG.Successfully_Updated);
            // The tooltip counts whole seconds since Apply; the timer stops once the settings are
            // confirmed.
            TimeSpan elapsed = DateTime.Now - SylaTraStartTime;
            toolTip1.SetToolTip(lblInAir1, "Elapsed: " + ((int)elapsed.TotalSeconds).ToString() + " s");
            if (SylaTra_ARG.Successfully_Updated)
                SylaTraAirTx_timer.Stop();
        }

        private void rBCellular_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the tab page in step with the radio buttons.
            tabCntrlCellularorWifi.SelectedTab = rBCellular.Checked ? tpCellular : tpWiFi;
            chkbxIPSettings.Enabled = !rBCellular.Checked;
        }

        private void SetStaticIPControls()
        {
            // The address boxes are editable only when IP settings are ticked and Static IP is
            // chosen; DHCP or an unticked box disables them.
            bool staticIP = chkbxIPSettings.Checked && rbSTATIC_IP.Checked;
            gbTCPIP.Enabled = staticIP;
            IP_Label.Enabled = staticIP;
            NM_label.Enabled = staticIP;
            GW_Label.Enabled = staticIP;
            DNS_Label.Enabled = staticIP;
            maskedIP.Enabled = staticIP;
            maskedNM.Enabled = staticIP;
            maskedGW.Enabled = staticIP;
            maskedDNS.Enabled = staticIP;
        }

        private void rbDHCP_CheckedChanged(object sender, EventArgs e)
        {
            SetStaticIPControls();
        }

        private void chkbxIPSettings_CheckedChanged(object sender, EventArgs e)
        {
            rbDHCP.Enabled = chkbxIPSettings.Checked;
            rbSTATIC_IP.Enabled = chkbxIPSettings.Checked;
            SetStaticIPControls();
        }

        private void cmbxSecType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string secType = cmbxSecType.Text;
            // Any type other than "Open" needs a key. WEP types label it KeyNumber and the others
            // Password.
            txtKeyNum.Enabled = secType != "Open";
            password_keynum_label.Enabled = txtKeyNum.Enabled;
            password_keynum_label.Text = secType.StartsWith("WEP") ? "KeyNumber: " : "Password: ";
        }

        /// <summary>
        /// Warns when the cellular settings no longer fit in one command.
        /// </summary>
        private void txtUserName_TextChanged(object sender, EventArgs e)
        {
            // Rebuilds the whole option list on each change only to measure it against
            // NOTIFICATION_OPTION_LENGTH.
            lblWarning.Visible = BuildSylaTraOptions().Count > NSMyParser.CPacket.Constants.NOTIFICATION_OPTION_LENGTH;
            if (lblWarning.Visible)
                lblWarning.Text = "The settings are too long for one command";
        }

        private void txtOnDuration_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            FilterDigits(e);
        }

        private void txtOnPeriod1_KeyPress_1(object sender, KeyPressEventArgs e)
        {
            FilterDigits(e);
        }

        //  --------------------------------------------------------
        //  Diagnostic tab
        //  --------------------------------------------------------

        /// <summary>
        /// Shows the queued diagnostic and test console lines.
        /// </summary>
        private void Main_timer_Tick(object sender, EventArgs e)
        {
            List<MyrtfString> lines;
            lock (Constants.AsciiDataToBeShown)
            {
                // The queue is copied and cleared under its lock and drawn after the lock is
                // released, so writers wait only for the copy.
                lines = new List<MyrtfString>(Constants.AsciiDataToBeShown);
                Constants.AsciiDataToBeShown.Clear();
            }
            // The filter "Notif" keeps lines whose prefix contains "-N ", "Sync" keeps the others,
            // and any other text shows everything.
            string filter = cmbxDiagFilter.Text;
            foreach (MyrtfString line in lines)
            {
                if (line == null)
                    continue;
                bool isNotif = line.prefix.Contains("-N ");
                if ((filter == "Notif" && !isNotif) || (filter == "Sync" && isNotif))
                    continue;
                AppendLine(rtfAsciiTerminal, line, chbxAutoScroll.Checked);
            }

            lock (Constants.HiPerfVibMSGToBeShown)
            {
                // Test console lines are not filtered and always scroll to the end.
                lines = new List<MyrtfString>(Constants.HiPerfVibMSGToBeShown);
                Constants.HiPerfVibMSGToBeShown.Clear();
            }
            foreach (MyrtfString line in lines)
            {
                if (line != null)
                    AppendLine(vib_box_txt, line, true);
            }
        }

        private static void AppendLine(RichTextBox box, MyrtfString line, bool scroll)
        {
            // An empty selection at the end gets the colour before AppendText, so the new text
            // takes that colour and earlier lines keep theirs.
            box.SelectionStart = box.TextLength;
            box.SelectionLength = 0;
            box.SelectionColor = line.color;
            box.AppendText(line.prefix + line.content + Environment.NewLine);
            if (scroll)
            {
                box.SelectionStart = box.TextLength;
                box.ScrollToCaret();
            }
        }

        /// <summary>
        /// Tune: shows the traffic of the device entered.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            List<byte> id;
            // Changes only which device the terminal follows; nothing is sent.
            if (!GetDiagnosticDeviceID(out id))
                return;
            Constants.SylaTraDiagDeviceID = HexIDToString(id);
            MyrtfString str = new MyrtfString();
            str.color = Color.Green;
            // The marker goes through the queue rather than straight to the box, so it appears
            // after the lines already waiting.
            str.prefix = "[Tuned to " + Constants.SylaTraDiagDeviceID + "]";
            lock (Constants.AsciiDataToBeShown)
            {
                Constants.AsciiDataToBeShown.Add(str);
            }
        }

        private void btnAsciiClear_Click(object sender, EventArgs e)
        {
            rtfAsciiTerminal.Clear();
        }

        private void btnAsciiCopy_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText throws on an empty string, so an empty terminal copies nothing.
            if (rtfAsciiTerminal.TextLength > 0)
                Clipboard.SetText(rtfAsciiTerminal.Text);
        }

        private void chbxHex_CheckedChanged(object sender, EventArgs e)
        {
            Diagnostic_ARG.showHex = chbxHex.Checked;
        }

        private void chbxText_CheckedChanged(object sender, EventArgs e)
        {
            Diagnostic_ARG.showText = chbxText.Checked;
        }

        private void chbxAutoScroll_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking scrolls to the end at once; unticking leaves the view where it is.
            if (chbxAutoScroll.Checked)
            {
                rtfAsciiTerminal.SelectionStart = rtfAsciiTerminal.TextLength;
                rtfAsciiTerminal.ScrollToCaret();
            }
        }

        /// <summary>
        /// The filter applies to the lines shown from now on.
        /// </summary>
        private void cmbxDiagFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Written straight to the box, so it can appear before queued lines that the next tick
            // draws under the new filter.
            MyrtfString str = new MyrtfString();
            str.color = Color.Green;
            str.prefix = "[Filter: " + cmbxDiagFilter.Text + "]";
            AppendLine(rtfAsciiTerminal, str, chbxAutoScroll.Checked);
        }

        private bool GetDiagnosticDeviceID(out List<byte> id)
        {
            // The Forgotten marker is shown exactly while the ID does not parse.
            bool valid = TryParseHexID(txtDiagnosticDeviceID.Text, 4, out id);
            DID_Forgotten3.Visible = !valid;
            return valid;
        }

        private static byte[] BuildInteractiveCommand(List<byte> id, byte request, string command)
        {
            List<byte> options = new List<byte>();
            // A null command sends no option bytes. Text goes as ASCII, so "AB" is sent as 41 42.
            if (command != null)
                options.AddRange(Encoding.ASCII.GetBytes(command));
            return BuildNotifCommand(id, NSMyParser.CPacket.Constants.NOTIF_SENMAX_INTEACTIVE_COMMAND, request, 0, 0, options);
        }

        /// <summary>
        /// Interactive: asks the device to enter interactive mode (again every 5 s until notification 0x12
        /// says it has); the session ends after InterActiveGrandTimer.
        /// </summary>
        private void Interactive_Click(object sender, EventArgs e)
        {
            if (!CheckPortOpen())
                return;
            List<byte> id;
            if (!GetDiagnosticDeviceID(out id))
                return;
            // Stored so that the retry, send and leave steps all address this device even if the
            // box is edited later.
            Constants.SylaTraDiagDeviceID = HexIDToString(id);
            // Cleared so the retry timer keeps sending ENTER until the device reports interactive
            // mode.
            Constants.INTERACTIVE_MODE_STATE = 0x00;
            SendToDongle(BuildInteractiveCommand(id, Constants.INTERACTIVE_ENTER, null));
            SylaTraInterActiveInit_timer.Start();
            SylaTraInterActivePKT_timer.Start();
            // Stop followed by Start restarts the session countdown from its full interval.
            InterActiveGrandTimer.Stop();
            InterActiveGrandTimer.Start();
        }

        private void SylaTraInterActiveInit_timer_Tick(object sender, EventArgs e)
        {
            List<byte> id;
            // Retrying stops once the device is interactive or the stored ID no longer parses.
            if (Constants.INTERACTIVE_MODE_STATE == 0x01 || !TryParseHexID(Constants.SylaTraDiagDeviceID, 4, out id))
            {
                SylaTraInterActiveInit_timer.Stop();
                return;
            }
            SendToDongle(BuildInteractiveCommand(id, Constants.INTERACTIVE_ENTER, null));
        }

        /// <summary>
        /// Follows the interactive state reported by the device.
        /// </summary>
        private void SylaTraInterActivePKT_timer_Tick(object sender, EventArgs e)
        {
            bool interactive = Constants.INTERACTIVE_MODE_STATE == 0x01;
            // Send is enabled only while the device reports interactive mode.
            btnDiagSend.Enabled = interactive;
            btnStartInteractive.BackColor = interactive ? Color.LightGreen : SystemColors.Control;
            if (interactive)
                SylaTraInterActiveInit_timer.Stop();
        }

        /// <summary>
        /// Ends the interactive session.
        /// </summary>
        private void InterActiveGrandTimer_Tick(object sender, EventArgs e)
        {
            SylaTraInterActiveInit_timer.Stop();
            SylaTraInterActivePKT_timer.Stop();
            List<byte> id;
            // LEAVE goes only if the device had entered the mode; the state is cleared either way.
            if (Constants.INTERACTIVE_MODE_STATE == 0x01 && TryParseHexID(Constants.SylaTraDiagDeviceID, 4, out id))
                SendToDongle(BuildInteractiveCommand(id, Constants.INTERACTIVE_LEAVE, null));
            Constants.INTERACTIVE_MODE_STATE = 0x00;
            btnDiagSend.Enabled = false;
            btnStartInteractive.BackColor = SystemColors.Control;
        }

        private void btnDiagSend_Click(object sender, EventArgs e)
        {
            if (!CheckPortOpen() || txtAsciiSend.Text.Length == 0)
                return;
            List<byte> id;
            // Sends to the device stored by the last Tune or Interactive, not the one now in the
            // text box.
            if (!TryParseHexID(Constants.SylaTraDiagDeviceID, 4, out id))
                return;
            // The line is echoed and cleared only after a successful write, so a failed send keeps
            // the text for another try.
            if (SendToDongle(BuildInteractiveCommand(id, Constants.INTERACTIVE_COMMAND, txtAsciiSend.Text)))
            {
                MyrtfString str = new MyrtfString();
                str.color = Color.Green;
                str.prefix = "[SENT] ";
                str.content = txtAsciiSend.Text;
                AppendLine(rtfAsciiTerminal, str, chbxAutoScroll.Checked);
                txtAsciiSend.Clear();
            }
        }

        private void txtAsciiSend_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Suppressing the key keeps the Enter out of the box. It sends only while Send is
                // enabled.
                e.SuppressKeyPress = true;
                if (btnDiagSend.Enabled)
                    btnDiagSend_Click(sender, e);
            }
        }

        private void tabSylaTraDiag_MouseClick(object sender, MouseEventArgs e)
        {
            txtDiagnosticDeviceID.Focus();
        }

        //  --------------------------------------------------------
        //  Packet generator tab
        //  --------------------------------------------------------
        private static bool TryParseHexPacket(string text, out byte[] pkt)
        {
            pkt = null;
            StringBuilder hex = new StringBuilder();
            // Accepts hex digits separated by whitespace, '-' or ','. Any other character,
            // including the x of 0x, rejects the whole text. "FE 01,0A-ff" gives FE 01 0A FF.
            foreach (char c in text ?? "")
            {
                if (Uri.IsHexDigit(c))
                    hex.Append(c);
                else if (!char.IsWhiteSpace(c) && c != '-' && c != ',')
                    return false;
            }
            // Empty input is rejected, and so is an odd digit count, which would leave one digit
            // without a partner.
            if (hex.Length == 0 || hex.Length % 2 != 0)
                return false;
            pkt = new byte[hex.Length / 2];
            for (int i = 0; i < pkt.Length; i++)
                pkt[i] = byte.Parse(hex.ToString(i * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return true;
        }

        /// <summary>
        /// Start: sends the TX packet Packet Count times, one every Packet Interval ms.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            if (!CheckPortOpen())
                return;
            byte[] pkt;
            if (!TryParseHexPacket(richTextBoxTXPacket.Text, out pkt))
            {
                MessageBox.Show("TX Packet must be hexadecimal bytes", "AirUpdate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            int count, interval;
            if (!int.TryParse(textBoxPacketCount.Text.Trim(), out count) || count < 1)
            {
                MessageBox.Show("Packet Count must be a positive number", "AirUpdate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!int.TryParse(textBoxPacketInterval.Text.Trim(), out interval) || interval < 1)
            {
                MessageBox.Show("Packet Interval must be a positive number of msec", "AirUpdate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The first packet goes out at once, and the timer starts only if more remain. A count
            // of 3 at 500 ms sends one now and the other two on ticks 500 ms apart.
            PacketGeneratorPacket = pkt;
            PacketGeneratorRemaining = count;
            PacketGenerator_timer.Interval = interval;
            PacketGenerator_timer_Tick(sender, e);
            if (PacketGeneratorRemaining > 0)
            {
                PacketGenerator_timer.Start();
                // Start stays disabled during a run; Stop or the last packet enables it again.
                button2.Enabled = false;
            }
        }

        private void buttonStop_Click(object sender, EventArgs e)
        {
            PacketGenerator_timer.Stop();
            // Zeroing the count makes any tick already queued send nothing.
            PacketGeneratorRemaining = 0;
            button2.Enabled = true;
        }

        private void PacketGenerator_timer_Tick(object sender, EventArgs e)
        {
            // The count goes down only on successful writes. The run ends when none remain or the
            // port closes.
            if (PacketGeneratorRemaining > 0 && PacketGeneratorPacket != null && SendToDongle(PacketGeneratorPacket))
            {
                PacketGeneratorRemaining--;
            }
            if (PacketGeneratorRemaining <= 0 || !IsPortOpen())
            {
                PacketGenerator_timer.Stop();
                button2.Enabled = true;
            }
        }

        private void textBoxPacketCount_TextChanged(object sender, EventArgs e)
        {
            int count;
            // Red marks text that is not a whole number or is negative. 0 stays black, but Start
            // asks for at least 1.
            textBoxPacketCount.ForeColor = int.TryParse(textBoxPacketCount.Text.Trim(), out count) && count >= 0 ? SystemColors.WindowText : Color.Red;
        }

        /// <summary>
        /// Generate: puts the transmission interval update command of a SylaTra into the TX packet.
        /// </summary>
        private void buttonGenerateSylaTraUpdateInteval_Click(object sender, EventArgs e)
        {
            List<byte> deviceID, siteID;
            if (!TryParseHexID(maskedTextBoxToUpdateSylaTraDeviceID.Text, 4, out deviceID))
            {
                MessageBox.Show("Please Choose Device ID", "AirUpdate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!TryParseHexID(maskedTextBoxToUpdateSylaTraSiteID.Text, 2, out siteID))
            {
                MessageBox.Show("Please Choose Site ID", "AirUpdate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ushort interval;
            // Accepts 1 to 65535 seconds. The value goes little-endian, so 300 = 0x012C becomes 2C
            // 01.
            if (!ushort.TryParse(textBoxSylaTraNewTXInterval.Text.Trim(), out interval) || interval == 0)
            {
                MessageBox.Show("Transmission Interval must be a positive number of seconds", "AirUpdate", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            List<byte> options = new List<byte>();
            options.Add((byte)(interval & 0xFF));
            options.Add((byte)(interval >> 8));
            // Uses status byte SYLATRA_TX_INTERVAL_UPDATE and puts the site ID in reserved2 and
            // reserved3, first typed byte first.
            byte[] pkt = BuildNotifCommand(deviceID, NSMyParser.CPacket.Constants.NOTIF_AIR_CONFIG_COMMAND,
                Constants.SYLATRA_TX_INTERVAL_UPDATE, siteID[0], siteID[1], options);
            // Written as space-separated hex, which TryParseHexPacket reads back. The packet is
            // only shown here; sending it needs Start.
            richTextBoxTXPacket.Text = BitConverter.ToString(pkt).Replace("-", " ");
            // Empty count and interval boxes get defaults of one packet and the timer's current
            // interval.
            if (textBoxPacketCount.Text.Trim().Length == 0)
                textBoxPacketCount.Text = "1";
            if (textBoxPacketInterval.Text.Trim().Length == 0)
                textBoxPacketInterval.Text = PacketGenerator_timer.Interval.ToString();
        }

        private void maskedTextBoxToUpdateSylaTraDeviceID_KeyPress(object sender, KeyPressEventArgs e)
        {
            FilterHexDigits(e);
        }

        private void maskedTextBoxToUpdateSylaTraSiteID_KeyPress(object sender, KeyPressEventArgs e)
        {
            FilterHexDigits(e);
        }

        //  --------------------------------------------------------
        //  Test console (high-performance vibration)
        //  --------------------------------------------------------

        /// <summary>
        /// Sends one test console command to the device and site entered; the replies come back
        /// as text packets (CheckHighPerfVibPktMKK).
        /// </summary>
        private bool SendHighPerfVibCommand(char command, int subCommand, List<byte> args)
        {
            if (!CheckPortOpen())
                return false;
            List<byte> deviceID, siteID;
            if (!TryParseHexID(EnhancedVibDeviceID.Text, 4, out deviceID))
            {
                MessageBox.Show("Please Choose Device ID", "Test Console", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (!TryParseHexID(enhancedSiteID.Text, 2, out siteID))
            {
                MessageBox.Show("Please Choose Site ID", "Test Console", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            // The IDs are stored before sending, so they change even if the write then fails.
            Constants.HighPerfVibDevID = HexIDToString(deviceID);
            Constants.HighPerfVibSiteID = HexIDToString(siteID);
            EnhancedDeviceTest_ARG.DID_hex = Constants.HighPerfVibDevID;
            EnhancedDeviceTest_ARG.SID_hex = Constants.HighPerfVibSiteID;

            // Builds a sensor-format packet without routing. The site ID takes the first typed
            // byte as its low byte, so "92-92" gives 0x9292 and "01-02" gives 0x0201.
            NSMyParser.CPacket.ActualPktStruct pkt = new NSMyParser.CPacket.ActualPktStruct(
                BitConverter.ToUInt32(deviceID.ToArray(), 0), (ushort)(siteID[0] | (siteID[1] << 8)),
                NSMyParser.CPacket.Constants.SENSOR_HEADER_LENGTH_NO_ROUT, NextSeqNo(), 0, 0, 0, 0);
            // Payload: the device ID again, HPVIB_TEXT_PKT, the command letter, the sub-command
            // byte, then the arguments. A subCommand over 255 keeps only its low byte.
            pkt.AddList(deviceID);
            pkt.AddByte(Constants.HPVIB_TEXT_PKT);
            pkt.AddByte((byte)command);
            pkt.AddByte((byte)subCommand);
            pkt.AddList(args);
            byte[] bytes = pkt.getAllBytes();
            if (!SendToDongle(bytes))
                return false;

            // Recorded only after a successful write.
            HighPerfVibMKK_ARG.command = command;
            HighPerfVibMKK_ARG.sub_command = subCommand;
            richTextBoxTXPacketMKK.Text = BitConverter.ToString(bytes).Replace("-", " ");
            MyrtfString str = new MyrtfString();
            str.color = Color.Green;
            str.prefix = "[SENT] ";
            // The echo shows the command letter, then the sub-command digits ('T' with 0 gives
            // "T0"), then the argument text with its NUL padding removed.
            str.content = command.ToString() + subCommand.ToString() + (args != null && args.Count > 0 ? " " + Encoding.ASCII.GetString(args.ToArray()).Replace("\0", "") : "");
            AppendLine(vib_box_txt, str, true);
            return true;
        }

        private static List<byte> AsciiArg(string text, int length)
        {
            // Builds a fixed-length field: longer text is cut and shorter text is padded with 0,
            // so "abc" at length 5 gives 61 62 63 00 00.
            List<byte> arg = new List<byte>(Encoding.ASCII.GetBytes(text ?? ""));
            if (arg.Count > length)
                arg.RemoveRange(length, arg.Count - length);
            while (arg.Count < length)
                arg.Add(0);
            return arg;
        }

        /// <summary>
        /// Start: creates and starts a test named prefix-yyMMdd-HH:mm:ss (UTC start time).
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            byte samples, interval;
            ushort delay;
            // Samples count in units of 2048 and must fit the axis buffers, so 1 to 262144 / 2048
            // = 128.
            if (!TryParseByte(num_samp1.Text, out samples) || samples == 0 || samples * 2048 > Constants.MAX_HPVIB_SAMPLES)
            {
                MessageBox.Show("Num samples must be from 1 to " + (Constants.MAX_HPVIB_SAMPLES / 2048).ToString() + " (x 2048)", "Test Console", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!TryParseByte(intervalBOX.Text, out interval) || interval == 0)
            {
                MessageBox.Show("Interval must be from 1 to 255 (x 0.1ms)", "Test Console", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (!ushort.TryParse(start_delay.Text.Trim(), out delay))
            {
                MessageBox.Show("Start delay must be a number of seconds", "Test Console", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // The name is the first 8 characters of the test name padded with '_', a dash, and the
            // UTC start time (now plus the delay). "Pump" gives "Pump____-" plus 15 characters, 24
            // in all, exactly the AsciiArg length.
            string name = Test_name.Text.Trim().PadRight(8, '_').Substring(0, 8) + "-" +
                DateTime.UtcNow.AddSeconds(delay).ToString("yyMMdd-HH:mm:ss", CultureInfo.InvariantCulture);
            // Arguments: the 24-byte name, samples, interval, the delay little-endian (600 s =
            // 0x0258 gives 58 02), then the positions of the two combo box texts, or 0 when a text
            // is not found. That makes 30 bytes.
            List<byte> args = AsciiArg(name, 24);
            args.Add(samples);
            args.Add(interval);
            args.Add((byte)(delay & 0xFF));
            args.Add((byte)(delay >> 8));
            args.Add((byte)Math.Max(0, comboBox1.Items.IndexOf(comboBox1.Text)));
            args.Add((byte)Math.Max(0, comboBox2.Items.IndexOf(comboBox2.Text)));
            if (SendHighPerfVibCommand(Constants.HPVIB_CMD_START_TEST, 0, args))
                tstname2.Text = name;
        }

        /// <summary>
        /// Stop: stops the running test.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            SendHighPerfVibCommand(Constants.HPVIB_CMD_STOP_TEST, 0, null);
        }

        /// <summary>
        /// Show tests.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            SendHighPerfVibCommand(Constants.HPVIB_CMD_LIST_TESTS, 0, null);
        }

        /// <summary>
        /// Clear the messages.
        /// </summary>
        private void button5_Click_1(object sender, EventArgs e)
        {
            vib_box_txt.Clear();
        }

        /// <summary>
        /// Set Name: names the device.
        /// </summary>
        private void button5_Click_2(object sender, EventArgs e)
        {
            if (devName.Text.Trim().Length == 0)
                return;
            // The device name field is 16 bytes, padded or cut.
            SendHighPerfVibCommand(Constants.HPVIB_CMD_SET_NAME, 0, AsciiArg(devName.Text.Trim(), 16));
        }

        /// <summary>
        /// Download: fetches the test named; CheckHighPerfVibPktMKK writes it to Data\Log.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            if (tstname2.Text.Trim().Length == 0)
                return;
            // Clears the download state so progress starts fresh and no block-by-block download
            // continues.
            HighPerfVibMKK_ARG.get_state = 0;
            download_pending = 0;
            // Progress is shown only when the command was written.
            if (SendHighPerfVibCommand(Constants.HPVIB_CMD_DOWNLOAD, Constants.HPVIB_DOWNLOAD_ONE, AsciiArg(tstname2.Text.Trim(), 24)))
                StartDownloadProgress();
        }

        /// <summary>
        /// Delete: deletes the test named.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            if (tstname2.Text.Trim().Length == 0)
                return;
            SendHighPerfVibCommand(Constants.HPVIB_CMD_DELETE_TEST, 0, AsciiArg(tstname2.Text.Trim(), 24));
        }

        private void button7_Click_1(object sender, EventArgs e)
        {
            if (MessageBox.Show("Delete all tests of the device?", "Test Console", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                SendHighPerfVibCommand(Constants.HPVIB_CMD_DELETE_ALL_TESTS, 0, null);
        }

        /// <summary>
        /// Show status.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            SendHighPerfVibCommand(Constants.HPVIB_CMD_STATUS, 0, null);
        }

        private void Activate_Click(object sender, EventArgs e)
        {
            SendHighPerfVibCommand(Constants.HPVIB_CMD_ENABLE, 0, null);
        }

        private void button11_Click(object sender, EventArgs e)
        {
            SendHighPerfVibCommand(Constants.HPVIB_CMD_DISABLE, 0, null);
        }

        private void button10_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Delete all devices?", "Test Console", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                SendHighPerfVibCommand(Constants.HPVIB_CMD_DELETE_ALL_DEVICES, 0, null);
        }

        /// <summary>
        /// DA_Zigbee: downloads every test, one block after the other (PacketSchedulerMK_timer
        /// requests the next block once CheckHighPerfVibPktMKK sets download_pending).
        /// </summary>
        private void button12_Click_1(object sender, EventArgs e)
        {
            if (!CheckPortOpen())
                return;
            // download_counter selects the block to request, and 0 starts from the first.
            download_counter = 0;
            HighPerfVibMKK_ARG.get_state = 0;
            // State 1 makes the immediate tick request block 0 and move on to state 2.
            download_pending = 1;
            PacketSchedulerMK_timer_Tick(sender, e);
            PacketSchedulerMK_timer.Start();
            StartDownloadProgress();
        }

        private void dawiff_but_Click(object sender, EventArgs e)
        {
            download_pending = 0;
            if (SendHighPerfVibCommand(Constants.HPVIB_CMD_DOWNLOAD, Constants.HPVIB_DOWNLOAD_WIFI, null))
                StartDownloadProgress();
        }

        /// <summary>
        /// Download All (Even).
        /// </summary>
        private void download_all_wifi_Click(object sender, EventArgs e)
        {
            download_pending = 0;
            if (SendHighPerfVibCommand(Constants.HPVIB_CMD_DOWNLOAD, Constants.HPVIB_DOWNLOAD_EVEN, null))
                StartDownloadProgress();
        }

        private void download_all_odd_Click(object sender, EventArgs e)
        {
            download_pending = 0;
            if (SendHighPerfVibCommand(Constants.HPVIB_CMD_DOWNLOAD, Constants.HPVIB_DOWNLOAD_ODD, null))
                StartDownloadProgress();
        }

        /// <summary>
        /// Requests the next block of a "download all" when the previous one is written.
        /// </summary>
        private void PacketSchedulerMK_timer_Tick(object sender, EventArgs e)
        {
            // State 1 means a block is due. Its number goes as one byte, and download_pending then
            // becomes 2 while waiting, or 0 if the write failed. At 2 the timer keeps running and
            // does nothing until the state changes.
            if (download_pending == 1)
            {
                List<byte> args = new List<byte>();
                args.Add((byte)download_counter);
                if (SendHighPerfVibCommand(Constants.HPVIB_CMD_DOWNLOAD, Constants.HPVIB_DOWNLOAD_ZIGBEE, args))
                    download_pending = 2;
                else
                    download_pending = 0;
            }
            // State 0 ends the run and stops the timer.
            if (download_pending == 0)
                PacketSchedulerMK_timer.Stop();
        }

        private void StartDownloadProgress()
        {
            // This text stays until the download state reaches 2.
            progressLabel.Text = "Discovering devices. Please wait...";
            progressLabel.Visible = true;
            progressBar.Value = 0;
            progressBar.Visible = true;
            progressBar_timer.Start();
        }

        private void progressBar_timer_Tick(object sender, EventArgs e)
        {
            bool finished = false;
            if (HighPerfVibMKK_ARG.get_state == 2 && HighPerfVibMKK_ARG.test_len > 0)
            {
                // The slowest axis sets the progress, and the long product avoids int overflow.
                // For x 1000, y 900 and z 950 of 2000, 900 x 100 / 2000 = 45 %.
                int received = Math.Min(HighPerfVibMKK_ARG.x_sampes_received_so_far,
                    Math.Min(HighPerfVibMKK_ARG.y_sampes_received_so_far, HighPerfVibMKK_ARG.z_sampes_received_so_far));
                progressBar.Value = Math.Max(0, Math.Min(100, (int)((long)received * 100 / HighPerfVibMKK_ARG.test_len)));
                // During a download all the label also shows the block: counter 4 of 32 gives
                // "(5/32)".
                progressLabel.Text = "Downloading " + HighPerfVibMKK_ARG.test_name.Replace("\0", "") +
                    (download_pending != 0 ? " (" + (download_counter + 1).ToString() + "/" + Constants.BLOCK_NUMBER.ToString() + ")" : "");
                // A single download ends when every axis has the full length; a download all ends
                // only once download_pending is back to 0.
                finished = download_pending == 0 && received >= HighPerfVibMKK_ARG.test_len;
            }
            else if (HighPerfVibMKK_ARG.get_state == 0 && download_pending == 0 && progressBar.Value > 0)
            {
                // A return to state 0 with nothing pending after progress has begun also counts as
                // done; a bar still at 0 keeps waiting.
                finished = true;
            }
            if (finished)
            {
                progressBar.Value = 100;
                progressBar_timer.Stop();
                progressBar.Visible = false;
                progressLabel.Visible = false;
            }
        }

        private void PrograssBar_Click(object sender, EventArgs e)
        {
            // Clicking the progress text hides a finished or abandoned download progress
            if (HighPerfVibMKK_ARG.get_state != 2 && download_pending == 0)
            {
                progressBar_timer.Stop();
                progressBar.Visible = false;
                progressLabel.Visible = false;
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {
        }

        private void tstname2_TextChanged(object sender, EventArgs e)
        {
        }

        private void maskedTextBox1_MaskInputRejected(object sender, MaskInputRejectedEventArgs e)
        {
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void label14_Click_1(object sender, EventArgs e)
        {
        }

        private void label15_Click(object sender, EventArgs e)
        {
        }

        private void label16_Click(object sender, EventArgs e)
        {
        }

        private void label18_Click_1(object sender, EventArgs e)
        {
        }

        private void lebel27_Click(object sender, EventArgs e)
        {
        }

        private void tabPage2_Click(object sender, EventArgs e)
        {
        }

        private void button7_Paint(object sender, PaintEventArgs e)
        {
            // Designer-wired paint event: the button draws itself.
        }
    }
}
