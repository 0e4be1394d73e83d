namespace NSAirUpdate
{
    partial class frmAirUpdate
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAirUpdate));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabSenSpot = new System.Windows.Forms.TabPage();
            this.gBxSenspot = new System.Windows.Forms.GroupBox();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chbxRouting2 = new System.Windows.Forms.CheckBox();
            this.lblUpdated2 = new System.Windows.Forms.Label();
            this.lblInAir2 = new System.Windows.Forms.Label();
            this.lblInDongle2 = new System.Windows.Forms.Label();
            this.picSenspotNotAvailbale = new System.Windows.Forms.PictureBox();
            this.btnRemFromlist = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.txtSensorOPTION_BYTE1 = new System.Windows.Forms.TextBox();
            this.txtSensorOPTION_BYTE2 = new System.Windows.Forms.TextBox();
            this.chbxSensorOPTION_BYTE1 = new System.Windows.Forms.CheckBox();
            this.chbxSensorOPTION_BYTE2 = new System.Windows.Forms.CheckBox();
            this.cmbxSensorSpecific = new System.Windows.Forms.ComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.chbxAutoSelect2 = new System.Windows.Forms.CheckBox();
            this.txtDeviceID2 = new System.Windows.Forms.MaskedTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.txtRepeaterAddr2 = new System.Windows.Forms.TextBox();
            this.txtTxInterval2 = new System.Windows.Forms.TextBox();
            this.txtLocalAddr2 = new System.Windows.Forms.TextBox();
            this.chbxRepeaterAddr2 = new System.Windows.Forms.CheckBox();
            this.chbxTxInterval2 = new System.Windows.Forms.CheckBox();
            this.chbxLocalAddr2 = new System.Windows.Forms.CheckBox();
            this.chbxSiteID2 = new System.Windows.Forms.CheckBox();
            this.txtSiteID2 = new System.Windows.Forms.MaskedTextBox();
            this.dgAirUpdateList = new System.Windows.Forms.DataGridView();
            this.ElapsedTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DeviceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SiteID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TxInterval = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LocalAddr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NextHubAddr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Spec1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Spec2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnApply2 = new System.Windows.Forms.Button();
            this.btnStop2 = new System.Windows.Forms.Button();
            this.tabSylaTra = new System.Windows.Forms.TabPage();
            this.gBxSylatra = new System.Windows.Forms.GroupBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.chbxAutoSelect1 = new System.Windows.Forms.CheckBox();
            this.SID_Forgotten = new System.Windows.Forms.Label();
            this.DID_Forgotten1 = new System.Windows.Forms.Label();
            this.txtOnPeriod1 = new System.Windows.Forms.TextBox();
            this.txtOnDuration = new System.Windows.Forms.TextBox();
            this.chbxOnPeriod1 = new System.Windows.Forms.CheckBox();
            this.chbxOnDuration = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chbxSiteID1 = new System.Windows.Forms.CheckBox();
            this.txtSiteID1 = new System.Windows.Forms.MaskedTextBox();
            this.txtDeviceID1 = new System.Windows.Forms.MaskedTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.gBRemHost = new System.Windows.Forms.GroupBox();
            this.txtPortNo1_wifi = new System.Windows.Forms.TextBox();
            this.txtIPAddress1_wifi = new System.Windows.Forms.TextBox();
            this.chbxPortNowifi = new System.Windows.Forms.CheckBox();
            this.chbxIPAddrwifi = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.lblUpdated1 = new System.Windows.Forms.Label();
            this.lblInAir1 = new System.Windows.Forms.Label();
            this.lblInDongle1 = new System.Windows.Forms.Label();
            this.chbxRouting1 = new System.Windows.Forms.CheckBox();
            this.btnApply1 = new System.Windows.Forms.Button();
            this.btnStop1 = new System.Windows.Forms.Button();
            this.gBxConnectionType = new System.Windows.Forms.GroupBox();
            this.rbwifi = new System.Windows.Forms.RadioButton();
            this.rBCellular = new System.Windows.Forms.RadioButton();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.tabCntrlCellularorWifi = new System.Windows.Forms.TabControl();
            this.tpCellular = new System.Windows.Forms.TabPage();
            this.gbCellularParam = new System.Windows.Forms.GroupBox();
            this.lblWarning = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.cmbxFrequencyBand = new System.Windows.Forms.ComboBox();
            this.txtAPNName = new System.Windows.Forms.TextBox();
            this.chbxFrequencyBand = new System.Windows.Forms.CheckBox();
            this.chbxUserName = new System.Windows.Forms.CheckBox();
            this.chbxAPNName = new System.Windows.Forms.CheckBox();
            this.tpWiFi = new System.Windows.Forms.TabPage();
            this.rbSTATIC_IP = new System.Windows.Forms.RadioButton();
            this.rbDHCP = new System.Windows.Forms.RadioButton();
            this.chkbxIPSettings = new System.Windows.Forms.CheckBox();
            this.txtKeyNum = new System.Windows.Forms.TextBox();
            this.password_keynum_label = new System.Windows.Forms.Label();
            this.cmbxSecType = new System.Windows.Forms.ComboBox();
            this.gbTCPIP = new System.Windows.Forms.GroupBox();
            this.DNS_Label = new System.Windows.Forms.Label();
            this.GW_Label = new System.Windows.Forms.Label();
            this.NM_label = new System.Windows.Forms.Label();
            this.IP_Label = new System.Windows.Forms.Label();
            this.maskedDNS = new System.Windows.Forms.MaskedTextBox();
            this.maskedGW = new System.Windows.Forms.MaskedTextBox();
            this.maskedNM = new System.Windows.Forms.MaskedTextBox();
            this.maskedIP = new System.Windows.Forms.MaskedTextBox();
            this.chkbx_WLAN_Security = new System.Windows.Forms.CheckBox();
            this.chbxSSID = new System.Windows.Forms.CheckBox();
            this.txtSSID = new System.Windows.Forms.TextBox();
            this.picSylatraNotAvailbale = new System.Windows.Forms.PictureBox();
            this.tabSylaTraDiag = new System.Windows.Forms.TabPage();
            this.picDiagnosticNotAvailbale = new System.Windows.Forms.PictureBox();
            this.gBxDiagnostic = new System.Windows.Forms.GroupBox();
            this.cmbxDiagFilter = new System.Windows.Forms.ComboBox();
            this.chbxAutoScroll = new System.Windows.Forms.CheckBox();
            this.txtAsciiSend = new System.Windows.Forms.TextBox();
            this.DID_Forgotten3 = new System.Windows.Forms.Label();
            this.txtDiagnosticDeviceID = new System.Windows.Forms.MaskedTextBox();
            this.btnStartInteractive = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btnDiagSend = new System.Windows.Forms.Button();
            this.chbxAutoSelect3 = new System.Windows.Forms.CheckBox();
            this.chbxHex = new System.Windows.Forms.CheckBox();
            this.chbxText = new System.Windows.Forms.CheckBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.btnAsciiClear = new System.Windows.Forms.Button();
            this.btnAsciiCopy = new System.Windows.Forms.Button();
            this.rtfAsciiTerminal = new System.Windows.Forms.RichTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.buttonGenerateSylaTraUpdateInteval = new System.Windows.Forms.Button();
            this.maskedTextBoxToUpdateSylaTraSiteID = new System.Windows.Forms.MaskedTextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.maskedTextBoxToUpdateSylaTraDeviceID = new System.Windows.Forms.MaskedTextBox();
            this.textBoxSylaTraNewTXInterval = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.buttonStop = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.textBoxPacketInterval = new System.Windows.Forms.TextBox();
            this.textBoxPacketCount = new System.Windows.Forms.TextBox();
            this.richTextBoxTXPacket = new System.Windows.Forms.RichTextBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.download_all_odd = new System.Windows.Forms.Button();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.lebel27 = new System.Windows.Forms.Label();
            this.download_all_even = new System.Windows.Forms.Button();
            this.dawiff_but = new System.Windows.Forms.Button();
            this.progressLabel = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.button12 = new System.Windows.Forms.Button();
            this.label25 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button11 = new System.Windows.Forms.Button();
            this.button10 = new System.Windows.Forms.Button();
            this.Activate = new System.Windows.Forms.Button();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.start_delay = new System.Windows.Forms.TextBox();
            this.button9 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.tstname2 = new System.Windows.Forms.TextBox();
            this.button6 = new System.Windows.Forms.Button();
            this.devName = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.button5 = new System.Windows.Forms.Button();
            this.rst_status = new System.Windows.Forms.Button();
            this.tune_bott = new System.Windows.Forms.Button();
            this.vib_box_txt = new System.Windows.Forms.RichTextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.intervalBOX = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.num_samp1 = new System.Windows.Forms.TextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.enhancedSiteID = new System.Windows.Forms.MaskedTextBox();
            this.test_pref = new System.Windows.Forms.Label();
            this.Test_name = new System.Windows.Forms.TextBox();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.label15 = new System.Windows.Forms.Label();
            this.EnhancedVibDeviceID = new System.Windows.Forms.MaskedTextBox();
            this.richTextBoxTXPacketMKK = new System.Windows.Forms.RichTextBox();
            this.MainTimer = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipAddresses = new System.Windows.Forms.ToolTip(this.components);
            this.StatusQuery_timer = new System.Windows.Forms.Timer(this.components);
            this.SenSpotAirTx_timer = new System.Windows.Forms.Timer(this.components);
            this.SylaTraPKT_timer = new System.Windows.Forms.Timer(this.components);
            this.SylaTraAirTx_timer = new System.Windows.Forms.Timer(this.components);
            this.SenSpotPKT_timer = new System.Windows.Forms.Timer(this.components);
            this.SenSpotListUpdate_timer = new System.Windows.Forms.Timer(this.components);
            this.SylaTraInterActivePKT_timer = new System.Windows.Forms.Timer(this.components);
            this.SylaTraInterActiveInit_timer = new System.Windows.Forms.Timer(this.components);
            this.InterActiveGrandTimer = new System.Windows.Forms.Timer(this.components);
            this.PacketGenerator_timer = new System.Windows.Forms.Timer(this.components);
            this.PacketSchedulerMK_timer = new System.Windows.Forms.Timer(this.components);
            this.progressBar_timer = new System.Windows.Forms.Timer(this.components);
            this.tabControl1.SuspendLayout();
            this.tabSenSpot.SuspendLayout();
            this.gBxSenspot.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSenspotNotAvailbale)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgAirUpdateList)).BeginInit();
            this.tabSylaTra.SuspendLayout();
            this.gBxSylatra.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.gBRemHost.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.gBxConnectionType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.tabCntrlCellularorWifi.SuspendLayout();
            this.tpCellular.SuspendLayout();
            this.gbCellularParam.SuspendLayout();
            this.tpWiFi.SuspendLayout();
            this.gbTCPIP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSylatraNotAvailbale)).BeginInit();
            this.tabSylaTraDiag.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDiagnosticNotAvailbale)).BeginInit();
            this.gBxDiagnostic.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabSenSpot);
            this.tabControl1.Controls.Add(this.tabSylaTra);
            this.tabControl1.Controls.Add(this.tabSylaTraDiag);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(20, 17);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(604, 567);
            this.tabControl1.TabIndex = 35;
            // 
            // tabSenSpot
            // 
            this.tabSenSpot.Controls.Add(this.gBxSenspot);
            this.tabSenSpot.Location = new System.Drawing.Point(4, 22);
            this.tabSenSpot.Name = "tabSenSpot";
            this.tabSenSpot.Padding = new System.Windows.Forms.Padding(3);
            this.tabSenSpot.Size = new System.Drawing.Size(596, 541);
            this.tabSenSpot.TabIndex = 1;
            this.tabSenSpot.Text = "SenSpot";
            this.tabSenSpot.UseVisualStyleBackColor = true;
            // 
            // gBxSenspot
            // 
            this.gBxSenspot.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gBxSenspot.Controls.Add(this.button1);
            this.gBxSenspot.Controls.Add(this.groupBox1);
            this.gBxSenspot.Controls.Add(this.btnRemFromlist);
            this.gBxSenspot.Controls.Add(this.groupBox6);
            this.gBxSenspot.Controls.Add(this.groupBox5);
            this.gBxSenspot.Controls.Add(this.dgAirUpdateList);
            this.gBxSenspot.Controls.Add(this.btnApply2);
            this.gBxSenspot.Controls.Add(this.btnStop2);
            this.gBxSenspot.Location = new System.Drawing.Point(16, 9);
            this.gBxSenspot.Name = "gBxSenspot";
            this.gBxSenspot.Size = new System.Drawing.Size(565, 521);
            this.gBxSenspot.TabIndex = 36;
            this.gBxSenspot.TabStop = false;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.Location = new System.Drawing.Point(78, 485);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(27, 23);
            this.button1.TabIndex = 141;
            this.button1.Text = "All";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.chbxRouting2);
            this.groupBox1.Controls.Add(this.lblUpdated2);
            this.groupBox1.Controls.Add(this.lblInAir2);
            this.groupBox1.Controls.Add(this.lblInDongle2);
            this.groupBox1.Controls.Add(this.picSenspotNotAvailbale);
            this.groupBox1.Location = new System.Drawing.Point(20, 14);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(525, 39);
            this.groupBox1.TabIndex = 106;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Status";
            // 
            // chbxRouting2
            // 
            this.chbxRouting2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chbxRouting2.AutoSize = true;
            this.chbxRouting2.Enabled = false;
            this.chbxRouting2.Location = new System.Drawing.Point(400, 13);
            this.chbxRouting2.Name = "chbxRouting2";
            this.chbxRouting2.Size = new System.Drawing.Size(63, 17);
            this.chbxRouting2.TabIndex = 115;
            this.chbxRouting2.Text = "Routing";
            this.chbxRouting2.UseVisualStyleBackColor = true;
            // 
            // lblUpdated2
            // 
            this.lblUpdated2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpdated2.AutoSize = true;
            this.lblUpdated2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUpdated2.ForeColor = System.Drawing.Color.Blue;
            this.lblUpdated2.Location = new System.Drawing.Point(281, 13);
            this.lblUpdated2.Name = "lblUpdated2";
            this.lblUpdated2.Size = new System.Drawing.Size(61, 16);
            this.lblUpdated2.TabIndex = 41;
            this.lblUpdated2.Text = "Updated";
            this.lblUpdated2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInAir2
            // 
            this.lblInAir2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInAir2.AutoSize = true;
            this.lblInAir2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInAir2.ForeColor = System.Drawing.Color.Blue;
            this.lblInAir2.Location = new System.Drawing.Point(197, 13);
            this.lblInAir2.Name = "lblInAir2";
            this.lblInAir2.Size = new System.Drawing.Size(75, 16);
            this.lblInAir2.TabIndex = 40;
            this.lblInAir2.Text = "In Air ------->";
            this.lblInAir2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblInAir2.Click += new System.EventHandler(this.lblInAir2_Click);
            // 
            // lblInDongle2
            // 
            this.lblInDongle2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInDongle2.AutoSize = true;
            this.lblInDongle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInDongle2.ForeColor = System.Drawing.Color.Blue;
            this.lblInDongle2.Location = new System.Drawing.Point(82, 13);
            this.lblInDongle2.Name = "lblInDongle2";
            this.lblInDongle2.Size = new System.Drawing.Size(103, 16);
            this.lblInDongle2.TabIndex = 39;
            this.lblInDongle2.Text = "In Dongle ------->";
            this.lblInDongle2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picSenspotNotAvailbale
            // 
            this.picSenspotNotAvailbale.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picSenspotNotAvailbale.ErrorImage = global::BrimeDex.Properties.Resources.NotAvailableInThisMode;
            this.picSenspotNotAvailbale.Image = global::BrimeDex.Properties.Resources.NA;
            this.picSenspotNotAvailbale.InitialImage = global::BrimeDex.Properties.Resources.NotAvailableInThisMode;
            this.picSenspotNotAvailbale.Location = new System.Drawing.Point(35, 13);
            this.picSenspotNotAvailbale.Name = "picSenspotNotAvailbale";
            this.picSenspotNotAvailbale.Size = new System.Drawing.Size(452, 405);
            this.picSenspotNotAvailbale.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picSenspotNotAvailbale.TabIndex = 130;
            this.picSenspotNotAvailbale.TabStop = false;
            // 
            // btnRemFromlist
            // 
            this.btnRemFromlist.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemFromlist.Location = new System.Drawing.Point(20, 485);
            this.btnRemFromlist.Name = "btnRemFromlist";
            this.btnRemFromlist.Size = new System.Drawing.Size(57, 23);
            this.btnRemFromlist.TabIndex = 140;
            this.btnRemFromlist.Text = "Remove";
            this.btnRemFromlist.UseVisualStyleBackColor = true;
            this.btnRemFromlist.Click += new System.EventHandler(this.btnRemFromlist_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox6.Controls.Add(this.txtSensorOPTION_BYTE1);
            this.groupBox6.Controls.Add(this.txtSensorOPTION_BYTE2);
            this.groupBox6.Controls.Add(this.chbxSensorOPTION_BYTE1);
            this.groupBox6.Controls.Add(this.chbxSensorOPTION_BYTE2);
            this.groupBox6.Controls.Add(this.cmbxSensorSpecific);
            this.groupBox6.Location = new System.Drawing.Point(20, 194);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(524, 61);
            this.groupBox6.TabIndex = 136;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Specific";
            // 
            // txtSensorOPTION_BYTE1
            // 
            this.txtSensorOPTION_BYTE1.Enabled = false;
            this.txtSensorOPTION_BYTE1.Location = new System.Drawing.Point(284, 16);
            this.txtSensorOPTION_BYTE1.MaxLength = 3;
            this.txtSensorOPTION_BYTE1.Name = "txtSensorOPTION_BYTE1";
            this.txtSensorOPTION_BYTE1.Size = new System.Drawing.Size(32, 20);
            this.txtSensorOPTION_BYTE1.TabIndex = 134;
            this.txtSensorOPTION_BYTE1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSensorOPTION_BYTE1_KeyPress);
            // 
            // txtSensorOPTION_BYTE2
            // 
            this.txtSensorOPTION_BYTE2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSensorOPTION_BYTE2.Enabled = false;
            this.txtSensorOPTION_BYTE2.Location = new System.Drawing.Point(444, 16);
            this.txtSensorOPTION_BYTE2.MaxLength = 3;
            this.txtSensorOPTION_BYTE2.Name = "txtSensorOPTION_BYTE2";
            this.txtSensorOPTION_BYTE2.Size = new System.Drawing.Size(32, 20);
            this.txtSensorOPTION_BYTE2.TabIndex = 133;
            this.txtSensorOPTION_BYTE2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtSensorOPTION_BYTE2_KeyPress);
            // 
            // chbxSensorOPTION_BYTE1
            // 
            this.chbxSensorOPTION_BYTE1.AutoSize = true;
            this.chbxSensorOPTION_BYTE1.Enabled = false;
            this.chbxSensorOPTION_BYTE1.Location = new System.Drawing.Point(158, 16);
            this.chbxSensorOPTION_BYTE1.Name = "chbxSensorOPTION_BYTE1";
            this.chbxSensorOPTION_BYTE1.Size = new System.Drawing.Size(63, 17);
            this.chbxSensorOPTION_BYTE1.TabIndex = 132;
            this.chbxSensorOPTION_BYTE1.Text = "Spec 1:";
            this.chbxSensorOPTION_BYTE1.UseVisualStyleBackColor = true;
            // 
            // chbxSensorOPTION_BYTE2
            // 
            this.chbxSensorOPTION_BYTE2.AutoSize = true;
            this.chbxSensorOPTION_BYTE2.Enabled = false;
            this.chbxSensorOPTION_BYTE2.Location = new System.Drawing.Point(326, 16);
            this.chbxSensorOPTION_BYTE2.Name = "chbxSensorOPTION_BYTE2";
            this.chbxSensorOPTION_BYTE2.Size = new System.Drawing.Size(63, 17);
            this.chbxSensorOPTION_BYTE2.TabIndex = 131;
            this.chbxSensorOPTION_BYTE2.Text = "Spec 2:";
            this.chbxSensorOPTION_BYTE2.UseVisualStyleBackColor = true;
            // 
            // cmbxSensorSpecific
            // 
            this.cmbxSensorSpecific.FormattingEnabled = true;
            this.cmbxSensorSpecific.Items.AddRange(new object[] {
            " Vibration Sensor"});
            this.cmbxSensorSpecific.Location = new System.Drawing.Point(6, 19);
            this.cmbxSensorSpecific.Name = "cmbxSensorSpecific";
            this.cmbxSensorSpecific.Size = new System.Drawing.Size(121, 21);
            this.cmbxSensorSpecific.TabIndex = 124;
            this.cmbxSensorSpecific.SelectedIndexChanged += new System.EventHandler(this.cmbxSensorSpecific_SelectedIndexChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox5.Controls.Add(this.chbxAutoSelect2);
            this.groupBox5.Controls.Add(this.txtDeviceID2);
            this.groupBox5.Controls.Add(this.label9);
            this.groupBox5.Controls.Add(this.label10);
            this.groupBox5.Controls.Add(this.txtRepeaterAddr2);
            this.groupBox5.Controls.Add(this.txtTxInterval2);
            this.groupBox5.Controls.Add(this.txtLocalAddr2);
            this.groupBox5.Controls.Add(this.chbxRepeaterAddr2);
            this.groupBox5.Controls.Add(this.chbxTxInterval2);
            this.groupBox5.Controls.Add(this.chbxLocalAddr2);
            this.groupBox5.Controls.Add(this.chbxSiteID2);
            this.groupBox5.Controls.Add(this.txtSiteID2);
            this.groupBox5.Location = new System.Drawing.Point(20, 58);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(524, 130);
            this.groupBox5.TabIndex = 135;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "General";
            // 
            // chbxAutoSelect2
            // 
            this.chbxAutoSelect2.AutoSize = true;
            this.chbxAutoSelect2.Checked = true;
            this.chbxAutoSelect2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbxAutoSelect2.Location = new System.Drawing.Point(247, 23);
            this.chbxAutoSelect2.Name = "chbxAutoSelect2";
            this.chbxAutoSelect2.Size = new System.Drawing.Size(81, 17);
            this.chbxAutoSelect2.TabIndex = 136;
            this.chbxAutoSelect2.Text = "Auto Select";
            this.chbxAutoSelect2.UseVisualStyleBackColor = true;
            this.chbxAutoSelect2.CheckedChanged += new System.EventHandler(this.chbxAutoSelect2_CheckedChanged);
            // 
            // txtDeviceID2
            // 
            this.txtDeviceID2.Location = new System.Drawing.Point(106, 21);
            this.txtDeviceID2.Name = "txtDeviceID2";
            this.txtDeviceID2.PromptChar = ' ';
            this.txtDeviceID2.Size = new System.Drawing.Size(110, 20);
            this.txtDeviceID2.TabIndex = 135;
            this.txtDeviceID2.Text = "01-01-01-01";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(32, 25);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(58, 13);
            this.label9.TabIndex = 134;
            this.label9.Text = "Device ID:";
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(395, 59);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(75, 13);
            this.label10.TabIndex = 131;
            this.label10.Text = "(x 6s, max = 5)";
            // 
            // txtRepeaterAddr2
            // 
            this.txtRepeaterAddr2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtRepeaterAddr2.Location = new System.Drawing.Point(343, 91);
            this.txtRepeaterAddr2.MaxLength = 3;
            this.txtRepeaterAddr2.Name = "txtRepeaterAddr2";
            this.txtRepeaterAddr2.Size = new System.Drawing.Size(46, 20);
            this.txtRepeaterAddr2.TabIndex = 130;
            this.txtRepeaterAddr2.Text = "5";
            this.txtRepeaterAddr2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtRepeaterAddr2_KeyPress_1);
            // 
            // txtTxInterval2
            // 
            this.txtTxInterval2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtTxInterval2.Location = new System.Drawing.Point(343, 55);
            this.txtTxInterval2.MaxLength = 1;
            this.txtTxInterval2.Name = "txtTxInterval2";
            this.txtTxInterval2.Size = new System.Drawing.Size(46, 20);
            this.txtTxInterval2.TabIndex = 129;
            this.txtTxInterval2.Text = "3";
            // 
            // txtLocalAddr2
            // 
            this.txtLocalAddr2.Location = new System.Drawing.Point(106, 91);
            this.txtLocalAddr2.MaxLength = 3;
            this.txtLocalAddr2.Name = "txtLocalAddr2";
            this.txtLocalAddr2.Size = new System.Drawing.Size(46, 20);
            this.txtLocalAddr2.TabIndex = 128;
            this.txtLocalAddr2.Text = "4";
            this.txtLocalAddr2.TextChanged += new System.EventHandler(this.txtLocalAddr2_TextChanged);
            this.txtLocalAddr2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLocalAddr2_KeyPress_1);
            // 
            // chbxRepeaterAddr2
            // 
            this.chbxRepeaterAddr2.AutoSize = true;
            this.chbxRepeaterAddr2.Location = new System.Drawing.Point(247, 93);
            this.chbxRepeaterAddr2.Name = "chbxRepeaterAddr2";
            this.chbxRepeaterAddr2.Size = new System.Drawing.Size(99, 17);
            this.chbxRepeaterAddr2.TabIndex = 127;
            this.chbxRepeaterAddr2.Text = "Next Hub Addr:";
            this.chbxRepeaterAddr2.UseVisualStyleBackColor = true;
            // 
            // chbxTxInterval2
            // 
            this.chbxTxInterval2.AutoSize = true;
            this.chbxTxInterval2.Location = new System.Drawing.Point(247, 57);
            this.chbxTxInterval2.Name = "chbxTxInterval2";
            this.chbxTxInterval2.Size = new System.Drawing.Size(74, 17);
            this.chbxTxInterval2.TabIndex = 126;
            this.chbxTxInterval2.Text = "Tx Period:";
            this.chbxTxInterval2.UseVisualStyleBackColor = true;
            // 
            // chbxLocalAddr2
            // 
            this.chbxLocalAddr2.AutoSize = true;
            this.chbxLocalAddr2.Location = new System.Drawing.Point(29, 93);
            this.chbxLocalAddr2.Name = "chbxLocalAddr2";
            this.chbxLocalAddr2.Size = new System.Drawing.Size(80, 17);
            this.chbxLocalAddr2.TabIndex = 125;
            this.chbxLocalAddr2.Text = "Local Addr:";
            this.chbxLocalAddr2.UseVisualStyleBackColor = true;
            // 
            // chbxSiteID2
            // 
            this.chbxSiteID2.AutoSize = true;
            this.chbxSiteID2.Location = new System.Drawing.Point(29, 57);
            this.chbxSiteID2.Name = "chbxSiteID2";
            this.chbxSiteID2.Size = new System.Drawing.Size(61, 17);
            this.chbxSiteID2.TabIndex = 124;
            this.chbxSiteID2.Text = "Site ID:";
            this.chbxSiteID2.UseVisualStyleBackColor = true;
            // 
            // txtSiteID2
            // 
            this.txtSiteID2.Location = new System.Drawing.Point(106, 55);
            this.txtSiteID2.Name = "txtSiteID2";
            this.txtSiteID2.PromptChar = ' ';
            this.txtSiteID2.Size = new System.Drawing.Size(46, 20);
            this.txtSiteID2.TabIndex = 123;
            this.txtSiteID2.Text = "02-02";
            this.txtSiteID2.MaskInputRejected += new System.Windows.Forms.MaskInputRejectedEventHandler(this.txtSiteID2_MaskInputRejected);
            // 
            // dgAirUpdateList
            // 
            this.dgAirUpdateList.AllowUserToAddRows = false;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dgAirUpdateList.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgAirUpdateList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgAirUpdateList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgAirUpdateList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgAirUpdateList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ElapsedTime,
            this.DeviceID,
            this.SiteID,
            this.TxInterval,
            this.LocalAddr,
            this.NextHubAddr,
            this.Spec1,
            this.Spec2});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgAirUpdateList.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgAirUpdateList.Location = new System.Drawing.Point(20, 269);
            this.dgAirUpdateList.Name = "dgAirUpdateList";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgAirUpdateList.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgAirUpdateList.RowHeadersVisible = false;
            this.dgAirUpdateList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgAirUpdateList.Size = new System.Drawing.Size(523, 208);
            this.dgAirUpdateList.TabIndex = 121;
            // 
            // ElapsedTime
            // 
            this.ElapsedTime.HeaderText = "Elapsed Time";
            this.ElapsedTime.Name = "ElapsedTime";
            this.ElapsedTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // DeviceID
            // 
            this.DeviceID.HeaderText = "DeviceID";
            this.DeviceID.Name = "DeviceID";
            this.DeviceID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // SiteID
            // 
            this.SiteID.HeaderText = "Site ID";
            this.SiteID.Name = "SiteID";
            this.SiteID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // TxInterval
            // 
            this.TxInterval.HeaderText = "Tx Period";
            this.TxInterval.Name = "TxInterval";
            this.TxInterval.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.TxInterval.Width = 80;
            // 
            // LocalAddr
            // 
            this.LocalAddr.HeaderText = "Local Addr";
            this.LocalAddr.Name = "LocalAddr";
            this.LocalAddr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // NextHubAddr
            // 
            this.NextHubAddr.HeaderText = "Next Hub Addr";
            this.NextHubAddr.Name = "NextHubAddr";
            this.NextHubAddr.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Spec1
            // 
            this.Spec1.HeaderText = "Spec1";
            this.Spec1.Name = "Spec1";
            this.Spec1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Spec2
            // 
            this.Spec2.HeaderText = "Spec2";
            this.Spec2.Name = "Spec2";
            this.Spec2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnApply2
            // 
            this.btnApply2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply2.Location = new System.Drawing.Point(464, 485);
            this.btnApply2.Name = "btnApply2";
            this.btnApply2.Size = new System.Drawing.Size(75, 23);
            this.btnApply2.TabIndex = 105;
            this.btnApply2.Text = "Apply";
            this.btnApply2.UseVisualStyleBackColor = true;
            this.btnApply2.Click += new System.EventHandler(this.btnApply2_Click);
            // 
            // btnStop2
            // 
            this.btnStop2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStop2.Location = new System.Drawing.Point(383, 485);
            this.btnStop2.Name = "btnStop2";
            this.btnStop2.Size = new System.Drawing.Size(75, 23);
            this.btnStop2.TabIndex = 104;
            this.btnStop2.Text = "Stop";
            this.btnStop2.UseVisualStyleBackColor = true;
            this.btnStop2.Click += new System.EventHandler(this.btnStop2_Click);
            // 
            // tabSylaTra
            // 
            this.tabSylaTra.Controls.Add(this.gBxSylatra);
            this.tabSylaTra.Controls.Add(this.picSylatraNotAvailbale);
            this.tabSylaTra.Location = new System.Drawing.Point(4, 22);
            this.tabSylaTra.Name = "tabSylaTra";
            this.tabSylaTra.Padding = new System.Windows.Forms.Padding(3);
            this.tabSylaTra.Size = new System.Drawing.Size(596, 541);
            this.tabSylaTra.TabIndex = 0;
            this.tabSylaTra.Text = "SylaTra";
            this.tabSylaTra.UseVisualStyleBackColor = true;
            // 
            // gBxSylatra
            // 
            this.gBxSylatra.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gBxSylatra.Controls.Add(this.groupBox9);
            this.gBxSylatra.Controls.Add(this.gBRemHost);
            this.gBxSylatra.Controls.Add(this.groupBox4);
            this.gBxSylatra.Controls.Add(this.btnApply1);
            this.gBxSylatra.Controls.Add(this.btnStop1);
            this.gBxSylatra.Controls.Add(this.gBxConnectionType);
            this.gBxSylatra.Location = new System.Drawing.Point(16, 9);
            this.gBxSylatra.Name = "gBxSylatra";
            this.gBxSylatra.Size = new System.Drawing.Size(565, 521);
            this.gBxSylatra.TabIndex = 110;
            this.gBxSylatra.TabStop = false;
            // 
            // groupBox9
            // 
            this.groupBox9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox9.Controls.Add(this.chbxAutoSelect1);
            this.groupBox9.Controls.Add(this.SID_Forgotten);
            this.groupBox9.Controls.Add(this.DID_Forgotten1);
            this.groupBox9.Controls.Add(this.txtOnPeriod1);
            this.groupBox9.Controls.Add(this.txtOnDuration);
            this.groupBox9.Controls.Add(this.chbxOnPeriod1);
            this.groupBox9.Controls.Add(this.chbxOnDuration);
            this.groupBox9.Controls.Add(this.label5);
            this.groupBox9.Controls.Add(this.chbxSiteID1);
            this.groupBox9.Controls.Add(this.txtSiteID1);
            this.groupBox9.Controls.Add(this.txtDeviceID1);
            this.groupBox9.Controls.Add(this.label6);
            this.groupBox9.Location = new System.Drawing.Point(20, 58);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(525, 86);
            this.groupBox9.TabIndex = 111;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "General";
            // 
            // chbxAutoSelect1
            // 
            this.chbxAutoSelect1.AutoSize = true;
            this.chbxAutoSelect1.Checked = true;
            this.chbxAutoSelect1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbxAutoSelect1.Location = new System.Drawing.Point(247, 29);
            this.chbxAutoSelect1.Name = "chbxAutoSelect1";
            this.chbxAutoSelect1.Size = new System.Drawing.Size(81, 17);
            this.chbxAutoSelect1.TabIndex = 129;
            this.chbxAutoSelect1.Text = "Auto Select";
            this.chbxAutoSelect1.UseVisualStyleBackColor = true;
            // 
            // SID_Forgotten
            // 
            this.SID_Forgotten.AutoSize = true;
            this.SID_Forgotten.ForeColor = System.Drawing.Color.Red;
            this.SID_Forgotten.Location = new System.Drawing.Point(368, 11);
            this.SID_Forgotten.Name = "SID_Forgotten";
            this.SID_Forgotten.Size = new System.Drawing.Size(120, 13);
            this.SID_Forgotten.TabIndex = 128;
            this.SID_Forgotten.Text = "Please Choose Site ID *";
            this.SID_Forgotten.Visible = false;
            // 
            // DID_Forgotten1
            // 
            this.DID_Forgotten1.AutoSize = true;
            this.DID_Forgotten1.ForeColor = System.Drawing.Color.Red;
            this.DID_Forgotten1.Location = new System.Drawing.Point(93, 13);
            this.DID_Forgotten1.Name = "DID_Forgotten1";
            this.DID_Forgotten1.Size = new System.Drawing.Size(136, 13);
            this.DID_Forgotten1.TabIndex = 127;
            this.DID_Forgotten1.Text = "Please Choose Device ID *";
            this.DID_Forgotten1.Visible = false;
            // 
            // txtOnPeriod1
            // 
            this.txtOnPeriod1.Location = new System.Drawing.Point(444, 55);
            this.txtOnPeriod1.MaxLength = 3;
            this.txtOnPeriod1.Name = "txtOnPeriod1";
            this.txtOnPeriod1.Size = new System.Drawing.Size(32, 20);
            this.txtOnPeriod1.TabIndex = 125;
            this.txtOnPeriod1.Text = "2";
            this.txtOnPeriod1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOnPeriod1_KeyPress_1);
            // 
            // txtOnDuration
            // 
            this.txtOnDuration.Location = new System.Drawing.Point(116, 55);
            this.txtOnDuration.MaxLength = 3;
            this.txtOnDuration.Name = "txtOnDuration";
            this.txtOnDuration.Size = new System.Drawing.Size(47, 20);
            this.txtOnDuration.TabIndex = 124;
            this.txtOnDuration.Text = "1";
            this.txtOnDuration.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtOnDuration_KeyPress_1);
            // 
            // chbxOnPeriod1
            // 
            this.chbxOnPeriod1.AutoSize = true;
            this.chbxOnPeriod1.Location = new System.Drawing.Point(365, 57);
            this.chbxOnPeriod1.Name = "chbxOnPeriod1";
            this.chbxOnPeriod1.Size = new System.Drawing.Size(68, 17);
            this.chbxOnPeriod1.TabIndex = 122;
            this.chbxOnPeriod1.Text = "Param 2:";
            this.chbxOnPeriod1.UseVisualStyleBackColor = true;
            // 
            // chbxOnDuration
            // 
            this.chbxOnDuration.AutoSize = true;
            this.chbxOnDuration.Location = new System.Drawing.Point(29, 57);
            this.chbxOnDuration.Name = "chbxOnDuration";
            this.chbxOnDuration.Size = new System.Drawing.Size(68, 17);
            this.chbxOnDuration.TabIndex = 121;
            this.chbxOnDuration.Text = "Param 1:";
            this.chbxOnDuration.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(482, 59);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(32, 13);
            this.label5.TabIndex = 101;
            this.label5.Text = "(x 6s)";
            // 
            // chbxSiteID1
            // 
            this.chbxSiteID1.AutoSize = true;
            this.chbxSiteID1.Enabled = false;
            this.chbxSiteID1.Location = new System.Drawing.Point(365, 29);
            this.chbxSiteID1.Name = "chbxSiteID1";
            this.chbxSiteID1.Size = new System.Drawing.Size(61, 17);
            this.chbxSiteID1.TabIndex = 120;
            this.chbxSiteID1.Text = "Site ID:";
            this.chbxSiteID1.UseVisualStyleBackColor = true;
            // 
            // txtSiteID1
            // 
            this.txtSiteID1.Enabled = false;
            this.txtSiteID1.Location = new System.Drawing.Point(444, 27);
            this.txtSiteID1.Name = "txtSiteID1";
            this.txtSiteID1.PromptChar = ' ';
            this.txtSiteID1.Size = new System.Drawing.Size(62, 20);
            this.txtSiteID1.TabIndex = 119;
            this.txtSiteID1.Text = "AA-AB";
            // 
            // txtDeviceID1
            // 
            this.txtDeviceID1.Location = new System.Drawing.Point(116, 27);
            this.txtDeviceID1.Name = "txtDeviceID1";
            this.txtDeviceID1.PromptChar = ' ';
            this.txtDeviceID1.Size = new System.Drawing.Size(106, 20);
            this.txtDeviceID1.TabIndex = 118;
            this.txtDeviceID1.Text = "01 02 03 04";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(32, 31);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(58, 13);
            this.label6.TabIndex = 117;
            this.label6.Text = "Device ID:";
            // 
            // gBRemHost
            // 
            this.gBRemHost.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gBRemHost.Controls.Add(this.txtPortNo1_wifi);
            this.gBRemHost.Controls.Add(this.txtIPAddress1_wifi);
            this.gBRemHost.Controls.Add(this.chbxPortNowifi);
            this.gBRemHost.Controls.Add(this.chbxIPAddrwifi);
            this.gBRemHost.Controls.Add(this.label7);
            this.gBRemHost.Location = new System.Drawing.Point(20, 150);
            this.gBRemHost.Name = "gBRemHost";
            this.gBRemHost.Size = new System.Drawing.Size(525, 51);
            this.gBRemHost.TabIndex = 121;
            this.gBRemHost.TabStop = false;
            this.gBRemHost.Text = "Remote Host";
            // 
            // txtPortNo1_wifi
            // 
            this.txtPortNo1_wifi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtPortNo1_wifi.Location = new System.Drawing.Point(444, 21);
            this.txtPortNo1_wifi.MaxLength = 5;
            this.txtPortNo1_wifi.Name = "txtPortNo1_wifi";
            this.txtPortNo1_wifi.Size = new System.Drawing.Size(62, 20);
            this.txtPortNo1_wifi.TabIndex = 111;
            this.txtPortNo1_wifi.Text = "5555";
            // 
            // txtIPAddress1_wifi
            // 
            this.txtIPAddress1_wifi.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtIPAddress1_wifi.Location = new System.Drawing.Point(116, 21);
            this.txtIPAddress1_wifi.MaxLength = 100;
            this.txtIPAddress1_wifi.Name = "txtIPAddress1_wifi";
            this.txtIPAddress1_wifi.Size = new System.Drawing.Size(189, 20);
            this.txtIPAddress1_wifi.TabIndex = 110;
            this.txtIPAddress1_wifi.Text = "sensorserver.example";
            // 
            // chbxPortNowifi
            // 
            this.chbxPortNowifi.AutoSize = true;
            this.chbxPortNowifi.Location = new System.Drawing.Point(365, 23);
            this.chbxPortNowifi.Name = "chbxPortNowifi";
            this.chbxPortNowifi.Size = new System.Drawing.Size(65, 17);
            this.chbxPortNowifi.TabIndex = 108;
            this.chbxPortNowifi.Text = "Port No:";
            this.chbxPortNowifi.UseVisualStyleBackColor = true;
            // 
            // chbxIPAddrwifi
            // 
            this.chbxIPAddrwifi.AutoSize = true;
            this.chbxIPAddrwifi.Location = new System.Drawing.Point(29, 23);
            this.chbxIPAddrwifi.Name = "chbxIPAddrwifi";
            this.chbxIPAddrwifi.Size = new System.Drawing.Size(73, 17);
            this.chbxIPAddrwifi.TabIndex = 107;
            this.chbxIPAddrwifi.Text = "Server IP:";
            this.chbxIPAddrwifi.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(311, 25);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(47, 13);
            this.label7.TabIndex = 102;
            this.label7.Text = "(or URL)";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox4.Controls.Add(this.lblUpdated1);
            this.groupBox4.Controls.Add(this.lblInAir1);
            this.groupBox4.Controls.Add(this.lblInDongle1);
            this.groupBox4.Controls.Add(this.chbxRouting1);
            this.groupBox4.Location = new System.Drawing.Point(20, 14);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(525, 39);
            this.groupBox4.TabIndex = 109;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Status";
            // 
            // lblUpdated1
            // 
            this.lblUpdated1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUpdated1.AutoSize = true;
            this.lblUpdated1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUpdated1.ForeColor = System.Drawing.Color.Blue;
            this.lblUpdated1.Location = new System.Drawing.Point(281, 13);
            this.lblUpdated1.Name = "lblUpdated1";
            this.lblUpdated1.Size = new System.Drawing.Size(61, 16);
            this.lblUpdated1.TabIndex = 41;
            this.lblUpdated1.Text = "Updated";
            this.lblUpdated1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInAir1
            // 
            this.lblInAir1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInAir1.AutoSize = true;
            this.lblInAir1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInAir1.ForeColor = System.Drawing.Color.Blue;
            this.lblInAir1.Location = new System.Drawing.Point(197, 13);
            this.lblInAir1.Name = "lblInAir1";
            this.lblInAir1.Size = new System.Drawing.Size(75, 16);
            this.lblInAir1.TabIndex = 40;
            this.lblInAir1.Text = "In Air ------->";
            this.lblInAir1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblInDongle1
            // 
            this.lblInDongle1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblInDongle1.AutoSize = true;
            this.lblInDongle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInDongle1.ForeColor = System.Drawing.Color.Blue;
            this.lblInDongle1.Location = new System.Drawing.Point(82, 13);
            this.lblInDongle1.Name = "lblInDongle1";
            this.lblInDongle1.Size = new System.Drawing.Size(103, 16);
            this.lblInDongle1.TabIndex = 39;
            this.lblInDongle1.Text = "In Dongle ------->";
            this.lblInDongle1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // chbxRouting1
            // 
            this.chbxRouting1.AutoSize = true;
            this.chbxRouting1.Enabled = false;
            this.chbxRouting1.Location = new System.Drawing.Point(400, 13);
            this.chbxRouting1.Name = "chbxRouting1";
            this.chbxRouting1.Size = new System.Drawing.Size(63, 17);
            this.chbxRouting1.TabIndex = 116;
            this.chbxRouting1.Text = "Routing";
            this.chbxRouting1.UseVisualStyleBackColor = true;
            // 
            // btnApply1
            // 
            this.btnApply1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnApply1.Location = new System.Drawing.Point(464, 485);
            this.btnApply1.Name = "btnApply1";
            this.btnApply1.Size = new System.Drawing.Size(75, 23);
            this.btnApply1.TabIndex = 87;
            this.btnApply1.Text = "Apply";
            this.btnApply1.UseVisualStyleBackColor = true;
            this.btnApply1.Click += new System.EventHandler(this.btnApply1_Click);
            // 
            // btnStop1
            // 
            this.btnStop1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStop1.Location = new System.Drawing.Point(383, 485);
            this.btnStop1.Name = "btnStop1";
            this.btnStop1.Size = new System.Drawing.Size(75, 23);
            this.btnStop1.TabIndex = 86;
            this.btnStop1.Text = "Stop";
            this.btnStop1.UseVisualStyleBackColor = true;
            this.btnStop1.Click += new System.EventHandler(this.btnStop1_Click);
            // 
            // gBxConnectionType
            // 
            this.gBxConnectionType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gBxConnectionType.Controls.Add(this.rbwifi);
            this.gBxConnectionType.Controls.Add(this.rBCellular);
            this.gBxConnectionType.Controls.Add(this.pictureBox3);
            this.gBxConnectionType.Controls.Add(this.pictureBox4);
            this.gBxConnectionType.Controls.Add(this.tabCntrlCellularorWifi);
            this.gBxConnectionType.Location = new System.Drawing.Point(20, 207);
            this.gBxConnectionType.Name = "gBxConnectionType";
            this.gBxConnectionType.Size = new System.Drawing.Size(525, 270);
            this.gBxConnectionType.TabIndex = 131;
            this.gBxConnectionType.TabStop = false;
            this.gBxConnectionType.Text = "Connection Type";
            // 
            // rbwifi
            // 
            this.rbwifi.AutoSize = true;
            this.rbwifi.Location = new System.Drawing.Point(314, 19);
            this.rbwifi.Name = "rbwifi";
            this.rbwifi.Size = new System.Drawing.Size(46, 17);
            this.rbwifi.TabIndex = 112;
            this.rbwifi.Text = "WiFi";
            this.rbwifi.UseVisualStyleBackColor = true;
            // 
            // rBCellular
            // 
            this.rBCellular.AutoSize = true;
            this.rBCellular.Checked = true;
            this.rBCellular.Location = new System.Drawing.Point(133, 19);
            this.rBCellular.Name = "rBCellular";
            this.rBCellular.Size = new System.Drawing.Size(59, 17);
            this.rBCellular.TabIndex = 131;
            this.rBCellular.TabStop = true;
            this.rBCellular.Text = "Cellular";
            this.rBCellular.UseVisualStyleBackColor = true;
            this.rBCellular.CheckedChanged += new System.EventHandler(this.rBCellular_CheckedChanged);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::BrimeDex.Properties.Resources.cellular;
            this.pictureBox3.Location = new System.Drawing.Point(200, 9);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(36, 36);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 120;
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = global::BrimeDex.Properties.Resources.wifi1;
            this.pictureBox4.Location = new System.Drawing.Point(366, 9);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(32, 36);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox4.TabIndex = 130;
            this.pictureBox4.TabStop = false;
            // 
            // tabCntrlCellularorWifi
            // 
            this.tabCntrlCellularorWifi.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabCntrlCellularorWifi.Controls.Add(this.tpCellular);
            this.tabCntrlCellularorWifi.Controls.Add(this.tpWiFi);
            this.tabCntrlCellularorWifi.Location = new System.Drawing.Point(6, 51);
            this.tabCntrlCellularorWifi.Name = "tabCntrlCellularorWifi";
            this.tabCntrlCellularorWifi.SelectedIndex = 0;
            this.tabCntrlCellularorWifi.Size = new System.Drawing.Size(514, 213);
            this.tabCntrlCellularorWifi.TabIndex = 36;
            // 
            // tpCellular
            // 
            this.tpCellular.Controls.Add(this.gbCellularParam);
            this.tpCellular.Location = new System.Drawing.Point(4, 22);
            this.tpCellular.Name = "tpCellular";
            this.tpCellular.Padding = new System.Windows.Forms.Padding(3);
            this.tpCellular.Size = new System.Drawing.Size(506, 187);
            this.tpCellular.TabIndex = 0;
            this.tpCellular.Text = "Cellular";
            this.tpCellular.UseVisualStyleBackColor = true;
            // 
            // gbCellularParam
            // 
            this.gbCellularParam.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCellularParam.Controls.Add(this.lblWarning);
            this.gbCellularParam.Controls.Add(this.lblPassword);
            this.gbCellularParam.Controls.Add(this.txtPassword);
            this.gbCellularParam.Controls.Add(this.txtUserName);
            this.gbCellularParam.Controls.Add(this.cmbxFrequencyBand);
            this.gbCellularParam.Controls.Add(this.txtAPNName);
            this.gbCellularParam.Controls.Add(this.chbxFrequencyBand);
            this.gbCellularParam.Controls.Add(this.chbxUserName);
            this.gbCellularParam.Controls.Add(this.chbxAPNName);
            this.gbCellularParam.Location = new System.Drawing.Point(13, 7);
            this.gbCellularParam.Name = "gbCellularParam";
            this.gbCellularParam.Size = new System.Drawing.Size(479, 177);
            this.gbCellularParam.TabIndex = 109;
            this.gbCellularParam.TabStop = false;
            // 
            // lblWarning
            // 
            this.lblWarning.AutoSize = true;
            this.lblWarning.ForeColor = System.Drawing.Color.Red;
            this.lblWarning.Location = new System.Drawing.Point(101, 98);
            this.lblWarning.Name = "lblWarning";
            this.lblWarning.Size = new System.Drawing.Size(0, 13);
            this.lblWarning.TabIndex = 114;
            this.lblWarning.Visible = false;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(255, 116);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(59, 13);
            this.lblPassword.TabIndex = 111;
            this.lblPassword.Text = "Password: ";
            // 
            // txtPassword
            // 
            this.txtPassword.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtPassword.Location = new System.Drawing.Point(315, 112);
            this.txtPassword.MaxLength = 30;
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(100, 20);
            this.txtPassword.TabIndex = 109;
            // 
            // txtUserName
            // 
            this.txtUserName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtUserName.Location = new System.Drawing.Point(114, 112);
            this.txtUserName.MaxLength = 30;
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(100, 20);
            this.txtUserName.TabIndex = 108;
            this.txtUserName.TextChanged += new System.EventHandler(this.txtUserName_TextChanged);
            // 
            // cmbxFrequencyBand
            // 
            this.cmbxFrequencyBand.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cmbxFrequencyBand.FormattingEnabled = true;
            this.cmbxFrequencyBand.Items.AddRange(new object[] {
            "mono-band mode 850 MHz",
            "mono-band mode 900 extended MHz (900E)",
            "mono-band mode 1800 MHz",
            "mono-band mode 1900 MHz",
            "dual-band mode 850/1900 MHz",
            "dual-band mode 900E (extended) /1800 MHz",
            "dual-band mode 900E (extended) /1900 MHz"});
            this.cmbxFrequencyBand.Location = new System.Drawing.Point(114, 30);
            this.cmbxFrequencyBand.Name = "cmbxFrequencyBand";
            this.cmbxFrequencyBand.Size = new System.Drawing.Size(301, 21);
            this.cmbxFrequencyBand.TabIndex = 126;
            this.cmbxFrequencyBand.Text = "dual-band mode 850/1900 MHz";
            // 
            // txtAPNName
            // 
            this.txtAPNName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtAPNName.Location = new System.Drawing.Point(114, 72);
            this.txtAPNName.MaxLength = 80;
            this.txtAPNName.Name = "txtAPNName";
            this.txtAPNName.Size = new System.Drawing.Size(176, 20);
            this.txtAPNName.TabIndex = 107;
            this.txtAPNName.Text = "isp.cingular";
            // 
            // chbxFrequencyBand
            // 
            this.chbxFrequencyBand.AutoSize = true;
            this.chbxFrequencyBand.Location = new System.Drawing.Point(27, 32);
            this.chbxFrequencyBand.Name = "chbxFrequencyBand";
            this.chbxFrequencyBand.Size = new System.Drawing.Size(81, 17);
            this.chbxFrequencyBand.TabIndex = 123;
            this.chbxFrequencyBand.Text = "Freq. Band:";
            this.chbxFrequencyBand.UseVisualStyleBackColor = true;
            // 
            // chbxUserName
            // 
            this.chbxUserName.AutoSize = true;
            this.chbxUserName.Location = new System.Drawing.Point(27, 114);
            this.chbxUserName.Name = "chbxUserName";
            this.chbxUserName.Size = new System.Drawing.Size(82, 17);
            this.chbxUserName.TabIndex = 100;
            this.chbxUserName.Text = "User Name:";
            this.chbxUserName.UseVisualStyleBackColor = true;
            // 
            // chbxAPNName
            // 
            this.chbxAPNName.AutoSize = true;
            this.chbxAPNName.Location = new System.Drawing.Point(27, 74);
            this.chbxAPNName.Name = "chbxAPNName";
            this.chbxAPNName.Size = new System.Drawing.Size(82, 17);
            this.chbxAPNName.TabIndex = 99;
            this.chbxAPNName.Text = "APN Name:";
            this.chbxAPNName.UseVisualStyleBackColor = true;
            // 
            // tpWiFi
            // 
            this.tpWiFi.Controls.Add(this.rbSTATIC_IP);
            this.tpWiFi.Controls.Add(this.rbDHCP);
            this.tpWiFi.Controls.Add(this.chkbxIPSettings);
            this.tpWiFi.Controls.Add(this.txtKeyNum);
            this.tpWiFi.Controls.Add(this.password_keynum_label);
            this.tpWiFi.Controls.Add(this.cmbxSecType);
            this.tpWiFi.Controls.Add(this.gbTCPIP);
            this.tpWiFi.Controls.Add(this.chkbx_WLAN_Security);
            this.tpWiFi.Controls.Add(this.chbxSSID);
            this.tpWiFi.Controls.Add(this.txtSSID);
            this.tpWiFi.Location = new System.Drawing.Point(4, 22);
            this.tpWiFi.Name = "tpWiFi";
            this.tpWiFi.Padding = new System.Windows.Forms.Padding(3);
            this.tpWiFi.Size = new System.Drawing.Size(506, 187);
            this.tpWiFi.TabIndex = 1;
            this.tpWiFi.Text = "WiFi";
            this.tpWiFi.UseVisualStyleBackColor = true;
            // 
            // rbSTATIC_IP
            // 
            this.rbSTATIC_IP.AutoSize = true;
            this.rbSTATIC_IP.Location = new System.Drawing.Point(336, 48);
            this.rbSTATIC_IP.Name = "rbSTATIC_IP";
            this.rbSTATIC_IP.Size = new System.Drawing.Size(159, 17);
            this.rbSTATIC_IP.TabIndex = 120;
            this.rbSTATIC_IP.Text = "Use the following IP address";
            this.rbSTATIC_IP.UseVisualStyleBackColor = true;
            // 
            // rbDHCP
            // 
            this.rbDHCP.AutoSize = true;
            this.rbDHCP.Checked = true;
            this.rbDHCP.Location = new System.Drawing.Point(139, 48);
            this.rbDHCP.Name = "rbDHCP";
            this.rbDHCP.Size = new System.Drawing.Size(188, 17);
            this.rbDHCP.TabIndex = 121;
            this.rbDHCP.TabStop = true;
            this.rbDHCP.Text = "Obtain an IP address automatically";
            this.rbDHCP.UseVisualStyleBackColor = true;
            this.rbDHCP.CheckedChanged += new System.EventHandler(this.rbDHCP_CheckedChanged);
            // 
            // chkbxIPSettings
            // 
            this.chkbxIPSettings.AutoSize = true;
            this.chkbxIPSettings.Enabled = false;
            this.chkbxIPSettings.Location = new System.Drawing.Point(13, 48);
            this.chkbxIPSettings.Name = "chkbxIPSettings";
            this.chkbxIPSettings.Size = new System.Drawing.Size(120, 17);
            this.chkbxIPSettings.TabIndex = 112;
            this.chkbxIPSettings.Text = "Change IP Settings:";
            this.chkbxIPSettings.UseVisualStyleBackColor = true;
            this.chkbxIPSettings.CheckedChanged += new System.EventHandler(this.chkbxIPSettings_CheckedChanged);
            // 
            // txtKeyNum
            // 
            this.txtKeyNum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtKeyNum.Location = new System.Drawing.Point(425, 15);
            this.txtKeyNum.MaxLength = 30;
            this.txtKeyNum.Name = "txtKeyNum";
            this.txtKeyNum.Size = new System.Drawing.Size(65, 20);
            this.txtKeyNum.TabIndex = 114;
            // 
            // password_keynum_label
            // 
            this.password_keynum_label.AutoSize = true;
            this.password_keynum_label.Location = new System.Drawing.Point(356, 19);
            this.password_keynum_label.Name = "password_keynum_label";
            this.password_keynum_label.Size = new System.Drawing.Size(68, 13);
            this.password_keynum_label.TabIndex = 115;
            this.password_keynum_label.Text = "KeyNumber: ";
            // 
            // cmbxSecType
            // 
            this.cmbxSecType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cmbxSecType.FormattingEnabled = true;
            this.cmbxSecType.Items.AddRange(new object[] {
            "Open",
            "WEP-128",
            "WPA1",
            "Mixed",
            "WPA2-PSK",
            "WEP-64"});
            this.cmbxSecType.Location = new System.Drawing.Point(78, 15);
            this.cmbxSecType.Name = "cmbxSecType";
            this.cmbxSecType.Size = new System.Drawing.Size(88, 21);
            this.cmbxSecType.TabIndex = 128;
            this.cmbxSecType.Text = "WEP-64";
            this.cmbxSecType.SelectedIndexChanged += new System.EventHandler(this.cmbxSecType_SelectedIndexChanged);
            // 
            // gbTCPIP
            // 
            this.gbTCPIP.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbTCPIP.Controls.Add(this.DNS_Label);
            this.gbTCPIP.Controls.Add(this.GW_Label);
            this.gbTCPIP.Controls.Add(this.NM_label);
            this.gbTCPIP.Controls.Add(this.IP_Label);
            this.gbTCPIP.Controls.Add(this.maskedDNS);
            this.gbTCPIP.Controls.Add(this.maskedGW);
            this.gbTCPIP.Controls.Add(this.maskedNM);
            this.gbTCPIP.Controls.Add(this.maskedIP);
            this.gbTCPIP.Enabled = false;
            this.gbTCPIP.Location = new System.Drawing.Point(21, 81);
            this.gbTCPIP.Name = "gbTCPIP";
            this.gbTCPIP.Size = new System.Drawing.Size(466, 89);
            this.gbTCPIP.TabIndex = 122;
            this.gbTCPIP.TabStop = false;
            this.gbTCPIP.Text = "TCP/IP";
            // 
            // DNS_Label
            // 
            this.DNS_Label.AutoSize = true;
            this.DNS_Label.Enabled = false;
            this.DNS_Label.Location = new System.Drawing.Point(248, 57);
            this.DNS_Label.Name = "DNS_Label";
            this.DNS_Label.Size = new System.Drawing.Size(65, 13);
            this.DNS_Label.TabIndex = 119;
            this.DNS_Label.Text = "DNS server:";
            // 
            // GW_Label
            // 
            this.GW_Label.AutoSize = true;
            this.GW_Label.Enabled = false;
            this.GW_Label.Location = new System.Drawing.Point(6, 58);
            this.GW_Label.Name = "GW_Label";
            this.GW_Label.Size = new System.Drawing.Size(90, 13);
            this.GW_Label.TabIndex = 118;
            this.GW_Label.Text = "Default gateway: ";
            // 
            // NM_label
            // 
            this.NM_label.AutoSize = true;
            this.NM_label.Enabled = false;
            this.NM_label.Location = new System.Drawing.Point(242, 29);
            this.NM_label.Name = "NM_label";
            this.NM_label.Size = new System.Drawing.Size(75, 13);
            this.NM_label.TabIndex = 117;
            this.NM_label.Text = "Subnet mask: ";
            // 
            // IP_Label
            // 
            this.IP_Label.AutoSize = true;
            this.IP_Label.Enabled = false;
            this.IP_Label.Location = new System.Drawing.Point(33, 29);
            this.IP_Label.Name = "IP_Label";
            this.IP_Label.Size = new System.Drawing.Size(63, 13);
            this.IP_Label.TabIndex = 116;
            this.IP_Label.Text = "IP address: ";
            // 
            // maskedDNS
            // 
            this.maskedDNS.Enabled = false;
            this.maskedDNS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.maskedDNS.Location = new System.Drawing.Point(317, 54);
            this.maskedDNS.Mask = "009.009.009.900";
            this.maskedDNS.Name = "maskedDNS";
            this.maskedDNS.PromptChar = ' ';
            this.maskedDNS.Size = new System.Drawing.Size(108, 20);
            this.maskedDNS.TabIndex = 115;
            this.maskedDNS.Text = "1921682001";
            // 
            // maskedGW
            // 
            this.maskedGW.Enabled = false;
            this.maskedGW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.maskedGW.Location = new System.Drawing.Point(97, 54);
            this.maskedGW.Mask = "009.009.009.900";
            this.maskedGW.Name = "maskedGW";
            this.maskedGW.PromptChar = ' ';
            this.maskedGW.Size = new System.Drawing.Size(108, 20);
            this.maskedGW.TabIndex = 114;
            this.maskedGW.Text = "1921682001";
            // 
            // maskedNM
            // 
            this.maskedNM.Enabled = false;
            this.maskedNM.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.maskedNM.Location = new System.Drawing.Point(317, 25);
            this.maskedNM.Mask = "009.009.009.900";
            this.maskedNM.Name = "maskedNM";
            this.maskedNM.PromptChar = ' ';
            this.maskedNM.Size = new System.Drawing.Size(108, 20);
            this.maskedNM.TabIndex = 113;
            this.maskedNM.Text = "2552552550";
            // 
            // maskedIP
            // 
            this.maskedIP.Enabled = false;
            this.maskedIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.maskedIP.Location = new System.Drawing.Point(97, 25);
            this.maskedIP.Mask = "009.009.009.900";
            this.maskedIP.Name = "maskedIP";
            this.maskedIP.PromptChar = ' ';
            this.maskedIP.Size = new System.Drawing.Size(108, 20);
            this.maskedIP.TabIndex = 112;
            this.maskedIP.Text = "19216820080";
            // 
            // chkbx_WLAN_Security
            // 
            this.chkbx_WLAN_Security.AutoSize = true;
            this.chkbx_WLAN_Security.Location = new System.Drawing.Point(13, 17);
            this.chkbx_WLAN_Security.Name = "chkbx_WLAN_Security";
            this.chkbx_WLAN_Security.Size = new System.Drawing.Size(67, 17);
            this.chkbx_WLAN_Security.TabIndex = 127;
            this.chkbx_WLAN_Security.Text = "Security:";
            this.chkbx_WLAN_Security.UseVisualStyleBackColor = true;
            // 
            // chbxSSID
            // 
            this.chbxSSID.AutoSize = true;
            this.chbxSSID.Location = new System.Drawing.Point(202, 17);
            this.chbxSSID.Name = "chbxSSID";
            this.chbxSSID.Size = new System.Drawing.Size(54, 17);
            this.chbxSSID.TabIndex = 112;
            this.chbxSSID.Text = "SSID:";
            this.chbxSSID.UseVisualStyleBackColor = true;
            // 
            // txtSSID
            // 
            this.txtSSID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.txtSSID.Location = new System.Drawing.Point(257, 15);
            this.txtSSID.MaxLength = 30;
            this.txtSSID.Name = "txtSSID";
            this.txtSSID.Size = new System.Drawing.Size(65, 20);
            this.txtSSID.TabIndex = 113;
            // 
            // picSylatraNotAvailbale
            // 
            this.picSylatraNotAvailbale.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picSylatraNotAvailbale.ErrorImage = global::BrimeDex.Properties.Resources.NotAvailableInThisMode;
            this.picSylatraNotAvailbale.Image = global::BrimeDex.Properties.Resources.NA;
            this.picSylatraNotAvailbale.InitialImage = global::BrimeDex.Properties.Resources.NotAvailableInThisMode;
            this.picSylatraNotAvailbale.Location = new System.Drawing.Point(72, 50);
            this.picSylatraNotAvailbale.Name = "picSylatraNotAvailbale";
            this.picSylatraNotAvailbale.Size = new System.Drawing.Size(452, 442);
            this.picSylatraNotAvailbale.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picSylatraNotAvailbale.TabIndex = 131;
            this.picSylatraNotAvailbale.TabStop = false;
            // 
            // tabSylaTraDiag
            // 
            this.tabSylaTraDiag.Controls.Add(this.picDiagnosticNotAvailbale);
            this.tabSylaTraDiag.Controls.Add(this.gBxDiagnostic);
            this.tabSylaTraDiag.Location = new System.Drawing.Point(4, 22);
            this.tabSylaTraDiag.Name = "tabSylaTraDiag";
            this.tabSylaTraDiag.Padding = new System.Windows.Forms.Padding(3);
            this.tabSylaTraDiag.Size = new System.Drawing.Size(596, 541);
            this.tabSylaTraDiag.TabIndex = 2;
            this.tabSylaTraDiag.Text = "Diagnostic";
            this.tabSylaTraDiag.UseVisualStyleBackColor = true;
            this.tabSylaTraDiag.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tabSylaTraDiag_MouseClick);
            // 
            // picDiagnosticNotAvailbale
            // 
            this.picDiagnosticNotAvailbale.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.picDiagnosticNotAvailbale.ErrorImage = global::BrimeDex.Properties.Resources.NotAvailableInThisMode;
            this.picDiagnosticNotAvailbale.Image = global::BrimeDex.Properties.Resources.NA;
            this.picDiagnosticNotAvailbale.InitialImage = global::BrimeDex.Properties.Resources.NA;
            this.picDiagnosticNotAvailbale.Location = new System.Drawing.Point(72, 50);
            this.picDiagnosticNotAvailbale.Name = "picDiagnosticNotAvailbale";
            this.picDiagnosticNotAvailbale.Size = new System.Drawing.Size(452, 442);
            this.picDiagnosticNotAvailbale.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDiagnosticNotAvailbale.TabIndex = 129;
            this.picDiagnosticNotAvailbale.TabStop = false;
            // 
            // gBxDiagnostic
            // 
            this.gBxDiagnostic.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gBxDiagnostic.Controls.Add(this.cmbxDiagFilter);
            this.gBxDiagnostic.Controls.Add(this.chbxAutoScroll);
            this.gBxDiagnostic.Controls.Add(this.txtAsciiSend);
            this.gBxDiagnostic.Controls.Add(this.DID_Forgotten3);
            this.gBxDiagnostic.Controls.Add(this.txtDiagnosticDeviceID);
            this.gBxDiagnostic.Controls.Add(this.btnStartInteractive);
            this.gBxDiagnostic.Controls.Add(this.label2);
            this.gBxDiagnostic.Controls.Add(this.btnDiagSend);
            this.gBxDiagnostic.Controls.Add(this.chbxAutoSelect3);
            this.gBxDiagnostic.Controls.Add(this.chbxHex);
            this.gBxDiagnostic.Controls.Add(this.chbxText);
            this.gBxDiagnostic.Controls.Add(this.btnSelect);
            this.gBxDiagnostic.Controls.Add(this.btnAsciiClear);
            this.gBxDiagnostic.Controls.Add(this.btnAsciiCopy);
            this.gBxDiagnostic.Controls.Add(this.rtfAsciiTerminal);
            this.gBxDiagnostic.Controls.Add(this.label1);
            this.gBxDiagnostic.Location = new System.Drawing.Point(16, 9);
            this.gBxDiagnostic.Name = "gBxDiagnostic";
            this.gBxDiagnostic.Size = new System.Drawing.Size(565, 521);
            this.gBxDiagnostic.TabIndex = 128;
            this.gBxDiagnostic.TabStop = false;
            // 
            // cmbxDiagFilter
            // 
            this.cmbxDiagFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmbxDiagFilter.FormattingEnabled = true;
            this.cmbxDiagFilter.Items.AddRange(new object[] {
            "Notif",
            "Sync",
            "All"});
            this.cmbxDiagFilter.Location = new System.Drawing.Point(234, 486);
            this.cmbxDiagFilter.Name = "cmbxDiagFilter";
            this.cmbxDiagFilter.Size = new System.Drawing.Size(92, 21);
            this.cmbxDiagFilter.TabIndex = 127;
            this.cmbxDiagFilter.Text = "All";
            this.cmbxDiagFilter.SelectedIndexChanged += new System.EventHandler(this.cmbxDiagFilter_SelectedIndexChanged);
            // 
            // chbxAutoScroll
            // 
            this.chbxAutoScroll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chbxAutoScroll.AutoSize = true;
            this.chbxAutoScroll.Location = new System.Drawing.Point(153, 488);
            this.chbxAutoScroll.Name = "chbxAutoScroll";
            this.chbxAutoScroll.Size = new System.Drawing.Size(75, 17);
            this.chbxAutoScroll.TabIndex = 126;
            this.chbxAutoScroll.Text = "Auto scroll";
            this.chbxAutoScroll.UseVisualStyleBackColor = true;
            this.chbxAutoScroll.CheckedChanged += new System.EventHandler(this.chbxAutoScroll_CheckedChanged);
            // 
            // txtAsciiSend
            // 
            this.txtAsciiSend.Location = new System.Drawing.Point(100, 58);
            this.txtAsciiSend.MaxLength = 40;
            this.txtAsciiSend.Name = "txtAsciiSend";
            this.txtAsciiSend.Size = new System.Drawing.Size(348, 20);
            this.txtAsciiSend.TabIndex = 125;
            this.txtAsciiSend.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtAsciiSend_KeyDown);
            // 
            // DID_Forgotten3
            // 
            this.DID_Forgotten3.AutoSize = true;
            this.DID_Forgotten3.ForeColor = System.Drawing.Color.Red;
            this.DID_Forgotten3.Location = new System.Drawing.Point(93, 8);
            this.DID_Forgotten3.Name = "DID_Forgotten3";
            this.DID_Forgotten3.Size = new System.Drawing.Size(136, 13);
            this.DID_Forgotten3.TabIndex = 124;
            this.DID_Forgotten3.Text = "Please Choose Device ID *";
            this.DID_Forgotten3.Visible = false;
            // 
            // txtDiagnosticDeviceID
            // 
            this.txtDiagnosticDeviceID.Location = new System.Drawing.Point(101, 24);
            this.txtDiagnosticDeviceID.Name = "txtDiagnosticDeviceID";
            this.txtDiagnosticDeviceID.PromptChar = ' ';
            this.txtDiagnosticDeviceID.Size = new System.Drawing.Size(100, 20);
            this.txtDiagnosticDeviceID.TabIndex = 123;
            this.txtDiagnosticDeviceID.Text = "01 02 03 04";
            // 
            // btnStartInteractive
            // 
            this.btnStartInteractive.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStartInteractive.Location = new System.Drawing.Point(464, 23);
            this.btnStartInteractive.Name = "btnStartInteractive";
            this.btnStartInteractive.Size = new System.Drawing.Size(75, 23);
            this.btnStartInteractive.TabIndex = 122;
            this.btnStartInteractive.Text = "Interactive";
            this.btnStartInteractive.UseVisualStyleBackColor = true;
            this.btnStartInteractive.Click += new System.EventHandler(this.Interactive_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(37, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 121;
            this.label2.Text = "Command:";
            // 
            // btnDiagSend
            // 
            this.btnDiagSend.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDiagSend.Enabled = false;
            this.btnDiagSend.Location = new System.Drawing.Point(464, 56);
            this.btnDiagSend.Name = "btnDiagSend";
            this.btnDiagSend.Size = new System.Drawing.Size(75, 23);
            this.btnDiagSend.TabIndex = 120;
            this.btnDiagSend.Text = "Send";
            this.btnDiagSend.UseVisualStyleBackColor = true;
            this.btnDiagSend.Click += new System.EventHandler(this.btnDiagSend_Click);
            // 
            // chbxAutoSelect3
            // 
            this.chbxAutoSelect3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chbxAutoSelect3.AutoSize = true;
            this.chbxAutoSelect3.Checked = true;
            this.chbxAutoSelect3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbxAutoSelect3.Location = new System.Drawing.Point(328, 26);
            this.chbxAutoSelect3.Name = "chbxAutoSelect3";
            this.chbxAutoSelect3.Size = new System.Drawing.Size(81, 17);
            this.chbxAutoSelect3.TabIndex = 117;
            this.chbxAutoSelect3.Text = "Auto Select";
            this.chbxAutoSelect3.UseVisualStyleBackColor = true;
            // 
            // chbxHex
            // 
            this.chbxHex.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chbxHex.AutoSize = true;
            this.chbxHex.Location = new System.Drawing.Point(92, 488);
            this.chbxHex.Name = "chbxHex";
            this.chbxHex.Size = new System.Drawing.Size(45, 17);
            this.chbxHex.TabIndex = 37;
            this.chbxHex.Text = "Hex";
            this.chbxHex.UseVisualStyleBackColor = true;
            this.chbxHex.CheckedChanged += new System.EventHandler(this.chbxHex_CheckedChanged);
            // 
            // chbxText
            // 
            this.chbxText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chbxText.AutoSize = true;
            this.chbxText.Checked = true;
            this.chbxText.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbxText.Location = new System.Drawing.Point(22, 488);
            this.chbxText.Name = "chbxText";
            this.chbxText.Size = new System.Drawing.Size(47, 17);
            this.chbxText.TabIndex = 36;
            this.chbxText.Text = "Text";
            this.chbxText.UseVisualStyleBackColor = true;
            this.chbxText.CheckedChanged += new System.EventHandler(this.chbxText_CheckedChanged);
            // 
            // btnSelect
            // 
            this.btnSelect.Location = new System.Drawing.Point(225, 23);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(75, 23);
            this.btnSelect.TabIndex = 8;
            this.btnSelect.Text = "Tune";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnAsciiClear
            // 
            this.btnAsciiClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAsciiClear.Location = new System.Drawing.Point(383, 485);
            this.btnAsciiClear.Name = "btnAsciiClear";
            this.btnAsciiClear.Size = new System.Drawing.Size(75, 23);
            this.btnAsciiClear.TabIndex = 5;
            this.btnAsciiClear.Text = "Clear";
            this.btnAsciiClear.UseVisualStyleBackColor = true;
            this.btnAsciiClear.Click += new System.EventHandler(this.btnAsciiClear_Click);
            // 
            // btnAsciiCopy
            // 
            this.btnAsciiCopy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAsciiCopy.Location = new System.Drawing.Point(464, 485);
            this.btnAsciiCopy.Name = "btnAsciiCopy";
            this.btnAsciiCopy.Size = new System.Drawing.Size(75, 23);
            this.btnAsciiCopy.TabIndex = 4;
            this.btnAsciiCopy.Text = "Copy";
            this.btnAsciiCopy.UseVisualStyleBackColor = true;
            this.btnAsciiCopy.Click += new System.EventHandler(this.btnAsciiCopy_Click);
            // 
            // rtfAsciiTerminal
            // 
            this.rtfAsciiTerminal.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtfAsciiTerminal.Location = new System.Drawing.Point(21, 91);
            this.rtfAsciiTerminal.Name = "rtfAsciiTerminal";
            this.rtfAsciiTerminal.ReadOnly = true;
            this.rtfAsciiTerminal.Size = new System.Drawing.Size(523, 387);
            this.rtfAsciiTerminal.TabIndex = 2;
            this.rtfAsciiTerminal.Text = "";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(37, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Device ID:";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.buttonStop);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.button2);
            this.tabPage1.Controls.Add(this.textBoxPacketInterval);
            this.tabPage1.Controls.Add(this.textBoxPacketCount);
            this.tabPage1.Controls.Add(this.richTextBoxTXPacket);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(596, 541);
            this.tabPage1.TabIndex = 3;
            this.tabPage1.Text = "Packet Generator";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.buttonGenerateSylaTraUpdateInteval);
            this.groupBox2.Controls.Add(this.maskedTextBoxToUpdateSylaTraSiteID);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.maskedTextBoxToUpdateSylaTraDeviceID);
            this.groupBox2.Controls.Add(this.textBoxSylaTraNewTXInterval);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Location = new System.Drawing.Point(33, 213);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(280, 134);
            this.groupBox2.TabIndex = 125;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Generate SylaTra Interval Update Command";
            // 
            // buttonGenerateSylaTraUpdateInteval
            // 
            this.buttonGenerateSylaTraUpdateInteval.Location = new System.Drawing.Point(176, 103);
            this.buttonGenerateSylaTraUpdateInteval.Name = "buttonGenerateSylaTraUpdateInteval";
            this.buttonGenerateSylaTraUpdateInteval.Size = new System.Drawing.Size(67, 24);
            this.buttonGenerateSylaTraUpdateInteval.TabIndex = 126;
            this.buttonGenerateSylaTraUpdateInteval.Text = "Generate";
            this.buttonGenerateSylaTraUpdateInteval.UseVisualStyleBackColor = true;
            this.buttonGenerateSylaTraUpdateInteval.Click += new System.EventHandler(this.buttonGenerateSylaTraUpdateInteval_Click);
            // 
            // maskedTextBoxToUpdateSylaTraSiteID
            // 
            this.maskedTextBoxToUpdateSylaTraSiteID.Location = new System.Drawing.Point(176, 48);
            this.maskedTextBoxToUpdateSylaTraSiteID.Mask = "AA-AA";
            this.maskedTextBoxToUpdateSylaTraSiteID.Name = "maskedTextBoxToUpdateSylaTraSiteID";
            this.maskedTextBoxToUpdateSylaTraSiteID.PromptChar = ' ';
            this.maskedTextBoxToUpdateSylaTraSiteID.Size = new System.Drawing.Size(62, 20);
            this.maskedTextBoxToUpdateSylaTraSiteID.TabIndex = 123;
            this.maskedTextBoxToUpdateSylaTraSiteID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maskedTextBoxToUpdateSylaTraSiteID_KeyPress);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 51);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(86, 13);
            this.label13.TabIndex = 124;
            this.label13.Text = "SylaTra Site ID:";
            // 
            // maskedTextBoxToUpdateSylaTraDeviceID
            // 
            this.maskedTextBoxToUpdateSylaTraDeviceID.Location = new System.Drawing.Point(176, 22);
            this.maskedTextBoxToUpdateSylaTraDeviceID.Mask = "AA-AA-AA-AA";
            this.maskedTextBoxToUpdateSylaTraDeviceID.Name = "maskedTextBoxToUpdateSylaTraDeviceID";
            this.maskedTextBoxToUpdateSylaTraDeviceID.PromptChar = ' ';
            this.maskedTextBoxToUpdateSylaTraDeviceID.Size = new System.Drawing.Size(78, 20);
            this.maskedTextBoxToUpdateSylaTraDeviceID.TabIndex = 119;
            this.maskedTextBoxToUpdateSylaTraDeviceID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.maskedTextBoxToUpdateSylaTraDeviceID_KeyPress);
            // 
            // textBoxSylaTraNewTXInterval
            // 
            this.textBoxSylaTraNewTXInterval.Location = new System.Drawing.Point(176, 71);
            this.textBoxSylaTraNewTXInterval.Name = "textBoxSylaTraNewTXInterval";
            this.textBoxSylaTraNewTXInterval.Size = new System.Drawing.Size(75, 20);
            this.textBoxSylaTraNewTXInterval.TabIndex = 120;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(6, 25);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(102, 13);
            this.label12.TabIndex = 122;
            this.label12.Text = "SylaTra Device ID:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 71);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(135, 13);
            this.label11.TabIndex = 121;
            this.label11.Text = "Transmission Interval (sec):";
            // 
            // buttonStop
            // 
            this.buttonStop.Location = new System.Drawing.Point(420, 16);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(67, 24);
            this.buttonStop.TabIndex = 9;
            this.buttonStop.Text = "Stop";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(37, 61);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(89, 13);
            this.label8.TabIndex = 8;
            this.label8.Text = "TX Packet (Hex):";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(193, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(116, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Packet Interval (msec):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(26, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Packet Count:";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(493, 16);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(67, 24);
            this.button2.TabIndex = 4;
            this.button2.Text = "Start";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // textBoxPacketInterval
            // 
            this.textBoxPacketInterval.Location = new System.Drawing.Point(310, 21);
            this.textBoxPacketInterval.Name = "textBoxPacketInterval";
            this.textBoxPacketInterval.Size = new System.Drawing.Size(75, 20);
            this.textBoxPacketInterval.TabIndex = 3;
            // 
            // textBoxPacketCount
            // 
            this.textBoxPacketCount.Location = new System.Drawing.Point(102, 21);
            this.textBoxPacketCount.Name = "textBoxPacketCount";
            this.textBoxPacketCount.Size = new System.Drawing.Size(63, 20);
            this.textBoxPacketCount.TabIndex = 2;
            this.textBoxPacketCount.TextChanged += new System.EventHandler(this.textBoxPacketCount_TextChanged);
            // 
            // richTextBoxTXPacket
            // 
            this.richTextBoxTXPacket.Location = new System.Drawing.Point(29, 77);
            this.richTextBoxTXPacket.Name = "richTextBoxTXPacket";
            this.richTextBoxTXPacket.Size = new System.Drawing.Size(532, 115);
            this.richTextBoxTXPacket.TabIndex = 0;
            this.richTextBoxTXPacket.Text = "";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.download_all_odd);
            this.tabPage2.Controls.Add(this.comboBox2);
            this.tabPage2.Controls.Add(this.lebel27);
            this.tabPage2.Controls.Add(this.download_all_even);
            this.tabPage2.Controls.Add(this.dawiff_but);
            this.tabPage2.Controls.Add(this.progressLabel);
            this.tabPage2.Controls.Add(this.progressBar);
            this.tabPage2.Controls.Add(this.button12);
            this.tabPage2.Controls.Add(this.label25);
            this.tabPage2.Controls.Add(this.comboBox1);
            this.tabPage2.Controls.Add(this.button11);
            this.tabPage2.Controls.Add(this.button10);
            this.tabPage2.Controls.Add(this.Activate);
            this.tabPage2.Controls.Add(this.label24);
            this.tabPage2.Controls.Add(this.label23);
            this.tabPage2.Controls.Add(this.label22);
            this.tabPage2.Controls.Add(this.start_delay);
            this.tabPage2.Controls.Add(this.button9);
            this.tabPage2.Controls.Add(this.button7);
            this.tabPage2.Controls.Add(this.button8);
            this.tabPage2.Controls.Add(this.label14);
            this.tabPage2.Controls.Add(this.tstname2);
            this.tabPage2.Controls.Add(this.button6);
            this.tabPage2.Controls.Add(this.devName);
            this.tabPage2.Controls.Add(this.label16);
            this.tabPage2.Controls.Add(this.button5);
            this.tabPage2.Controls.Add(this.rst_status);
            this.tabPage2.Controls.Add(this.tune_bott);
            this.tabPage2.Controls.Add(this.vib_box_txt);
            this.tabPage2.Controls.Add(this.label20);
            this.tabPage2.Controls.Add(this.label21);
            this.tabPage2.Controls.Add(this.intervalBOX);
            this.tabPage2.Controls.Add(this.label19);
            this.tabPage2.Controls.Add(this.label18);
            this.tabPage2.Controls.Add(this.num_samp1);
            this.tabPage2.Controls.Add(this.label17);
            this.tabPage2.Controls.Add(this.enhancedSiteID);
            this.tabPage2.Controls.Add(this.test_pref);
            this.tabPage2.Controls.Add(this.Test_name);
            this.tabPage2.Controls.Add(this.button4);
            this.tabPage2.Controls.Add(this.button3);
            this.tabPage2.Controls.Add(this.label15);
            this.tabPage2.Controls.Add(this.EnhancedVibDeviceID);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(596, 541);
            this.tabPage2.TabIndex = 4;
            this.tabPage2.Text = "Test Console";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.tabPage2.Click += new System.EventHandler(this.tabPage2_Click);
            // 
            // download_all_odd
            // 
            this.download_all_odd.Location = new System.Drawing.Point(342, 220);
            this.download_all_odd.Name = "download_all_odd";
            this.download_all_odd.Size = new System.Drawing.Size(114, 23);
            this.download_all_odd.TabIndex = 167;
            this.download_all_odd.Text = "Download All (Odd)";
            this.download_all_odd.UseVisualStyleBackColor = true;
            this.download_all_odd.Click += new System.EventHandler(this.download_all_odd_Click);
            // 
            // comboBox2
            // 
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] {
            "50 Hz",
            "30 Hz",
            "20 Hz",
            "Bypass"});
            this.comboBox2.Location = new System.Drawing.Point(74, 223);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(65, 21);
            this.comboBox2.TabIndex = 166;
            this.comboBox2.Text = "50 Hz";
            this.comboBox2.SelectedIndexChanged += new System.EventHandler(this.comboBox2_SelectedIndexChanged);
            // 
            // lebel27
            // 
            this.lebel27.AutoSize = true;
            this.lebel27.Location = new System.Drawing.Point(8, 226);
            this.lebel27.Name = "lebel27";
            this.lebel27.Size = new System.Drawing.Size(65, 13);
            this.lebel27.TabIndex = 165;
            this.lebel27.Text = "Bessel Freq.";
            this.lebel27.Click += new System.EventHandler(this.lebel27_Click);
            // 
            // download_all_even
            // 
            this.download_all_even.Location = new System.Drawing.Point(465, 220);
            this.download_all_even.Name = "download_all_even";
            this.download_all_even.Size = new System.Drawing.Size(123, 23);
            this.download_all_even.TabIndex = 163;
            this.download_all_even.Text = "Download All (Even)";
            this.download_all_even.UseVisualStyleBackColor = true;
            this.download_all_even.Click += new System.EventHandler(this.download_all_wifi_Click);
            // 
            // dawiff_but
            // 
            this.dawiff_but.Location = new System.Drawing.Point(428, 46);
            this.dawiff_but.Name = "dawiff_but";
            this.dawiff_but.Size = new System.Drawing.Size(61, 23);
            this.dawiff_but.TabIndex = 162;
            this.dawiff_but.Text = "DA_WiFi";
            this.dawiff_but.UseVisualStyleBackColor = true;
            this.dawiff_but.Click += new System.EventHandler(this.dawiff_but_Click);
            // 
            // progressLabel
            // 
            this.progressLabel.AutoSize = true;
            this.progressLabel.Location = new System.Drawing.Point(169, 136);
            this.progressLabel.Name = "progressLabel";
            this.progressLabel.Size = new System.Drawing.Size(172, 13);
            this.progressLabel.TabIndex = 161;
            this.progressLabel.Text = "Discovering devices. Please wait...";
            this.progressLabel.Visible = false;
            this.progressLabel.Click += new System.EventHandler(this.PrograssBar_Click);
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(353, 126);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(226, 23);
            this.progressBar.TabIndex = 160;
            this.progressBar.Visible = false;
            // 
            // button12
            // 
            this.button12.Location = new System.Drawing.Point(509, 46);
            this.button12.Name = "button12";
            this.button12.Size = new System.Drawing.Size(70, 23);
            this.button12.TabIndex = 158;
            this.button12.Text = "DA_Zigbee";
            this.button12.UseVisualStyleBackColor = true;
            this.button12.Click += new System.EventHandler(this.button12_Click_1);
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(410, 17);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(39, 13);
            this.label25.TabIndex = 157;
            this.label25.Text = "Range";
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "-2g to +2g",
            "-4g to +4g",
            "-8g to +8g"});
            this.comboBox1.Location = new System.Drawing.Point(455, 14);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(110, 21);
            this.comboBox1.TabIndex = 156;
            this.comboBox1.Text = "-2g to +2g";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // button11
            // 
            this.button11.Location = new System.Drawing.Point(353, 45);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(67, 23);
            this.button11.TabIndex = 155;
            this.button11.Text = "Disable";
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += new System.EventHandler(this.button11_Click);
            // 
            // button10
            // 
            this.button10.ForeColor = System.Drawing.Color.Firebrick;
            this.button10.Location = new System.Drawing.Point(474, 170);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(105, 23);
            this.button10.TabIndex = 154;
            this.button10.Text = "Delete All devices";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // Activate
            // 
            this.Activate.Location = new System.Drawing.Point(263, 46);
            this.Activate.Name = "Activate";
            this.Activate.Size = new System.Drawing.Size(67, 24);
            this.Activate.TabIndex = 153;
            this.Activate.Text = "Enable";
            this.Activate.UseVisualStyleBackColor = true;
            this.Activate.Click += new System.EventHandler(this.Activate_Click);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(287, 226);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(49, 13);
            this.label24.TabIndex = 152;
            this.label24.Text = "Seconds";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(284, 230);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(0, 13);
            this.label23.TabIndex = 151;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(187, 226);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(60, 13);
            this.label22.TabIndex = 150;
            this.label22.Text = "Start delay ";
            // 
            // start_delay
            // 
            this.start_delay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.start_delay.Location = new System.Drawing.Point(249, 223);
            this.start_delay.MaxLength = 3;
            this.start_delay.Name = "start_delay";
            this.start_delay.Size = new System.Drawing.Size(32, 20);
            this.start_delay.TabIndex = 149;
            this.start_delay.Text = "30";
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(353, 170);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(77, 24);
            this.button9.TabIndex = 148;
            this.button9.Text = "Show status";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // button7
            // 
            this.button7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.button7.Location = new System.Drawing.Point(428, 74);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(151, 23);
            this.button7.TabIndex = 147;
            this.button7.Text = "Delete All Tests";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click_1);
            this.button7.Paint += new System.Windows.Forms.PaintEventHandler(this.button7_Paint);
            // 
            // button8
            // 
            this.button8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.button8.Location = new System.Drawing.Point(353, 75);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(67, 24);
            this.button8.TabIndex = 146;
            this.button8.Text = "Delete";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(20, 79);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(59, 13);
            this.label14.TabIndex = 144;
            this.label14.Text = "Test Name";
            this.label14.Click += new System.EventHandler(this.label14_Click_1);
            // 
            // tstname2
            // 
            this.tstname2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.tstname2.Location = new System.Drawing.Point(93, 79);
            this.tstname2.MaxLength = 32;
            this.tstname2.Name = "tstname2";
            this.tstname2.Size = new System.Drawing.Size(167, 20);
            this.tstname2.TabIndex = 143;
            this.tstname2.TextChanged += new System.EventHandler(this.tstname2_TextChanged);
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(263, 76);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(67, 24);
            this.button6.TabIndex = 142;
            this.button6.Text = "Download";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // devName
            // 
            this.devName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.devName.Location = new System.Drawing.Point(92, 50);
            this.devName.MaxLength = 16;
            this.devName.Name = "devName";
            this.devName.Size = new System.Drawing.Size(78, 20);
            this.devName.TabIndex = 141;
            this.devName.Text = "Dev00001";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(18, 52);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(72, 13);
            this.label16.TabIndex = 140;
            this.label16.Text = "Device Name";
            this.label16.Click += new System.EventHandler(this.label16_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(172, 48);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(67, 24);
            this.button5.TabIndex = 139;
            this.button5.Text = "Set Name";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click_2);
            // 
            // rst_status
            // 
            this.rst_status.Location = new System.Drawing.Point(263, 17);
            this.rst_status.Name = "rst_status";
            this.rst_status.Size = new System.Drawing.Size(67, 24);
            this.rst_status.TabIndex = 138;
            this.rst_status.Text = "Clear";
            this.rst_status.UseVisualStyleBackColor = true;
            this.rst_status.Click += new System.EventHandler(this.button5_Click_1);
            // 
            // tune_bott
            // 
            this.tune_bott.Location = new System.Drawing.Point(174, 17);
            this.tune_bott.Name = "tune_bott";
            this.tune_bott.Size = new System.Drawing.Size(67, 24);
            this.tune_bott.TabIndex = 137;
            this.tune_bott.Text = "Show tests";
            this.tune_bott.UseVisualStyleBackColor = true;
            this.tune_bott.Click += new System.EventHandler(this.button5_Click);
            // 
            // vib_box_txt
            // 
            this.vib_box_txt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.vib_box_txt.Location = new System.Drawing.Point(0, 266);
            this.vib_box_txt.Name = "vib_box_txt";
            this.vib_box_txt.ReadOnly = true;
            this.vib_box_txt.Size = new System.Drawing.Size(593, 269);
            this.vib_box_txt.TabIndex = 136;
            this.vib_box_txt.Text = "";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(284, 201);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(43, 13);
            this.label20.TabIndex = 135;
            this.label20.Text = "x 0.1ms";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new System.Drawing.Point(162, 201);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(42, 13);
            this.label21.TabIndex = 134;
            this.label21.Text = "Interval";
            // 
            // intervalBOX
            // 
            this.intervalBOX.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.intervalBOX.Location = new System.Drawing.Point(249, 197);
            this.intervalBOX.MaxLength = 3;
            this.intervalBOX.Name = "intervalBOX";
            this.intervalBOX.Size = new System.Drawing.Size(32, 20);
            this.intervalBOX.TabIndex = 133;
            this.intervalBOX.Text = "20";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(462, 199);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(45, 13);
            this.label19.TabIndex = 132;
            this.label19.Text = "(x 2048)";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(350, 200);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(70, 13);
            this.label18.TabIndex = 131;
            this.label18.Text = "Num samples";
            this.label18.Click += new System.EventHandler(this.label18_Click_1);
            // 
            // num_samp1
            // 
            this.num_samp1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.num_samp1.Location = new System.Drawing.Point(428, 196);
            this.num_samp1.MaxLength = 3;
            this.num_samp1.Name = "num_samp1";
            this.num_samp1.Size = new System.Drawing.Size(27, 20);
            this.num_samp1.TabIndex = 130;
            this.num_samp1.Text = "8";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(20, 181);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(42, 13);
            this.label17.TabIndex = 127;
            this.label17.Text = "Site ID:";
            // 
            // enhancedSiteID
            // 
            this.enhancedSiteID.Location = new System.Drawing.Point(77, 174);
            this.enhancedSiteID.Mask = "AA-AA";
            this.enhancedSiteID.Name = "enhancedSiteID";
            this.enhancedSiteID.PromptChar = ' ';
            this.enhancedSiteID.Size = new System.Drawing.Size(62, 20);
            this.enhancedSiteID.TabIndex = 126;
            this.enhancedSiteID.Text = "9292";
            // 
            // test_pref
            // 
            this.test_pref.AutoSize = true;
            this.test_pref.Location = new System.Drawing.Point(16, 203);
            this.test_pref.Name = "test_pref";
            this.test_pref.Size = new System.Drawing.Size(57, 13);
            this.test_pref.TabIndex = 125;
            this.test_pref.Text = "Test Prefix";
            // 
            // Test_name
            // 
            this.Test_name.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.Test_name.Location = new System.Drawing.Point(74, 200);
            this.Test_name.MaxLength = 8;
            this.Test_name.Name = "Test_name";
            this.Test_name.Size = new System.Drawing.Size(65, 20);
            this.Test_name.TabIndex = 124;
            this.Test_name.Text = "TEST0001";
            this.Test_name.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(162, 171);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(67, 24);
            this.button4.TabIndex = 123;
            this.button4.Text = "Start";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(249, 171);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(67, 24);
            this.button3.TabIndex = 122;
            this.button3.Text = "Stop";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(18, 22);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(55, 13);
            this.label15.TabIndex = 121;
            this.label15.Text = "Device ID";
            this.label15.Click += new System.EventHandler(this.label15_Click);
            // 
            // EnhancedVibDeviceID
            // 
            this.EnhancedVibDeviceID.Location = new System.Drawing.Point(93, 20);
            this.EnhancedVibDeviceID.Mask = "AA-AA-AA-AA";
            this.EnhancedVibDeviceID.Name = "EnhancedVibDeviceID";
            this.EnhancedVibDeviceID.PromptChar = ' ';
            this.EnhancedVibDeviceID.Size = new System.Drawing.Size(78, 20);
            this.EnhancedVibDeviceID.TabIndex = 120;
            this.EnhancedVibDeviceID.MaskInputRejected += new System.Windows.Forms.MaskInputRejectedEventHandler(this.maskedTextBox1_MaskInputRejected);
            // 
            // richTextBoxTXPacketMKK
            // 
            this.richTextBoxTXPacketMKK.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxTXPacketMKK.Name = "richTextBoxTXPacketMKK";
            this.richTextBoxTXPacketMKK.Size = new System.Drawing.Size(100, 96);
            this.richTextBoxTXPacketMKK.TabIndex = 0;
            this.richTextBoxTXPacketMKK.Text = "";
            // 
            // MainTimer
            // 
            this.MainTimer.Tick += new System.EventHandler(this.Main_timer_Tick);
            // 
            // StatusQuery_timer
            // 
            this.StatusQuery_timer.Interval = 5000;
            this.StatusQuery_timer.Tick += new System.EventHandler(this.StatusQuery_timer_Tick);
            // 
            // SenSpotAirTx_timer
            // 
            this.SenSpotAirTx_timer.Interval = 500;
            this.SenSpotAirTx_timer.Tick += new System.EventHandler(this.SenSpotAirTx_timer_Tick);
            // 
            // SylaTraPKT_timer
            // 
            this.SylaTraPKT_timer.Interval = 2000;
            this.SylaTraPKT_timer.Tick += new System.EventHandler(this.SylaTraPKT_timer_Tick);
            // 
            // SylaTraAirTx_timer
            // 
            this.SylaTraAirTx_timer.Interval = 500;
            this.SylaTraAirTx_timer.Tick += new System.EventHandler(this.SylaTraAirTx_timer_Tick);
            // 
            // SenSpotPKT_timer
            // 
            this.SenSpotPKT_timer.Interval = 3000;
            this.SenSpotPKT_timer.Tick += new System.EventHandler(this.SenSpotPKT_timer_Tick);
            // 
            // SenSpotListUpdate_timer
            // 
            this.SenSpotListUpdate_timer.Tick += new System.EventHandler(this.SenSpotListUpdate_timer_Tick);
            // 
            // SylaTraInterActivePKT_timer
            // 
            this.SylaTraInterActivePKT_timer.Interval = 200;
            this.SylaTraInterActivePKT_timer.Tick += new System.EventHandler(this.SylaTraInterActivePKT_timer_Tick);
            // 
            // SylaTraInterActiveInit_timer
            // 
            this.SylaTraInterActiveInit_timer.Interval = 5000;
            this.SylaTraInterActiveInit_timer.Tick += new System.EventHandler(this.SylaTraInterActiveInit_timer_Tick);
            // 
            // InterActiveGrandTimer
            // 
            this.InterActiveGrandTimer.Enabled = true;
            this.InterActiveGrandTimer.Interval = 180000;
            this.InterActiveGrandTimer.Tick += new System.EventHandler(this.InterActiveGrandTimer_Tick);
            // 
            // PacketGenerator_timer
            // 
            this.PacketGenerator_timer.Interval = 500;
            this.PacketGenerator_timer.Tick += new System.EventHandler(this.PacketGenerator_timer_Tick);
            // 
            // PacketSchedulerMK_timer
            // 
            this.PacketSchedulerMK_timer.Interval = 2000;
            this.PacketSchedulerMK_timer.Tick += new System.EventHandler(this.PacketSchedulerMK_timer_Tick);
            // 
            // progressBar_timer
            // 
            this.progressBar_timer.Interval = 250;
            this.progressBar_timer.Tick += new System.EventHandler(this.progressBar_timer_Tick);
            // 
            // frmAirUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 596);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmAirUpdate";
            this.Text = "AirUpdate";
            this.Activated += new System.EventHandler(this.frmAirUpdate_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmAirUpdate_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmAirUpdate_FormClosed);
            this.Load += new System.EventHandler(this.frmAirUpdate_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabSenSpot.ResumeLayout(false);
            this.gBxSenspot.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSenspotNotAvailbale)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgAirUpdateList)).EndInit();
            this.tabSylaTra.ResumeLayout(false);
            this.gBxSylatra.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            this.gBRemHost.ResumeLayout(false);
            this.gBRemHost.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.gBxConnectionType.ResumeLayout(false);
            this.gBxConnectionType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.tabCntrlCellularorWifi.ResumeLayout(false);
            this.tpCellular.ResumeLayout(false);
            this.gbCellularParam.ResumeLayout(false);
            this.gbCellularParam.PerformLayout();
            this.tpWiFi.ResumeLayout(false);
            this.tpWiFi.PerformLayout();
            this.gbTCPIP.ResumeLayout(false);
            this.gbTCPIP.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picSylatraNotAvailbale)).EndInit();
            this.tabSylaTraDiag.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picDiagnosticNotAvailbale)).EndInit();
            this.gBxDiagnostic.ResumeLayout(false);
            this.gBxDiagnostic.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
