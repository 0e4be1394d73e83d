/*
 * Fills a Windows Forms window with device IDs, site IDs and addresses, and turns received packets
 * into display lines and capture files. The constructor fills the masked boxes from an
 * AirUpdateInputArg. RefreshArgs copies later updates, but only for the groups whose auto-select
 * box is checked. The static packet checks compare each parsed packet's device or site ID with hex
 * IDs held in Constants and queue coloured lines into shared lists there. CheckHighPerfVibPktMKK
 * also runs a state machine in HighPerfVibMKK_ARG that collects three axes of sample blocks into
 * shared arrays and writes them to a CSV file when the device reports the transfer is done.
 */
#define ENABLE_LOG
#define CONFIG_OFFLINE
#define ENABLE_LOG_PKTS
#define SILHOUETTE_II

#undef MKK_TEST

using System;
using System.ComponentModel;
using System.Drawing;
using System.Text ;


using System.Windows.Forms;

using System.Globalization;
using System.IO;

namespace NSAirUpdate
{
    public partial class frmAirUpdate : Form
    {
        /// <summary>
        /// Container for components created with the form; the designer code adds to it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabSylaTra;
        private System.Windows.Forms.TabPage tabSenSpot;
        private System.Windows.Forms.TabPage tabSylaTraDiag;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RichTextBox rtfAsciiTerminal;
        private System.Windows.Forms.Button btnAsciiClear;
        private System.Windows.Forms.Button btnAsciiCopy;
        private System.Windows.Forms.Timer MainTimer;
        private System.Windows.Forms.Button btnSelect;
        private System.Windows.Forms.Button btnApply1;
        private System.Windows.Forms.Button btnStop1;
        private System.Windows.Forms.Button btnApply2;
        private System.Windows.Forms.Button btnStop2;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolTip toolTipAddresses;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblUpdated2;
        private System.Windows.Forms.Label lblInAir2;
        private System.Windows.Forms.Label lblInDongle2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label lblUpdated1;
        private System.Windows.Forms.Label lblInAir1;
        private System.Windows.Forms.Label lblInDongle1;
        private System.Windows.Forms.Timer StatusQuery_timer;
        private System.Windows.Forms.Timer SenSpotAirTx_timer;
        private System.Windows.Forms.Timer SylaTraPKT_timer;
        private System.Windows.Forms.Timer SylaTraAirTx_timer;
        private System.Windows.Forms.CheckBox chbxRouting2;
        private System.Windows.Forms.Timer SenSpotPKT_timer;
        private System.Windows.Forms.CheckBox chbxRouting1;
        private System.Windows.Forms.CheckBox chbxHex;
        private System.Windows.Forms.CheckBox chbxText;
        /// <summary>
        /// Gates RefreshArgs: only while checked does a new diagnostic device ID replace the box's
        /// contents.
        /// </summary>
        private System.Windows.Forms.CheckBox chbxAutoSelect3;
        private System.Windows.Forms.Timer SenSpotListUpdate_timer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnDiagSend;
        private System.Windows.Forms.Timer SylaTraInterActivePKT_timer;
        private System.Windows.Forms.Button btnStartInteractive;
        private System.Windows.Forms.Label DID_Forgotten3;
        /// <summary>
        /// Masked to four pairs in the constructor and filled from the diagnostic device ID
        /// argument.
        /// </summary>
        private System.Windows.Forms.MaskedTextBox txtDiagnosticDeviceID;
        private System.Windows.Forms.Timer SylaTraInterActiveInit_timer;
        private System.Windows.Forms.TextBox txtAsciiSend;
        private System.Windows.Forms.Timer InterActiveGrandTimer;
        private System.Windows.Forms.CheckBox chbxAutoScroll;
        private System.Windows.Forms.ComboBox cmbxDiagFilter;
        private System.Windows.Forms.Button btnRemFromlist;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.TextBox txtSensorOPTION_BYTE1;
        private System.Windows.Forms.TextBox txtSensorOPTION_BYTE2;
        private System.Windows.Forms.CheckBox chbxSensorOPTION_BYTE1;
        private System.Windows.Forms.CheckBox chbxSensorOPTION_BYTE2;
        private System.Windows.Forms.ComboBox cmbxSensorSpecific;
        private System.Windows.Forms.GroupBox groupBox5;
        /// <summary>
        /// Gates RefreshArgs for the SenSpot group. While it is unchecked, values the user types
        /// there are not replaced.
        /// </summary>
        private System.Windows.Forms.CheckBox chbxAutoSelect2;
        private System.Windows.Forms.MaskedTextBox txtDeviceID2;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtRepeaterAddr2;
        private System.Windows.Forms.TextBox txtTxInterval2;
        private System.Windows.Forms.TextBox txtLocalAddr2;
        private System.Windows.Forms.CheckBox chbxRepeaterAddr2;
        private System.Windows.Forms.CheckBox chbxTxInterval2;
        private System.Windows.Forms.CheckBox chbxLocalAddr2;
        private System.Windows.Forms.CheckBox chbxSiteID2;
        private System.Windows.Forms.MaskedTextBox txtSiteID2;
        private System.Windows.Forms.DataGridView dgAirUpdateList;
        private System.Windows.Forms.GroupBox gBxSenspot;
        private System.Windows.Forms.GroupBox gBxSylatra;
        private System.Windows.Forms.GroupBox gBxDiagnostic;
        private System.Windows.Forms.PictureBox picSenspotNotAvailbale;
        private System.Windows.Forms.PictureBox picDiagnosticNotAvailbale;
        private System.Windows.Forms.GroupBox groupBox9;
        /// <summary>
        /// Gates RefreshArgs for the SylaTra device and site ID boxes.
        /// </summary>
        private System.Windows.Forms.CheckBox chbxAutoSelect1;
        private System.Windows.Forms.Label SID_Forgotten;
        private System.Windows.Forms.Label DID_Forgotten1;
        private System.Windows.Forms.ComboBox cmbxFrequencyBand;
        private System.Windows.Forms.TextBox txtOnPeriod1;
        private System.Windows.Forms.TextBox txtOnDuration;
        private System.Windows.Forms.CheckBox chbxFrequencyBand;
        private System.Windows.Forms.CheckBox chbxOnPeriod1;
        private System.Windows.Forms.CheckBox chbxOnDuration;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox chbxSiteID1;
        private System.Windows.Forms.MaskedTextBox txtSiteID1;
        private System.Windows.Forms.MaskedTextBox txtDeviceID1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TabControl tabCntrlCellularorWifi;
        private System.Windows.Forms.TabPage tpCellular;
        private System.Windows.Forms.GroupBox gbCellularParam;
        private System.Windows.Forms.Label lblWarning;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.TextBox txtAPNName;
        private System.Windows.Forms.CheckBox chbxUserName;
        private System.Windows.Forms.CheckBox chbxAPNName;
        private System.Windows.Forms.TabPage tpWiFi;
        private System.Windows.Forms.GroupBox gBxConnectionType;
        private System.Windows.Forms.GroupBox gbTCPIP;
        private System.Windows.Forms.Label DNS_Label;
        private System.Windows.Forms.Label GW_Label;
        private System.Windows.Forms.Label NM_label;
        private System.Windows.Forms.Label IP_Label;
        private System.Windows.Forms.MaskedTextBox maskedDNS;
        private System.Windows.Forms.MaskedTextBox maskedGW;
        private System.Windows.Forms.MaskedTextBox maskedNM;
        private System.Windows.Forms.MaskedTextBox maskedIP;
        private System.Windows.Forms.GroupBox gBRemHost;
        private System.Windows.Forms.TextBox txtPortNo1_wifi;
        private System.Windows.Forms.TextBox txtIPAddress1_wifi;
        private System.Windows.Forms.CheckBox chbxPortNowifi;
        private System.Windows.Forms.CheckBox chbxIPAddrwifi;
        private System.Windows.Forms.Label password_keynum_label;
        private System.Windows.Forms.TextBox txtKeyNum;
        private System.Windows.Forms.TextBox txtSSID;
        private System.Windows.Forms.CheckBox chbxSSID;
        private System.Windows.Forms.PictureBox picSylatraNotAvailbale;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.RadioButton rbDHCP;
        private System.Windows.Forms.RadioButton rbSTATIC_IP;
        private System.Windows.Forms.ComboBox cmbxSecType;
        private System.Windows.Forms.CheckBox chkbx_WLAN_Security;
        private System.Windows.Forms.CheckBox chkbxIPSettings;
        private System.Windows.Forms.RadioButton rbwifi;
        private System.Windows.Forms.RadioButton rBCellular;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ElapsedTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn DeviceID;
        private System.Windows.Forms.DataGridViewTextBoxColumn SiteID;
        private System.Windows.Forms.DataGridViewTextBoxColumn TxInterval;
        private System.Windows.Forms.DataGridViewTextBoxColumn LocalAddr;
        private System.Windows.Forms.DataGridViewTextBoxColumn NextHubAddr;
        private System.Windows.Forms.DataGridViewTextBoxColumn Spec1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Spec2;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox textBoxPacketInterval;
        private System.Windows.Forms.TextBox textBoxPacketCount;
        private System.Windows.Forms.RichTextBox richTextBoxTXPacket;
        private System.Windows.Forms.RichTextBox richTextBoxTXPacketMKK;
        private System.Windows.Forms.Timer PacketGenerator_timer;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Button buttonGenerateSylaTraUpdateInteval;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxToUpdateSylaTraSiteID;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxToUpdateSylaTraDeviceID;
        private System.Windows.Forms.TextBox textBoxSylaTraNewTXInterval;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.MaskedTextBox EnhancedVibDeviceID;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TextBox Test_name;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.MaskedTextBox enhancedSiteID;
        private System.Windows.Forms.Label test_pref;
        private System.Windows.Forms.TextBox num_samp1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox intervalBOX;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.RichTextBox vib_box_txt;
        private System.Windows.Forms.Button tune_bott;
        private System.Windows.Forms.Button rst_status;
        private System.Windows.Forms.TextBox devName;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.TextBox tstname2;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox start_delay;
        private System.Windows.Forms.Button Activate;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Timer PacketSchedulerMK_timer;
        private System.Windows.Forms.Label progressLabel;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.Timer progressBar_timer;
        private System.Windows.Forms.Button download_all_even;
        private System.Windows.Forms.Button dawiff_but;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label lebel27;
        private System.Windows.Forms.Button download_all_odd;

        /// <summary>
        /// Five colors in fixed order. Any index used with this array must stay in the range 0 to
        /// 4.
        /// </summary>
        private Color[] LogMsgTypeColor = { Color.Blue,
                                            Color.Green, 
                                            Color.Black,
                                            Color.Orange,
                                            Color.Red };
        

       


        //  --------------------------------------------------------
        public frmAirUpdate(AirUpdateInputArg Arg)
        {
            // Runs before any control is touched, since the mask and text assignments below act on
            // the controls it sets up.
            InitializeComponent();
           

            // In a MaskedTextBox mask each A requires an alphanumeric character and each dash is a
            // literal. A device ID is therefore four pairs shown as XX-XX-XX-XX. Masks are set
            // before any Text assignment below, so the incoming IDs are placed into the mask's
            // positions.
            txtDeviceID1.Mask = "AA-AA-AA-AA";
            txtDeviceID2.Mask = "AA-AA-AA-AA";
            

            // Site IDs get a shorter mask: two alphanumeric pairs separated by a literal dash.
            txtSiteID1.Mask = "AA-AA";
            txtSiteID2.Mask = "AA-AA";
            

            // The diagnostic device ID uses the same four-pair mask as the other device ID boxes.
            txtDiagnosticDeviceID.Mask = "AA-AA-AA-AA";
            

            // Each argument is copied only when non-empty. An empty value leaves whatever the box
            // already holds from InitializeComponent.
            if (Arg.SenSpot_DeviceID.Length > 0) txtDeviceID2.Text = Arg.SenSpot_DeviceID;
            if (Arg.SenSpot_SiteID.Length > 0) txtSiteID2.Text = Arg.SenSpot_SiteID;
            if (Arg.SenSpot_LocalAddr.Length > 0) txtLocalAddr2.Text = Arg.SenSpot_LocalAddr;
            if (Arg.SenSpot_RepeaterAddr.Length > 0) txtRepeaterAddr2.Text = Arg.SenSpot_RepeaterAddr;

            // SylaTra receives only a device ID and a site ID here, so its other boxes keep their
            // existing values.
            if (Arg.SylaTra_DeviceID.Length > 0) txtDeviceID1.Text = Arg.SylaTra_DeviceID;
            if (Arg.SylaTra_SiteID.Length > 0) txtSiteID1.Text = Arg.SylaTra_SiteID;

            // The diagnostic group is seeded only with a device ID.
            if (Arg.Diagnostic_DeviceID.Length > 0) txtDiagnosticDeviceID.Text = Arg.Diagnostic_DeviceID;

        }
        //  --------------------------------------------------------

        //  --------------------------------------------------------
        public void RefreshArgs(AirUpdateInputArg Arg)
        {
            // When auto-select for the SenSpot group is unchecked, the incoming values are ignored
            // entirely.
            if (chbxAutoSelect2.Checked)
            {
                // A non-empty device ID triggers copying all six SenSpot values, including empty
                // ones. An empty site ID, address or option byte in Arg therefore clears the
                // matching box.
                if (Arg.SenSpot_DeviceID.Length > 0)
                {
                    txtDeviceID2.Text = Arg.SenSpot_DeviceID;
                    txtSiteID2.Text = Arg.SenSpot_SiteID;
                    txtLocalAddr2.Text = Arg.SenSpot_LocalAddr;
                    txtRepeaterAddr2.Text = Arg.SenSpot_RepeaterAddr;
                    txtSensorOPTION_BYTE1.Text = Arg.SenSpot_OPTION_BYTE1;
                    txtSensorOPTION_BYTE2.Text = Arg.SenSpot_OPTION_BYTE2;

                    // The hex device ID is looked up in the shared demo sensor list. The stored
                    // info is read only when the index is below the list count.
                    int item = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromHexID(Arg.SenSpot_DeviceID);
                    // If the lookup does not pass the count check, this freshly built
                    // AirUpdateSenSpot with its default values is what RefreshSenSpotTabInfo
                    // receives.
                    AirUpdateSenSpot SenSpotInfo = new AirUpdateSenSpot();
                    if(item < NSAllClasses.AllClasses.DemoSensorList.Sensor.Count)
                    {
                        // Starts from GetFormAirUpdateInfo's result. It then takes device type and
                        // trigger threshold step from the stored sensor and the repeat flag from
                        // Arg. The stored option bytes are appended to the two option lists.
                        SenSpotInfo = GetFormAirUpdateInfo();
                        SenSpotInfo.DeviceType = NSAllClasses.AllClasses.DemoSensorList.Sensor[item].Info.DeviceType;
                        SenSpotInfo.OPTION_BYTE1.Add(NSAllClasses.AllClasses.DemoSensorList.Sensor[item].Info.OPTION_BYTE1);
                        SenSpotInfo.OPTION_BYTE2.Add(NSAllClasses.AllClasses.DemoSensorList.Sensor[item].Info.OPTION_BYTE2);
                        SenSpotInfo.IsRepeated = Arg.IsRepeated;
                        SenSpotInfo.TriggerTresholdStep = NSAllClasses.AllClasses.DemoSensorList.Sensor[item].Info.TriggerTresholdStep;
                    }

                    // Runs whether or not the sensor was found, so the SenSpot tab is refreshed on
                    // every update that passes the checks above.
                    RefreshSenSpotTabInfo(SenSpotInfo);
                }
            }

            // Unlike the SenSpot group, the SylaTra device and site IDs are copied independently,
            // each only when non-empty.
            if (chbxAutoSelect1.Checked)
            {
                if (Arg.SylaTra_DeviceID.Length > 0)
                {
                    txtDeviceID1.Text = Arg.SylaTra_DeviceID;
                }
                if (Arg.SylaTra_SiteID.Length > 0)
                {
                    txtSiteID1.Text = Arg.SylaTra_SiteID;
                }
            }

            // The diagnostic group tracks only the device ID, and only a non-empty one replaces
            // the box.
            if (chbxAutoSelect3.Checked)
            {
                if (Arg.Diagnostic_DeviceID.Length > 0) txtDiagnosticDeviceID.Text = Arg.Diagnostic_DeviceID;
            }
        }
        //  --------------------------------------------------------

        //  --------------------------------------------------------
        //  --------------------------------------------------------
        public static bool CheckForSylaTraDiagnostic(NSMyParser.CPacket.ActualPktStruct PKT)
        {
            // Returns true for any packet whose device ID matches the diagnostic device, even when
            // neither the hex nor the text view is enabled. Callers can therefore treat such a
            // packet as consumed.
            bool is_processed = false;

            // Constants.SylaTraDiagDeviceID is a hex string; HexID2Dec converts it for comparison
            // with the header's device ID.
            if (PKT.Header.DID == NSAllClasses.AllClasses.HexID2Dec(Constants.SylaTraDiagDeviceID))
            {
                // The hex and text views are independent. With both flags set, one packet adds two
                // lines to AsciiDataToBeShown, hex first.
                if (frmAirUpdate.Diagnostic_ARG.showHex)
                {
                    MyrtfString str = new MyrtfString();
                    // Packets sent with the notification site ID are tagged N and coloured
                    // BlueViolet. Any other site ID is tagged S in Blue. The sequence number goes
                    // in the prefix, e.g. [HEX-S (Seq:12)].
                    if (PKT.Header.SID == NSMyParser.CPacket.Constants.NOTIFICATION_SITE_ID)
                    {
                        str.color = Color.BlueViolet;
                        str.prefix = "[HEX-N (Seq:" + PKT.Header.SeqNo.ToString() + ")] ";
                        str.content = NSSerialTerminal.frmTerminal.ByteArrayToHexString(PKT.Payload.ToArray());
                    }
                    else
                    {
                        str.color = Color.Blue;
                        str.prefix = "[HEX-S (Seq:" + PKT.Header.SeqNo.ToString() + ")] ";
                        str.content = NSSerialTerminal.frmTerminal.ByteArrayToHexString(PKT.Payload.ToArray());
                    }
                    Constants.AsciiDataToBeShown.Add(str);
                }

                if (frmAirUpdate.Diagnostic_ARG.showText)
                {
                    MyrtfString str = new MyrtfString();
                    if (PKT.Header.SID == NSMyParser.CPacket.Constants.NOTIFICATION_SITE_ID)
                    {
                        str.color = Color.Brown;
                        str.prefix = "[TXT-N (Seq:" + PKT.Header.SeqNo.ToString() + ")] ";
                        // The text view decodes the payload as ASCII and drops newlines so each
                        // packet stays on one display line. Null bytes are made visible as [null].
                        str.content = System.Text.Encoding.ASCII.GetString(PKT.Payload.ToArray()).Replace("\n", "").Replace("\0", "[null]");
                    }
                    else
                    {
                        // Non-notification text lines are Black; notification text lines are
                        // Brown.
                        str.color = Color.Black;
                        str.prefix = "[TXT-S (Seq:" + PKT.Header.SeqNo.ToString() + ")] ";
                        str.content = System.Text.Encoding.ASCII.GetString(PKT.Payload.ToArray()).Replace("\n", "").Replace("\0", "[null]");
                    }
                    Constants.AsciiDataToBeShown.Add(str);
                }
                is_processed = true;
            }

            return is_processed;
        }
        //  --------------------------------------------------------


        public static int download_counter =0;

        /// <summary>
        /// Handles packets from the high-performance vibration device in two layers. First, display
        /// lines are queued to HiPerfVibMSGToBeShown. Second, a capture state machine runs in
        /// HighPerfVibMKK_ARG.get_state: 0 idle, 1 after the start text, 2 while collecting after a
        /// header block with sequence 0. Returns true when the header device ID matches, or when
        /// the site ID matches and byte 4 marks a text packet. Only the device ID path reaches the
        /// capture logic.
        /// </summary>
        public static bool CheckHighPerfVibPktMKK(NSMyParser.CPacket.ActualPktStruct PKT)
        {
            // The payload is copied to an array once and indexed directly below, with fixed
            // offsets read only after a length check.
            byte[] pkt_pld = PKT.Payload.ToArray();
            bool is_processed = false;

            // Cleared only for sample blocks whose sequence number is not a multiple of 30, which
            // thins out the display.
            byte to_be_shown = 1;

            if (PKT.Header.DID == NSAllClasses.AllClasses.HexID2Dec(Constants.HighPerfVibDevID))
            {
                MyrtfString str = new MyrtfString();
                if (PKT.Header.SID == NSMyParser.CPacket.Constants.NOTIFICATION_SITE_ID)
                {
                    str.color = Color.Brown;
                    str.prefix = "[TXT-N (Seq:" + PKT.Header.SeqNo.ToString() + ")] ";
                    str.content = System.Text.Encoding.ASCII.GetString(PKT.Payload.ToArray()).Replace("\n", "").Replace("\0", "");
                }
                else
                {
                    str.color = Color.Black;
                    str.prefix = "[TXT-S (Seq:" + PKT.Header.SeqNo.ToString() + ")] ";
                    // A payload whose byte 4 is 31 is treated as a sample block rather than text.
                    // Its line has an empty body and is queued only when SeqNo % 30 == 0, e.g.
                    // sequence 60 is listed but 61 to 89 are not.
                    if (pkt_pld.Length > 4 && pkt_pld[4] == 31)
                    {
                        str.content = "";
                        
                        if (PKT.Header.SeqNo % 30 != 0)
                        {
                            to_be_shown = 0;
                        }
                    }
                    else
                    {
                        str.content = System.Text.Encoding.ASCII.GetString(PKT.Payload.ToArray()).Replace("\n", "").Replace("\0", "");
                    }
                }
                if (to_be_shown == 1)
                {
                    Constants.HiPerfVibMSGToBeShown.Add(str);
                }
                is_processed = true;
            }
            else if (PKT.Header.SID == NSAllClasses.AllClasses.HexID2Dec(Constants.HighPerfVibSiteID) && pkt_pld.Length > 4 && pkt_pld[4] == Constants.HPVIB_TEXT_PKT)
            {
                MyrtfString str = new MyrtfString();
                str.prefix = "[TXT-S (Seq:" + PKT.Header.SeqNo.ToString() + ")] ";
                str.content = System.Text.Encoding.ASCII.GetString(PKT.Payload.ToArray()).Replace("\n", "").Replace("\0", "");
                Constants.HiPerfVibMSGToBeShown.Add(str);
                is_processed = true;
            }

            // The capture logic runs after the display code, under the same device ID test.
            if (PKT.Header.DID == NSAllClasses.AllClasses.HexID2Dec( Constants.HighPerfVibDevID))
            {
                if (pkt_pld.Length > 4 && pkt_pld[4] == Constants.HPVIB_TEXT_PKT)
                {
                    string text_msg = System.Text.Encoding.ASCII.GetString(pkt_pld);
                    // The start text moves the state to 1, where the next accepted block must be
                    // the header with sequence 0.
                    if (text_msg.Contains("SENDING TEST DATA. PLEASE WAIT"))
                    {
                        MyrtfString str = new MyrtfString();
                        str.prefix="Started saving data";
                        str.content="";
                        Constants.HiPerfVibMSGToBeShown.Add(str);
                        frmAirUpdate.HighPerfVibMKK_ARG.get_state = 1;
                    }
                    else if(text_msg.Contains("DATA SENT"))
                    {
                        if (HighPerfVibMKK_ARG.get_state == 2)
                        {
                            // The file name is DID_hex, then --, then test_name, then -UTC.csv.
                            // Colons, spaces, nulls and both kinds of slash are stripped, leaving
                            // a single name placed in Data\Log under the current directory.
                            string csv_file_name = frmAirUpdate.HighPerfVibMKK_ARG.test_name+"-UTC.csv";
                            csv_file_name = EnhancedDeviceTest_ARG.DID_hex+"--" + csv_file_name;
                            csv_file_name = csv_file_name.Replace(":", "");
                            csv_file_name = csv_file_name.Replace(" ", "");
                            csv_file_name = csv_file_name.Replace("\0", "");
                            csv_file_name = csv_file_name.Replace("/", "").Replace("\\", "");
                            csv_file_name = "\\Data\\Log\\" + csv_file_name;
                            csv_file_name = System.IO.Directory.GetCurrentDirectory()+csv_file_name;
                            using (System.IO.StreamWriter csv_file = new System.IO.StreamWriter(csv_file_name))
                            {
                                int file_name_len = frmAirUpdate.HighPerfVibMKK_ARG.test_name.Length;
                                // test_name must end in 15 characters of the form yyMMdd-HH:mm:ss,
                                // or ParseExact throws FormatException. The parsed time is the
                                // first sample's timestamp.
                                DateTime time_stamp = DateTime.ParseExact(frmAirUpdate.HighPerfVibMKK_ARG.test_name.Substring(file_name_len-15, 15),"yyMMdd-HH:mm:ss", CultureInfo.InvariantCulture);
                                string line_to_write = "Time (UTC), X axis (mg), Y axis (mg), Z axis (mg)";
                                // test_int counts half milliseconds, so the interval in ms is
                                // test_int / 2, e.g. 4 gives 2 ms.
                                float interval_ms=((float)frmAirUpdate.HighPerfVibMKK_ARG.test_int) / 2;
                                string interval_text=", samp. int (ms): ,"+interval_ms.ToString();
                                string length_text=", num. Samp: , "+frmAirUpdate.HighPerfVibMKK_ARG.test_len.ToString();
                                line_to_write = line_to_write+interval_text+length_text;
                                csv_file.WriteLine(line_to_write);
                                // Sub-second part of each timestamp, in tenths of a millisecond,
                                // kept between 0 and 9999 and printed as four digits after the
                                // seconds.
                                Int32 tenths_of_ms=0;
                                for (int samps_ctr=0; samps_ctr < frmAirUpdate.HighPerfVibMKK_ARG.test_len; samps_ctr++)
                                {
                                    line_to_write=time_stamp.ToString("yyyy-MM-dd HH:mm:ss");
                                    // Zero-pads to four digits: 0 becomes .0000, 20 becomes .0020
                                    // and 350 becomes .0350.
                                    if (tenths_of_ms == 0)
                                    {
                                        line_to_write=line_to_write+".0000";
                                    }
                                    else if (tenths_of_ms<10)
                                    {
                                        line_to_write=line_to_write+".000"+tenths_of_ms.ToString();
                                    }
                                    else if (tenths_of_ms < 100)
                                    {
                                        line_to_write=line_to_write+".00"+tenths_of_ms.ToString();
                                    }
                                    else if (tenths_of_ms < 1000)
                                    {
                                        line_to_write=line_to_write+".0"+tenths_of_ms.ToString();
                                    }
                                    else
                                    {
                                        line_to_write=line_to_write+"."+tenths_of_ms.ToString();
                                    }
                                    line_to_write=line_to_write+",";

                                    // Raw samples are 16-bit unsigned. Values of 32768 or more
                                    // become negative two's complement values, e.g. 65535 becomes
                                    // -1. The shared arrays are changed in place, so they hold
                                    // signed values after the file is written.
                                    if (Constants.hpvib_x_data[samps_ctr] >= 32768)
                                        Constants.hpvib_x_data[samps_ctr] = Constants.hpvib_x_data[samps_ctr]-65536;
                                    if (Constants.hpvib_y_data[samps_ctr] >= 32768)
                                        Constants.hpvib_y_data[samps_ctr] = Constants.hpvib_y_data[samps_ctr]-65536;
                                    if (Constants.hpvib_z_data[samps_ctr] >= 32768)
                                        Constants.hpvib_z_data[samps_ctr] = Constants.hpvib_z_data[samps_ctr]-65536;
                                    // Each signed count is multiplied by 0.0625 to give the mg
                                    // value named in the header, e.g. -1 gives -0.0625 and 160
                                    // gives 10.
                                    line_to_write = line_to_write+(Constants.hpvib_x_data[samps_ctr]*0.0625).ToString();
                                    line_to_write=line_to_write+",";
                                    line_to_write=line_to_write+(Constants.hpvib_y_data[samps_ctr]*0.0625).ToString();
                                    line_to_write=line_to_write+",";
                                    line_to_write=line_to_write+(Constants.hpvib_z_data[samps_ctr]*0.0625).ToString();

                                    csv_file.WriteLine(line_to_write);
                                    // Advances by test_int * 5 tenths of a ms, which is half of
                                    // test_int in ms. On reaching 10000 the seconds part steps by
                                    // one and the remainder is kept. E.g. test_int 4 adds 20 per
                                    // sample, so the second rolls over every 500 samples.
                                    tenths_of_ms=tenths_of_ms+frmAirUpdate.HighPerfVibMKK_ARG.test_int*5;
                                    if (tenths_of_ms>=10000)
                                    {
                                        time_stamp=time_stamp.AddSeconds((double)1);
                                    }
                                    tenths_of_ms=tenths_of_ms%10000;
                                }
                            }
                            MyrtfString str = new MyrtfString();
                            str.prefix="Saved data";
                            str.content="";
                            Constants.HiPerfVibMSGToBeShown.Add(str);
                        }
                        // An x axis still short of test_len sends the state back to idle. A
                        // complete one leaves the state unchanged.
                        if (HighPerfVibMKK_ARG.x_sampes_received_so_far < HighPerfVibMKK_ARG.test_len)
                        {
                            frmAirUpdate.HighPerfVibMKK_ARG.get_state = 0;
                        }
                        // Each finished transfer under a download command with the ZigBee
                        // sub-command is counted. download_pending stays 1 while download_counter
                        // is below Constants.BLOCK_NUMBER and drops to 0 once it reaches it.
                        if (frmAirUpdate.HighPerfVibMKK_ARG.command == Constants.HPVIB_CMD_DOWNLOAD && frmAirUpdate.HighPerfVibMKK_ARG.sub_command==Constants.HPVIB_DOWNLOAD_ZIGBEE)
                        {
                            frmAirUpdate.download_counter++;
                            if(frmAirUpdate.download_counter< Constants.BLOCK_NUMBER)
                            {
                                download_pending =1;
                            }
                            else
                            {
                                download_pending = 0;
                            }
                        }
                        // The text packet is fully handled here, so the sample parsing below is
                        // skipped.
                        return is_processed;

                        
                    }
                    else if (text_msg.Contains("XMIT ERROR"))
                    {
                        // A reported transmit error ends capture only while the x axis is still
                        // short of test_len.
                        if (HighPerfVibMKK_ARG.x_sampes_received_so_far < HighPerfVibMKK_ARG.test_len)
                        {
                            frmAirUpdate.HighPerfVibMKK_ARG.get_state = 0;
                        }
                        return is_processed;


                    }
                }
                // Any other text packet carries no samples and stops here.
                if (pkt_pld.Length > 4 && pkt_pld[4] == Constants.HPVIB_TEXT_PKT)
                {
                    return is_processed;
                }
                // A sample block needs at least 72 bytes: header bytes up to offset 7, then 32
                // two-byte samples in bytes 8 to 71. Byte 4 must also be 31.
                if (pkt_pld.Length < 72 || pkt_pld[4] != 31)
                    return is_processed;
                // The block sequence number is little-endian in bytes 6 and 7, e.g. byte 6 = 0x02
                // and byte 7 = 0x01 give 258.
                Int32 seq = pkt_pld[7] * 256 + pkt_pld[6];
                if (HighPerfVibMKK_ARG.get_state == 1)
                {
                    // In state 1 only the header block (sequence 0) is accepted. Any other block
                    // means the start was missed, so capture is abandoned.
                    if (seq != 0)
                    {
                        frmAirUpdate.HighPerfVibMKK_ARG.get_state = 0;
                        return is_processed;
                    }
                    else
                    {
                        // The header sets the sample interval from byte 40 and the sample count
                        // from bytes 36 to 38 as a little-endian 24-bit value, e.g. 0x10, 0x27,
                        // 0x00 give 10000.
                        HighPerfVibMKK_ARG.get_state = 2;

                        HighPerfVibMKK_ARG.test_int = pkt_pld[40];
                        HighPerfVibMKK_ARG.test_len = (pkt_pld[38] * 256 * 256) + (pkt_pld[37] * 256) + pkt_pld[36];
                        // A count above MAX_HPVIB_SAMPLES returns the state to idle, so later
                        // blocks are ignored. The rest of the header setup still runs.
                        if (HighPerfVibMKK_ARG.test_len > Constants.MAX_HPVIB_SAMPLES)
                        {
                            frmAirUpdate.HighPerfVibMKK_ARG.get_state = 0;
                        }
                        string text_msg = System.Text.Encoding.ASCII.GetString(pkt_pld);
                        // The test name is the 24 characters at payload offsets 8 to 31. The CSV
                        // writer later reads the start timestamp from its last 15 characters.
                        HighPerfVibMKK_ARG.test_name = text_msg.Substring(8, 24);
                        // The counters, the last sequence numbers and all three sample buffers are
                        // reset, so a new capture does not mix with the previous one.
                        HighPerfVibMKK_ARG.x_sampes_received_so_far = 0;
                        HighPerfVibMKK_ARG.y_sampes_received_so_far = 0;
                        HighPerfVibMKK_ARG.z_sampes_received_so_far = 0;
                        HighPerfVibMKK_ARG.Last_seq_num_x = 0;
                        HighPerfVibMKK_ARG.Last_seq_num_y = 0;
                        HighPerfVibMKK_ARG.Last_seq_num_z = 0;
                        for (Int32 ctr = 0; ctr < Constants.MAX_HPVIB_SAMPLES; ctr++)
                        {
                            Constants.hpvib_x_data[ctr] = 0;
                            Constants.hpvib_y_data[ctr] = 0;
                            Constants.hpvib_z_data[ctr] = 0;
                        }
                    }
                    
                }
                else if (HighPerfVibMKK_ARG.get_state == 2)
                {
                    // Byte 5 selects the axis: 0 for x, 1 for y, 2 for z. A block whose sequence
                    // is not above that axis's last one is dropped as a repeat or a late arrival.
                    byte idx = pkt_pld[5];
                    if ((idx == 0)&&(seq>HighPerfVibMKK_ARG.Last_seq_num_x))
                    {
                        // A block is accepted only if it skips at most four blocks and its
                        // samples, including any filled gap, fit within MAX_HPVIB_SAMPLES.
                        // Otherwise capture stops with an XMIT ERROR line.
                        if (seq <= HighPerfVibMKK_ARG.Last_seq_num_x + 5 &&
                            HighPerfVibMKK_ARG.x_sampes_received_so_far + (seq - HighPerfVibMKK_ARG.Last_seq_num_x) * 32 <= Constants.MAX_HPVIB_SAMPLES)
                        {
                            // Missing blocks are filled by repeating the last sample, or 0 if none
                            // has arrived, at 32 samples per missing block. E.g. last 3 and seq 5
                            // leaves one block missing: 32 copies are written before the 32 new
                            // samples, and the count grows by 64.
                            Int32 gap = (seq - HighPerfVibMKK_ARG.Last_seq_num_x - 1) * 32;
                            Int32 wr_idx = HighPerfVibMKK_ARG.x_sampes_received_so_far;
                            if (gap > 0)
                            {
                                float last_data_rcvd = wr_idx > 0 ? Constants.hpvib_x_data[wr_idx - 1] : 0;
                                for (int gap_fill_ptr = 0; gap_fill_ptr < gap; gap_fill_ptr++)
                                {
                                    Constants.hpvib_x_data[wr_idx] = last_data_rcvd;
                                    wr_idx++;
                                }
                                HighPerfVibMKK_ARG.x_sampes_received_so_far = HighPerfVibMKK_ARG.x_sampes_received_so_far + gap;
                            }
                            HighPerfVibMKK_ARG.Last_seq_num_x = seq;
                            Int32 indexx;
                            // Unpacks 32 little-endian 16-bit samples from bytes 8 to 71 into the
                            // buffer, starting at the write index reached after any gap fill.
                            for (indexx = 0; indexx < 64; indexx = indexx + 2)
                            {
                                Constants.hpvib_x_data[wr_idx+(indexx/2)] = pkt_pld[indexx + 8 + 0] + pkt_pld[indexx + 8 + 1] * 256;
                            }
                            HighPerfVibMKK_ARG.x_sampes_received_so_far = HighPerfVibMKK_ARG.x_sampes_received_so_far + 32;
                        }
                        else
                        {
                            frmAirUpdate.HighPerfVibMKK_ARG.get_state = 0;
                            MyrtfString str = new MyrtfString();
                            str.prefix="XMIT ERROR";
                            str.content="";
                            Constants.HiPerfVibMSGToBeShown.Add(str);
                        }
                    }
                    // The y axis follows the same rules with its own counter and last sequence
                    // number.
                    if ((idx == 1) && (seq > HighPerfVibMKK_ARG.Last_seq_num_y))
                    {
                        if (seq <= HighPerfVibMKK_ARG.Last_seq_num_y + 5 &&
                            HighPerfVibMKK_ARG.y_sampes_received_so_far + (seq - HighPerfVibMKK_ARG.Last_seq_num_y) * 32 <= Constants.MAX_HPVIB_SAMPLES)
                        {
                            Int32 gap = (seq - HighPerfVibMKK_ARG.Last_seq_num_y - 1) * 32;
                            Int32 wr_idx = HighPerfVibMKK_ARG.y_sampes_received_so_far;
                            if (gap > 0)
                            {
                                float last_data_rcvd = wr_idx > 0 ? Constants.hpvib_y_data[wr_idx - 1] : 0;
                                for (int gap_fill_ptr = 0; gap_fill_ptr < gap; gap_fill_ptr++)
                                {
                                    Constants.hpvib_y_data[wr_idx] = last_data_rcvd;
                                    wr_idx++;
                                }
                                HighPerfVibMKK_ARG.y_sampes_received_so_far = HighPerfVibMKK_ARG.y_sampes_received_so_far + gap;
                            }
                            HighPerfVibMKK_ARG.Last_seq_num_y = seq;
                            Int32 indexx;
                            for (indexx = 0; indexx < 64; indexx = indexx + 2)
                            {
                                Constants.hpvib_y_data[wr_idx + (indexx / 2)] = pkt_pld[indexx + 8 + 0] + pkt_pld[indexx + 8 + 1] * 256;
                            }
                            HighPerfVibMKK_ARG.y_sampes_received_so_far = HighPerfVibMKK_ARG.y_sampes_received_so_far + 32;
                        }
                        else
                        {
                            frmAirUpdate.HighPerfVibMKK_ARG.get_state = 0;
                            MyrtfString str = new MyrtfString();
                            str.prefix="XMIT ERROR";
                            str.content="";
                            Constants.HiPerfVibMSGToBeShown.Add(str);
                        }
                    }
                    // The z axis follows the same rules again, with its own counter, last sequence
                    // number and buffer.
                    if ((idx == 2) && (seq > HighPerfVibMKK_ARG.Last_seq_num_z))
                    {
                        if (seq <= HighPerfVibMKK_ARG.Last_seq_num_z + 5 &&
                            HighPerfVibMKK_ARG.z_sampes_received_so_far + (seq - HighPerfVibMKK_ARG.Last_seq_num_z) * 32 <= Constants.MAX_HPVIB_SAMPLES)
                        {
                            Int32 gap = (seq - HighPerfVibMKK_ARG.Last_seq_num_z - 1) * 32;
                            Int32 wr_idx = HighPerfVibMKK_ARG.z_sampes_received_so_far;
                            if (gap > 0)
                            {
                                float last_data_rcvd = wr_idx > 0 ? Constants.hpvib_z_data[wr_idx - 1] : 0;
                                for (int gap_fill_ptr=0; gap_fill_ptr<gap; gap_fill_ptr++)
                                {
                                    Constants.hpvib_z_data[wr_idx] = last_data_rcvd;
                                    wr_idx++;
                                }
                                HighPerfVibMKK_ARG.z_sampes_received_so_far = HighPerfVibMKK_ARG.z_sampes_received_so_far + gap;
                            }
                            HighPerfVibMKK_ARG.Last_seq_num_z = seq;
                            Int32 indexx;
                            for (indexx = 0; indexx < 64; indexx = indexx + 2)
                            {
                                Constants.hpvib_z_data[wr_idx + (indexx / 2)] = (pkt_pld[indexx + 8 + 0]) + (pkt_pld[indexx + 8 + 1] * 256);
                            }
                            HighPerfVibMKK_ARG.z_sampes_received_so_far = HighPerfVibMKK_ARG.z_sampes_received_so_far + 32;
                        }
                        else
                        {
                            frmAirUpdate.HighPerfVibMKK_ARG.get_state = 0;
                            MyrtfString str = new MyrtfString();
                            str.prefix="XMIT ERROR";
                            str.content="";
                            Constants.HiPerfVibMSGToBeShown.Add(str);
                        }
                    }

                }
                
            }
           
            // Data blocks end here, returning true whenever the device ID matched.
            return is_processed;
        }

        //  --------------------------------------------------------
        private void Log(LogMsgType msgtype, string msg)
        { }
        //  --------------------------------------------------------

        //  --------------------------------------------------------
        public static void ProcessReceivedPKT(NSMyParser.CPacket.ActualPktStruct PKT)
        {
            // Check if the packet is from the SylaTra Diagnostic...
            CheckForSylaTraDiagnostic(PKT);



        }
        //  --------------------------------------------------------
    }
}
