using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NSMyParser;

namespace NSSerialTerminal
{
    /// <summary>
    /// Serial terminal of the USB sink: opens the port, cuts the received byte stream into
    /// packets, hands them to the parser and drains the local database queue.
    /// </summary>
    public class frmTerminal : Form
    {
        public static class Constants
        {
            public const int DemoDisplay_Caller = 1;

            public const int DefaultBaudRate = 115200;
            /// <summary>Length of the packet header: DID (4), SID (2), length (1), sequence (1).</summary>
            public const int HeaderLength = 8;
            /// <summary>Offset of the total-length byte in the header.</summary>
            public const int LengthByteOffset = 6;
            /// <summary>The parser reads Payload[4], so shorter packets cannot be real ones.</summary>
            public const int MinPacketLength = 13;
            /// <summary>A partial packet older than this is dropped so the reader can resynchronise.</summary>
            public const int PartialPacketTimeOut_ms = 500;
            public const int ReadTimeOut_ms = 200;
            public const int ParseTimerInterval_ms = 100;
            public const int LocalDBTimerInterval_ms = 1000;
            public const int MaxTrafficLines = 500;
        }

        /// <summary>One queued insert into the local database: target table and the SELECT tail.</summary>
        public class LocalDB
        {
            public string DataTable;
            public string DataQuery;
        }

        public class SerialTerminalInputArg
        {
            public int Caller;
            public bool StandAlone;

            public SerialTerminalInputArg(int caller, bool standAlone)
            {
                Caller = caller;
                StandAlone = standAlone;
            }
        }

        // The shared port of the USB sink.
        public static SerialPort comport = new SerialPort();
        // Set by the main window when it embeds the terminal in its Serial Port tab.
        public static bool serial_flag = false;

        // Local database queue, filled by MyDataBaseAccess.InsertDataForOneDeviceToLocaSqlDataBase.
        public static LinkedList<LocalDB> LocalDBDataQuery = new LinkedList<LocalDB>();
        public static LinkedList<LocalDB> LocalDBDataQuery_buffer = new LinkedList<LocalDB>();
        public static bool LocalDBBusy = false;
        public static int LocalDBDataOffset = 0;

        public string SelectedSerialPort = "";

        private SerialTerminalInputArg Arg;
        private Thread ReaderThread;
        private volatile bool ReaderRunning = false;
        private volatile bool PortLost = false;
        private ConcurrentQueue<byte[]> ReceivedPackets = new ConcurrentQueue<byte[]>();
        private int LocalDBTickCount = 0;

        private System.ComponentModel.IContainer components;
        private Label lblPort;
        private ComboBox cmbPortName;
        private Label lblBaudRate;
        private ComboBox cmbBaudRate;
        private Button btnOpenClose;
        private Button btnClear;
        private CheckBox chkShowTraffic;
        private Label lblStatus;
        private TextBox txtTraffic;
        private System.Windows.Forms.Timer ParseTimer;

        public frmTerminal(SerialTerminalInputArg arg)
        {
            Arg = arg;
            InitializeComponent();
            // Embedded in the main window's Serial Port tab: no frame of its own.
            if (Arg.Caller == Constants.DemoDisplay_Caller && !Arg.StandAlone)
                FormBorderStyle = FormBorderStyle.None;
            FillPortList();
            ParseTimer.Enabled = true;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblPort = new System.Windows.Forms.Label();
            this.cmbPortName = new System.Windows.Forms.ComboBox();
            this.lblBaudRate = new System.Windows.Forms.Label();
            this.cmbBaudRate = new System.Windows.Forms.ComboBox();
            this.btnOpenClose = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.chkShowTraffic = new System.Windows.Forms.CheckBox();
            this.lblStatus = new System.Windows.Forms.Label();
            this.txtTraffic = new System.Windows.Forms.TextBox();
            this.ParseTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            //
            // lblPort
            //
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(8, 12);
            this.lblPort.Name = "lblPort";
            this.lblPort.Text = "Port:";
            //
            // cmbPortName
            //
            this.cmbPortName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cmbPortName.Location = new System.Drawing.Point(48, 8);
            this.cmbPortName.Name = "cmbPortName";
            this.cmbPortName.Size = new System.Drawing.Size(180, 21);
            this.cmbPortName.DropDown += new System.EventHandler(this.cmbPortName_DropDown);
            //
            // lblBaudRate
            //
            this.lblBaudRate.AutoSize = true;
            this.lblBaudRate.Location = new System.Drawing.Point(240, 12);
            this.lblBaudRate.Name = "lblBaudRate";
            this.lblBaudRate.Text = "Baud:";
            //
            // cmbBaudRate
            //
            this.cmbBaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.cmbBaudRate.Items.AddRange(new object[] { "9600", "19200", "38400", "57600", "115200", "230400" });
            this.cmbBaudRate.Location = new System.Drawing.Point(284, 8);
            this.cmbBaudRate.Name = "cmbBaudRate";
            this.cmbBaudRate.Size = new System.Drawing.Size(90, 21);
            this.cmbBaudRate.Text = Constants.DefaultBaudRate.ToString();
            //
            // btnOpenClose
            //
            this.btnOpenClose.Location = new System.Drawing.Point(386, 7);
            this.btnOpenClose.Name = "btnOpenClose";
            this.btnOpenClose.Size = new System.Drawing.Size(75, 23);
            this.btnOpenClose.Text = "Open";
            this.btnOpenClose.Click += new System.EventHandler(this.btnOpenClose_Click);
            //
            // btnClear
            //
            this.btnClear.Location = new System.Drawing.Point(467, 7);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(75, 23);
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            //
            // chkShowTraffic
            //
            this.chkShowTraffic.AutoSize = true;
            this.chkShowTraffic.Checked = true;
            this.chkShowTraffic.Location = new System.Drawing.Point(552, 10);
            this.chkShowTraffic.Name = "chkShowTraffic";
            this.chkShowTraffic.Text = "Show packets";
            //
            // lblStatus
            //
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(8, 38);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Text = "Port closed.";
            //
            // txtTraffic
            //
            this.txtTraffic.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                | System.Windows.Forms.AnchorStyles.Left)
                | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTraffic.Font = new System.Drawing.Font("Courier New", 8.25F);
            this.txtTraffic.Location = new System.Drawing.Point(8, 60);
            this.txtTraffic.Multiline = true;
            this.txtTraffic.Name = "txtTraffic";
            this.txtTraffic.ReadOnly = true;
            this.txtTraffic.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtTraffic.Size = new System.Drawing.Size(664, 332);
            this.txtTraffic.WordWrap = false;
            //
            // ParseTimer
            //
            this.ParseTimer.Interval = Constants.ParseTimerInterval_ms;
            this.ParseTimer.Tick += new System.EventHandler(this.ParseTimer_Tick);
            //
            // frmTerminal
            //
            this.ClientSize = new System.Drawing.Size(680, 400);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.cmbPortName);
            this.Controls.Add(this.lblBaudRate);
            this.Controls.Add(this.cmbBaudRate);
            this.Controls.Add(this.btnOpenClose);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.chkShowTraffic);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.txtTraffic);
            this.Name = "frmTerminal";
            this.Text = "Serial Terminal";
            this.VisibleChanged += new System.EventHandler(this.frmTerminal_VisibleChanged);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTerminal_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hex dump with a space after each byte, e.g. {0x01, 0xAB} gives "01 AB ".
        /// </summary>
        public static string ByteArrayToHexString(byte[] data)
        {
            if (data == null)
                return "";
            StringBuilder sb = new StringBuilder(data.Length * 3);
            foreach (byte b in data)
            {
                sb.Append(b.ToString("X2"));
                sb.Append(' ');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Opens the port named in the port box when it is closed, and closes it when it is open.
        /// Returns true when the port ends up in the requested state.
        /// </summary>
        public bool FASerialPortOpenClose(object sender, EventArgs e)
        {
            if (comport.IsOpen)
            {
                ClosePort();
                lblStatus.Text = "Port closed.";
                btnOpenClose.Text = "Open";
                return true;
            }

            string PortName = cmbPortName.Text.Trim();
            if (PortName.Length == 0)
            {
                lblStatus.Text = "No serial port selected.";
                return false;
            }

            int BaudRate;
            if (!int.TryParse(cmbBaudRate.Text.Trim(), out BaudRate) || BaudRate <= 0)
                BaudRate = Constants.DefaultBaudRate;

            try
            {
                comport.PortName = PortName;
                comport.BaudRate = BaudRate;
                comport.DataBits = 8;
                comport.Parity = Parity.None;
                comport.StopBits = StopBits.One;
                comport.Handshake = Handshake.None;
                comport.ReadTimeout = Constants.ReadTimeOut_ms;
                comport.Open();
                comport.DiscardInBuffer();
            }
            catch (Exception ex)
            {
                lblStatus.Text = "Could not open " + PortName + ": " + ex.Message;
                BrimeDex.MyErrorLog ErrorLog = new BrimeDex.MyErrorLog();
                ErrorLog.log_error_to_local_file(ex, "frmTerminal.cs@FASerialPortOpenClose");
                if (comport.IsOpen)
                    comport.Close();
                return false;
            }

            SelectedSerialPort = PortName;
            PortLost = false;
            ReaderRunning = true;
            ReaderThread = new Thread(ReadPort);
            ReaderThread.IsBackground = true;
            ReaderThread.Name = "Serial port reader";
            ReaderThread.Start();

            lblStatus.Text = "Port " + PortName + " open at " + BaudRate + " baud.";
            btnOpenClose.Text = "Close";
            return true;
        }

        private void ClosePort()
        {
            ReaderRunning = false;
            if (ReaderThread != null && ReaderThread != Thread.CurrentThread)
            {
                ReaderThread.Join(Constants.ReadTimeOut_ms * 5);
            }
            ReaderThread = null;
            try
            {
                if (comport.IsOpen)
                    comport.Close();
            }
            catch (Exception ex)
            {
                BrimeDex.MyErrorLog ErrorLog = new BrimeDex.MyErrorLog();
                ErrorLog.log_error_to_local_file(ex, "frmTerminal.cs@ClosePort");
            }
            SelectedSerialPort = "";
        }

        /// <summary>
        /// Reader thread: Mono never raises DataReceived, so the stream is read here and cut into
        /// packets by the length byte of their header (byte 6 = total length, header included).
        /// </summary>
        private void ReadPort()
        {
            List<byte> Buffer = new List<byte>();
            byte[] ReadBuf = new byte[1024];
            DateTime LastByteTime = DateTime.Now;

            while (ReaderRunning)
            {
                int n = 0;
                try
                {
                    n = comport.BaseStream.Read(ReadBuf, 0, ReadBuf.Length);
                    // A quiet line raises TimeoutException; a read of nothing is the end of the
                    // stream (the device has hung up).
                    if (n == 0)
                        throw new IOException("The serial port has reached the end of its stream.");
                }
                catch (TimeoutException)
                {
                    n = 0;
                }
                catch (Exception ex)
                {
                    // The port has gone (device removed or closed underneath): stop reading and
                    // let the timer close it on the UI thread.
                    if (ReaderRunning)
                    {
                        BrimeDex.MyErrorLog ErrorLog = new BrimeDex.MyErrorLog();
                        ErrorLog.log_error_to_local_file(ex, "frmTerminal.cs@ReadPort");
                        PortLost = true;
                    }
                    break;
                }

                if (n > 0)
                {
                    for (int i = 0; i < n; i++)
                        Buffer.Add(ReadBuf[i]);
                    LastByteTime = DateTime.Now;
                    CutPackets(Buffer);
                }
                else if (Buffer.Count > 0 && (DateTime.Now - LastByteTime).TotalMilliseconds > Constants.PartialPacketTimeOut_ms)
                {
                    // The line is quiet but the buffer does not start with a whole packet: the
                    // start was wrong (noise, or bytes lost). Slide byte by byte until whole
                    // packets line up again; what is left at the end is dropped.
                    while (Buffer.Count > 0)
                    {
                        Buffer.RemoveAt(0);
                        CutPackets(Buffer);
                    }
                }
            }
        }

        /// <summary>
        /// Takes every whole packet off the front of the buffer. Byte 6 of the header is the total
        /// length; a length too short for a packet means the buffer is not at a packet start, so
        /// one byte is skipped.
        /// </summary>
        private void CutPackets(List<byte> Buffer)
        {
            while (Buffer.Count >= Constants.HeaderLength)
            {
                int Len = Buffer[Constants.LengthByteOffset];
                if (Len < Constants.MinPacketLength)
                {
                    Buffer.RemoveAt(0);
                    continue;
                }
                if (Buffer.Count < Len)
                    break;

                byte[] Frame = Buffer.GetRange(0, Len).ToArray();
                Buffer.RemoveRange(0, Len);
                ReceivedPackets.Enqueue(Frame);
            }
        }

        /// <summary>
        /// Runs on the UI thread: parses the packets the reader has queued, shows them, and in
        /// Local mode writes the queued samples to the local database.
        /// </summary>
        private void ParseTimer_Tick(object sender, EventArgs e)
        {
            byte[] Frame;
            StringBuilder Shown = new StringBuilder();
            while (ReceivedPackets.TryDequeue(out Frame))
            {
                try
                {
                    CPacket.ActualPktStruct PKT = CPacket.ExtractOnePacket(Frame);
                    bool ok = CPacket.Parse(PKT, CPacket.Constants.ParserMode);
                    if (chkShowTraffic.Checked)
                    {
                        Shown.Append(DateTime.Now.ToString("HH:mm:ss.fff"));
                        Shown.Append(ok ? "  " : " ! ");
                        Shown.Append(ByteArrayToHexString(Frame));
                        Shown.Append(Environment.NewLine);
                    }
                }
                catch (Exception ex)
                {
                    BrimeDex.MyErrorLog ErrorLog = new BrimeDex.MyErrorLog();
                    ErrorLog.log_error_to_local_file(ex, "frmTerminal.cs@ParseTimer_Tick");
                }
            }
            if (Shown.Length > 0)
                AppendTraffic(Shown.ToString());

            if (PortLost)
            {
                PortLost = false;
                ClosePort();
                lblStatus.Text = "Serial port lost.";
                btnOpenClose.Text = "Open";
            }

            LocalDBTickCount += Constants.ParseTimerInterval_ms;
            if (LocalDBTickCount >= Constants.LocalDBTimerInterval_ms)
            {
                LocalDBTickCount = 0;
                if (NSDemoDisplay.frmDemoDisplay.Variables.SelectedDataSource == NSDemoDisplay.frmDemoDisplay.Constants.LOCAL_DATA_SOURCE &&
                    !LocalDBBusy && LocalDBDataQuery.Count > 0)
                {
                    NSDataBaseAccess.MyDataBaseAccess.InsertDataForAllDevicesToLocaSqlDataBase();
                }
            }
        }

        private void AppendTraffic(string text)
        {
            string[] lines = txtTraffic.Lines;
            if (lines.Length > Constants.MaxTrafficLines)
            {
                // Keep the newest half so the view does not grow without limit.
                string[] kept = new string[Constants.MaxTrafficLines / 2];
                Array.Copy(lines, lines.Length - kept.Length, kept, 0, kept.Length);
                txtTraffic.Lines = kept;
            }
            txtTraffic.AppendText(text);
        }

        private void FillPortList()
        {
            string current = cmbPortName.Text;
            cmbPortName.Items.Clear();
            try
            {
                string[] names = SerialPort.GetPortNames();
                Array.Sort(names);
                cmbPortName.Items.AddRange(names);
            }
            catch (Exception ex)
            {
                lblStatus.Text = ex.Message;
            }
            if (current.Length > 0)
                cmbPortName.Text = current;
            else if (cmbPortName.Items.Count > 0)
                cmbPortName.SelectedIndex = 0;
        }

        private void cmbPortName_DropDown(object sender, EventArgs e)
        {
            FillPortList();
        }

        private void btnOpenClose_Click(object sender, EventArgs e)
        {
            FASerialPortOpenClose(sender, e);
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            txtTraffic.Clear();
        }

        private void frmTerminal_VisibleChanged(object sender, EventArgs e)
        {
            btnOpenClose.Text = comport.IsOpen ? "Close" : "Open";
        }

        private void frmTerminal_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (comport.IsOpen)
                ClosePort();
        }
    }
}
