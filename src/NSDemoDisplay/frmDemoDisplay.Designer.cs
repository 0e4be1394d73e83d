namespace NSDemoDisplay
{
    partial class frmDemoDisplay
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea1 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea2 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series1 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea4 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
            System.Windows.Forms.DataVisualization.Charting.Legend legend3 = new System.Windows.Forms.DataVisualization.Charting.Legend();
            System.Windows.Forms.DataVisualization.Charting.Series series2 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series3 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series4 = new System.Windows.Forms.DataVisualization.Charting.Series();
            System.Windows.Forms.DataVisualization.Charting.Series series5 = new System.Windows.Forms.DataVisualization.Charting.Series();
            this.PlotTimer = new System.Windows.Forms.Timer(this.components);
            this.FormLoadTimer = new System.Windows.Forms.Timer(this.components);
            this.LicenseTimer = new System.Windows.Forms.Timer(this.components);
            this.AirUpdateDelay_timer = new System.Windows.Forms.Timer(this.components);
            this.setup_timer = new System.Windows.Forms.Timer(this.components);
            this.CursorToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tltpFileOpen = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip_NoOpenComPortForAirUpdate = new System.Windows.Forms.ToolTip(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this.notifyIcon2 = new System.Windows.Forms.NotifyIcon(this.components);
            this.SyncExport_ExcelGenWorker = new System.ComponentModel.BackgroundWorker();
            this.cmsSensorProperties = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsCurveRemove = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CurveRemovetoolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.CurveApplyFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.CurveRemoveFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.removeOutliersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Annotation = new System.Windows.Forms.ToolStripMenuItem();
            this.textToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.verticalToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.horizontalLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorAddNewItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorDeleteItem = new System.Windows.Forms.ToolStripButton();
            this.accountsBindingNavigatorSaveItem = new System.Windows.Forms.ToolStripButton();
            this.spectrum_analysis_cursor_image = new System.Windows.Forms.PictureBox();
            this.power_analysys_cursor_image = new System.Windows.Forms.PictureBox();
            this.splitContainer4 = new System.Windows.Forms.SplitContainer();
            this.splitContainer9 = new System.Windows.Forms.SplitContainer();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblSignInOut = new System.Windows.Forms.Label();
            this.btnPlayPause = new System.Windows.Forms.Button();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.lblTalraToText = new System.Windows.Forms.Label();
            this.splitContainer10 = new System.Windows.Forms.SplitContainer();
            this.gbDataSource = new System.Windows.Forms.GroupBox();
            this.rbUSBSink = new System.Windows.Forms.RadioButton();
            this.rblocal = new System.Windows.Forms.RadioButton();
            this.rbServer = new System.Windows.Forms.RadioButton();
            this.splitContainer7 = new System.Windows.Forms.SplitContainer();
            this.gbSiteSelection = new System.Windows.Forms.GroupBox();
            this.cmbxSiteName = new System.Windows.Forms.ComboBox();
            this.cmbxSiteID = new System.Windows.Forms.ComboBox();
            this.gbSerialPort = new System.Windows.Forms.GroupBox();
            this.btnSerialConfig = new System.Windows.Forms.Button();
            this.btnOpenClosePort = new System.Windows.Forms.Button();
            this.splitContainer8 = new System.Windows.Forms.SplitContainer();
            this.gbTimeRange = new System.Windows.Forms.GroupBox();
            this.rbTimeRangeCustom = new System.Windows.Forms.RadioButton();
            this.rbTimeRangeWeek = new System.Windows.Forms.RadioButton();
            this.rbTimeRangeMonth = new System.Windows.Forms.RadioButton();
            this.lblFrom = new System.Windows.Forms.Label();
            this.dateTimePickerFrom = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.dateTimePickerTo = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.udWindowSize = new System.Windows.Forms.NumericUpDown();
            this.btnChangeWinSize = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbxDownSampleRate = new System.Windows.Forms.ComboBox();
            this.splitContainer13 = new System.Windows.Forms.SplitContainer();
            this.gbDisplayFilter = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbxFilter = new System.Windows.Forms.ComboBox();
            this.btnGo = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtDeviceNumFiltered = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtDeviceNumAll = new System.Windows.Forms.TextBox();
            this.gbSensorList = new System.Windows.Forms.GroupBox();
            this.splitContainer14 = new System.Windows.Forms.SplitContainer();
            this.dgSensorList = new System.Windows.Forms.DataGridView();
            this.SensorName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SensorID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SensorType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgQuantity = new System.Windows.Forms.DataGridView();
            this.Quantity = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SenSpotName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tcMainPanel = new System.Windows.Forms.TabControl();
            this.tabGraph = new System.Windows.Forms.TabPage();
            this.splitContainer5 = new System.Windows.Forms.SplitContainer();
            this.chat_panel = new System.Windows.Forms.Panel();
            this.splitContainer6 = new System.Windows.Forms.SplitContainer();
            this.gbCurve = new System.Windows.Forms.GroupBox();
            this.rbLeftAxis = new System.Windows.Forms.RadioButton();
            this.rbRightAxis = new System.Windows.Forms.RadioButton();
            this.gbAxisRange = new System.Windows.Forms.GroupBox();
            this.rbAxisRangingAuto = new System.Windows.Forms.RadioButton();
            this.rbAxisRangingManual = new System.Windows.Forms.RadioButton();
            this.lblLeftAxisMax = new System.Windows.Forms.Label();
            this.udLeftAxisMax = new System.Windows.Forms.NumericUpDown();
            this.lblLeftAxisMin = new System.Windows.Forms.Label();
            this.udLeftAxisMin = new System.Windows.Forms.NumericUpDown();
            this.lblLeftAxisTick = new System.Windows.Forms.Label();
            this.udLeftAxisTick = new System.Windows.Forms.NumericUpDown();
            this.lblRightAxisMax = new System.Windows.Forms.Label();
            this.udRightAxisMax = new System.Windows.Forms.NumericUpDown();
            this.lblRightAxisMin = new System.Windows.Forms.Label();
            this.udRightAxisMin = new System.Windows.Forms.NumericUpDown();
            this.lblRightAxisTick = new System.Windows.Forms.Label();
            this.udRightAxisTick = new System.Windows.Forms.NumericUpDown();
            this.btnRSTMax = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbAddLevels = new System.Windows.Forms.ToolStripButton();
            this.tsbAddChart = new System.Windows.Forms.ToolStripButton();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.tsbRemoveChart = new System.Windows.Forms.ToolStripButton();
            this.tsbRemoveAll = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomOut = new System.Windows.Forms.ToolStripButton();
            this.tsbBacColor = new System.Windows.Forms.ToolStripButton();
            this.tsbNavigateToFirst = new System.Windows.Forms.ToolStripButton();
            this.tsbNavigateback = new System.Windows.Forms.ToolStripButton();
            this.tsbEqualSpread = new System.Windows.Forms.ToolStripButton();
            this.tsbNavigateForward = new System.Windows.Forms.ToolStripButton();
            this.tsbNavigateToLast = new System.Windows.Forms.ToolStripButton();
            this.tsbFilter = new System.Windows.Forms.ToolStripButton();
            this.tsbRemoveTrend = new System.Windows.Forms.ToolStripButton();
            this.tsbRemoveOutlier = new System.Windows.Forms.ToolStripButton();
            this.tsbSpikes = new System.Windows.Forms.ToolStripButton();
            this.tsbFilterOption = new System.Windows.Forms.ToolStripButton();
            this.tsbleftAxis = new System.Windows.Forms.ToolStripButton();
            this.tsbRightAxis = new System.Windows.Forms.ToolStripButton();
            this.tsbAutoAxisRange = new System.Windows.Forms.ToolStripButton();
            this.tsbManualAxisRange = new System.Windows.Forms.ToolStripButton();
            this.tsbSpectrumAnalysis = new System.Windows.Forms.ToolStripButton();
            this.tsbSaveFigure = new System.Windows.Forms.ToolStripButton();
            this.Subplot = new System.Windows.Forms.ToolStripButton();
            this.tsbColorMode = new System.Windows.Forms.ToolStripButton();
            this.power_accel = new System.Windows.Forms.ToolStripButton();
            this.ts_find_points = new System.Windows.Forms.ToolStripButton();
            this.tabSerialPort = new System.Windows.Forms.TabPage();
            this.tabTable = new System.Windows.Forms.TabPage();
            this.splitContainer15 = new System.Windows.Forms.SplitContainer();
            this.btnCopyToClipborad = new System.Windows.Forms.Button();
            this.dgvMyTabCtrl1DataTable = new System.Windows.Forms.DataGridView();
            this.tabQuery = new System.Windows.Forms.TabPage();
            this.btnQueryRefresh = new System.Windows.Forms.Button();
            this.btnQueryClear = new System.Windows.Forms.Button();
            this.lblQueryReport = new System.Windows.Forms.Label();
            this.btnQueryReportText = new System.Windows.Forms.Label();
            this.cmbxCalculation = new System.Windows.Forms.ComboBox();
            this.lblCalculationResult = new System.Windows.Forms.Label();
            this.dgvGeneralTable = new System.Windows.Forms.DataGridView();
            this.tabStatistics = new System.Windows.Forms.TabPage();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.btn_import_senspot_stream = new System.Windows.Forms.Button();
            this.btn_remove_selected_stream = new System.Windows.Forms.Button();
            this.btn_analysis_options = new System.Windows.Forms.Button();
            this.btn_start_processing = new System.Windows.Forms.Button();
            this.btn_reset_analysis = new System.Windows.Forms.Button();
            this.buttonSowdata = new System.Windows.Forms.Button();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.dgImportedStreams = new System.Windows.Forms.DataGridView();
            this.Selected_Chkbx = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.DID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NameofSenspot = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Quant = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RemoveOffset = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.richtxtStat = new System.Windows.Forms.RichTextBox();
            this.stcAnalysis = new NSDemoDisplay.SuperTabControl();
            this.tabSpectrumAnalysys = new System.Windows.Forms.TabPage();
            this.superTabSpectrumAnalysys = new NSDemoDisplay.SuperTabControl();
            this.CompareSpectrums = new System.Windows.Forms.TabPage();
            this.splitContainer16 = new System.Windows.Forms.SplitContainer();
            this.reset_spectrum_graphs = new System.Windows.Forms.Button();
            this.chkbxLogdisplay = new System.Windows.Forms.CheckBox();
            this.chkbxLiveSpectrum = new System.Windows.Forms.CheckBox();
            this.label12 = new System.Windows.Forms.Label();
            this.maskedTextBoxMinFreq = new System.Windows.Forms.MaskedTextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.maskedTextBoxMaxFreq = new System.Windows.Forms.MaskedTextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.maskedTextBoxMinDFTLen = new System.Windows.Forms.MaskedTextBox();
            this.button2 = new System.Windows.Forms.Button();
            this.spectrum_analysis_chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabRainFlowAnalysis = new System.Windows.Forms.TabPage();
            this.splitContainer_RFC_1 = new System.Windows.Forms.SplitContainer();
            this.groupBox_RFC_1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label_RFC_3 = new System.Windows.Forms.Label();
            this.cmbxRainflowMode = new System.Windows.Forms.ComboBox();
            this.cmbxRainflowSetting = new System.Windows.Forms.ComboBox();
            this.textBoxRainflowParameter = new System.Windows.Forms.TextBox();
            this.groupBox_RFC_2 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btn_RFC_Metirc = new System.Windows.Forms.RadioButton();
            this.btn_RFC_Imperial = new System.Windows.Forms.RadioButton();
            this.label_RFC_7 = new System.Windows.Forms.Label();
            this.textBoxRainFlowYMod = new System.Windows.Forms.TextBox();
            this.label_RFC_YModUnit = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.numUD_RFC_CutOff = new System.Windows.Forms.NumericUpDown();
            this.label_RFC_YModUnit2 = new System.Windows.Forms.Label();
            this.groupBox_RFC_3 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label_RFC_8 = new System.Windows.Forms.Label();
            this.btn_RFC_addDF1 = new System.Windows.Forms.Button();
            this.label_RFC_9 = new System.Windows.Forms.Label();
            this.btn_RFC_addDF2 = new System.Windows.Forms.Button();
            this.btn_Rainflow_start = new System.Windows.Forms.Button();
            this.btn_Rainflow_export = new System.Windows.Forms.Button();
            this.chartRainFlowCounting = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabPageReportGenerator = new System.Windows.Forms.TabPage();
            this.splitContainer17 = new System.Windows.Forms.SplitContainer();
            this.splitContainer19 = new System.Windows.Forms.SplitContainer();
            this.splitContainer21 = new System.Windows.Forms.SplitContainer();
            this.checkBoxShowGraph = new System.Windows.Forms.CheckBox();
            this.checkBoxSavedata = new System.Windows.Forms.CheckBox();
            this.chbxReportGenSync = new System.Windows.Forms.CheckBox();
            this.toolStripReportGenerate = new System.Windows.Forms.ToolStrip();
            this.tsbAddSelectedToExport = new System.Windows.Forms.ToolStripButton();
            this.tsbDeleteSelectedFromExport = new System.Windows.Forms.ToolStripButton();
            this.tsbStartExporting = new System.Windows.Forms.ToolStripButton();
            this.tsbEditChart = new System.Windows.Forms.ToolStripButton();
            this.tsbExportToFile = new System.Windows.Forms.ToolStripButton();
            this.tsbImportFromTemplate = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewReportList = new System.Windows.Forms.DataGridView();
            this.GraphChecked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.Name1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ID1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Quantity1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Name2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ID2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Quantity2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.From = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.To = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Interval = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Filter1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Filter2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.GraphType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.splitContainer20 = new System.Windows.Forms.SplitContainer();
            this.lblUnitSetting1 = new System.Windows.Forms.Label();
            this.cmbxUnitSettingSelect = new System.Windows.Forms.ComboBox();
            this.gbUnitSetting = new System.Windows.Forms.GroupBox();
            this.chbxUnitSysMetric = new System.Windows.Forms.CheckBox();
            this.chbxUnitSysImperial = new System.Windows.Forms.CheckBox();
            this.splitContainer18 = new System.Windows.Forms.SplitContainer();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.note = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DeviceID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Sizee = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.mean = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.std = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.var = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.min = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.max = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.median = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.range = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.sigma_range = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageLab = new System.Windows.Forms.TabPage();
            this.splitContainer12 = new System.Windows.Forms.SplitContainer();
            this.label10 = new System.Windows.Forms.Label();
            this.comboBoxIndicator = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.comboBoxTimeFrame = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.tabPageStatus = new System.Windows.Forms.TabPage();
            this.splitContainer11 = new System.Windows.Forms.SplitContainer();
            this.buttonUpdatestatus = new System.Windows.Forms.Button();
            this.comboBoxLimitStatusLog = new System.Windows.Forms.ComboBox();
            this.buttonShowStatusLogs = new System.Windows.Forms.Button();
            this.dataGridViewStatus = new System.Windows.Forms.DataGridView();
            this.tabMotionDetection = new System.Windows.Forms.TabPage();
            this.MotionDetectionPanel = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.gbSite1 = new System.Windows.Forms.GroupBox();
            this.lblSiteID0 = new System.Windows.Forms.Label();
            this.txtSiteID0 = new System.Windows.Forms.TextBox();
            this.btnChangeSiteID0 = new System.Windows.Forms.Button();
            this.btnClearAll0 = new System.Windows.Forms.Button();
            this.gbActuator = new System.Windows.Forms.GroupBox();
            this.MD_ActuatorPnl0_Site0 = new NSMotionDT.MotionDTPnl();
            this.gbMD_Sensors1 = new System.Windows.Forms.GroupBox();
            this.MD_SensorPnl3_Site0 = new NSMotionDT.MotionDTPnl();
            this.MD_SensorPnl2_Site0 = new NSMotionDT.MotionDTPnl();
            this.MD_SensorPnl1_Site0 = new NSMotionDT.MotionDTPnl();
            this.MD_SensorPnl0_Site0 = new NSMotionDT.MotionDTPnl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.gbSite2 = new System.Windows.Forms.GroupBox();
            this.lblSiteID1 = new System.Windows.Forms.Label();
            this.txtSiteID1 = new System.Windows.Forms.TextBox();
            this.btnChangeSiteID1 = new System.Windows.Forms.Button();
            this.btnClearAll1 = new System.Windows.Forms.Button();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.MD_ActuatorPnl0_Site1 = new NSMotionDT.MotionDTPnl();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.MD_SensorPnl3_Site1 = new NSMotionDT.MotionDTPnl();
            this.MD_SensorPnl2_Site1 = new NSMotionDT.MotionDTPnl();
            this.MD_SensorPnl1_Site1 = new NSMotionDT.MotionDTPnl();
            this.MD_SensorPnl0_Site1 = new NSMotionDT.MotionDTPnl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.gbSite3 = new System.Windows.Forms.GroupBox();
            this.lblSiteID2 = new System.Windows.Forms.Label();
            this.txtSiteID2 = new System.Windows.Forms.TextBox();
            this.btnChangeSiteID2 = new System.Windows.Forms.Button();
            this.btnClearAll2 = new System.Windows.Forms.Button();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.MD_ActuatorPnl0_Site2 = new NSMotionDT.MotionDTPnl();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.MD_SensorPnl3_Site2 = new NSMotionDT.MotionDTPnl();
            this.MD_SensorPnl2_Site2 = new NSMotionDT.MotionDTPnl();
            this.MD_SensorPnl1_Site2 = new NSMotionDT.MotionDTPnl();
            this.MD_SensorPnl0_Site2 = new NSMotionDT.MotionDTPnl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.gbSite4 = new System.Windows.Forms.GroupBox();
            this.lblSiteID3 = new System.Windows.Forms.Label();
            this.txtSiteID3 = new System.Windows.Forms.TextBox();
            this.btnChangeSiteID3 = new System.Windows.Forms.Button();
            this.btnClearAll3 = new System.Windows.Forms.Button();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.MD_ActuatorPnl0_Site3 = new NSMotionDT.MotionDTPnl();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.MD_SensorPnl3_Site3 = new NSMotionDT.MotionDTPnl();
            this.MD_SensorPnl2_Site3 = new NSMotionDT.MotionDTPnl();
            this.MD_SensorPnl1_Site3 = new NSMotionDT.MotionDTPnl();
            this.MD_SensorPnl0_Site3 = new NSMotionDT.MotionDTPnl();
            this.PowerAnalysis = new System.Windows.Forms.TabPage();
            this.numericUpDown1 = new System.Windows.Forms.NumericUpDown();
            this.power_analysis_chart = new System.Windows.Forms.DataVisualization.Charting.Chart();
            this.tabLocalAddrList = new System.Windows.Forms.TabPage();
            this.splitContainer22 = new System.Windows.Forms.SplitContainer();
            this.btnRP_Refresh = new System.Windows.Forms.Button();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.RP_DID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RP_DNAME = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RP_SID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RP_SName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RP_LA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RP_NHA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsslStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tspbProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.SourceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.localToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.defaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.inMemoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serverQueryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.manualToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.selectedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.serverToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.nowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.selectedDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportSensorListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importSensorListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportSensorListToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.appendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteOneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.airUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.remoteConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.accountsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.emailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.signUPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.registerationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alertGenerationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.brimeDexManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.quickStartToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bridgeMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsSensorProperties.SuspendLayout();
            this.cmsCurveRemove.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spectrum_analysis_cursor_image)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.power_analysys_cursor_image)).BeginInit();
            this.splitContainer4.Panel1.SuspendLayout();
            this.splitContainer4.Panel2.SuspendLayout();
            this.splitContainer4.SuspendLayout();
            this.splitContainer9.Panel1.SuspendLayout();
            this.splitContainer9.Panel2.SuspendLayout();
            this.splitContainer9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.splitContainer10.Panel1.SuspendLayout();
            this.splitContainer10.Panel2.SuspendLayout();
            this.splitContainer10.SuspendLayout();
            this.gbDataSource.SuspendLayout();
            this.splitContainer7.Panel1.SuspendLayout();
            this.splitContainer7.Panel2.SuspendLayout();
            this.splitContainer7.SuspendLayout();
            this.gbSiteSelection.SuspendLayout();
            this.gbSerialPort.SuspendLayout();
            this.splitContainer8.Panel1.SuspendLayout();
            this.splitContainer8.Panel2.SuspendLayout();
            this.splitContainer8.SuspendLayout();
            this.gbTimeRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udWindowSize)).BeginInit();
            this.splitContainer13.Panel1.SuspendLayout();
            this.splitContainer13.Panel2.SuspendLayout();
            this.splitContainer13.SuspendLayout();
            this.gbDisplayFilter.SuspendLayout();
            this.gbSensorList.SuspendLayout();
            this.splitContainer14.Panel1.SuspendLayout();
            this.splitContainer14.Panel2.SuspendLayout();
            this.splitContainer14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSensorList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgQuantity)).BeginInit();
            this.tcMainPanel.SuspendLayout();
            this.tabGraph.SuspendLayout();
            this.splitContainer5.Panel1.SuspendLayout();
            this.splitContainer5.Panel2.SuspendLayout();
            this.splitContainer5.SuspendLayout();
            this.splitContainer6.Panel1.SuspendLayout();
            this.splitContainer6.Panel2.SuspendLayout();
            this.splitContainer6.SuspendLayout();
            this.gbCurve.SuspendLayout();
            this.gbAxisRange.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udLeftAxisMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udLeftAxisMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udLeftAxisTick)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udRightAxisMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udRightAxisMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udRightAxisTick)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.tabTable.SuspendLayout();
            this.splitContainer15.Panel1.SuspendLayout();
            this.splitContainer15.Panel2.SuspendLayout();
            this.splitContainer15.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMyTabCtrl1DataTable)).BeginInit();
            this.tabQuery.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGeneralTable)).BeginInit();
            this.tabStatistics.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgImportedStreams)).BeginInit();
            this.tabSpectrumAnalysys.SuspendLayout();
            this.superTabSpectrumAnalysys.SuspendLayout();
            this.CompareSpectrums.SuspendLayout();
            this.splitContainer16.Panel1.SuspendLayout();
            this.splitContainer16.Panel2.SuspendLayout();
            this.splitContainer16.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spectrum_analysis_chart)).BeginInit();
            this.tabRainFlowAnalysis.SuspendLayout();
            this.splitContainer_RFC_1.Panel1.SuspendLayout();
            this.splitContainer_RFC_1.Panel2.SuspendLayout();
            this.splitContainer_RFC_1.SuspendLayout();
            this.groupBox_RFC_1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox_RFC_2.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_RFC_CutOff)).BeginInit();
            this.groupBox_RFC_3.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartRainFlowCounting)).BeginInit();
            this.tabPageReportGenerator.SuspendLayout();
            this.splitContainer17.Panel1.SuspendLayout();
            this.splitContainer17.Panel2.SuspendLayout();
            this.splitContainer17.SuspendLayout();
            this.splitContainer19.Panel1.SuspendLayout();
            this.splitContainer19.Panel2.SuspendLayout();
            this.splitContainer19.SuspendLayout();
            this.splitContainer21.Panel1.SuspendLayout();
            this.splitContainer21.Panel2.SuspendLayout();
            this.splitContainer21.SuspendLayout();
            this.toolStripReportGenerate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewReportList)).BeginInit();
            this.splitContainer20.Panel1.SuspendLayout();
            this.splitContainer20.Panel2.SuspendLayout();
            this.splitContainer20.SuspendLayout();
            this.gbUnitSetting.SuspendLayout();
            this.splitContainer18.Panel1.SuspendLayout();
            this.splitContainer18.Panel2.SuspendLayout();
            this.splitContainer18.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tabPageLab.SuspendLayout();
            this.splitContainer12.Panel1.SuspendLayout();
            this.splitContainer12.Panel2.SuspendLayout();
            this.splitContainer12.SuspendLayout();
            this.tabPageStatus.SuspendLayout();
            this.splitContainer11.Panel1.SuspendLayout();
            this.splitContainer11.Panel2.SuspendLayout();
            this.splitContainer11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewStatus)).BeginInit();
            this.tabMotionDetection.SuspendLayout();
            this.MotionDetectionPanel.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.gbSite1.SuspendLayout();
            this.gbActuator.SuspendLayout();
            this.gbMD_Sensors1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.gbSite2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.gbSite3.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.gbSite4.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.PowerAnalysis.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.power_analysis_chart)).BeginInit();
            this.tabLocalAddrList.SuspendLayout();
            this.splitContainer22.Panel1.SuspendLayout();
            this.splitContainer22.Panel2.SuspendLayout();
            this.splitContainer22.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PlotTimer
            // 
            this.PlotTimer.Interval = 1000;
            this.PlotTimer.Tick += new System.EventHandler(this.PlotTimer_Tick);
            // 
            // FormLoadTimer
            // 
            this.FormLoadTimer.Interval = 500;
            this.FormLoadTimer.Tick += new System.EventHandler(this.FormLoadTimer_Tick);
            // 
            // LicenseTimer
            // 
            this.LicenseTimer.Enabled = true;
            this.LicenseTimer.Interval = 60000;
            this.LicenseTimer.Tick += new System.EventHandler(this.LicenseTimer_Tick);
            // 
            // AirUpdateDelay_timer
            // 
            this.AirUpdateDelay_timer.Interval = 1000;
            this.AirUpdateDelay_timer.Tick += new System.EventHandler(this.AirUpdateDelay_timer_Tick);
            // 
            // setup_timer
            // 
            this.setup_timer.Interval = 1000;
            // 
            // CursorToolTip
            // 
            // 
            // tltpFileOpen
            // 
            // 
            // toolTip_NoOpenComPortForAirUpdate
            // 
            this.toolTip_NoOpenComPortForAirUpdate.IsBalloon = true;
            this.toolTip_NoOpenComPortForAirUpdate.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Warning;
            this.toolTip_NoOpenComPortForAirUpdate.ToolTipTitle = "Air Update";
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.Text = "BrimeDex";
            this.notifyIcon1.BalloonTipClicked += new System.EventHandler(this.notifyIcon1_BalloonTipClicked);
            // 
            // notifyIcon2
            // 
            this.notifyIcon2.Text = "BrimeDex";
            this.notifyIcon2.BalloonTipClicked += new System.EventHandler(this.notifyIcon2_BalloonTipClicked);
            this.notifyIcon2.BalloonTipClosed += new System.EventHandler(this.notifyIcon2_BalloonTipClosed);
            this.notifyIcon2.BalloonTipShown += new System.EventHandler(this.notifyIcon2_BalloonTipShown);
            this.notifyIcon2.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon2_MouseDoubleClick);
            // 
            // SyncExport_ExcelGenWorker
            // 
            this.SyncExport_ExcelGenWorker.WorkerReportsProgress = true;
            this.SyncExport_ExcelGenWorker.WorkerSupportsCancellation = true;
            this.SyncExport_ExcelGenWorker.DoWork += new System.ComponentModel.DoWorkEventHandler((sender, e) => NSMyXMLOperations.Excel.Export_SYNC_ExcelGen(sender as System.ComponentModel.BackgroundWorker, e));
            // 
            // cmsSensorProperties
            // 
            this.cmsSensorProperties.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.propertiesToolStripMenuItem});
            this.cmsSensorProperties.Name = "cmsSensorProperties";
            this.cmsSensorProperties.Size = new System.Drawing.Size(181, 26);
            this.cmsSensorProperties.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmsSensorProperties_MouseClick);
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            this.propertiesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.propertiesToolStripMenuItem.Text = "Properties";
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // cmsCurveRemove
            // 
            this.cmsCurveRemove.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CurveRemovetoolStripMenuItem1,
            this.CurveApplyFilter,
            this.CurveRemoveFilter,
            this.removeOutliersToolStripMenuItem,
            this.Annotation});
            this.cmsCurveRemove.Name = "cmsCurveRemove";
            this.cmsCurveRemove.Size = new System.Drawing.Size(181, 114);
            this.cmsCurveRemove.Closed += new System.Windows.Forms.ToolStripDropDownClosedEventHandler(this.cmsCurveRemove_Closed);
            this.cmsCurveRemove.MouseClick += new System.Windows.Forms.MouseEventHandler(this.cmsCurveRemove_MouseClick);
            // 
            // CurveRemovetoolStripMenuItem1
            // 
            this.CurveRemovetoolStripMenuItem1.Name = "CurveRemovetoolStripMenuItem1";
            this.CurveRemovetoolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.CurveRemovetoolStripMenuItem1.Text = "Remove Curve";
            this.CurveRemovetoolStripMenuItem1.Click += new System.EventHandler(this.CurveRemovetoolStripMenuItem1_Click);
            // 
            // CurveApplyFilter
            // 
            this.CurveApplyFilter.Name = "CurveApplyFilter";
            this.CurveApplyFilter.Size = new System.Drawing.Size(180, 22);
            this.CurveApplyFilter.Text = "Apply Filter";
            this.CurveApplyFilter.Click += new System.EventHandler(this.CurveApplyFilter_Click);
            // 
            // CurveRemoveFilter
            // 
            this.CurveRemoveFilter.Name = "CurveRemoveFilter";
            this.CurveRemoveFilter.Size = new System.Drawing.Size(180, 22);
            this.CurveRemoveFilter.Text = "Remove Filter";
            this.CurveRemoveFilter.Click += new System.EventHandler(this.CurveRemoveFilter_Click);
            // 
            // removeOutliersToolStripMenuItem
            // 
            this.removeOutliersToolStripMenuItem.Name = "removeOutliersToolStripMenuItem";
            this.removeOutliersToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.removeOutliersToolStripMenuItem.Text = "Remove Outliers";
            this.removeOutliersToolStripMenuItem.Click += new System.EventHandler(this.removeOutliersToolStripMenuItem_Click);
            // 
            // Annotation
            // 
            this.Annotation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.textToolStripMenuItem,
            this.verticalToolStripMenuItem1,
            this.horizontalLineToolStripMenuItem,
            this.removeToolStripMenuItem});
            this.Annotation.Name = "Annotation";
            this.Annotation.Size = new System.Drawing.Size(180, 22);
            this.Annotation.Text = "Annotation";
            this.Annotation.Click += new System.EventHandler(this.Annotation_Click);
            // 
            // textToolStripMenuItem
            // 
            this.textToolStripMenuItem.Name = "textToolStripMenuItem";
            this.textToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.textToolStripMenuItem.Text = "Text";
            this.textToolStripMenuItem.Click += new System.EventHandler(this.textToolStripMenuItem_Click);
            // 
            // verticalToolStripMenuItem1
            // 
            this.verticalToolStripMenuItem1.Name = "verticalToolStripMenuItem1";
            this.verticalToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.verticalToolStripMenuItem1.Text = "Vertical Line";
            this.verticalToolStripMenuItem1.Click += new System.EventHandler(this.verticalToolStripMenuItem1_Click);
            // 
            // horizontalLineToolStripMenuItem
            // 
            this.horizontalLineToolStripMenuItem.Name = "horizontalLineToolStripMenuItem";
            this.horizontalLineToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.horizontalLineToolStripMenuItem.Text = "Horizontal Line";
            this.horizontalLineToolStripMenuItem.Click += new System.EventHandler(this.horizontalLineToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveFirstItem.Text = "Move first";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMovePreviousItem.Text = "Move previous";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.AccessibleName = "Position";
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.Size = new System.Drawing.Size(50, 23);
            this.bindingNavigatorPositionItem.Text = "0";
            this.bindingNavigatorPositionItem.ToolTipText = "Current position";
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Size = new System.Drawing.Size(35, 22);
            this.bindingNavigatorCountItem.Text = "of {0}";
            this.bindingNavigatorCountItem.ToolTipText = "Total number of items";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveNextItem.Text = "Move next";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveLastItem.Text = "Move last";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorAddNewItem
            // 
            this.bindingNavigatorAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
            this.bindingNavigatorAddNewItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorAddNewItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorAddNewItem.Text = "Add new";
            // 
            // bindingNavigatorDeleteItem
            // 
            this.bindingNavigatorDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
            this.bindingNavigatorDeleteItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorDeleteItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorDeleteItem.Text = "Delete";
            // 
            // accountsBindingNavigatorSaveItem
            // 
            this.accountsBindingNavigatorSaveItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.accountsBindingNavigatorSaveItem.Name = "accountsBindingNavigatorSaveItem";
            this.accountsBindingNavigatorSaveItem.Size = new System.Drawing.Size(23, 22);
            this.accountsBindingNavigatorSaveItem.Text = "Save Data";
            // 
            // spectrum_analysis_cursor_image
            // 
            this.spectrum_analysis_cursor_image.BackColor = System.Drawing.Color.Transparent;
            this.spectrum_analysis_cursor_image.Location = new System.Drawing.Point(0, 0);
            this.spectrum_analysis_cursor_image.Name = "spectrum_analysis_cursor_image";
            this.spectrum_analysis_cursor_image.Size = new System.Drawing.Size(24, 24);
            this.spectrum_analysis_cursor_image.Visible = false;
            // 
            // power_analysys_cursor_image
            // 
            this.power_analysys_cursor_image.BackColor = System.Drawing.Color.Transparent;
            this.power_analysys_cursor_image.Location = new System.Drawing.Point(0, 0);
            this.power_analysys_cursor_image.Name = "power_analysys_cursor_image";
            this.power_analysys_cursor_image.Size = new System.Drawing.Size(24, 24);
            this.power_analysys_cursor_image.Visible = false;
            // 
            // splitContainer4
            // 
            this.splitContainer4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer4.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer4.Location = new System.Drawing.Point(0, 24);
            this.splitContainer4.Name = "splitContainer4";
            // 
            // splitContainer4.Panel1
            // 
            this.splitContainer4.Panel1.Controls.Add(this.splitContainer9);
            // 
            // splitContainer4.Panel2
            // 
            this.splitContainer4.Panel2.Controls.Add(this.tcMainPanel);
            this.splitContainer4.Size = new System.Drawing.Size(1264, 939);
            this.splitContainer4.SplitterDistance = 300;
            this.splitContainer4.TabIndex = 2;
            // 
            // splitContainer9
            // 
            this.splitContainer9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer9.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer9.IsSplitterFixed = true;
            this.splitContainer9.Location = new System.Drawing.Point(0, 0);
            this.splitContainer9.Name = "splitContainer9";
            this.splitContainer9.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer9.Panel1
            // 
            this.splitContainer9.Panel1.Controls.Add(this.pictureBox1);
            this.splitContainer9.Panel1.Controls.Add(this.lblSignInOut);
            this.splitContainer9.Panel1.Controls.Add(this.btnPlayPause);
            this.splitContainer9.Panel1.Controls.Add(this.pictureBox3);
            this.splitContainer9.Panel1.Controls.Add(this.lblTalraToText);
            // 
            // splitContainer9.Panel2
            // 
            this.splitContainer9.Panel2.Controls.Add(this.splitContainer10);
            this.splitContainer9.Size = new System.Drawing.Size(300, 939);
            this.splitContainer9.SplitterDistance = 60;
            this.splitContainer9.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(150, 54);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // lblSignInOut
            // 
            this.lblSignInOut.AutoSize = true;
            this.lblSignInOut.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lblSignInOut.ForeColor = System.Drawing.Color.Blue;
            this.lblSignInOut.Location = new System.Drawing.Point(220, 6);
            this.lblSignInOut.Name = "lblSignInOut";
            this.lblSignInOut.Size = new System.Drawing.Size(46, 13);
            this.lblSignInOut.Text = "Sign In";
            this.lblSignInOut.Click += new System.EventHandler(this.lblSignOut_Click);
            // 
            // btnPlayPause
            // 
            this.btnPlayPause.Location = new System.Drawing.Point(210, 28);
            this.btnPlayPause.Name = "btnPlayPause";
            this.btnPlayPause.Size = new System.Drawing.Size(80, 25);
            this.btnPlayPause.TabIndex = 2;
            this.btnPlayPause.Text = "&Play";
            this.btnPlayPause.UseVisualStyleBackColor = true;
            this.btnPlayPause.Click += new System.EventHandler(this.btnPlayPause_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Location = new System.Drawing.Point(3, 3);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(50, 50);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Visible = false;
            // 
            // lblTalraToText
            // 
            this.lblTalraToText.AutoSize = true;
            this.lblTalraToText.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTalraToText.Location = new System.Drawing.Point(59, 20);
            this.lblTalraToText.Name = "lblTalraToText";
            this.lblTalraToText.Size = new System.Drawing.Size(144, 20);
            this.lblTalraToText.Text = "Motion Detection";
            this.lblTalraToText.Visible = false;
            // 
            // splitContainer10
            // 
            this.splitContainer10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer10.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer10.IsSplitterFixed = true;
            this.splitContainer10.Location = new System.Drawing.Point(0, 0);
            this.splitContainer10.Name = "splitContainer10";
            this.splitContainer10.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer10.Panel1
            // 
            this.splitContainer10.Panel1.Controls.Add(this.gbDataSource);
            // 
            // splitContainer10.Panel2
            // 
            this.splitContainer10.Panel2.Controls.Add(this.splitContainer7);
            this.splitContainer10.Size = new System.Drawing.Size(300, 875);
            this.splitContainer10.SplitterDistance = 50;
            this.splitContainer10.TabIndex = 5;
            // 
            // gbDataSource
            // 
            this.gbDataSource.Controls.Add(this.rbUSBSink);
            this.gbDataSource.Controls.Add(this.rblocal);
            this.gbDataSource.Controls.Add(this.rbServer);
            this.gbDataSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbDataSource.Location = new System.Drawing.Point(0, 0);
            this.gbDataSource.Name = "gbDataSource";
            this.gbDataSource.Size = new System.Drawing.Size(300, 50);
            this.gbDataSource.TabIndex = 0;
            this.gbDataSource.TabStop = false;
            this.gbDataSource.Text = "Data Source";
            // 
            // rbUSBSink
            // 
            this.rbUSBSink.AutoSize = true;
            this.rbUSBSink.Location = new System.Drawing.Point(10, 20);
            this.rbUSBSink.Name = "rbUSBSink";
            this.rbUSBSink.Size = new System.Drawing.Size(72, 17);
            this.rbUSBSink.TabIndex = 0;
            this.rbUSBSink.Text = "USB Sink";
            this.rbUSBSink.UseVisualStyleBackColor = true;
            this.rbUSBSink.CheckedChanged += new System.EventHandler(this.rbUSBSink_CheckedChanged);
            // 
            // rblocal
            // 
            this.rblocal.AutoSize = true;
            this.rblocal.Location = new System.Drawing.Point(110, 20);
            this.rblocal.Name = "rblocal";
            this.rblocal.Size = new System.Drawing.Size(51, 17);
            this.rblocal.TabIndex = 1;
            this.rblocal.Text = "Local";
            this.rblocal.UseVisualStyleBackColor = true;
            this.rblocal.CheckedChanged += new System.EventHandler(this.rblocal_CheckedChanged);
            // 
            // rbServer
            // 
            this.rbServer.AutoSize = true;
            this.rbServer.Location = new System.Drawing.Point(200, 20);
            this.rbServer.Name = "rbServer";
            this.rbServer.Size = new System.Drawing.Size(56, 17);
            this.rbServer.TabIndex = 2;
            this.rbServer.Text = "Server";
            this.rbServer.UseVisualStyleBackColor = true;
            this.rbServer.CheckedChanged += new System.EventHandler(this.rbServer_CheckedChanged);
            // 
            // splitContainer7
            // 
            this.splitContainer7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer7.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer7.IsSplitterFixed = true;
            this.splitContainer7.Location = new System.Drawing.Point(0, 0);
            this.splitContainer7.Name = "splitContainer7";
            this.splitContainer7.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer7.Panel1
            // 
            this.splitContainer7.Panel1.Controls.Add(this.gbSiteSelection);
            this.splitContainer7.Panel1.Controls.Add(this.gbSerialPort);
            // 
            // splitContainer7.Panel2
            // 
            this.splitContainer7.Panel2.Controls.Add(this.splitContainer8);
            this.splitContainer7.Size = new System.Drawing.Size(300, 821);
            this.splitContainer7.SplitterDistance = 56;
            this.splitContainer7.TabIndex = 1;
            // 
            // gbSiteSelection
            // 
            this.gbSiteSelection.Controls.Add(this.cmbxSiteName);
            this.gbSiteSelection.Controls.Add(this.cmbxSiteID);
            this.gbSiteSelection.Location = new System.Drawing.Point(3, 0);
            this.gbSiteSelection.Name = "gbSiteSelection";
            this.gbSiteSelection.Size = new System.Drawing.Size(294, 52);
            this.gbSiteSelection.TabIndex = 0;
            this.gbSiteSelection.TabStop = false;
            this.gbSiteSelection.Text = "Site (Name / ID)";
            this.gbSiteSelection.Visible = false;
            // 
            // cmbxSiteName
            // 
            this.cmbxSiteName.FormattingEnabled = true;
            this.cmbxSiteName.Location = new System.Drawing.Point(6, 19);
            this.cmbxSiteName.Name = "cmbxSiteName";
            this.cmbxSiteName.Size = new System.Drawing.Size(150, 21);
            this.cmbxSiteName.TabIndex = 0;
            this.cmbxSiteName.SelectedIndexChanged += new System.EventHandler(this.cmbxSiteName_SelectedIndexChanged);
            // 
            // cmbxSiteID
            // 
            this.cmbxSiteID.FormattingEnabled = true;
            this.cmbxSiteID.Location = new System.Drawing.Point(162, 19);
            this.cmbxSiteID.Name = "cmbxSiteID";
            this.cmbxSiteID.Size = new System.Drawing.Size(126, 21);
            this.cmbxSiteID.TabIndex = 1;
            this.cmbxSiteID.SelectedIndexChanged += new System.EventHandler(this.cmbxSiteID_SelectedIndexChanged);
            // 
            // gbSerialPort
            // 
            this.gbSerialPort.Controls.Add(this.btnSerialConfig);
            this.gbSerialPort.Controls.Add(this.btnOpenClosePort);
            this.gbSerialPort.Location = new System.Drawing.Point(3, 0);
            this.gbSerialPort.Name = "gbSerialPort";
            this.gbSerialPort.Size = new System.Drawing.Size(294, 52);
            this.gbSerialPort.TabIndex = 1;
            this.gbSerialPort.TabStop = false;
            this.gbSerialPort.Text = "Serial Port";
            this.gbSerialPort.Enter += new System.EventHandler(this.gbSerialPort_Enter);
            // 
            // btnSerialConfig
            // 
            this.btnSerialConfig.Location = new System.Drawing.Point(6, 19);
            this.btnSerialConfig.Name = "btnSerialConfig";
            this.btnSerialConfig.Size = new System.Drawing.Size(130, 25);
            this.btnSerialConfig.TabIndex = 0;
            this.btnSerialConfig.Text = "Config";
            this.btnSerialConfig.UseVisualStyleBackColor = true;
            this.btnSerialConfig.Click += new System.EventHandler(this.btnSerialConfig_Click);
            // 
            // btnOpenClosePort
            // 
            this.btnOpenClosePort.Location = new System.Drawing.Point(152, 19);
            this.btnOpenClosePort.Name = "btnOpenClosePort";
            this.btnOpenClosePort.Size = new System.Drawing.Size(130, 25);
            this.btnOpenClosePort.TabIndex = 1;
            this.btnOpenClosePort.Text = "Open";
            this.btnOpenClosePort.UseVisualStyleBackColor = true;
            this.btnOpenClosePort.Click += new System.EventHandler(this.btnOpenClosePort_Click);
            // 
            // splitContainer8
            // 
            this.splitContainer8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer8.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer8.IsSplitterFixed = true;
            this.splitContainer8.Location = new System.Drawing.Point(0, 0);
            this.splitContainer8.Name = "splitContainer8";
            this.splitContainer8.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer8.Panel1
            // 
            this.splitContainer8.Panel1.Controls.Add(this.gbTimeRange);
            // 
            // splitContainer8.Panel2
            // 
            this.splitContainer8.Panel2.Controls.Add(this.splitContainer13);
            this.splitContainer8.Size = new System.Drawing.Size(300, 761);
            this.splitContainer8.SplitterDistance = 165;
            this.splitContainer8.TabIndex = 2;
            // 
            // gbTimeRange
            // 
            this.gbTimeRange.Controls.Add(this.rbTimeRangeCustom);
            this.gbTimeRange.Controls.Add(this.rbTimeRangeWeek);
            this.gbTimeRange.Controls.Add(this.rbTimeRangeMonth);
            this.gbTimeRange.Controls.Add(this.lblFrom);
            this.gbTimeRange.Controls.Add(this.dateTimePickerFrom);
            this.gbTimeRange.Controls.Add(this.lblTo);
            this.gbTimeRange.Controls.Add(this.dateTimePickerTo);
            this.gbTimeRange.Controls.Add(this.label2);
            this.gbTimeRange.Controls.Add(this.udWindowSize);
            this.gbTimeRange.Controls.Add(this.btnChangeWinSize);
            this.gbTimeRange.Controls.Add(this.label6);
            this.gbTimeRange.Controls.Add(this.cmbxDownSampleRate);
            this.gbTimeRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbTimeRange.Location = new System.Drawing.Point(0, 0);
            this.gbTimeRange.Name = "gbTimeRange";
            this.gbTimeRange.Size = new System.Drawing.Size(300, 165);
            this.gbTimeRange.TabIndex = 0;
            this.gbTimeRange.TabStop = false;
            this.gbTimeRange.Text = "Time Range";
            this.gbTimeRange.Enter += new System.EventHandler(this.gbTimeRange_Enter);
            // 
            // rbTimeRangeCustom
            // 
            this.rbTimeRangeCustom.AutoSize = true;
            this.rbTimeRangeCustom.Checked = true;
            this.rbTimeRangeCustom.Location = new System.Drawing.Point(10, 19);
            this.rbTimeRangeCustom.Name = "rbTimeRangeCustom";
            this.rbTimeRangeCustom.Size = new System.Drawing.Size(60, 17);
            this.rbTimeRangeCustom.TabIndex = 0;
            this.rbTimeRangeCustom.TabStop = true;
            this.rbTimeRangeCustom.Text = "Custom";
            this.rbTimeRangeCustom.UseVisualStyleBackColor = true;
            this.rbTimeRangeCustom.CheckedChanged += new System.EventHandler(this.rbTimeRangeCustom_CheckedChanged);
            // 
            // rbTimeRangeWeek
            // 
            this.rbTimeRangeWeek.AutoSize = true;
            this.rbTimeRangeWeek.Location = new System.Drawing.Point(110, 19);
            this.rbTimeRangeWeek.Name = "rbTimeRangeWeek";
            this.rbTimeRangeWeek.Size = new System.Drawing.Size(54, 17);
            this.rbTimeRangeWeek.TabIndex = 1;
            this.rbTimeRangeWeek.Text = "Week";
            this.rbTimeRangeWeek.UseVisualStyleBackColor = true;
            this.rbTimeRangeWeek.CheckedChanged += new System.EventHandler(this.rbTimeRangeWeek_CheckedChanged);
            // 
            // rbTimeRangeMonth
            // 
            this.rbTimeRangeMonth.AutoSize = true;
            this.rbTimeRangeMonth.Location = new System.Drawing.Point(200, 19);
            this.rbTimeRangeMonth.Name = "rbTimeRangeMonth";
            this.rbTimeRangeMonth.Size = new System.Drawing.Size(55, 17);
            this.rbTimeRangeMonth.TabIndex = 2;
            this.rbTimeRangeMonth.Text = "Month";
            this.rbTimeRangeMonth.UseVisualStyleBackColor = true;
            this.rbTimeRangeMonth.CheckedChanged += new System.EventHandler(this.rbTimeRangeMonth_CheckedChanged);
            // 
            // lblFrom
            // 
            this.lblFrom.AutoSize = true;
            this.lblFrom.Location = new System.Drawing.Point(8, 48);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(30, 13);
            this.lblFrom.Text = "From";
            // 
            // dateTimePickerFrom
            // 
            this.dateTimePickerFrom.CustomFormat = "MM/dd/yyyy HH:mm:ss";
            this.dateTimePickerFrom.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerFrom.Location = new System.Drawing.Point(60, 45);
            this.dateTimePickerFrom.Name = "dateTimePickerFrom";
            this.dateTimePickerFrom.Size = new System.Drawing.Size(230, 20);
            this.dateTimePickerFrom.TabIndex = 4;
            this.dateTimePickerFrom.DropDown += new System.EventHandler(this.dateTimePickerFrom_DropDown);
            this.dateTimePickerFrom.ValueChanged += new System.EventHandler(this.dateTimePickerFrom_ValueChanged);
            // 
            // lblTo
            // 
            this.lblTo.AutoSize = true;
            this.lblTo.Location = new System.Drawing.Point(8, 74);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(20, 13);
            this.lblTo.Text = "To";
            // 
            // dateTimePickerTo
            // 
            this.dateTimePickerTo.CustomFormat = "MM/dd/yyyy HH:mm:ss";
            this.dateTimePickerTo.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerTo.Location = new System.Drawing.Point(60, 71);
            this.dateTimePickerTo.Name = "dateTimePickerTo";
            this.dateTimePickerTo.Size = new System.Drawing.Size(230, 20);
            this.dateTimePickerTo.TabIndex = 6;
            this.dateTimePickerTo.DropDown += new System.EventHandler(this.dateTimePickerTo_DropDown);
            this.dateTimePickerTo.ValueChanged += new System.EventHandler(this.dateTimePickerTo_ValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 102);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(75, 13);
            this.label2.Text = "Window (sec)";
            // 
            // udWindowSize
            // 
            this.udWindowSize.Increment = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.udWindowSize.Location = new System.Drawing.Point(90, 100);
            this.udWindowSize.Maximum = new decimal(new int[] {
            315360000,
            0,
            0,
            0});
            this.udWindowSize.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.udWindowSize.Name = "udWindowSize";
            this.udWindowSize.Size = new System.Drawing.Size(110, 20);
            this.udWindowSize.TabIndex = 8;
            this.udWindowSize.Value = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.udWindowSize.ValueChanged += new System.EventHandler(this.udWindowSize_ValueChanged);
            // 
            // btnChangeWinSize
            // 
            this.btnChangeWinSize.Location = new System.Drawing.Point(210, 98);
            this.btnChangeWinSize.Name = "btnChangeWinSize";
            this.btnChangeWinSize.Size = new System.Drawing.Size(80, 23);
            this.btnChangeWinSize.TabIndex = 9;
            this.btnChangeWinSize.Text = "Apply";
            this.btnChangeWinSize.UseVisualStyleBackColor = true;
            this.btnChangeWinSize.Click += new System.EventHandler(this.btnChangeWinSize_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 134);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(79, 13);
            this.label6.Text = "Down-sampling";
            // 
            // cmbxDownSampleRate
            // 
            this.cmbxDownSampleRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxDownSampleRate.FormattingEnabled = true;
            this.cmbxDownSampleRate.Items.AddRange(new object[] {
            "Raw Data",
            "1 Minute",
            "6 Minutes",
            "15 Minutes",
            "30 Minutes",
            "1 Hour",
            "4 Hours",
            "6 Hours",
            "12 Hours",
            "1 Day",
            "1 Week",
            "2 Weeks",
            "1 Month",
            "3 Months",
            "6 Months",
            "1 Year",
            "Auto"});
            this.cmbxDownSampleRate.Location = new System.Drawing.Point(90, 131);
            this.cmbxDownSampleRate.Name = "cmbxDownSampleRate";
            this.cmbxDownSampleRate.Size = new System.Drawing.Size(200, 21);
            this.cmbxDownSampleRate.TabIndex = 11;
            this.cmbxDownSampleRate.SelectedIndexChanged += new System.EventHandler(this.cmbxDownSamplingRate_SelectedIndexChanged);
            // 
            // splitContainer13
            // 
            this.splitContainer13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer13.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer13.IsSplitterFixed = true;
            this.splitContainer13.Location = new System.Drawing.Point(0, 0);
            this.splitContainer13.Name = "splitContainer13";
            this.splitContainer13.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer13.Panel1
            // 
            this.splitContainer13.Panel1.Controls.Add(this.gbDisplayFilter);
            // 
            // splitContainer13.Panel2
            // 
            this.splitContainer13.Panel2.Controls.Add(this.gbSensorList);
            this.splitContainer13.Size = new System.Drawing.Size(300, 592);
            this.splitContainer13.SplitterDistance = 78;
            this.splitContainer13.TabIndex = 1;
            // 
            // gbDisplayFilter
            // 
            this.gbDisplayFilter.Controls.Add(this.label4);
            this.gbDisplayFilter.Controls.Add(this.cmbxFilter);
            this.gbDisplayFilter.Controls.Add(this.btnGo);
            this.gbDisplayFilter.Controls.Add(this.label1);
            this.gbDisplayFilter.Controls.Add(this.txtDeviceNumFiltered);
            this.gbDisplayFilter.Controls.Add(this.label5);
            this.gbDisplayFilter.Controls.Add(this.txtDeviceNumAll);
            this.gbDisplayFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbDisplayFilter.Location = new System.Drawing.Point(0, 0);
            this.gbDisplayFilter.Name = "gbDisplayFilter";
            this.gbDisplayFilter.Size = new System.Drawing.Size(300, 78);
            this.gbDisplayFilter.TabIndex = 0;
            this.gbDisplayFilter.TabStop = false;
            this.gbDisplayFilter.Text = "Display Filter";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 13);
            this.label4.Text = "Filter";
            // 
            // cmbxFilter
            // 
            this.cmbxFilter.FormattingEnabled = true;
            this.cmbxFilter.Items.AddRange(new object[] {
            "Active",
            "Inactive",
            "All"});
            this.cmbxFilter.Location = new System.Drawing.Point(60, 19);
            this.cmbxFilter.Name = "cmbxFilter";
            this.cmbxFilter.Size = new System.Drawing.Size(150, 21);
            this.cmbxFilter.TabIndex = 1;
            // 
            // btnGo
            // 
            this.btnGo.Location = new System.Drawing.Point(220, 17);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(70, 23);
            this.btnGo.TabIndex = 2;
            this.btnGo.Text = "Go";
            this.btnGo.UseVisualStyleBackColor = true;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 51);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.Text = "Shown";
            // 
            // txtDeviceNumFiltered
            // 
            this.txtDeviceNumFiltered.Location = new System.Drawing.Point(60, 48);
            this.txtDeviceNumFiltered.Name = "txtDeviceNumFiltered";
            this.txtDeviceNumFiltered.ReadOnly = true;
            this.txtDeviceNumFiltered.Size = new System.Drawing.Size(60, 20);
            this.txtDeviceNumFiltered.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(140, 51);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(18, 13);
            this.label5.Text = "All";
            // 
            // txtDeviceNumAll
            // 
            this.txtDeviceNumAll.Location = new System.Drawing.Point(170, 48);
            this.txtDeviceNumAll.Name = "txtDeviceNumAll";
            this.txtDeviceNumAll.ReadOnly = true;
            this.txtDeviceNumAll.Size = new System.Drawing.Size(60, 20);
            this.txtDeviceNumAll.TabIndex = 6;
            // 
            // gbSensorList
            // 
            this.gbSensorList.Controls.Add(this.splitContainer14);
            this.gbSensorList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSensorList.Location = new System.Drawing.Point(0, 0);
            this.gbSensorList.Name = "gbSensorList";
            this.gbSensorList.Size = new System.Drawing.Size(300, 510);
            this.gbSensorList.TabIndex = 1;
            this.gbSensorList.TabStop = false;
            this.gbSensorList.Text = "Sensors";
            // 
            // splitContainer14
            // 
            this.splitContainer14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer14.Location = new System.Drawing.Point(3, 16);
            this.splitContainer14.Name = "splitContainer14";
            this.splitContainer14.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer14.Panel1
            // 
            this.splitContainer14.Panel1.Controls.Add(this.dgSensorList);
            // 
            // splitContainer14.Panel2
            // 
            this.splitContainer14.Panel2.Controls.Add(this.dgQuantity);
            this.splitContainer14.Size = new System.Drawing.Size(294, 491);
            this.splitContainer14.SplitterDistance = 320;
            this.splitContainer14.TabIndex = 0;
            // 
            // dgSensorList
            // 
            this.dgSensorList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgSensorList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.SensorName,
            this.SensorID,
            this.SensorType});
            this.dgSensorList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgSensorList.Location = new System.Drawing.Point(0, 0);
            this.dgSensorList.Name = "dgSensorList";
            this.dgSensorList.RowHeadersVisible = false;
            this.dgSensorList.Size = new System.Drawing.Size(294, 320);
            this.dgSensorList.TabIndex = 0;
            this.dgSensorList.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgSensorList_CellMouseClick);
            this.dgSensorList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.dgSensorList_MouseClick);
            this.dgSensorList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DgSensorList_MouseDoubleClick);
            this.dgSensorList.SelectionChanged += new System.EventHandler(this.dgSensorList_SelectionChanged);
            // 
            // SensorName
            // 
            this.SensorName.HeaderText = "Name";
            this.SensorName.Name = "SensorName";
            this.SensorName.Width = 110;
            // 
            // SensorID
            // 
            this.SensorID.HeaderText = "ID";
            this.SensorID.Name = "SensorID";
            this.SensorID.ReadOnly = true;
            this.SensorID.Width = 85;
            // 
            // SensorType
            // 
            this.SensorType.HeaderText = "Type";
            this.SensorType.Name = "SensorType";
            this.SensorType.ReadOnly = true;
            this.SensorType.Width = 80;
            // 
            // dgQuantity
            // 
            this.dgQuantity.AllowUserToAddRows = false;
            this.dgQuantity.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgQuantity.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Quantity,
            this.SenSpotName});
            this.dgQuantity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgQuantity.Location = new System.Drawing.Point(0, 0);
            this.dgQuantity.Name = "dgQuantity";
            this.dgQuantity.ReadOnly = true;
            this.dgQuantity.RowHeadersVisible = false;
            this.dgQuantity.Size = new System.Drawing.Size(294, 167);
            this.dgQuantity.TabIndex = 1;
            this.dgQuantity.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgQuantity_MouseDown);
            // 
            // Quantity
            // 
            this.Quantity.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Quantity.HeaderText = "Quantity";
            this.Quantity.Name = "Quantity";
            this.Quantity.ReadOnly = true;
            // 
            // SenSpotName
            // 
            this.SenSpotName.HeaderText = "SenSpot";
            this.SenSpotName.Name = "SenSpotName";
            this.SenSpotName.ReadOnly = true;
            this.SenSpotName.Visible = false;
            // 
            // tcMainPanel
            // 
            this.tcMainPanel.Controls.Add(this.tabGraph);
            this.tcMainPanel.Controls.Add(this.tabSerialPort);
            this.tcMainPanel.Controls.Add(this.tabTable);
            this.tcMainPanel.Controls.Add(this.tabQuery);
            this.tcMainPanel.Controls.Add(this.tabStatistics);
            this.tcMainPanel.Controls.Add(this.tabSpectrumAnalysys);
            this.tcMainPanel.Controls.Add(this.tabRainFlowAnalysis);
            this.tcMainPanel.Controls.Add(this.tabPageReportGenerator);
            this.tcMainPanel.Controls.Add(this.tabPageLab);
            this.tcMainPanel.Controls.Add(this.tabPageStatus);
            this.tcMainPanel.Controls.Add(this.tabMotionDetection);
            this.tcMainPanel.Controls.Add(this.PowerAnalysis);
            this.tcMainPanel.Controls.Add(this.tabLocalAddrList);
            this.tcMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tcMainPanel.Location = new System.Drawing.Point(0, 0);
            this.tcMainPanel.Name = "tcMainPanel";
            this.tcMainPanel.SelectedIndex = 0;
            this.tcMainPanel.Size = new System.Drawing.Size(960, 939);
            this.tcMainPanel.TabIndex = 1;
            // 
            // tabGraph
            // 
            this.tabGraph.Controls.Add(this.splitContainer5);
            this.tabGraph.Controls.Add(this.toolStrip1);
            this.tabGraph.Location = new System.Drawing.Point(4, 22);
            this.tabGraph.Name = "tabGraph";
            this.tabGraph.Padding = new System.Windows.Forms.Padding(3);
            this.tabGraph.Size = new System.Drawing.Size(952, 913);
            this.tabGraph.TabIndex = 0;
            this.tabGraph.Text = "Graph";
            this.tabGraph.UseVisualStyleBackColor = true;
            // 
            // splitContainer5
            // 
            this.splitContainer5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer5.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer5.Location = new System.Drawing.Point(3, 28);
            this.splitContainer5.Name = "splitContainer5";
            // 
            // splitContainer5.Panel1
            // 
            this.splitContainer5.Panel1.Controls.Add(this.chat_panel);
            // 
            // splitContainer5.Panel2
            // 
            this.splitContainer5.Panel2.Controls.Add(this.splitContainer6);
            this.splitContainer5.Size = new System.Drawing.Size(946, 882);
            this.splitContainer5.SplitterDistance = 750;
            this.splitContainer5.TabIndex = 0;
            // 
            // chat_panel
            // 
            this.chat_panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chat_panel.Location = new System.Drawing.Point(0, 0);
            this.chat_panel.Name = "chat_panel";
            this.chat_panel.Size = new System.Drawing.Size(750, 882);
            this.chat_panel.TabIndex = 0;
            // 
            // splitContainer6
            // 
            this.splitContainer6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer6.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer6.IsSplitterFixed = true;
            this.splitContainer6.Location = new System.Drawing.Point(0, 0);
            this.splitContainer6.Name = "splitContainer6";
            this.splitContainer6.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer6.Panel1
            // 
            this.splitContainer6.Panel1.Controls.Add(this.gbCurve);
            // 
            // splitContainer6.Panel2
            // 
            this.splitContainer6.Panel2.Controls.Add(this.gbAxisRange);
            this.splitContainer6.Size = new System.Drawing.Size(192, 882);
            this.splitContainer6.SplitterDistance = 70;
            this.splitContainer6.TabIndex = 1;
            // 
            // gbCurve
            // 
            this.gbCurve.Controls.Add(this.rbLeftAxis);
            this.gbCurve.Controls.Add(this.rbRightAxis);
            this.gbCurve.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbCurve.Location = new System.Drawing.Point(0, 0);
            this.gbCurve.Name = "gbCurve";
            this.gbCurve.Size = new System.Drawing.Size(192, 70);
            this.gbCurve.TabIndex = 0;
            this.gbCurve.TabStop = false;
            this.gbCurve.Text = "New Curve On";
            // 
            // rbLeftAxis
            // 
            this.rbLeftAxis.AutoSize = true;
            this.rbLeftAxis.Checked = true;
            this.rbLeftAxis.Location = new System.Drawing.Point(8, 19);
            this.rbLeftAxis.Name = "rbLeftAxis";
            this.rbLeftAxis.Size = new System.Drawing.Size(68, 17);
            this.rbLeftAxis.TabIndex = 0;
            this.rbLeftAxis.TabStop = true;
            this.rbLeftAxis.Text = "Left Axis";
            this.rbLeftAxis.UseVisualStyleBackColor = true;
            this.rbLeftAxis.CheckedChanged += new System.EventHandler(this.rbLeftAxis_CheckedChanged);
            // 
            // rbRightAxis
            // 
            this.rbRightAxis.AutoSize = true;
            this.rbRightAxis.Location = new System.Drawing.Point(8, 42);
            this.rbRightAxis.Name = "rbRightAxis";
            this.rbRightAxis.Size = new System.Drawing.Size(75, 17);
            this.rbRightAxis.TabIndex = 1;
            this.rbRightAxis.Text = "Right Axis";
            this.rbRightAxis.UseVisualStyleBackColor = true;
            this.rbRightAxis.CheckedChanged += new System.EventHandler(this.rbRightAxis_CheckedChanged);
            // 
            // gbAxisRange
            // 
            this.gbAxisRange.Controls.Add(this.rbAxisRangingAuto);
            this.gbAxisRange.Controls.Add(this.rbAxisRangingManual);
            this.gbAxisRange.Controls.Add(this.lblLeftAxisMax);
            this.gbAxisRange.Controls.Add(this.udLeftAxisMax);
            this.gbAxisRange.Controls.Add(this.lblLeftAxisMin);
            this.gbAxisRange.Controls.Add(this.udLeftAxisMin);
            this.gbAxisRange.Controls.Add(this.lblLeftAxisTick);
            this.gbAxisRange.Controls.Add(this.udLeftAxisTick);
            this.gbAxisRange.Controls.Add(this.lblRightAxisMax);
            this.gbAxisRange.Controls.Add(this.udRightAxisMax);
            this.gbAxisRange.Controls.Add(this.lblRightAxisMin);
            this.gbAxisRange.Controls.Add(this.udRightAxisMin);
            this.gbAxisRange.Controls.Add(this.lblRightAxisTick);
            this.gbAxisRange.Controls.Add(this.udRightAxisTick);
            this.gbAxisRange.Controls.Add(this.btnRSTMax);
            this.gbAxisRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAxisRange.Location = new System.Drawing.Point(0, 0);
            this.gbAxisRange.Name = "gbAxisRange";
            this.gbAxisRange.Size = new System.Drawing.Size(192, 808);
            this.gbAxisRange.TabIndex = 1;
            this.gbAxisRange.TabStop = false;
            this.gbAxisRange.Text = "Axis Range";
            // 
            // rbAxisRangingAuto
            // 
            this.rbAxisRangingAuto.AutoSize = true;
            this.rbAxisRangingAuto.Checked = true;
            this.rbAxisRangingAuto.Location = new System.Drawing.Point(8, 19);
            this.rbAxisRangingAuto.Name = "rbAxisRangingAuto";
            this.rbAxisRangingAuto.Size = new System.Drawing.Size(47, 17);
            this.rbAxisRangingAuto.TabIndex = 0;
            this.rbAxisRangingAuto.TabStop = true;
            this.rbAxisRangingAuto.Text = "Auto";
            this.rbAxisRangingAuto.UseVisualStyleBackColor = true;
            this.rbAxisRangingAuto.CheckedChanged += new System.EventHandler(this.rbAxisRangingAuto_CheckedChanged);
            // 
            // rbAxisRangingManual
            // 
            this.rbAxisRangingManual.AutoSize = true;
            this.rbAxisRangingManual.Location = new System.Drawing.Point(90, 19);
            this.rbAxisRangingManual.Name = "rbAxisRangingManual";
            this.rbAxisRangingManual.Size = new System.Drawing.Size(60, 17);
            this.rbAxisRangingManual.TabIndex = 1;
            this.rbAxisRangingManual.Text = "Manual";
            this.rbAxisRangingManual.UseVisualStyleBackColor = true;
            this.rbAxisRangingManual.CheckedChanged += new System.EventHandler(this.rbAxisRangingManual_CheckedChanged);
            // 
            // lblLeftAxisMax
            // 
            this.lblLeftAxisMax.AutoSize = true;
            this.lblLeftAxisMax.Location = new System.Drawing.Point(8, 51);
            this.lblLeftAxisMax.Name = "lblLeftAxisMax";
            this.lblLeftAxisMax.Size = new System.Drawing.Size(50, 13);
            this.lblLeftAxisMax.Text = "Left Max";
            this.lblLeftAxisMax.Visible = false;
            // 
            // udLeftAxisMax
            // 
            this.udLeftAxisMax.DecimalPlaces = 2;
            this.udLeftAxisMax.Location = new System.Drawing.Point(75, 48);
            this.udLeftAxisMax.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.udLeftAxisMax.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.udLeftAxisMax.Name = "udLeftAxisMax";
            this.udLeftAxisMax.Size = new System.Drawing.Size(105, 20);
            this.udLeftAxisMax.TabIndex = 3;
            this.udLeftAxisMax.Visible = false;
            this.udLeftAxisMax.ValueChanged += new System.EventHandler(this.udLeftAxisMax_ValueChanged);
            this.udLeftAxisMax.VisibleChanged += new System.EventHandler(this.udLeftAxisMax_VisibleChanged);
            // 
            // lblLeftAxisMin
            // 
            this.lblLeftAxisMin.AutoSize = true;
            this.lblLeftAxisMin.Location = new System.Drawing.Point(8, 77);
            this.lblLeftAxisMin.Name = "lblLeftAxisMin";
            this.lblLeftAxisMin.Size = new System.Drawing.Size(50, 13);
            this.lblLeftAxisMin.Text = "Left Min";
            this.lblLeftAxisMin.Visible = false;
            // 
            // udLeftAxisMin
            // 
            this.udLeftAxisMin.DecimalPlaces = 2;
            this.udLeftAxisMin.Location = new System.Drawing.Point(75, 74);
            this.udLeftAxisMin.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.udLeftAxisMin.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.udLeftAxisMin.Name = "udLeftAxisMin";
            this.udLeftAxisMin.Size = new System.Drawing.Size(105, 20);
            this.udLeftAxisMin.TabIndex = 5;
            this.udLeftAxisMin.Visible = false;
            this.udLeftAxisMin.ValueChanged += new System.EventHandler(this.udLeftAxisMin_ValueChanged);
            this.udLeftAxisMin.VisibleChanged += new System.EventHandler(this.udLeftAxisMin_VisibleChanged);
            // 
            // lblLeftAxisTick
            // 
            this.lblLeftAxisTick.AutoSize = true;
            this.lblLeftAxisTick.Location = new System.Drawing.Point(8, 103);
            this.lblLeftAxisTick.Name = "lblLeftAxisTick";
            this.lblLeftAxisTick.Size = new System.Drawing.Size(50, 13);
            this.lblLeftAxisTick.Text = "Left Tick";
            this.lblLeftAxisTick.Visible = false;
            // 
            // udLeftAxisTick
            // 
            this.udLeftAxisTick.DecimalPlaces = 2;
            this.udLeftAxisTick.Location = new System.Drawing.Point(75, 100);
            this.udLeftAxisTick.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.udLeftAxisTick.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udLeftAxisTick.Name = "udLeftAxisTick";
            this.udLeftAxisTick.Size = new System.Drawing.Size(105, 20);
            this.udLeftAxisTick.TabIndex = 7;
            this.udLeftAxisTick.Visible = false;
            this.udLeftAxisTick.ValueChanged += new System.EventHandler(this.udLeftAxisTick_ValueChanged);
            this.udLeftAxisTick.VisibleChanged += new System.EventHandler(this.udLeftAxisTick_VisibleChanged);
            // 
            // lblRightAxisMax
            // 
            this.lblRightAxisMax.AutoSize = true;
            this.lblRightAxisMax.Location = new System.Drawing.Point(8, 137);
            this.lblRightAxisMax.Name = "lblRightAxisMax";
            this.lblRightAxisMax.Size = new System.Drawing.Size(50, 13);
            this.lblRightAxisMax.Text = "Right Max";
            this.lblRightAxisMax.Visible = false;
            // 
            // udRightAxisMax
            // 
            this.udRightAxisMax.DecimalPlaces = 2;
            this.udRightAxisMax.Location = new System.Drawing.Point(75, 134);
            this.udRightAxisMax.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.udRightAxisMax.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.udRightAxisMax.Name = "udRightAxisMax";
            this.udRightAxisMax.Size = new System.Drawing.Size(105, 20);
            this.udRightAxisMax.TabIndex = 9;
            this.udRightAxisMax.Visible = false;
            this.udRightAxisMax.ValueChanged += new System.EventHandler(this.udRightAxisMax_ValueChanged);
            this.udRightAxisMax.VisibleChanged += new System.EventHandler(this.udRightAxisMax_VisibleChanged);
            // 
            // lblRightAxisMin
            // 
            this.lblRightAxisMin.AutoSize = true;
            this.lblRightAxisMin.Location = new System.Drawing.Point(8, 163);
            this.lblRightAxisMin.Name = "lblRightAxisMin";
            this.lblRightAxisMin.Size = new System.Drawing.Size(50, 13);
            this.lblRightAxisMin.Text = "Right Min";
            this.lblRightAxisMin.Visible = false;
            // 
            // udRightAxisMin
            // 
            this.udRightAxisMin.DecimalPlaces = 2;
            this.udRightAxisMin.Location = new System.Drawing.Point(75, 160);
            this.udRightAxisMin.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.udRightAxisMin.Minimum = new decimal(new int[] {
            1000000000,
            0,
            0,
            -2147483648});
            this.udRightAxisMin.Name = "udRightAxisMin";
            this.udRightAxisMin.Size = new System.Drawing.Size(105, 20);
            this.udRightAxisMin.TabIndex = 11;
            this.udRightAxisMin.Visible = false;
            this.udRightAxisMin.ValueChanged += new System.EventHandler(this.udRightAxisMin_ValueChanged);
            this.udRightAxisMin.VisibleChanged += new System.EventHandler(this.udRightAxisMin_VisibleChanged);
            // 
            // lblRightAxisTick
            // 
            this.lblRightAxisTick.AutoSize = true;
            this.lblRightAxisTick.Location = new System.Drawing.Point(8, 189);
            this.lblRightAxisTick.Name = "lblRightAxisTick";
            this.lblRightAxisTick.Size = new System.Drawing.Size(50, 13);
            this.lblRightAxisTick.Text = "Right Tick";
            this.lblRightAxisTick.Visible = false;
            // 
            // udRightAxisTick
            // 
            this.udRightAxisTick.DecimalPlaces = 2;
            this.udRightAxisTick.Location = new System.Drawing.Point(75, 186);
            this.udRightAxisTick.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.udRightAxisTick.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.udRightAxisTick.Name = "udRightAxisTick";
            this.udRightAxisTick.Size = new System.Drawing.Size(105, 20);
            this.udRightAxisTick.TabIndex = 13;
            this.udRightAxisTick.Visible = false;
            this.udRightAxisTick.ValueChanged += new System.EventHandler(this.udRightAxisTick_ValueChanged);
            this.udRightAxisTick.VisibleChanged += new System.EventHandler(this.udRightAxisTick_VisibleChanged);
            // 
            // btnRSTMax
            // 
            this.btnRSTMax.Location = new System.Drawing.Point(8, 220);
            this.btnRSTMax.Name = "btnRSTMax";
            this.btnRSTMax.Size = new System.Drawing.Size(172, 23);
            this.btnRSTMax.TabIndex = 14;
            this.btnRSTMax.Text = "Reset Max";
            this.btnRSTMax.UseVisualStyleBackColor = true;
            this.btnRSTMax.Click += new System.EventHandler(this.btnRSTMax_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddLevels,
            this.tsbAddChart,
            this.tsbRefresh,
            this.tsbRemoveChart,
            this.tsbRemoveAll,
            this.tsbZoomIn,
            this.tsbZoomOut,
            this.tsbBacColor,
            this.tsbNavigateToFirst,
            this.tsbNavigateback,
            this.tsbEqualSpread,
            this.tsbNavigateForward,
            this.tsbNavigateToLast,
            this.tsbFilter,
            this.tsbRemoveTrend,
            this.tsbRemoveOutlier,
            this.tsbSpikes,
            this.tsbFilterOption,
            this.tsbleftAxis,
            this.tsbRightAxis,
            this.tsbAutoAxisRange,
            this.tsbManualAxisRange,
            this.tsbSpectrumAnalysis,
            this.tsbSaveFigure,
            this.Subplot,
            this.tsbColorMode,
            this.power_accel,
            this.ts_find_points});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(946, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbAddLevels
            // 
            this.tsbAddLevels.CheckOnClick = true;
            this.tsbAddLevels.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddLevels.Name = "tsbAddLevels";
            this.tsbAddLevels.Size = new System.Drawing.Size(30, 22);
            this.tsbAddLevels.Text = "Levels";
            this.tsbAddLevels.ToolTipText = "Show the alert levels of the sensor";
            // 
            // tsbAddChart
            // 
            this.tsbAddChart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddChart.Name = "tsbAddChart";
            this.tsbAddChart.Size = new System.Drawing.Size(30, 22);
            this.tsbAddChart.Text = "Add";
            this.tsbAddChart.ToolTipText = "Add a chart";
            this.tsbAddChart.Click += new System.EventHandler(this.toolStripButton2_Click_1);
            this.tsbAddChart.MouseEnter += new System.EventHandler(this.toolStripButton2_MouseEnter);
            this.tsbAddChart.MouseLeave += new System.EventHandler(this.toolStripButton2_MouseLeave);
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Size = new System.Drawing.Size(30, 22);
            this.tsbRefresh.Text = "Refresh";
            this.tsbRefresh.ToolTipText = "Refresh";
            this.tsbRefresh.Click += new System.EventHandler(this.toolStripButton4_Click);
            this.tsbRefresh.MouseEnter += new System.EventHandler(this.toolStripButton4_MouseEnter);
            this.tsbRefresh.MouseLeave += new System.EventHandler(this.toolStripButton4_MouseLeave);
            // 
            // tsbRemoveChart
            // 
            this.tsbRemoveChart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbRemoveChart.Name = "tsbRemoveChart";
            this.tsbRemoveChart.Size = new System.Drawing.Size(30, 22);
            this.tsbRemoveChart.Text = "Remove";
            this.tsbRemoveChart.ToolTipText = "Remove the chart";
            this.tsbRemoveChart.Click += new System.EventHandler(this.toolStripButton3_Click);
            this.tsbRemoveChart.MouseEnter += new System.EventHandler(this.toolStripButton3_MouseEnter);
            this.tsbRemoveChart.MouseLeave += new System.EventHandler(this.toolStripButton3_MouseLeave);
            // 
            // tsbRemoveAll
            // 
            this.tsbRemoveAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbRemoveAll.Name = "tsbRemoveAll";
            this.tsbRemoveAll.Size = new System.Drawing.Size(30, 22);
            this.tsbRemoveAll.Text = "Clear";
            this.tsbRemoveAll.ToolTipText = "Remove all curves";
            this.tsbRemoveAll.Click += new System.EventHandler(this.toolStripButton7_Click_1);
            this.tsbRemoveAll.MouseEnter += new System.EventHandler(this.toolStripButton7_MouseEnter);
            this.tsbRemoveAll.MouseLeave += new System.EventHandler(this.toolStripButton7_MouseLeave);
            // 
            // tsbZoomIn
            // 
            this.tsbZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbZoomIn.Name = "tsbZoomIn";
            this.tsbZoomIn.Size = new System.Drawing.Size(30, 22);
            this.tsbZoomIn.Text = "Zoom+";
            this.tsbZoomIn.ToolTipText = "Zoom in";
            this.tsbZoomIn.Click += new System.EventHandler(this.toolStripButton5_Click);
            this.tsbZoomIn.MouseEnter += new System.EventHandler(this.toolStripButton5_MouseEnter);
            this.tsbZoomIn.MouseLeave += new System.EventHandler(this.toolStripButton5_MouseLeave);
            // 
            // tsbZoomOut
            // 
            this.tsbZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbZoomOut.Name = "tsbZoomOut";
            this.tsbZoomOut.Size = new System.Drawing.Size(30, 22);
            this.tsbZoomOut.Text = "Zoom-";
            this.tsbZoomOut.ToolTipText = "Zoom out";
            this.tsbZoomOut.Click += new System.EventHandler(this.toolStripButton9_Click);
            this.tsbZoomOut.MouseEnter += new System.EventHandler(this.toolStripButton9_MouseEnter);
            this.tsbZoomOut.MouseLeave += new System.EventHandler(this.toolStripButton9_MouseLeave);
            // 
            // tsbBacColor
            // 
            this.tsbBacColor.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbBacColor.Name = "tsbBacColor";
            this.tsbBacColor.Size = new System.Drawing.Size(30, 22);
            this.tsbBacColor.Text = "Back";
            this.tsbBacColor.ToolTipText = "Background color";
            this.tsbBacColor.Click += new System.EventHandler(this.toolStripButton6_Click_1);
            this.tsbBacColor.MouseEnter += new System.EventHandler(this.toolStripButton6_MouseEnter);
            this.tsbBacColor.MouseLeave += new System.EventHandler(this.toolStripButton6_MouseLeave);
            // 
            // tsbNavigateToFirst
            // 
            this.tsbNavigateToFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbNavigateToFirst.Name = "tsbNavigateToFirst";
            this.tsbNavigateToFirst.Size = new System.Drawing.Size(30, 22);
            this.tsbNavigateToFirst.Text = "|<";
            this.tsbNavigateToFirst.ToolTipText = "Go to first";
            this.tsbNavigateToFirst.Click += new System.EventHandler(this.toolStripButton10_Click);
            this.tsbNavigateToFirst.MouseEnter += new System.EventHandler(this.toolStripButton10_MouseEnter);
            this.tsbNavigateToFirst.MouseLeave += new System.EventHandler(this.toolStripButton10_MouseLeave);
            // 
            // tsbNavigateback
            // 
            this.tsbNavigateback.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbNavigateback.Name = "tsbNavigateback";
            this.tsbNavigateback.Size = new System.Drawing.Size(30, 22);
            this.tsbNavigateback.Text = "<";
            this.tsbNavigateback.ToolTipText = "Go back";
            this.tsbNavigateback.Click += new System.EventHandler(this.toolStripButton11_Click);
            this.tsbNavigateback.MouseEnter += new System.EventHandler(this.toolStripButton11_MouseEnter);
            this.tsbNavigateback.MouseLeave += new System.EventHandler(this.toolStripButton11_MouseLeave);
            // 
            // tsbEqualSpread
            // 
            this.tsbEqualSpread.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbEqualSpread.Name = "tsbEqualSpread";
            this.tsbEqualSpread.Size = new System.Drawing.Size(30, 22);
            this.tsbEqualSpread.Text = "<>";
            this.tsbEqualSpread.ToolTipText = "Show all data";
            this.tsbEqualSpread.Click += new System.EventHandler(this.toolStripButton12_Click);
            this.tsbEqualSpread.MouseEnter += new System.EventHandler(this.toolStripButton12_MouseEnter);
            this.tsbEqualSpread.MouseLeave += new System.EventHandler(this.toolStripButton12_MouseLeave);
            // 
            // tsbNavigateForward
            // 
            this.tsbNavigateForward.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbNavigateForward.Name = "tsbNavigateForward";
            this.tsbNavigateForward.Size = new System.Drawing.Size(30, 22);
            this.tsbNavigateForward.Text = ">";
            this.tsbNavigateForward.ToolTipText = "Go forward";
            this.tsbNavigateForward.Click += new System.EventHandler(this.toolStripButton17_Click);
            this.tsbNavigateForward.MouseEnter += new System.EventHandler(this.toolStripButton17_MouseEnter);
            this.tsbNavigateForward.MouseLeave += new System.EventHandler(this.toolStripButton17_MouseLeave);
            // 
            // tsbNavigateToLast
            // 
            this.tsbNavigateToLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbNavigateToLast.Name = "tsbNavigateToLast";
            this.tsbNavigateToLast.Size = new System.Drawing.Size(30, 22);
            this.tsbNavigateToLast.Text = ">|";
            this.tsbNavigateToLast.ToolTipText = "Go to last";
            this.tsbNavigateToLast.Click += new System.EventHandler(this.toolStripButton18_Click);
            this.tsbNavigateToLast.MouseEnter += new System.EventHandler(this.toolStripButton18_MouseEnter);
            this.tsbNavigateToLast.MouseLeave += new System.EventHandler(this.toolStripButton18_MouseLeave);
            // 
            // tsbFilter
            // 
            this.tsbFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbFilter.Name = "tsbFilter";
            this.tsbFilter.Size = new System.Drawing.Size(30, 22);
            this.tsbFilter.Text = "Trend";
            this.tsbFilter.ToolTipText = "Keep the trend (filter)";
            this.tsbFilter.Click += new System.EventHandler(this.toolStripButton22_Click);
            this.tsbFilter.MouseEnter += new System.EventHandler(this.toolStripButton22_MouseEnter);
            this.tsbFilter.MouseLeave += new System.EventHandler(this.toolStripButton22_MouseLeave);
            // 
            // tsbRemoveTrend
            // 
            this.tsbRemoveTrend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbRemoveTrend.Name = "tsbRemoveTrend";
            this.tsbRemoveTrend.Size = new System.Drawing.Size(30, 22);
            this.tsbRemoveTrend.Text = "-Trend";
            this.tsbRemoveTrend.ToolTipText = "Remove the trend";
            this.tsbRemoveTrend.Click += new System.EventHandler(this.toolStripButton1_Click_1);
            this.tsbRemoveTrend.MouseEnter += new System.EventHandler(this.tsbRemoveTrend_MouseEnter);
            this.tsbRemoveTrend.MouseLeave += new System.EventHandler(this.tsbRemoveTrend_MouseLeave);
            // 
            // tsbRemoveOutlier
            // 
            this.tsbRemoveOutlier.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbRemoveOutlier.Name = "tsbRemoveOutlier";
            this.tsbRemoveOutlier.Size = new System.Drawing.Size(30, 22);
            this.tsbRemoveOutlier.Text = "-Spikes";
            this.tsbRemoveOutlier.ToolTipText = "Remove spikes";
            this.tsbRemoveOutlier.Click += new System.EventHandler(this.toolStripButton21_Click);
            this.tsbRemoveOutlier.MouseEnter += new System.EventHandler(this.toolStripButton21_MouseEnter);
            this.tsbRemoveOutlier.MouseLeave += new System.EventHandler(this.toolStripButton21_MouseLeave);
            // 
            // tsbSpikes
            // 
            this.tsbSpikes.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSpikes.Name = "tsbSpikes";
            this.tsbSpikes.Size = new System.Drawing.Size(30, 22);
            this.tsbSpikes.Text = "Spikes";
            this.tsbSpikes.ToolTipText = "Keep spikes";
            this.tsbSpikes.Click += new System.EventHandler(this.toolStripButton2_Click);
            this.tsbSpikes.MouseEnter += new System.EventHandler(this.tsbSpikes_MouseEnter);
            this.tsbSpikes.MouseLeave += new System.EventHandler(this.tsbSpikes_MouseLeave);
            // 
            // tsbFilterOption
            // 
            this.tsbFilterOption.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbFilterOption.Name = "tsbFilterOption";
            this.tsbFilterOption.Size = new System.Drawing.Size(30, 22);
            this.tsbFilterOption.Text = "Filter...";
            this.tsbFilterOption.ToolTipText = "Filter options";
            this.tsbFilterOption.Click += new System.EventHandler(this.toolStripButton20_Click);
            this.tsbFilterOption.MouseEnter += new System.EventHandler(this.toolStripButton20_MouseEnter);
            this.tsbFilterOption.MouseLeave += new System.EventHandler(this.toolStripButton20_MouseLeave);
            // 
            // tsbleftAxis
            // 
            this.tsbleftAxis.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbleftAxis.Enabled = false;
            this.tsbleftAxis.Name = "tsbleftAxis";
            this.tsbleftAxis.Size = new System.Drawing.Size(30, 22);
            this.tsbleftAxis.Text = "L";
            this.tsbleftAxis.ToolTipText = "New curve on the left axis";
            this.tsbleftAxis.Click += new System.EventHandler(this.tsbLeftAxis_Click);
            this.tsbleftAxis.MouseEnter += new System.EventHandler(this.toolStripButton13_MouseEnter);
            this.tsbleftAxis.MouseLeave += new System.EventHandler(this.toolStripButton13_MouseLeave);
            // 
            // tsbRightAxis
            // 
            this.tsbRightAxis.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbRightAxis.Name = "tsbRightAxis";
            this.tsbRightAxis.Size = new System.Drawing.Size(30, 22);
            this.tsbRightAxis.Text = "R";
            this.tsbRightAxis.ToolTipText = "New curve on the right axis";
            this.tsbRightAxis.Click += new System.EventHandler(this.tsbRightAxis_Click);
            this.tsbRightAxis.MouseEnter += new System.EventHandler(this.toolStripButton14_MouseEnter);
            this.tsbRightAxis.MouseLeave += new System.EventHandler(this.toolStripButton14_MouseLeave);
            // 
            // tsbAutoAxisRange
            // 
            this.tsbAutoAxisRange.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAutoAxisRange.Enabled = false;
            this.tsbAutoAxisRange.Name = "tsbAutoAxisRange";
            this.tsbAutoAxisRange.Size = new System.Drawing.Size(30, 22);
            this.tsbAutoAxisRange.Text = "Auto";
            this.tsbAutoAxisRange.ToolTipText = "Automatic axis range";
            this.tsbAutoAxisRange.Click += new System.EventHandler(this.tsbAutoAxisRange_Click);
            this.tsbAutoAxisRange.MouseEnter += new System.EventHandler(this.toolStripButton15_MouseEnter);
            this.tsbAutoAxisRange.MouseLeave += new System.EventHandler(this.toolStripButton15_MouseLeave);
            // 
            // tsbManualAxisRange
            // 
            this.tsbManualAxisRange.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbManualAxisRange.Name = "tsbManualAxisRange";
            this.tsbManualAxisRange.Size = new System.Drawing.Size(30, 22);
            this.tsbManualAxisRange.Text = "Manual";
            this.tsbManualAxisRange.ToolTipText = "Manual axis range";
            this.tsbManualAxisRange.Click += new System.EventHandler(this.tsbManualAxisRange_Click);
            this.tsbManualAxisRange.MouseEnter += new System.EventHandler(this.toolStripButton16_MouseEnter);
            this.tsbManualAxisRange.MouseLeave += new System.EventHandler(this.toolStripButton16_MouseLeave);
            // 
            // tsbSpectrumAnalysis
            // 
            this.tsbSpectrumAnalysis.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSpectrumAnalysis.Name = "tsbSpectrumAnalysis";
            this.tsbSpectrumAnalysis.Size = new System.Drawing.Size(30, 22);
            this.tsbSpectrumAnalysis.Text = "FFT";
            this.tsbSpectrumAnalysis.ToolTipText = "Spectrum analysis";
            this.tsbSpectrumAnalysis.Click += new System.EventHandler(this.toolStripButton19_Click_1);
            this.tsbSpectrumAnalysis.MouseEnter += new System.EventHandler(this.toolStripButton19_MouseEnter);
            this.tsbSpectrumAnalysis.MouseLeave += new System.EventHandler(this.toolStripButton19_MouseLeave);
            // 
            // tsbSaveFigure
            // 
            this.tsbSaveFigure.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbSaveFigure.Name = "tsbSaveFigure";
            this.tsbSaveFigure.Size = new System.Drawing.Size(30, 22);
            this.tsbSaveFigure.Text = "Save";
            this.tsbSaveFigure.ToolTipText = "Save the figure";
            this.tsbSaveFigure.Click += new System.EventHandler(this.toolStripButton1_Click);
            this.tsbSaveFigure.MouseEnter += new System.EventHandler(this.toolStripButton1_MouseEnter);
            this.tsbSaveFigure.MouseLeave += new System.EventHandler(this.toolStripButton1_MouseLeave);
            // 
            // Subplot
            // 
            this.Subplot.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.Subplot.Name = "Subplot";
            this.Subplot.Size = new System.Drawing.Size(30, 22);
            this.Subplot.Text = "Subplot";
            this.Subplot.ToolTipText = "Subplot";
            this.Subplot.Click += new System.EventHandler(this.Subplot_Click);
            this.Subplot.MouseEnter += new System.EventHandler(this.Subplot_MouseEnter);
            this.Subplot.MouseLeave += new System.EventHandler(this.Subplot_MouseLeave);
            // 
            // tsbColorMode
            // 
            this.tsbColorMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbColorMode.Name = "tsbColorMode";
            this.tsbColorMode.Size = new System.Drawing.Size(30, 22);
            this.tsbColorMode.Text = "Color";
            this.tsbColorMode.ToolTipText = "Color mode";
            this.tsbColorMode.Click += new System.EventHandler(this.toolStripButton8_Click);
            this.tsbColorMode.MouseEnter += new System.EventHandler(this.toolStripButton8_MouseEnter);
            this.tsbColorMode.MouseLeave += new System.EventHandler(this.toolStripButton8_MouseLeave);
            // 
            // power_accel
            // 
            this.power_accel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.power_accel.Name = "power_accel";
            this.power_accel.Size = new System.Drawing.Size(30, 22);
            this.power_accel.Text = "Power";
            this.power_accel.ToolTipText = "Power analysis of acceleration";
            this.power_accel.Click += new System.EventHandler(this.power_accel_Click);
            // 
            // ts_find_points
            // 
            this.ts_find_points.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ts_find_points.Name = "ts_find_points";
            this.ts_find_points.Size = new System.Drawing.Size(30, 22);
            this.ts_find_points.Text = "Find";
            this.ts_find_points.ToolTipText = "Find points";
            this.ts_find_points.Click += new System.EventHandler(this.ts_find_points_Click);
            // 
            // tabSerialPort
            // 
            this.tabSerialPort.Location = new System.Drawing.Point(4, 22);
            this.tabSerialPort.Name = "tabSerialPort";
            this.tabSerialPort.Padding = new System.Windows.Forms.Padding(3);
            this.tabSerialPort.Size = new System.Drawing.Size(952, 913);
            this.tabSerialPort.TabIndex = 1;
            this.tabSerialPort.Text = "Serial Port";
            this.tabSerialPort.UseVisualStyleBackColor = true;
            // 
            // tabTable
            // 
            this.tabTable.Controls.Add(this.splitContainer15);
            this.tabTable.Location = new System.Drawing.Point(4, 22);
            this.tabTable.Name = "tabTable";
            this.tabTable.Padding = new System.Windows.Forms.Padding(3);
            this.tabTable.Size = new System.Drawing.Size(952, 913);
            this.tabTable.TabIndex = 2;
            this.tabTable.Text = "Table";
            this.tabTable.UseVisualStyleBackColor = true;
            // 
            // splitContainer15
            // 
            this.splitContainer15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer15.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer15.IsSplitterFixed = true;
            this.splitContainer15.Location = new System.Drawing.Point(3, 3);
            this.splitContainer15.Name = "splitContainer15";
            this.splitContainer15.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer15.Panel1
            // 
            this.splitContainer15.Panel1.Controls.Add(this.btnCopyToClipborad);
            // 
            // splitContainer15.Panel2
            // 
            this.splitContainer15.Panel2.Controls.Add(this.dgvMyTabCtrl1DataTable);
            this.splitContainer15.Size = new System.Drawing.Size(946, 907);
            this.splitContainer15.SplitterDistance = 32;
            this.splitContainer15.TabIndex = 0;
            // 
            // btnCopyToClipborad
            // 
            this.btnCopyToClipborad.Location = new System.Drawing.Point(3, 4);
            this.btnCopyToClipborad.Name = "btnCopyToClipborad";
            this.btnCopyToClipborad.Size = new System.Drawing.Size(140, 23);
            this.btnCopyToClipborad.TabIndex = 0;
            this.btnCopyToClipborad.Text = "Copy To Clipboard";
            this.btnCopyToClipborad.UseVisualStyleBackColor = true;
            this.btnCopyToClipborad.Click += new System.EventHandler(this.btnCopyToClipborad_Click);
            // 
            // dgvMyTabCtrl1DataTable
            // 
            this.dgvMyTabCtrl1DataTable.AllowUserToAddRows = false;
            this.dgvMyTabCtrl1DataTable.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.dgvMyTabCtrl1DataTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMyTabCtrl1DataTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvMyTabCtrl1DataTable.Location = new System.Drawing.Point(0, 0);
            this.dgvMyTabCtrl1DataTable.Name = "dgvMyTabCtrl1DataTable";
            this.dgvMyTabCtrl1DataTable.ReadOnly = true;
            this.dgvMyTabCtrl1DataTable.Size = new System.Drawing.Size(946, 871);
            this.dgvMyTabCtrl1DataTable.TabIndex = 1;
            // 
            // tabQuery
            // 
            this.tabQuery.Controls.Add(this.btnQueryRefresh);
            this.tabQuery.Controls.Add(this.btnQueryClear);
            this.tabQuery.Controls.Add(this.lblQueryReport);
            this.tabQuery.Controls.Add(this.btnQueryReportText);
            this.tabQuery.Controls.Add(this.cmbxCalculation);
            this.tabQuery.Controls.Add(this.lblCalculationResult);
            this.tabQuery.Controls.Add(this.dgvGeneralTable);
            this.tabQuery.Location = new System.Drawing.Point(4, 22);
            this.tabQuery.Name = "tabQuery";
            this.tabQuery.Padding = new System.Windows.Forms.Padding(3);
            this.tabQuery.Size = new System.Drawing.Size(952, 913);
            this.tabQuery.TabIndex = 3;
            this.tabQuery.Text = "Query";
            this.tabQuery.UseVisualStyleBackColor = true;
            // 
            // btnQueryRefresh
            // 
            this.btnQueryRefresh.Location = new System.Drawing.Point(6, 6);
            this.btnQueryRefresh.Name = "btnQueryRefresh";
            this.btnQueryRefresh.Size = new System.Drawing.Size(90, 23);
            this.btnQueryRefresh.TabIndex = 0;
            this.btnQueryRefresh.Text = "Query";
            this.btnQueryRefresh.UseVisualStyleBackColor = true;
            this.btnQueryRefresh.Click += new System.EventHandler(this.btnQueryRefresh_Click);
            // 
            // btnQueryClear
            // 
            this.btnQueryClear.Location = new System.Drawing.Point(102, 6);
            this.btnQueryClear.Name = "btnQueryClear";
            this.btnQueryClear.Size = new System.Drawing.Size(90, 23);
            this.btnQueryClear.TabIndex = 1;
            this.btnQueryClear.Text = "Clear";
            this.btnQueryClear.UseVisualStyleBackColor = true;
            this.btnQueryClear.Click += new System.EventHandler(this.btnQueryClear_Click);
            // 
            // lblQueryReport
            // 
            this.lblQueryReport.AutoSize = true;
            this.lblQueryReport.Location = new System.Drawing.Point(204, 11);
            this.lblQueryReport.Name = "lblQueryReport";
            this.lblQueryReport.Size = new System.Drawing.Size(42, 13);
            this.lblQueryReport.Text = "Result:";
            // 
            // btnQueryReportText
            // 
            this.btnQueryReportText.AutoSize = true;
            this.btnQueryReportText.Location = new System.Drawing.Point(252, 11);
            this.btnQueryReportText.Name = "btnQueryReportText";
            this.btnQueryReportText.Size = new System.Drawing.Size(0, 13);
            // 
            // cmbxCalculation
            // 
            this.cmbxCalculation.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbxCalculation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxCalculation.FormattingEnabled = true;
            this.cmbxCalculation.Items.AddRange(new object[] {
            "Packet Loss Ratio"});
            this.cmbxCalculation.Location = new System.Drawing.Point(640, 7);
            this.cmbxCalculation.Name = "cmbxCalculation";
            this.cmbxCalculation.Size = new System.Drawing.Size(180, 21);
            this.cmbxCalculation.TabIndex = 4;
            this.cmbxCalculation.Visible = false;
            this.cmbxCalculation.SelectedIndexChanged += new System.EventHandler(this.cmbxCalculation_SelectedIndexChanged);
            // 
            // lblCalculationResult
            // 
            this.lblCalculationResult.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblCalculationResult.AutoSize = true;
            this.lblCalculationResult.Location = new System.Drawing.Point(830, 11);
            this.lblCalculationResult.Name = "lblCalculationResult";
            this.lblCalculationResult.Size = new System.Drawing.Size(0, 13);
            this.lblCalculationResult.Visible = false;
            // 
            // dgvGeneralTable
            // 
            this.dgvGeneralTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvGeneralTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvGeneralTable.Location = new System.Drawing.Point(6, 35);
            this.dgvGeneralTable.Name = "dgvGeneralTable";
            this.dgvGeneralTable.ReadOnly = true;
            this.dgvGeneralTable.Size = new System.Drawing.Size(940, 872);
            this.dgvGeneralTable.TabIndex = 6;
            // 
            // tabStatistics
            // 
            this.tabStatistics.Controls.Add(this.splitContainer1);
            this.tabStatistics.Location = new System.Drawing.Point(4, 22);
            this.tabStatistics.Name = "tabStatistics";
            this.tabStatistics.Padding = new System.Windows.Forms.Padding(3);
            this.tabStatistics.Size = new System.Drawing.Size(952, 913);
            this.tabStatistics.TabIndex = 4;
            this.tabStatistics.Text = "Statistics";
            this.tabStatistics.UseVisualStyleBackColor = true;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.stcAnalysis);
            this.splitContainer1.Size = new System.Drawing.Size(946, 907);
            this.splitContainer1.SplitterDistance = 380;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panel2);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            this.splitContainer2.Size = new System.Drawing.Size(380, 907);
            this.splitContainer2.SplitterDistance = 64;
            this.splitContainer2.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btn_import_senspot_stream);
            this.panel2.Controls.Add(this.btn_remove_selected_stream);
            this.panel2.Controls.Add(this.btn_analysis_options);
            this.panel2.Controls.Add(this.btn_start_processing);
            this.panel2.Controls.Add(this.btn_reset_analysis);
            this.panel2.Controls.Add(this.buttonSowdata);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(380, 64);
            this.panel2.TabIndex = 0;
            // 
            // btn_import_senspot_stream
            // 
            this.btn_import_senspot_stream.Location = new System.Drawing.Point(3, 3);
            this.btn_import_senspot_stream.Name = "btn_import_senspot_stream";
            this.btn_import_senspot_stream.Size = new System.Drawing.Size(120, 25);
            this.btn_import_senspot_stream.TabIndex = 0;
            this.btn_import_senspot_stream.Text = "Import";
            this.btn_import_senspot_stream.UseVisualStyleBackColor = true;
            this.btn_import_senspot_stream.Click += new System.EventHandler(this.import_senspot_Click);
            // 
            // btn_remove_selected_stream
            // 
            this.btn_remove_selected_stream.Location = new System.Drawing.Point(128, 3);
            this.btn_remove_selected_stream.Name = "btn_remove_selected_stream";
            this.btn_remove_selected_stream.Size = new System.Drawing.Size(120, 25);
            this.btn_remove_selected_stream.TabIndex = 1;
            this.btn_remove_selected_stream.Text = "Remove Selected";
            this.btn_remove_selected_stream.UseVisualStyleBackColor = true;
            this.btn_remove_selected_stream.Click += new System.EventHandler(this.remove_selected_rows_Click);
            // 
            // btn_analysis_options
            // 
            this.btn_analysis_options.Location = new System.Drawing.Point(253, 3);
            this.btn_analysis_options.Name = "btn_analysis_options";
            this.btn_analysis_options.Size = new System.Drawing.Size(120, 25);
            this.btn_analysis_options.TabIndex = 2;
            this.btn_analysis_options.Text = "Options";
            this.btn_analysis_options.UseVisualStyleBackColor = true;
            this.btn_analysis_options.Click += new System.EventHandler(this.options_Click);
            // 
            // btn_start_processing
            // 
            this.btn_start_processing.Location = new System.Drawing.Point(3, 33);
            this.btn_start_processing.Name = "btn_start_processing";
            this.btn_start_processing.Size = new System.Drawing.Size(120, 25);
            this.btn_start_processing.TabIndex = 3;
            this.btn_start_processing.Text = "Start";
            this.btn_start_processing.UseVisualStyleBackColor = true;
            this.btn_start_processing.Click += new System.EventHandler(this.start_processing_Click);
            // 
            // btn_reset_analysis
            // 
            this.btn_reset_analysis.Location = new System.Drawing.Point(128, 33);
            this.btn_reset_analysis.Name = "btn_reset_analysis";
            this.btn_reset_analysis.Size = new System.Drawing.Size(120, 25);
            this.btn_reset_analysis.TabIndex = 4;
            this.btn_reset_analysis.Text = "Reset";
            this.btn_reset_analysis.UseVisualStyleBackColor = true;
            this.btn_reset_analysis.Click += new System.EventHandler(this.button1_Click_4);
            // 
            // buttonSowdata
            // 
            this.buttonSowdata.Location = new System.Drawing.Point(253, 33);
            this.buttonSowdata.Name = "buttonSowdata";
            this.buttonSowdata.Size = new System.Drawing.Size(120, 25);
            this.buttonSowdata.TabIndex = 5;
            this.buttonSowdata.Text = "Show Data";
            this.buttonSowdata.UseVisualStyleBackColor = true;
            this.buttonSowdata.Click += new System.EventHandler(this.buttonSowdata_Click);
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.dgImportedStreams);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.richtxtStat);
            this.splitContainer3.Size = new System.Drawing.Size(380, 839);
            this.splitContainer3.SplitterDistance = 420;
            this.splitContainer3.TabIndex = 1;
            // 
            // dgImportedStreams
            // 
            this.dgImportedStreams.AllowUserToAddRows = false;
            this.dgImportedStreams.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgImportedStreams.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Selected_Chkbx,
            this.DID,
            this.NameofSenspot,
            this.Type,
            this.Quant,
            this.RemoveOffset});
            this.dgImportedStreams.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgImportedStreams.Location = new System.Drawing.Point(0, 0);
            this.dgImportedStreams.Name = "dgImportedStreams";
            this.dgImportedStreams.RowHeadersVisible = false;
            this.dgImportedStreams.Size = new System.Drawing.Size(380, 420);
            this.dgImportedStreams.TabIndex = 0;
            // 
            // Selected_Chkbx
            // 
            this.Selected_Chkbx.HeaderText = "Select";
            this.Selected_Chkbx.Name = "Selected_Chkbx";
            this.Selected_Chkbx.Width = 45;
            // 
            // DID
            // 
            this.DID.HeaderText = "ID";
            this.DID.Name = "DID";
            this.DID.ReadOnly = true;
            this.DID.Width = 80;
            // 
            // NameofSenspot
            // 
            this.NameofSenspot.HeaderText = "Name";
            this.NameofSenspot.Name = "NameofSenspot";
            this.NameofSenspot.ReadOnly = true;
            this.NameofSenspot.Width = 80;
            // 
            // Type
            // 
            this.Type.HeaderText = "Type";
            this.Type.Name = "Type";
            this.Type.ReadOnly = true;
            this.Type.Width = 60;
            // 
            // Quant
            // 
            this.Quant.HeaderText = "Quantity";
            this.Quant.Name = "Quant";
            this.Quant.ReadOnly = true;
            this.Quant.Width = 70;
            // 
            // RemoveOffset
            // 
            this.RemoveOffset.HeaderText = "Remove Offset";
            this.RemoveOffset.Name = "RemoveOffset";
            this.RemoveOffset.Width = 55;
            // 
            // richtxtStat
            // 
            this.richtxtStat.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richtxtStat.Location = new System.Drawing.Point(0, 0);
            this.richtxtStat.Name = "richtxtStat";
            this.richtxtStat.ReadOnly = true;
            this.richtxtStat.Size = new System.Drawing.Size(380, 415);
            this.richtxtStat.TabIndex = 1;
            this.richtxtStat.Text = "";
            // 
            // stcAnalysis
            // 
            this.stcAnalysis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.stcAnalysis.Location = new System.Drawing.Point(0, 0);
            this.stcAnalysis.Name = "stcAnalysis";
            this.stcAnalysis.SelectedIndex = 0;
            this.stcAnalysis.Size = new System.Drawing.Size(562, 907);
            this.stcAnalysis.TabIndex = 1;
            this.stcAnalysis.SelectedIndexChanged += new System.EventHandler(this.superTabControl1_SelectedIndexChanged);
            // 
            // tabSpectrumAnalysys
            // 
            this.tabSpectrumAnalysys.Controls.Add(this.superTabSpectrumAnalysys);
            this.tabSpectrumAnalysys.Location = new System.Drawing.Point(4, 22);
            this.tabSpectrumAnalysys.Name = "tabSpectrumAnalysys";
            this.tabSpectrumAnalysys.Padding = new System.Windows.Forms.Padding(3);
            this.tabSpectrumAnalysys.Size = new System.Drawing.Size(952, 913);
            this.tabSpectrumAnalysys.TabIndex = 5;
            this.tabSpectrumAnalysys.Text = "Spectrum Analysis";
            this.tabSpectrumAnalysys.UseVisualStyleBackColor = true;
            // 
            // superTabSpectrumAnalysys
            // 
            this.superTabSpectrumAnalysys.Controls.Add(this.CompareSpectrums);
            this.superTabSpectrumAnalysys.Dock = System.Windows.Forms.DockStyle.Fill;
            this.superTabSpectrumAnalysys.Location = new System.Drawing.Point(3, 3);
            this.superTabSpectrumAnalysys.Name = "superTabSpectrumAnalysys";
            this.superTabSpectrumAnalysys.SelectedIndex = 0;
            this.superTabSpectrumAnalysys.Size = new System.Drawing.Size(946, 907);
            this.superTabSpectrumAnalysys.TabIndex = 0;
            // 
            // CompareSpectrums
            // 
            this.CompareSpectrums.Controls.Add(this.splitContainer16);
            this.CompareSpectrums.Location = new System.Drawing.Point(4, 22);
            this.CompareSpectrums.Name = "CompareSpectrums";
            this.CompareSpectrums.Padding = new System.Windows.Forms.Padding(3);
            this.CompareSpectrums.Size = new System.Drawing.Size(938, 881);
            this.CompareSpectrums.TabIndex = 0;
            this.CompareSpectrums.Text = "Compare Spectrums";
            this.CompareSpectrums.UseVisualStyleBackColor = true;
            // 
            // splitContainer16
            // 
            this.splitContainer16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer16.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer16.IsSplitterFixed = true;
            this.splitContainer16.Location = new System.Drawing.Point(3, 3);
            this.splitContainer16.Name = "splitContainer16";
            this.splitContainer16.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer16.Panel1
            // 
            this.splitContainer16.Panel1.Controls.Add(this.reset_spectrum_graphs);
            this.splitContainer16.Panel1.Controls.Add(this.chkbxLogdisplay);
            this.splitContainer16.Panel1.Controls.Add(this.chkbxLiveSpectrum);
            this.splitContainer16.Panel1.Controls.Add(this.label12);
            this.splitContainer16.Panel1.Controls.Add(this.maskedTextBoxMinFreq);
            this.splitContainer16.Panel1.Controls.Add(this.label13);
            this.splitContainer16.Panel1.Controls.Add(this.maskedTextBoxMaxFreq);
            this.splitContainer16.Panel1.Controls.Add(this.label14);
            this.splitContainer16.Panel1.Controls.Add(this.maskedTextBoxMinDFTLen);
            this.splitContainer16.Panel1.Controls.Add(this.button2);
            // 
            // splitContainer16.Panel2
            // 
            this.splitContainer16.Panel2.Controls.Add(this.spectrum_analysis_chart);
            this.splitContainer16.Size = new System.Drawing.Size(932, 875);
            this.splitContainer16.SplitterDistance = 34;
            this.splitContainer16.TabIndex = 0;
            // 
            // reset_spectrum_graphs
            // 
            this.reset_spectrum_graphs.Location = new System.Drawing.Point(3, 5);
            this.reset_spectrum_graphs.Name = "reset_spectrum_graphs";
            this.reset_spectrum_graphs.Size = new System.Drawing.Size(75, 23);
            this.reset_spectrum_graphs.TabIndex = 0;
            this.reset_spectrum_graphs.Text = "Reset";
            this.reset_spectrum_graphs.UseVisualStyleBackColor = true;
            this.reset_spectrum_graphs.Click += new System.EventHandler(this.reset_spectrum_graphs_Click);
            // 
            // chkbxLogdisplay
            // 
            this.chkbxLogdisplay.AutoSize = true;
            this.chkbxLogdisplay.Location = new System.Drawing.Point(88, 9);
            this.chkbxLogdisplay.Name = "chkbxLogdisplay";
            this.chkbxLogdisplay.Size = new System.Drawing.Size(67, 17);
            this.chkbxLogdisplay.TabIndex = 1;
            this.chkbxLogdisplay.Text = "Log (dB)";
            this.chkbxLogdisplay.UseVisualStyleBackColor = true;
            // 
            // chkbxLiveSpectrum
            // 
            this.chkbxLiveSpectrum.AutoSize = true;
            this.chkbxLiveSpectrum.Location = new System.Drawing.Point(165, 9);
            this.chkbxLiveSpectrum.Name = "chkbxLiveSpectrum";
            this.chkbxLiveSpectrum.Size = new System.Drawing.Size(47, 17);
            this.chkbxLiveSpectrum.TabIndex = 2;
            this.chkbxLiveSpectrum.Text = "Live";
            this.chkbxLiveSpectrum.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(230, 10);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(78, 13);
            this.label12.Text = "Min Freq (Hz)";
            // 
            // maskedTextBoxMinFreq
            // 
            this.maskedTextBoxMinFreq.Location = new System.Drawing.Point(312, 7);
            this.maskedTextBoxMinFreq.Name = "maskedTextBoxMinFreq";
            this.maskedTextBoxMinFreq.Size = new System.Drawing.Size(60, 20);
            this.maskedTextBoxMinFreq.TabIndex = 4;
            this.maskedTextBoxMinFreq.Text = "0.1";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(385, 10);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(81, 13);
            this.label13.Text = "Max Freq (Hz)";
            // 
            // maskedTextBoxMaxFreq
            // 
            this.maskedTextBoxMaxFreq.Location = new System.Drawing.Point(470, 7);
            this.maskedTextBoxMaxFreq.Name = "maskedTextBoxMaxFreq";
            this.maskedTextBoxMaxFreq.Size = new System.Drawing.Size(60, 20);
            this.maskedTextBoxMaxFreq.TabIndex = 6;
            this.maskedTextBoxMaxFreq.Text = "50";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(545, 10);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(85, 13);
            this.label14.Text = "Min DFT Length";
            // 
            // maskedTextBoxMinDFTLen
            // 
            this.maskedTextBoxMinDFTLen.Location = new System.Drawing.Point(635, 7);
            this.maskedTextBoxMinDFTLen.Name = "maskedTextBoxMinDFTLen";
            this.maskedTextBoxMinDFTLen.Size = new System.Drawing.Size(60, 20);
            this.maskedTextBoxMinDFTLen.TabIndex = 8;
            this.maskedTextBoxMinDFTLen.Text = "256";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(710, 5);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(150, 23);
            this.button2.TabIndex = 9;
            this.button2.Text = "Peak Frequency Trend";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // spectrum_analysis_chart
            // 
            chartArea1.Name = "CompareSpectrums";
            this.spectrum_analysis_chart.ChartAreas.Add(chartArea1);
            legend1.Name = "Legend1";
            this.spectrum_analysis_chart.Legends.Add(legend1);
            this.spectrum_analysis_chart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spectrum_analysis_chart.Location = new System.Drawing.Point(0, 0);
            this.spectrum_analysis_chart.Name = "spectrum_analysis_chart";
            this.spectrum_analysis_chart.Size = new System.Drawing.Size(932, 837);
            this.spectrum_analysis_chart.TabIndex = 10;
            this.spectrum_analysis_chart.Text = "spectrum_analysis_chart";
            // 
            // tabRainFlowAnalysis
            // 
            this.tabRainFlowAnalysis.Controls.Add(this.splitContainer_RFC_1);
            this.tabRainFlowAnalysis.Location = new System.Drawing.Point(4, 22);
            this.tabRainFlowAnalysis.Name = "tabRainFlowAnalysis";
            this.tabRainFlowAnalysis.Padding = new System.Windows.Forms.Padding(3);
            this.tabRainFlowAnalysis.Size = new System.Drawing.Size(952, 913);
            this.tabRainFlowAnalysis.TabIndex = 6;
            this.tabRainFlowAnalysis.Text = "Rainflow Analysis";
            this.tabRainFlowAnalysis.UseVisualStyleBackColor = true;
            // 
            // splitContainer_RFC_1
            // 
            this.splitContainer_RFC_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_RFC_1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer_RFC_1.Location = new System.Drawing.Point(3, 3);
            this.splitContainer_RFC_1.Name = "splitContainer_RFC_1";
            // 
            // splitContainer_RFC_1.Panel1
            // 
            this.splitContainer_RFC_1.Panel1.Controls.Add(this.groupBox_RFC_1);
            this.splitContainer_RFC_1.Panel1.Controls.Add(this.groupBox_RFC_2);
            this.splitContainer_RFC_1.Panel1.Controls.Add(this.groupBox_RFC_3);
            this.splitContainer_RFC_1.Panel1.Controls.Add(this.btn_Rainflow_start);
            this.splitContainer_RFC_1.Panel1.Controls.Add(this.btn_Rainflow_export);
            // 
            // splitContainer_RFC_1.Panel2
            // 
            this.splitContainer_RFC_1.Panel2.Controls.Add(this.chartRainFlowCounting);
            this.splitContainer_RFC_1.Size = new System.Drawing.Size(946, 907);
            this.splitContainer_RFC_1.SplitterDistance = 300;
            this.splitContainer_RFC_1.TabIndex = 0;
            // 
            // groupBox_RFC_1
            // 
            this.groupBox_RFC_1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox_RFC_1.Location = new System.Drawing.Point(3, 3);
            this.groupBox_RFC_1.Name = "groupBox_RFC_1";
            this.groupBox_RFC_1.Size = new System.Drawing.Size(294, 110);
            this.groupBox_RFC_1.TabIndex = 0;
            this.groupBox_RFC_1.TabStop = false;
            this.groupBox_RFC_1.Text = "Counting";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel1.Controls.Add(this.label_RFC_3, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmbxRainflowMode, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.cmbxRainflowSetting, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBoxRainflowParameter, 1, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(288, 91);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label_RFC_3
            // 
            this.label_RFC_3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_RFC_3.AutoSize = true;
            this.label_RFC_3.Location = new System.Drawing.Point(3, 8);
            this.label_RFC_3.Name = "label_RFC_3";
            this.label_RFC_3.Size = new System.Drawing.Size(34, 13);
            this.label_RFC_3.Text = "Mode";
            // 
            // cmbxRainflowMode
            // 
            this.cmbxRainflowMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbxRainflowMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxRainflowMode.FormattingEnabled = true;
            this.cmbxRainflowMode.Items.AddRange(new object[] {
            "No Mean Stress Correction",
            "Mean Stress Correction"});
            this.cmbxRainflowMode.Location = new System.Drawing.Point(118, 3);
            this.cmbxRainflowMode.Name = "cmbxRainflowMode";
            this.cmbxRainflowMode.Size = new System.Drawing.Size(167, 21);
            this.cmbxRainflowMode.TabIndex = 1;
            this.cmbxRainflowMode.SelectedIndexChanged += new System.EventHandler(this.cmbxRainflowMode_SelectedIndexChanged);
            // 
            // cmbxRainflowSetting
            // 
            this.cmbxRainflowSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbxRainflowSetting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxRainflowSetting.FormattingEnabled = true;
            this.cmbxRainflowSetting.Items.AddRange(new object[] {
            "Goodman",
            "Gerber",
            "Soderberg"});
            this.cmbxRainflowSetting.Location = new System.Drawing.Point(118, 33);
            this.cmbxRainflowSetting.Name = "cmbxRainflowSetting";
            this.cmbxRainflowSetting.Size = new System.Drawing.Size(167, 21);
            this.cmbxRainflowSetting.TabIndex = 2;
            // 
            // textBoxRainflowParameter
            // 
            this.textBoxRainflowParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxRainflowParameter.Location = new System.Drawing.Point(118, 63);
            this.textBoxRainflowParameter.Name = "textBoxRainflowParameter";
            this.textBoxRainflowParameter.Size = new System.Drawing.Size(167, 20);
            this.textBoxRainflowParameter.TabIndex = 3;
            this.textBoxRainflowParameter.Text = "400";
            // 
            // groupBox_RFC_2
            // 
            this.groupBox_RFC_2.Controls.Add(this.tableLayoutPanel2);
            this.groupBox_RFC_2.Location = new System.Drawing.Point(3, 119);
            this.groupBox_RFC_2.Name = "groupBox_RFC_2";
            this.groupBox_RFC_2.Size = new System.Drawing.Size(294, 130);
            this.groupBox_RFC_2.TabIndex = 1;
            this.groupBox_RFC_2.TabStop = false;
            this.groupBox_RFC_2.Text = "Material";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 45F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 35F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel2.Controls.Add(this.btn_RFC_Metirc, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btn_RFC_Imperial, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label_RFC_7, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.textBoxRainFlowYMod, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label_RFC_YModUnit, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.numUD_RFC_CutOff, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.label_RFC_YModUnit2, 2, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(288, 111);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // btn_RFC_Metirc
            // 
            this.btn_RFC_Metirc.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btn_RFC_Metirc.AutoSize = true;
            this.btn_RFC_Metirc.Checked = true;
            this.btn_RFC_Metirc.Location = new System.Drawing.Point(3, 10);
            this.btn_RFC_Metirc.Name = "btn_RFC_Metirc";
            this.btn_RFC_Metirc.Size = new System.Drawing.Size(54, 17);
            this.btn_RFC_Metirc.TabIndex = 0;
            this.btn_RFC_Metirc.TabStop = true;
            this.btn_RFC_Metirc.Text = "Metric";
            this.btn_RFC_Metirc.UseVisualStyleBackColor = true;
            this.btn_RFC_Metirc.CheckedChanged += new System.EventHandler(this.btn_RFC_Units_CheckedChanged);
            // 
            // btn_RFC_Imperial
            // 
            this.btn_RFC_Imperial.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btn_RFC_Imperial.AutoSize = true;
            this.btn_RFC_Imperial.Location = new System.Drawing.Point(132, 10);
            this.btn_RFC_Imperial.Name = "btn_RFC_Imperial";
            this.btn_RFC_Imperial.Size = new System.Drawing.Size(61, 17);
            this.btn_RFC_Imperial.TabIndex = 1;
            this.btn_RFC_Imperial.Text = "Imperial";
            this.btn_RFC_Imperial.UseVisualStyleBackColor = true;
            this.btn_RFC_Imperial.CheckedChanged += new System.EventHandler(this.btn_RFC_Units_CheckedChanged);
            // 
            // label_RFC_7
            // 
            this.label_RFC_7.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_RFC_7.AutoSize = true;
            this.label_RFC_7.Location = new System.Drawing.Point(3, 49);
            this.label_RFC_7.Name = "label_RFC_7";
            this.label_RFC_7.Size = new System.Drawing.Size(91, 13);
            this.label_RFC_7.Text = "Young's Modulus";
            // 
            // textBoxRainFlowYMod
            // 
            this.textBoxRainFlowYMod.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxRainFlowYMod.Location = new System.Drawing.Point(132, 40);
            this.textBoxRainFlowYMod.Name = "textBoxRainFlowYMod";
            this.textBoxRainFlowYMod.Size = new System.Drawing.Size(94, 20);
            this.textBoxRainFlowYMod.TabIndex = 3;
            this.textBoxRainFlowYMod.Text = "200000";
            // 
            // label_RFC_YModUnit
            // 
            this.label_RFC_YModUnit.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_RFC_YModUnit.AutoSize = true;
            this.label_RFC_YModUnit.Location = new System.Drawing.Point(232, 49);
            this.label_RFC_YModUnit.Name = "label_RFC_YModUnit";
            this.label_RFC_YModUnit.Size = new System.Drawing.Size(29, 13);
            this.label_RFC_YModUnit.Text = "MPa";
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 86);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(42, 13);
            this.label3.Text = "Cut-off";
            // 
            // numUD_RFC_CutOff
            // 
            this.numUD_RFC_CutOff.DecimalPlaces = 1;
            this.numUD_RFC_CutOff.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numUD_RFC_CutOff.Location = new System.Drawing.Point(132, 77);
            this.numUD_RFC_CutOff.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numUD_RFC_CutOff.Name = "numUD_RFC_CutOff";
            this.numUD_RFC_CutOff.Size = new System.Drawing.Size(94, 20);
            this.numUD_RFC_CutOff.TabIndex = 6;
            // 
            // label_RFC_YModUnit2
            // 
            this.label_RFC_YModUnit2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_RFC_YModUnit2.AutoSize = true;
            this.label_RFC_YModUnit2.Location = new System.Drawing.Point(232, 86);
            this.label_RFC_YModUnit2.Name = "label_RFC_YModUnit2";
            this.label_RFC_YModUnit2.Size = new System.Drawing.Size(29, 13);
            this.label_RFC_YModUnit2.Text = "MPa";
            // 
            // groupBox_RFC_3
            // 
            this.groupBox_RFC_3.Controls.Add(this.tableLayoutPanel3);
            this.groupBox_RFC_3.Location = new System.Drawing.Point(3, 255);
            this.groupBox_RFC_3.Name = "groupBox_RFC_3";
            this.groupBox_RFC_3.Size = new System.Drawing.Size(294, 80);
            this.groupBox_RFC_3.TabIndex = 2;
            this.groupBox_RFC_3.TabStop = false;
            this.groupBox_RFC_3.Text = "Quantities";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel3.Controls.Add(this.label_RFC_8, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.btn_RFC_addDF1, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.label_RFC_9, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.btn_RFC_addDF2, 1, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(288, 61);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // label_RFC_8
            // 
            this.label_RFC_8.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_RFC_8.AutoSize = true;
            this.label_RFC_8.Location = new System.Drawing.Point(3, 8);
            this.label_RFC_8.Name = "label_RFC_8";
            this.label_RFC_8.Size = new System.Drawing.Size(41, 13);
            this.label_RFC_8.Text = "Primary";
            // 
            // btn_RFC_addDF1
            // 
            this.btn_RFC_addDF1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_RFC_addDF1.Location = new System.Drawing.Point(118, 3);
            this.btn_RFC_addDF1.Name = "btn_RFC_addDF1";
            this.btn_RFC_addDF1.Size = new System.Drawing.Size(167, 24);
            this.btn_RFC_addDF1.TabIndex = 1;
            this.btn_RFC_addDF1.Text = "Add";
            this.btn_RFC_addDF1.UseVisualStyleBackColor = true;
            this.btn_RFC_addDF1.Click += new System.EventHandler(this.btn_RFC_addDF_Click);
            // 
            // label_RFC_9
            // 
            this.label_RFC_9.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label_RFC_9.AutoSize = true;
            this.label_RFC_9.Location = new System.Drawing.Point(3, 38);
            this.label_RFC_9.Name = "label_RFC_9";
            this.label_RFC_9.Size = new System.Drawing.Size(58, 13);
            this.label_RFC_9.Text = "Secondary";
            // 
            // btn_RFC_addDF2
            // 
            this.btn_RFC_addDF2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btn_RFC_addDF2.Location = new System.Drawing.Point(118, 33);
            this.btn_RFC_addDF2.Name = "btn_RFC_addDF2";
            this.btn_RFC_addDF2.Size = new System.Drawing.Size(167, 25);
            this.btn_RFC_addDF2.TabIndex = 3;
            this.btn_RFC_addDF2.Text = "Add";
            this.btn_RFC_addDF2.UseVisualStyleBackColor = true;
            this.btn_RFC_addDF2.Click += new System.EventHandler(this.btn_RFC_addDF_Click);
            // 
            // btn_Rainflow_start
            // 
            this.btn_Rainflow_start.Location = new System.Drawing.Point(3, 345);
            this.btn_Rainflow_start.Name = "btn_Rainflow_start";
            this.btn_Rainflow_start.Size = new System.Drawing.Size(140, 25);
            this.btn_Rainflow_start.TabIndex = 3;
            this.btn_Rainflow_start.Text = "Start";
            this.btn_Rainflow_start.UseVisualStyleBackColor = true;
            this.btn_Rainflow_start.Click += new System.EventHandler(this.btn_Rainflow_start_Click);
            // 
            // btn_Rainflow_export
            // 
            this.btn_Rainflow_export.Enabled = false;
            this.btn_Rainflow_export.Location = new System.Drawing.Point(157, 345);
            this.btn_Rainflow_export.Name = "btn_Rainflow_export";
            this.btn_Rainflow_export.Size = new System.Drawing.Size(140, 25);
            this.btn_Rainflow_export.TabIndex = 4;
            this.btn_Rainflow_export.Text = "Export";
            this.btn_Rainflow_export.UseVisualStyleBackColor = true;
            this.btn_Rainflow_export.Click += new System.EventHandler(this.btn_Rainflow_export_Click);
            // 
            // chartRainFlowCounting
            // 
            chartArea2.Name = "ChartArea1";
            this.chartRainFlowCounting.ChartAreas.Add(chartArea2);
            legend2.Name = "Legend1";
            this.chartRainFlowCounting.Legends.Add(legend2);
            series1.ChartArea = "ChartArea1";
            series1.Legend = "Legend1";
            series1.Name = "Series1";
            this.chartRainFlowCounting.Series.Add(series1);
            this.chartRainFlowCounting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartRainFlowCounting.Location = new System.Drawing.Point(0, 0);
            this.chartRainFlowCounting.Name = "chartRainFlowCounting";
            this.chartRainFlowCounting.Size = new System.Drawing.Size(642, 907);
            this.chartRainFlowCounting.TabIndex = 5;
            this.chartRainFlowCounting.Text = "chartRainFlowCounting";
            // 
            // tabPageReportGenerator
            // 
            this.tabPageReportGenerator.Controls.Add(this.splitContainer17);
            this.tabPageReportGenerator.Location = new System.Drawing.Point(4, 22);
            this.tabPageReportGenerator.Name = "tabPageReportGenerator";
            this.tabPageReportGenerator.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageReportGenerator.Size = new System.Drawing.Size(952, 913);
            this.tabPageReportGenerator.TabIndex = 7;
            this.tabPageReportGenerator.Text = "Report Generator";
            this.tabPageReportGenerator.UseVisualStyleBackColor = true;
            // 
            // splitContainer17
            // 
            this.splitContainer17.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer17.Location = new System.Drawing.Point(3, 3);
            this.splitContainer17.Name = "splitContainer17";
            this.splitContainer17.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer17.Panel1
            // 
            this.splitContainer17.Panel1.Controls.Add(this.splitContainer19);
            // 
            // splitContainer17.Panel2
            // 
            this.splitContainer17.Panel2.Controls.Add(this.splitContainer18);
            this.splitContainer17.Size = new System.Drawing.Size(946, 907);
            this.splitContainer17.SplitterDistance = 330;
            this.splitContainer17.TabIndex = 0;
            // 
            // splitContainer19
            // 
            this.splitContainer19.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer19.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer19.Location = new System.Drawing.Point(0, 0);
            this.splitContainer19.Name = "splitContainer19";
            // 
            // splitContainer19.Panel1
            // 
            this.splitContainer19.Panel1.Controls.Add(this.splitContainer21);
            // 
            // splitContainer19.Panel2
            // 
            this.splitContainer19.Panel2.Controls.Add(this.splitContainer20);
            this.splitContainer19.Size = new System.Drawing.Size(946, 330);
            this.splitContainer19.SplitterDistance = 740;
            this.splitContainer19.TabIndex = 0;
            // 
            // splitContainer21
            // 
            this.splitContainer21.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer21.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer21.IsSplitterFixed = true;
            this.splitContainer21.Location = new System.Drawing.Point(0, 0);
            this.splitContainer21.Name = "splitContainer21";
            this.splitContainer21.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer21.Panel1
            // 
            this.splitContainer21.Panel1.Controls.Add(this.checkBoxShowGraph);
            this.splitContainer21.Panel1.Controls.Add(this.checkBoxSavedata);
            this.splitContainer21.Panel1.Controls.Add(this.chbxReportGenSync);
            this.splitContainer21.Panel1.Controls.Add(this.toolStripReportGenerate);
            // 
            // splitContainer21.Panel2
            // 
            this.splitContainer21.Panel2.Controls.Add(this.dataGridViewReportList);
            this.splitContainer21.Size = new System.Drawing.Size(740, 330);
            this.splitContainer21.SplitterDistance = 50;
            this.splitContainer21.TabIndex = 0;
            // 
            // checkBoxShowGraph
            // 
            this.checkBoxShowGraph.AutoSize = true;
            this.checkBoxShowGraph.Checked = true;
            this.checkBoxShowGraph.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxShowGraph.Location = new System.Drawing.Point(3, 30);
            this.checkBoxShowGraph.Name = "checkBoxShowGraph";
            this.checkBoxShowGraph.Size = new System.Drawing.Size(85, 17);
            this.checkBoxShowGraph.TabIndex = 0;
            this.checkBoxShowGraph.Text = "Show Graph";
            this.checkBoxShowGraph.UseVisualStyleBackColor = true;
            // 
            // checkBoxSavedata
            // 
            this.checkBoxSavedata.AutoSize = true;
            this.checkBoxSavedata.Location = new System.Drawing.Point(110, 30);
            this.checkBoxSavedata.Name = "checkBoxSavedata";
            this.checkBoxSavedata.Size = new System.Drawing.Size(78, 17);
            this.checkBoxSavedata.TabIndex = 1;
            this.checkBoxSavedata.Text = "Save Data";
            this.checkBoxSavedata.UseVisualStyleBackColor = true;
            // 
            // chbxReportGenSync
            // 
            this.chbxReportGenSync.AutoSize = true;
            this.chbxReportGenSync.Location = new System.Drawing.Point(210, 30);
            this.chbxReportGenSync.Name = "chbxReportGenSync";
            this.chbxReportGenSync.Size = new System.Drawing.Size(104, 17);
            this.chbxReportGenSync.TabIndex = 2;
            this.chbxReportGenSync.Text = "Synchronized";
            this.chbxReportGenSync.UseVisualStyleBackColor = true;
            this.chbxReportGenSync.CheckedChanged += new System.EventHandler(this.chbxReportGenSync_CheckedChanged);
            // 
            // toolStripReportGenerate
            // 
            this.toolStripReportGenerate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAddSelectedToExport,
            this.tsbDeleteSelectedFromExport,
            this.tsbStartExporting,
            this.tsbEditChart,
            this.tsbExportToFile,
            this.tsbImportFromTemplate});
            this.toolStripReportGenerate.Location = new System.Drawing.Point(0, 0);
            this.toolStripReportGenerate.Name = "toolStripReportGenerate";
            this.toolStripReportGenerate.Size = new System.Drawing.Size(740, 25);
            this.toolStripReportGenerate.TabIndex = 3;
            this.toolStripReportGenerate.Text = "toolStripReportGenerate";
            // 
            // tsbAddSelectedToExport
            // 
            this.tsbAddSelectedToExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbAddSelectedToExport.Name = "tsbAddSelectedToExport";
            this.tsbAddSelectedToExport.Size = new System.Drawing.Size(30, 22);
            this.tsbAddSelectedToExport.Text = "Add Selected";
            this.tsbAddSelectedToExport.ToolTipText = "Add the selected sensors to the report list";
            this.tsbAddSelectedToExport.Click += new System.EventHandler(this.SelectReportList_Click);
            // 
            // tsbDeleteSelectedFromExport
            // 
            this.tsbDeleteSelectedFromExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbDeleteSelectedFromExport.Name = "tsbDeleteSelectedFromExport";
            this.tsbDeleteSelectedFromExport.Size = new System.Drawing.Size(30, 22);
            this.tsbDeleteSelectedFromExport.Text = "Delete Selected";
            this.tsbDeleteSelectedFromExport.ToolTipText = "Remove the selected rows";
            this.tsbDeleteSelectedFromExport.Click += new System.EventHandler(this.buttonRemoveReportList_Click);
            // 
            // tsbStartExporting
            // 
            this.tsbStartExporting.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbStartExporting.Name = "tsbStartExporting";
            this.tsbStartExporting.Size = new System.Drawing.Size(30, 22);
            this.tsbStartExporting.Text = "Start";
            this.tsbStartExporting.ToolTipText = "Generate the report";
            this.tsbStartExporting.Click += new System.EventHandler(this.buttonStartReport_Click);
            // 
            // tsbEditChart
            // 
            this.tsbEditChart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbEditChart.Name = "tsbEditChart";
            this.tsbEditChart.Size = new System.Drawing.Size(30, 22);
            this.tsbEditChart.Text = "Edit Chart";
            this.tsbEditChart.ToolTipText = "Chart properties";
            this.tsbEditChart.Click += new System.EventHandler(this.buttonEditChartReport_Click);
            // 
            // tsbExportToFile
            // 
            this.tsbExportToFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbExportToFile.Name = "tsbExportToFile";
            this.tsbExportToFile.Size = new System.Drawing.Size(30, 22);
            this.tsbExportToFile.Text = "Export To File";
            this.tsbExportToFile.Visible = false;
            // 
            // tsbImportFromTemplate
            // 
            this.tsbImportFromTemplate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbImportFromTemplate.Name = "tsbImportFromTemplate";
            this.tsbImportFromTemplate.Size = new System.Drawing.Size(30, 22);
            this.tsbImportFromTemplate.Text = "Import From Template";
            this.tsbImportFromTemplate.Visible = false;
            // 
            // dataGridViewReportList
            // 
            this.dataGridViewReportList.AllowUserToAddRows = false;
            this.dataGridViewReportList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewReportList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GraphChecked,
            this.Name1,
            this.ID1,
            this.Quantity1,
            this.Name2,
            this.ID2,
            this.Quantity2,
            this.From,
            this.To,
            this.Interval,
            this.Filter1,
            this.Filter2,
            this.GraphType});
            this.dataGridViewReportList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewReportList.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewReportList.Name = "dataGridViewReportList";
            this.dataGridViewReportList.Size = new System.Drawing.Size(740, 276);
            this.dataGridViewReportList.TabIndex = 4;
            this.dataGridViewReportList.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewReportList_CellValueChanged);
            this.dataGridViewReportList.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewReportList_CurrentCellDirtyStateChanged);
            this.dataGridViewReportList.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewReportList_DataError);
            // 
            // GraphChecked
            // 
            this.GraphChecked.HeaderText = "Graph";
            this.GraphChecked.Name = "GraphChecked";
            this.GraphChecked.Width = 45;
            // 
            // Name1
            // 
            this.Name1.HeaderText = "Name 1";
            this.Name1.Name = "Name1";
            this.Name1.Width = 80;
            // 
            // ID1
            // 
            this.ID1.HeaderText = "ID 1";
            this.ID1.Name = "ID1";
            this.ID1.Width = 90;
            // 
            // Quantity1
            // 
            this.Quantity1.HeaderText = "Quantity 1";
            this.Quantity1.Name = "Quantity1";
            this.Quantity1.Width = 90;
            // 
            // Name2
            // 
            this.Name2.HeaderText = "Name 2";
            this.Name2.Name = "Name2";
            this.Name2.Width = 80;
            // 
            // ID2
            // 
            this.ID2.HeaderText = "ID 2";
            this.ID2.Name = "ID2";
            this.ID2.Width = 90;
            // 
            // Quantity2
            // 
            this.Quantity2.HeaderText = "Quantity 2";
            this.Quantity2.Name = "Quantity2";
            this.Quantity2.Width = 90;
            // 
            // From
            // 
            this.From.HeaderText = "From";
            this.From.Name = "From";
            this.From.Width = 120;
            // 
            // To
            // 
            this.To.HeaderText = "To";
            this.To.Name = "To";
            this.To.Width = 120;
            // 
            // Interval
            // 
            this.Interval.HeaderText = "Interval";
            this.Interval.Items.AddRange(new object[] {
            "Raw Data",
            "1 Minute",
            "6 Minutes",
            "15 Minutes",
            "30 Minutes",
            "1 Hour",
            "4 Hours",
            "6 Hours",
            "12 Hours",
            "1 Day",
            "1 Week",
            "2 Weeks",
            "1 Month",
            "3 Months",
            "6 Months",
            "1 Year",
            "Auto"});
            this.Interval.Name = "Interval";
            this.Interval.Width = 80;
            // 
            // Filter1
            // 
            this.Filter1.HeaderText = "Filter 1";
            this.Filter1.Items.AddRange(new object[] {
            "None",
            "Trend",
            "Remove Trend",
            "Spikes",
            "Remove Spikes"});
            this.Filter1.Name = "Filter1";
            this.Filter1.Width = 90;
            // 
            // Filter2
            // 
            this.Filter2.HeaderText = "Filter 2";
            this.Filter2.Items.AddRange(new object[] {
            "None",
            "Trend",
            "Remove Trend",
            "Spikes",
            "Remove Spikes"});
            this.Filter2.Name = "Filter2";
            this.Filter2.Width = 90;
            // 
            // GraphType
            // 
            this.GraphType.HeaderText = "Graph Type";
            this.GraphType.Items.AddRange(new object[] {
            "Time Series",
            "Scatter",
            "Histogram"});
            this.GraphType.Name = "GraphType";
            this.GraphType.Width = 90;
            // 
            // splitContainer20
            // 
            this.splitContainer20.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer20.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer20.IsSplitterFixed = true;
            this.splitContainer20.Location = new System.Drawing.Point(0, 0);
            this.splitContainer20.Name = "splitContainer20";
            this.splitContainer20.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer20.Panel1
            // 
            this.splitContainer20.Panel1.Controls.Add(this.lblUnitSetting1);
            this.splitContainer20.Panel1.Controls.Add(this.cmbxUnitSettingSelect);
            // 
            // splitContainer20.Panel2
            // 
            this.splitContainer20.Panel2.Controls.Add(this.gbUnitSetting);
            this.splitContainer20.Size = new System.Drawing.Size(202, 330);
            this.splitContainer20.SplitterDistance = 50;
            this.splitContainer20.TabIndex = 1;
            // 
            // lblUnitSetting1
            // 
            this.lblUnitSetting1.AutoSize = true;
            this.lblUnitSetting1.Location = new System.Drawing.Point(3, 5);
            this.lblUnitSetting1.Name = "lblUnitSetting1";
            this.lblUnitSetting1.Size = new System.Drawing.Size(64, 13);
            this.lblUnitSetting1.Text = "Unit Setting";
            // 
            // cmbxUnitSettingSelect
            // 
            this.cmbxUnitSettingSelect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbxUnitSettingSelect.FormattingEnabled = true;
            this.cmbxUnitSettingSelect.Location = new System.Drawing.Point(3, 22);
            this.cmbxUnitSettingSelect.Name = "cmbxUnitSettingSelect";
            this.cmbxUnitSettingSelect.Size = new System.Drawing.Size(190, 21);
            this.cmbxUnitSettingSelect.TabIndex = 1;
            // 
            // gbUnitSetting
            // 
            this.gbUnitSetting.Controls.Add(this.chbxUnitSysMetric);
            this.gbUnitSetting.Controls.Add(this.chbxUnitSysImperial);
            this.gbUnitSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbUnitSetting.Location = new System.Drawing.Point(0, 0);
            this.gbUnitSetting.Name = "gbUnitSetting";
            this.gbUnitSetting.Size = new System.Drawing.Size(202, 276);
            this.gbUnitSetting.TabIndex = 2;
            this.gbUnitSetting.TabStop = false;
            this.gbUnitSetting.Text = "Unit System";
            // 
            // chbxUnitSysMetric
            // 
            this.chbxUnitSysMetric.AutoSize = true;
            this.chbxUnitSysMetric.Checked = true;
            this.chbxUnitSysMetric.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbxUnitSysMetric.Location = new System.Drawing.Point(8, 20);
            this.chbxUnitSysMetric.Name = "chbxUnitSysMetric";
            this.chbxUnitSysMetric.Size = new System.Drawing.Size(55, 17);
            this.chbxUnitSysMetric.TabIndex = 0;
            this.chbxUnitSysMetric.Text = "Metric";
            this.chbxUnitSysMetric.UseVisualStyleBackColor = true;
            // 
            // chbxUnitSysImperial
            // 
            this.chbxUnitSysImperial.AutoSize = true;
            this.chbxUnitSysImperial.Location = new System.Drawing.Point(8, 43);
            this.chbxUnitSysImperial.Name = "chbxUnitSysImperial";
            this.chbxUnitSysImperial.Size = new System.Drawing.Size(62, 17);
            this.chbxUnitSysImperial.TabIndex = 1;
            this.chbxUnitSysImperial.Text = "Imperial";
            this.chbxUnitSysImperial.UseVisualStyleBackColor = true;
            // 
            // splitContainer18
            // 
            this.splitContainer18.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer18.Location = new System.Drawing.Point(0, 0);
            this.splitContainer18.Name = "splitContainer18";
            // 
            // splitContainer18.Panel1
            // 
            this.splitContainer18.Panel1.Controls.Add(this.dataGridView1);
            // 
            // splitContainer18.Panel2
            // 
            this.splitContainer18.Size = new System.Drawing.Size(946, 573);
            this.splitContainer18.SplitterDistance = 420;
            this.splitContainer18.TabIndex = 1;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.note,
            this.DeviceID,
            this.Sizee,
            this.mean,
            this.std,
            this.var,
            this.min,
            this.max,
            this.median,
            this.range,
            this.sigma_range});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.ReadOnly = true;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.Size = new System.Drawing.Size(420, 573);
            this.dataGridView1.TabIndex = 0;
            // 
            // note
            // 
            this.note.HeaderText = "Note";
            this.note.Name = "note";
            this.note.ReadOnly = true;
            this.note.Width = 60;
            // 
            // DeviceID
            // 
            this.DeviceID.HeaderText = "Device";
            this.DeviceID.Name = "DeviceID";
            this.DeviceID.ReadOnly = true;
            this.DeviceID.Width = 60;
            // 
            // Sizee
            // 
            this.Sizee.HeaderText = "Size";
            this.Sizee.Name = "Sizee";
            this.Sizee.ReadOnly = true;
            this.Sizee.Width = 60;
            // 
            // mean
            // 
            this.mean.HeaderText = "Mean";
            this.mean.Name = "mean";
            this.mean.ReadOnly = true;
            this.mean.Width = 60;
            // 
            // std
            // 
            this.std.HeaderText = "Std";
            this.std.Name = "std";
            this.std.ReadOnly = true;
            this.std.Width = 60;
            // 
            // var
            // 
            this.var.HeaderText = "Var";
            this.var.Name = "var";
            this.var.ReadOnly = true;
            this.var.Width = 60;
            // 
            // min
            // 
            this.min.HeaderText = "Min";
            this.min.Name = "min";
            this.min.ReadOnly = true;
            this.min.Width = 60;
            // 
            // max
            // 
            this.max.HeaderText = "Max";
            this.max.Name = "max";
            this.max.ReadOnly = true;
            this.max.Width = 60;
            // 
            // median
            // 
            this.median.HeaderText = "Median";
            this.median.Name = "median";
            this.median.ReadOnly = true;
            this.median.Width = 60;
            // 
            // range
            // 
            this.range.HeaderText = "Range";
            this.range.Name = "range";
            this.range.ReadOnly = true;
            this.range.Width = 60;
            // 
            // sigma_range
            // 
            this.sigma_range.HeaderText = "Sigma Range";
            this.sigma_range.Name = "sigma_range";
            this.sigma_range.ReadOnly = true;
            this.sigma_range.Width = 60;
            // 
            // tabPageLab
            // 
            this.tabPageLab.Controls.Add(this.splitContainer12);
            this.tabPageLab.Location = new System.Drawing.Point(4, 22);
            this.tabPageLab.Name = "tabPageLab";
            this.tabPageLab.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLab.Size = new System.Drawing.Size(952, 913);
            this.tabPageLab.TabIndex = 8;
            this.tabPageLab.Text = "Lab";
            this.tabPageLab.UseVisualStyleBackColor = true;
            // 
            // splitContainer12
            // 
            this.splitContainer12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer12.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer12.IsSplitterFixed = true;
            this.splitContainer12.Location = new System.Drawing.Point(3, 3);
            this.splitContainer12.Name = "splitContainer12";
            this.splitContainer12.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer12.Panel1
            // 
            this.splitContainer12.Panel1.Controls.Add(this.label10);
            this.splitContainer12.Panel1.Controls.Add(this.comboBoxIndicator);
            this.splitContainer12.Panel1.Controls.Add(this.label11);
            this.splitContainer12.Panel1.Controls.Add(this.comboBoxTimeFrame);
            this.splitContainer12.Panel1.Controls.Add(this.button1);
            // 
            // splitContainer12.Panel2
            // 
            this.splitContainer12.Size = new System.Drawing.Size(946, 907);
            this.splitContainer12.SplitterDistance = 34;
            this.splitContainer12.TabIndex = 0;
            this.splitContainer12.Panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.splitContainer12_Panel1_Paint);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(3, 10);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(48, 13);
            this.label10.Text = "Indicator";
            // 
            // comboBoxIndicator
            // 
            this.comboBoxIndicator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxIndicator.FormattingEnabled = true;
            this.comboBoxIndicator.Items.AddRange(new object[] {
            "IFFT Average",
            "1st Peak Frequency",
            "2nd Peak Frequency",
            "3rd Peak Frequency",
            "1st Peak Amplitude",
            "2nd Peak Amplitude",
            "3rd Peak Amplitude",
            "Mean",
            "Standard Deviation",
            "Median",
            "Max",
            "Min",
            "Range"});
            this.comboBoxIndicator.Location = new System.Drawing.Point(60, 7);
            this.comboBoxIndicator.Name = "comboBoxIndicator";
            this.comboBoxIndicator.Size = new System.Drawing.Size(170, 21);
            this.comboBoxIndicator.TabIndex = 1;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(245, 10);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 13);
            this.label11.Text = "Time Frame";
            // 
            // comboBoxTimeFrame
            // 
            this.comboBoxTimeFrame.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTimeFrame.FormattingEnabled = true;
            this.comboBoxTimeFrame.Items.AddRange(new object[] {
            "15 Minutes",
            "30 Minutes",
            "1 Hour",
            "4 Hours",
            "6 Hours",
            "12 Hours",
            "1 Day",
            "1 Week",
            "2 Weeks",
            "1 Month",
            "3 Months",
            "6 Months",
            "1 Year"});
            this.comboBoxTimeFrame.Location = new System.Drawing.Point(315, 7);
            this.comboBoxTimeFrame.Name = "comboBoxTimeFrame";
            this.comboBoxTimeFrame.Size = new System.Drawing.Size(120, 21);
            this.comboBoxTimeFrame.TabIndex = 3;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(450, 5);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "Plot";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click_7);
            // 
            // tabPageStatus
            // 
            this.tabPageStatus.Controls.Add(this.splitContainer11);
            this.tabPageStatus.Location = new System.Drawing.Point(4, 22);
            this.tabPageStatus.Name = "tabPageStatus";
            this.tabPageStatus.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageStatus.Size = new System.Drawing.Size(952, 913);
            this.tabPageStatus.TabIndex = 9;
            this.tabPageStatus.Text = "Status";
            this.tabPageStatus.UseVisualStyleBackColor = true;
            // 
            // splitContainer11
            // 
            this.splitContainer11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer11.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer11.IsSplitterFixed = true;
            this.splitContainer11.Location = new System.Drawing.Point(3, 3);
            this.splitContainer11.Name = "splitContainer11";
            this.splitContainer11.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer11.Panel1
            // 
            this.splitContainer11.Panel1.Controls.Add(this.buttonUpdatestatus);
            this.splitContainer11.Panel1.Controls.Add(this.comboBoxLimitStatusLog);
            this.splitContainer11.Panel1.Controls.Add(this.buttonShowStatusLogs);
            // 
            // splitContainer11.Panel2
            // 
            this.splitContainer11.Panel2.Controls.Add(this.dataGridViewStatus);
            this.splitContainer11.Size = new System.Drawing.Size(946, 907);
            this.splitContainer11.SplitterDistance = 34;
            this.splitContainer11.TabIndex = 0;
            // 
            // buttonUpdatestatus
            // 
            this.buttonUpdatestatus.Location = new System.Drawing.Point(3, 5);
            this.buttonUpdatestatus.Name = "buttonUpdatestatus";
            this.buttonUpdatestatus.Size = new System.Drawing.Size(110, 23);
            this.buttonUpdatestatus.TabIndex = 0;
            this.buttonUpdatestatus.Text = "Latest Status";
            this.buttonUpdatestatus.UseVisualStyleBackColor = true;
            this.buttonUpdatestatus.Click += new System.EventHandler(this.button1_Click_5);
            // 
            // comboBoxLimitStatusLog
            // 
            this.comboBoxLimitStatusLog.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLimitStatusLog.FormattingEnabled = true;
            this.comboBoxLimitStatusLog.Items.AddRange(new object[] {
            "Last 10",
            "Last 100",
            "Last 1000",
            "Last 10000",
            "All"});
            this.comboBoxLimitStatusLog.Location = new System.Drawing.Point(130, 6);
            this.comboBoxLimitStatusLog.Name = "comboBoxLimitStatusLog";
            this.comboBoxLimitStatusLog.Size = new System.Drawing.Size(110, 21);
            this.comboBoxLimitStatusLog.TabIndex = 1;
            // 
            // buttonShowStatusLogs
            // 
            this.buttonShowStatusLogs.Location = new System.Drawing.Point(250, 5);
            this.buttonShowStatusLogs.Name = "buttonShowStatusLogs";
            this.buttonShowStatusLogs.Size = new System.Drawing.Size(110, 23);
            this.buttonShowStatusLogs.TabIndex = 2;
            this.buttonShowStatusLogs.Text = "Show Logs";
            this.buttonShowStatusLogs.UseVisualStyleBackColor = true;
            this.buttonShowStatusLogs.Click += new System.EventHandler(this.buttonShowStatusLogs_Click);
            // 
            // dataGridViewStatus
            // 
            this.dataGridViewStatus.AllowUserToAddRows = false;
            this.dataGridViewStatus.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewStatus.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewStatus.Name = "dataGridViewStatus";
            this.dataGridViewStatus.ReadOnly = true;
            this.dataGridViewStatus.Size = new System.Drawing.Size(946, 869);
            this.dataGridViewStatus.TabIndex = 3;
            this.dataGridViewStatus.SelectionChanged += new System.EventHandler(this.dataGridViewStatus_SelectionChanged);
            // 
            // tabMotionDetection
            // 
            this.tabMotionDetection.Controls.Add(this.MotionDetectionPanel);
            this.tabMotionDetection.Location = new System.Drawing.Point(4, 22);
            this.tabMotionDetection.Name = "tabMotionDetection";
            this.tabMotionDetection.Padding = new System.Windows.Forms.Padding(3);
            this.tabMotionDetection.Size = new System.Drawing.Size(952, 913);
            this.tabMotionDetection.TabIndex = 10;
            this.tabMotionDetection.Text = "Motion Detection";
            this.tabMotionDetection.UseVisualStyleBackColor = true;
            // 
            // MotionDetectionPanel
            // 
            this.MotionDetectionPanel.Controls.Add(this.tabPage1);
            this.MotionDetectionPanel.Controls.Add(this.tabPage2);
            this.MotionDetectionPanel.Controls.Add(this.tabPage3);
            this.MotionDetectionPanel.Controls.Add(this.tabPage4);
            this.MotionDetectionPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MotionDetectionPanel.Location = new System.Drawing.Point(3, 3);
            this.MotionDetectionPanel.Name = "MotionDetectionPanel";
            this.MotionDetectionPanel.SelectedIndex = 0;
            this.MotionDetectionPanel.Size = new System.Drawing.Size(946, 907);
            this.MotionDetectionPanel.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gbSite1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(938, 881);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Site 1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // gbSite1
            // 
            this.gbSite1.Controls.Add(this.lblSiteID0);
            this.gbSite1.Controls.Add(this.txtSiteID0);
            this.gbSite1.Controls.Add(this.btnChangeSiteID0);
            this.gbSite1.Controls.Add(this.btnClearAll0);
            this.gbSite1.Controls.Add(this.gbActuator);
            this.gbSite1.Controls.Add(this.gbMD_Sensors1);
            this.gbSite1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSite1.Location = new System.Drawing.Point(3, 3);
            this.gbSite1.Name = "gbSite1";
            this.gbSite1.Size = new System.Drawing.Size(932, 875);
            this.gbSite1.TabIndex = 0;
            this.gbSite1.TabStop = false;
            this.gbSite1.Text = "Site 1";
            // 
            // lblSiteID0
            // 
            this.lblSiteID0.AutoSize = true;
            this.lblSiteID0.Location = new System.Drawing.Point(8, 24);
            this.lblSiteID0.Name = "lblSiteID0";
            this.lblSiteID0.Size = new System.Drawing.Size(42, 13);
            this.lblSiteID0.Text = "Site ID";
            // 
            // txtSiteID0
            // 
            this.txtSiteID0.Location = new System.Drawing.Point(60, 21);
            this.txtSiteID0.Name = "txtSiteID0";
            this.txtSiteID0.Size = new System.Drawing.Size(100, 20);
            this.txtSiteID0.TabIndex = 1;
            // 
            // btnChangeSiteID0
            // 
            this.btnChangeSiteID0.Location = new System.Drawing.Point(170, 19);
            this.btnChangeSiteID0.Name = "btnChangeSiteID0";
            this.btnChangeSiteID0.Size = new System.Drawing.Size(100, 23);
            this.btnChangeSiteID0.TabIndex = 2;
            this.btnChangeSiteID0.Text = "Change Site ID";
            this.btnChangeSiteID0.UseVisualStyleBackColor = true;
            this.btnChangeSiteID0.Click += new System.EventHandler(this.btnChangeSiteID0_Click);
            // 
            // btnClearAll0
            // 
            this.btnClearAll0.Location = new System.Drawing.Point(280, 19);
            this.btnClearAll0.Name = "btnClearAll0";
            this.btnClearAll0.Size = new System.Drawing.Size(100, 23);
            this.btnClearAll0.TabIndex = 3;
            this.btnClearAll0.Text = "Clear All";
            this.btnClearAll0.UseVisualStyleBackColor = true;
            this.btnClearAll0.Click += new System.EventHandler(this.btnClearAll0_Click);
            // 
            // gbActuator
            // 
            this.gbActuator.Controls.Add(this.MD_ActuatorPnl0_Site0);
            this.gbActuator.Location = new System.Drawing.Point(8, 55);
            this.gbActuator.Name = "gbActuator";
            this.gbActuator.Size = new System.Drawing.Size(175, 180);
            this.gbActuator.TabIndex = 4;
            this.gbActuator.TabStop = false;
            this.gbActuator.Text = "Actuator";
            // 
            // MD_ActuatorPnl0_Site0
            // 
            this.MD_ActuatorPnl0_Site0.Location = new System.Drawing.Point(9, 19);
            this.MD_ActuatorPnl0_Site0.Name = "MD_ActuatorPnl0_Site0";
            this.MD_ActuatorPnl0_Site0.Size = new System.Drawing.Size(157, 154);
            this.MD_ActuatorPnl0_Site0.TabIndex = 0;
            // 
            // gbMD_Sensors1
            // 
            this.gbMD_Sensors1.Controls.Add(this.MD_SensorPnl3_Site0);
            this.gbMD_Sensors1.Controls.Add(this.MD_SensorPnl2_Site0);
            this.gbMD_Sensors1.Controls.Add(this.MD_SensorPnl1_Site0);
            this.gbMD_Sensors1.Controls.Add(this.MD_SensorPnl0_Site0);
            this.gbMD_Sensors1.Location = new System.Drawing.Point(190, 55);
            this.gbMD_Sensors1.Name = "gbMD_Sensors1";
            this.gbMD_Sensors1.Size = new System.Drawing.Size(670, 180);
            this.gbMD_Sensors1.TabIndex = 5;
            this.gbMD_Sensors1.TabStop = false;
            this.gbMD_Sensors1.Text = "Sensors";
            // 
            // MD_SensorPnl3_Site0
            // 
            this.MD_SensorPnl3_Site0.Location = new System.Drawing.Point(498, 19);
            this.MD_SensorPnl3_Site0.Name = "MD_SensorPnl3_Site0";
            this.MD_SensorPnl3_Site0.Size = new System.Drawing.Size(157, 154);
            this.MD_SensorPnl3_Site0.TabIndex = 0;
            // 
            // MD_SensorPnl2_Site0
            // 
            this.MD_SensorPnl2_Site0.Location = new System.Drawing.Point(335, 19);
            this.MD_SensorPnl2_Site0.Name = "MD_SensorPnl2_Site0";
            this.MD_SensorPnl2_Site0.Size = new System.Drawing.Size(157, 154);
            this.MD_SensorPnl2_Site0.TabIndex = 1;
            // 
            // MD_SensorPnl1_Site0
            // 
            this.MD_SensorPnl1_Site0.Location = new System.Drawing.Point(172, 19);
            this.MD_SensorPnl1_Site0.Name = "MD_SensorPnl1_Site0";
            this.MD_SensorPnl1_Site0.Size = new System.Drawing.Size(157, 154);
            this.MD_SensorPnl1_Site0.TabIndex = 2;
            // 
            // MD_SensorPnl0_Site0
            // 
            this.MD_SensorPnl0_Site0.Location = new System.Drawing.Point(9, 19);
            this.MD_SensorPnl0_Site0.Name = "MD_SensorPnl0_Site0";
            this.MD_SensorPnl0_Site0.Size = new System.Drawing.Size(157, 154);
            this.MD_SensorPnl0_Site0.TabIndex = 3;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.gbSite2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(938, 881);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Site 2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // gbSite2
            // 
            this.gbSite2.Controls.Add(this.lblSiteID1);
            this.gbSite2.Controls.Add(this.txtSiteID1);
            this.gbSite2.Controls.Add(this.btnChangeSiteID1);
            this.gbSite2.Controls.Add(this.btnClearAll1);
            this.gbSite2.Controls.Add(this.groupBox4);
            this.gbSite2.Controls.Add(this.groupBox5);
            this.gbSite2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSite2.Location = new System.Drawing.Point(3, 3);
            this.gbSite2.Name = "gbSite2";
            this.gbSite2.Size = new System.Drawing.Size(932, 875);
            this.gbSite2.TabIndex = 0;
            this.gbSite2.TabStop = false;
            this.gbSite2.Text = "Site 2";
            // 
            // lblSiteID1
            // 
            this.lblSiteID1.AutoSize = true;
            this.lblSiteID1.Location = new System.Drawing.Point(8, 24);
            this.lblSiteID1.Name = "lblSiteID1";
            this.lblSiteID1.Size = new System.Drawing.Size(42, 13);
            this.lblSiteID1.Text = "Site ID";
            // 
            // txtSiteID1
            // 
            this.txtSiteID1.Location = new System.Drawing.Point(60, 21);
            this.txtSiteID1.Name = "txtSiteID1";
            this.txtSiteID1.Size = new System.Drawing.Size(100, 20);
            this.txtSiteID1.TabIndex = 1;
            // 
            // btnChangeSiteID1
            // 
            this.btnChangeSiteID1.Location = new System.Drawing.Point(170, 19);
            this.btnChangeSiteID1.Name = "btnChangeSiteID1";
            this.btnChangeSiteID1.Size = new System.Drawing.Size(100, 23);
            this.btnChangeSiteID1.TabIndex = 2;
            this.btnChangeSiteID1.Text = "Change Site ID";
            this.btnChangeSiteID1.UseVisualStyleBackColor = true;
            this.btnChangeSiteID1.Click += new System.EventHandler(this.btnChangeSiteID1_Click);
            // 
            // btnClearAll1
            // 
            this.btnClearAll1.Location = new System.Drawing.Point(280, 19);
            this.btnClearAll1.Name = "btnClearAll1";
            this.btnClearAll1.Size = new System.Drawing.Size(100, 23);
            this.btnClearAll1.TabIndex = 3;
            this.btnClearAll1.Text = "Clear All";
            this.btnClearAll1.UseVisualStyleBackColor = true;
            this.btnClearAll1.Click += new System.EventHandler(this.btnClearAll1_Click);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.MD_ActuatorPnl0_Site1);
            this.groupBox4.Location = new System.Drawing.Point(8, 55);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(175, 180);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Actuator";
            // 
            // MD_ActuatorPnl0_Site1
            // 
            this.MD_ActuatorPnl0_Site1.Location = new System.Drawing.Point(9, 19);
            this.MD_ActuatorPnl0_Site1.Name = "MD_ActuatorPnl0_Site1";
            this.MD_ActuatorPnl0_Site1.Size = new System.Drawing.Size(157, 154);
            this.MD_ActuatorPnl0_Site1.TabIndex = 0;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.MD_SensorPnl3_Site1);
            this.groupBox5.Controls.Add(this.MD_SensorPnl2_Site1);
            this.groupBox5.Controls.Add(this.MD_SensorPnl1_Site1);
            this.groupBox5.Controls.Add(this.MD_SensorPnl0_Site1);
            this.groupBox5.Location = new System.Drawing.Point(190, 55);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(670, 180);
            this.groupBox5.TabIndex = 5;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Sensors";
            // 
            // MD_SensorPnl3_Site1
            // 
            this.MD_SensorPnl3_Site1.Location = new System.Drawing.Point(498, 19);
            this.MD_SensorPnl3_Site1.Name = "MD_SensorPnl3_Site1";
            this.MD_SensorPnl3_Site1.Size = new System.Drawing.Size(157, 154);
            this.MD_SensorPnl3_Site1.TabIndex = 0;
            // 
            // MD_SensorPnl2_Site1
            // 
            this.MD_SensorPnl2_Site1.Location = new System.Drawing.Point(335, 19);
            this.MD_SensorPnl2_Site1.Name = "MD_SensorPnl2_Site1";
            this.MD_SensorPnl2_Site1.Size = new System.Drawing.Size(157, 154);
            this.MD_SensorPnl2_Site1.TabIndex = 1;
            // 
            // MD_SensorPnl1_Site1
            // 
            this.MD_SensorPnl1_Site1.Location = new System.Drawing.Point(172, 19);
            this.MD_SensorPnl1_Site1.Name = "MD_SensorPnl1_Site1";
            this.MD_SensorPnl1_Site1.Size = new System.Drawing.Size(157, 154);
            this.MD_SensorPnl1_Site1.TabIndex = 2;
            // 
            // MD_SensorPnl0_Site1
            // 
            this.MD_SensorPnl0_Site1.Location = new System.Drawing.Point(9, 19);
            this.MD_SensorPnl0_Site1.Name = "MD_SensorPnl0_Site1";
            this.MD_SensorPnl0_Site1.Size = new System.Drawing.Size(157, 154);
            this.MD_SensorPnl0_Site1.TabIndex = 3;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.gbSite3);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(938, 881);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Site 3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // gbSite3
            // 
            this.gbSite3.Controls.Add(this.lblSiteID2);
            this.gbSite3.Controls.Add(this.txtSiteID2);
            this.gbSite3.Controls.Add(this.btnChangeSiteID2);
            this.gbSite3.Controls.Add(this.btnClearAll2);
            this.gbSite3.Controls.Add(this.groupBox7);
            this.gbSite3.Controls.Add(this.groupBox8);
            this.gbSite3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSite3.Location = new System.Drawing.Point(3, 3);
            this.gbSite3.Name = "gbSite3";
            this.gbSite3.Size = new System.Drawing.Size(932, 875);
            this.gbSite3.TabIndex = 0;
            this.gbSite3.TabStop = false;
            this.gbSite3.Text = "Site 3";
            // 
            // lblSiteID2
            // 
            this.lblSiteID2.AutoSize = true;
            this.lblSiteID2.Location = new System.Drawing.Point(8, 24);
            this.lblSiteID2.Name = "lblSiteID2";
            this.lblSiteID2.Size = new System.Drawing.Size(42, 13);
            this.lblSiteID2.Text = "Site ID";
            // 
            // txtSiteID2
            // 
            this.txtSiteID2.Location = new System.Drawing.Point(60, 21);
            this.txtSiteID2.Name = "txtSiteID2";
            this.txtSiteID2.Size = new System.Drawing.Size(100, 20);
            this.txtSiteID2.TabIndex = 1;
            // 
            // btnChangeSiteID2
            // 
            this.btnChangeSiteID2.Location = new System.Drawing.Point(170, 19);
            this.btnChangeSiteID2.Name = "btnChangeSiteID2";
            this.btnChangeSiteID2.Size = new System.Drawing.Size(100, 23);
            this.btnChangeSiteID2.TabIndex = 2;
            this.btnChangeSiteID2.Text = "Change Site ID";
            this.btnChangeSiteID2.UseVisualStyleBackColor = true;
            this.btnChangeSiteID2.Click += new System.EventHandler(this.btnChangeSiteID2_Click);
            // 
            // btnClearAll2
            // 
            this.btnClearAll2.Location = new System.Drawing.Point(280, 19);
            this.btnClearAll2.Name = "btnClearAll2";
            this.btnClearAll2.Size = new System.Drawing.Size(100, 23);
            this.btnClearAll2.TabIndex = 3;
            this.btnClearAll2.Text = "Clear All";
            this.btnClearAll2.UseVisualStyleBackColor = true;
            this.btnClearAll2.Click += new System.EventHandler(this.btnClearAll2_Click);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.MD_ActuatorPnl0_Site2);
            this.groupBox7.Location = new System.Drawing.Point(8, 55);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(175, 180);
            this.groupBox7.TabIndex = 4;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Actuator";
            // 
            // MD_ActuatorPnl0_Site2
            // 
            this.MD_ActuatorPnl0_Site2.Location = new System.Drawing.Point(9, 19);
            this.MD_ActuatorPnl0_Site2.Name = "MD_ActuatorPnl0_Site2";
            this.MD_ActuatorPnl0_Site2.Size = new System.Drawing.Size(157, 154);
            this.MD_ActuatorPnl0_Site2.TabIndex = 0;
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.MD_SensorPnl3_Site2);
            this.groupBox8.Controls.Add(this.MD_SensorPnl2_Site2);
            this.groupBox8.Controls.Add(this.MD_SensorPnl1_Site2);
            this.groupBox8.Controls.Add(this.MD_SensorPnl0_Site2);
            this.groupBox8.Location = new System.Drawing.Point(190, 55);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(670, 180);
            this.groupBox8.TabIndex = 5;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "Sensors";
            // 
            // MD_SensorPnl3_Site2
            // 
            this.MD_SensorPnl3_Site2.Location = new System.Drawing.Point(498, 19);
            this.MD_SensorPnl3_Site2.Name = "MD_SensorPnl3_Site2";
            this.MD_SensorPnl3_Site2.Size = new System.Drawing.Size(157, 154);
            this.MD_SensorPnl3_Site2.TabIndex = 0;
            // 
            // MD_SensorPnl2_Site2
            // 
            this.MD_SensorPnl2_Site2.Location = new System.Drawing.Point(335, 19);
            this.MD_SensorPnl2_Site2.Name = "MD_SensorPnl2_Site2";
            this.MD_SensorPnl2_Site2.Size = new System.Drawing.Size(157, 154);
            this.MD_SensorPnl2_Site2.TabIndex = 1;
            // 
            // MD_SensorPnl1_Site2
            // 
            this.MD_SensorPnl1_Site2.Location = new System.Drawing.Point(172, 19);
            this.MD_SensorPnl1_Site2.Name = "MD_SensorPnl1_Site2";
            this.MD_SensorPnl1_Site2.Size = new System.Drawing.Size(157, 154);
            this.MD_SensorPnl1_Site2.TabIndex = 2;
            // 
            // MD_SensorPnl0_Site2
            // 
            this.MD_SensorPnl0_Site2.Location = new System.Drawing.Point(9, 19);
            this.MD_SensorPnl0_Site2.Name = "MD_SensorPnl0_Site2";
            this.MD_SensorPnl0_Site2.Size = new System.Drawing.Size(157, 154);
            this.MD_SensorPnl0_Site2.TabIndex = 3;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.gbSite4);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(938, 881);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Site 4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // gbSite4
            // 
            this.gbSite4.Controls.Add(this.lblSiteID3);
            this.gbSite4.Controls.Add(this.txtSiteID3);
            this.gbSite4.Controls.Add(this.btnChangeSiteID3);
            this.gbSite4.Controls.Add(this.btnClearAll3);
            this.gbSite4.Controls.Add(this.groupBox10);
            this.gbSite4.Controls.Add(this.groupBox11);
            this.gbSite4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSite4.Location = new System.Drawing.Point(3, 3);
            this.gbSite4.Name = "gbSite4";
            this.gbSite4.Size = new System.Drawing.Size(932, 875);
            this.gbSite4.TabIndex = 0;
            this.gbSite4.TabStop = false;
            this.gbSite4.Text = "Site 4";
            // 
            // lblSiteID3
            // 
            this.lblSiteID3.AutoSize = true;
            this.lblSiteID3.Location = new System.Drawing.Point(8, 24);
            this.lblSiteID3.Name = "lblSiteID3";
            this.lblSiteID3.Size = new System.Drawing.Size(42, 13);
            this.lblSiteID3.Text = "Site ID";
            // 
            // txtSiteID3
            // 
            this.txtSiteID3.Location = new System.Drawing.Point(60, 21);
            this.txtSiteID3.Name = "txtSiteID3";
            this.txtSiteID3.Size = new System.Drawing.Size(100, 20);
            this.txtSiteID3.TabIndex = 1;
            // 
            // btnChangeSiteID3
            // 
            this.btnChangeSiteID3.Location = new System.Drawing.Point(170, 19);
            this.btnChangeSiteID3.Name = "btnChangeSiteID3";
            this.btnChangeSiteID3.Size = new System.Drawing.Size(100, 23);
            this.btnChangeSiteID3.TabIndex = 2;
            this.btnChangeSiteID3.Text = "Change Site ID";
            this.btnChangeSiteID3.UseVisualStyleBackColor = true;
            this.btnChangeSiteID3.Click += new System.EventHandler(this.btnChangeSiteID3_Click);
            // 
            // btnClearAll3
            // 
            this.btnClearAll3.Location = new System.Drawing.Point(280, 19);
            this.btnClearAll3.Name = "btnClearAll3";
            this.btnClearAll3.Size = new System.Drawing.Size(100, 23);
            this.btnClearAll3.TabIndex = 3;
            this.btnClearAll3.Text = "Clear All";
            this.btnClearAll3.UseVisualStyleBackColor = true;
            this.btnClearAll3.Click += new System.EventHandler(this.btnClearAll3_Click);
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.MD_ActuatorPnl0_Site3);
            this.groupBox10.Location = new System.Drawing.Point(8, 55);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(175, 180);
            this.groupBox10.TabIndex = 4;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Actuator";
            // 
            // MD_ActuatorPnl0_Site3
            // 
            this.MD_ActuatorPnl0_Site3.Location = new System.Drawing.Point(9, 19);
            this.MD_ActuatorPnl0_Site3.Name = "MD_ActuatorPnl0_Site3";
            this.MD_ActuatorPnl0_Site3.Size = new System.Drawing.Size(157, 154);
            this.MD_ActuatorPnl0_Site3.TabIndex = 0;
            // 
            // groupBox11
            // 
            this.groupBox11.Controls.Add(this.MD_SensorPnl3_Site3);
            this.groupBox11.Controls.Add(this.MD_SensorPnl2_Site3);
            this.groupBox11.Controls.Add(this.MD_SensorPnl1_Site3);
            this.groupBox11.Controls.Add(this.MD_SensorPnl0_Site3);
            this.groupBox11.Location = new System.Drawing.Point(190, 55);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(670, 180);
            this.groupBox11.TabIndex = 5;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Sensors";
            // 
            // MD_SensorPnl3_Site3
            // 
            this.MD_SensorPnl3_Site3.Location = new System.Drawing.Point(498, 19);
            this.MD_SensorPnl3_Site3.Name = "MD_SensorPnl3_Site3";
            this.MD_SensorPnl3_Site3.Size = new System.Drawing.Size(157, 154);
            this.MD_SensorPnl3_Site3.TabIndex = 0;
            // 
            // MD_SensorPnl2_Site3
            // 
            this.MD_SensorPnl2_Site3.Location = new System.Drawing.Point(335, 19);
            this.MD_SensorPnl2_Site3.Name = "MD_SensorPnl2_Site3";
            this.MD_SensorPnl2_Site3.Size = new System.Drawing.Size(157, 154);
            this.MD_SensorPnl2_Site3.TabIndex = 1;
            // 
            // MD_SensorPnl1_Site3
            // 
            this.MD_SensorPnl1_Site3.Location = new System.Drawing.Point(172, 19);
            this.MD_SensorPnl1_Site3.Name = "MD_SensorPnl1_Site3";
            this.MD_SensorPnl1_Site3.Size = new System.Drawing.Size(157, 154);
            this.MD_SensorPnl1_Site3.TabIndex = 2;
            // 
            // MD_SensorPnl0_Site3
            // 
            this.MD_SensorPnl0_Site3.Location = new System.Drawing.Point(9, 19);
            this.MD_SensorPnl0_Site3.Name = "MD_SensorPnl0_Site3";
            this.MD_SensorPnl0_Site3.Size = new System.Drawing.Size(157, 154);
            this.MD_SensorPnl0_Site3.TabIndex = 3;
            // 
            // PowerAnalysis
            // 
            this.PowerAnalysis.Controls.Add(this.numericUpDown1);
            this.PowerAnalysis.Controls.Add(this.power_analysis_chart);
            this.PowerAnalysis.Location = new System.Drawing.Point(4, 22);
            this.PowerAnalysis.Name = "PowerAnalysis";
            this.PowerAnalysis.Padding = new System.Windows.Forms.Padding(3);
            this.PowerAnalysis.Size = new System.Drawing.Size(952, 913);
            this.PowerAnalysis.TabIndex = 11;
            this.PowerAnalysis.Text = "Power Analysis";
            this.PowerAnalysis.UseVisualStyleBackColor = true;
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new System.Drawing.Point(6, 6);
            this.numericUpDown1.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericUpDown1.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new System.Drawing.Size(120, 20);
            this.numericUpDown1.TabIndex = 0;
            this.numericUpDown1.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numericUpDown1.ValueChanged += new System.EventHandler(this.numericUpDown1_ValueChanged);
            // 
            // power_analysis_chart
            // 
            this.power_analysis_chart.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            chartArea3.Name = "ChartArea1";
            this.power_analysis_chart.ChartAreas.Add(chartArea3);
            chartArea4.Name = "ChartArea2";
            this.power_analysis_chart.ChartAreas.Add(chartArea4);
            legend3.Name = "Legend1";
            this.power_analysis_chart.Legends.Add(legend3);
            series2.ChartArea = "ChartArea1";
            series2.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series2.Legend = "Legend1";
            series2.Name = "Acceleration";
            this.power_analysis_chart.Series.Add(series2);
            series3.ChartArea = "ChartArea1";
            series3.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series3.Legend = "Legend1";
            series3.Name = "Velocity";
            this.power_analysis_chart.Series.Add(series3);
            series4.ChartArea = "ChartArea2";
            series4.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series4.Legend = "Legend1";
            series4.Name = "Power";
            this.power_analysis_chart.Series.Add(series4);
            series5.ChartArea = "ChartArea2";
            series5.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
            series5.Legend = "Legend1";
            series5.Name = "Energy";
            this.power_analysis_chart.Series.Add(series5);
            this.power_analysis_chart.Location = new System.Drawing.Point(6, 32);
            this.power_analysis_chart.Name = "power_analysis_chart";
            this.power_analysis_chart.Size = new System.Drawing.Size(940, 875);
            this.power_analysis_chart.TabIndex = 1;
            this.power_analysis_chart.Text = "power_analysis_chart";
            // 
            // tabLocalAddrList
            // 
            this.tabLocalAddrList.Controls.Add(this.splitContainer22);
            this.tabLocalAddrList.Location = new System.Drawing.Point(4, 22);
            this.tabLocalAddrList.Name = "tabLocalAddrList";
            this.tabLocalAddrList.Padding = new System.Windows.Forms.Padding(3);
            this.tabLocalAddrList.Size = new System.Drawing.Size(952, 913);
            this.tabLocalAddrList.TabIndex = 12;
            this.tabLocalAddrList.Text = "Routing Table";
            this.tabLocalAddrList.UseVisualStyleBackColor = true;
            // 
            // splitContainer22
            // 
            this.splitContainer22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer22.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer22.IsSplitterFixed = true;
            this.splitContainer22.Location = new System.Drawing.Point(3, 3);
            this.splitContainer22.Name = "splitContainer22";
            this.splitContainer22.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer22.Panel1
            // 
            this.splitContainer22.Panel1.Controls.Add(this.btnRP_Refresh);
            // 
            // splitContainer22.Panel2
            // 
            this.splitContainer22.Panel2.Controls.Add(this.dataGridView2);
            this.splitContainer22.Size = new System.Drawing.Size(946, 907);
            this.splitContainer22.SplitterDistance = 34;
            this.splitContainer22.TabIndex = 0;
            // 
            // btnRP_Refresh
            // 
            this.btnRP_Refresh.Location = new System.Drawing.Point(3, 5);
            this.btnRP_Refresh.Name = "btnRP_Refresh";
            this.btnRP_Refresh.Size = new System.Drawing.Size(90, 23);
            this.btnRP_Refresh.TabIndex = 0;
            this.btnRP_Refresh.Text = "Refresh";
            this.btnRP_Refresh.UseVisualStyleBackColor = true;
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.RP_DID,
            this.RP_DNAME,
            this.RP_SID,
            this.RP_SName,
            this.RP_LA,
            this.RP_NHA});
            this.dataGridView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView2.Location = new System.Drawing.Point(0, 0);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.ReadOnly = true;
            this.dataGridView2.Size = new System.Drawing.Size(946, 869);
            this.dataGridView2.TabIndex = 1;
            // 
            // RP_DID
            // 
            this.RP_DID.HeaderText = "Device ID";
            this.RP_DID.Name = "RP_DID";
            this.RP_DID.ReadOnly = true;
            this.RP_DID.Width = 120;
            // 
            // RP_DNAME
            // 
            this.RP_DNAME.HeaderText = "Device Name";
            this.RP_DNAME.Name = "RP_DNAME";
            this.RP_DNAME.ReadOnly = true;
            this.RP_DNAME.Width = 120;
            // 
            // RP_SID
            // 
            this.RP_SID.HeaderText = "Site ID";
            this.RP_SID.Name = "RP_SID";
            this.RP_SID.ReadOnly = true;
            this.RP_SID.Width = 120;
            // 
            // RP_SName
            // 
            this.RP_SName.HeaderText = "Site Name";
            this.RP_SName.Name = "RP_SName";
            this.RP_SName.ReadOnly = true;
            this.RP_SName.Width = 120;
            // 
            // RP_LA
            // 
            this.RP_LA.HeaderText = "Local Address";
            this.RP_LA.Name = "RP_LA";
            this.RP_LA.ReadOnly = true;
            this.RP_LA.Width = 120;
            // 
            // RP_NHA
            // 
            this.RP_NHA.HeaderText = "Next Hop Address";
            this.RP_NHA.Name = "RP_NHA";
            this.RP_NHA.ReadOnly = true;
            this.RP_NHA.Width = 120;
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = "toolStripButton2";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslStatus,
            this.tspbProgressBar});
            this.statusStrip1.Location = new System.Drawing.Point(0, 963);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1264, 22);
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsslStatus
            // 
            this.tsslStatus.Name = "tsslStatus";
            this.tsslStatus.Size = new System.Drawing.Size(1147, 17);
            this.tsslStatus.Spring = true;
            this.tsslStatus.Text = "Ready";
            this.tsslStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tspbProgressBar
            // 
            this.tspbProgressBar.Name = "tspbProgressBar";
            this.tspbProgressBar.Size = new System.Drawing.Size(100, 16);
            this.tspbProgressBar.Visible = false;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SourceToolStripMenuItem,
            this.DataToolStripMenuItem,
            this.deviceToolStripMenuItem,
            this.accountsToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1264, 24);
            this.menuStrip1.TabIndex = 4;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // SourceToolStripMenuItem
            // 
            this.SourceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ServerToolStripMenuItem,
            this.localToolStripMenuItem});
            this.SourceToolStripMenuItem.Name = "SourceToolStripMenuItem";
            this.SourceToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.SourceToolStripMenuItem.Text = "&Source";
            // 
            // ServerToolStripMenuItem
            // 
            this.ServerToolStripMenuItem.Name = "ServerToolStripMenuItem";
            this.ServerToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.ServerToolStripMenuItem.Text = "Server Login Settings";
            this.ServerToolStripMenuItem.Click += new System.EventHandler(this.ServerToolStripMenuItem_Click);
            // 
            // localToolStripMenuItem
            // 
            this.localToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addNewToolStripMenuItem,
            this.openToolStripMenuItem,
            this.defaultToolStripMenuItem});
            this.localToolStripMenuItem.Name = "localToolStripMenuItem";
            this.localToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.localToolStripMenuItem.Text = "Local Database";
            // 
            // addNewToolStripMenuItem
            // 
            this.addNewToolStripMenuItem.Name = "addNewToolStripMenuItem";
            this.addNewToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.addNewToolStripMenuItem.Text = "New...";
            this.addNewToolStripMenuItem.Click += new System.EventHandler(this.addNewToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.openToolStripMenuItem.Text = "Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // defaultToolStripMenuItem
            // 
            this.defaultToolStripMenuItem.Name = "defaultToolStripMenuItem";
            this.defaultToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.defaultToolStripMenuItem.Text = "Default";
            this.defaultToolStripMenuItem.Click += new System.EventHandler(this.defaultToolStripMenuItem_Click);
            // 
            // DataToolStripMenuItem
            // 
            this.DataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportToolStripMenuItem,
            this.fileToolStripMenuItem1,
            this.exportSensorListToolStripMenuItem,
            this.importSensorListToolStripMenuItem,
            this.exportSensorListToolStripMenuItem1,
            this.selectToolStripMenuItem1,
            this.deleteOneToolStripMenuItem});
            this.DataToolStripMenuItem.Name = "DataToolStripMenuItem";
            this.DataToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.DataToolStripMenuItem.Text = "&Data";
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tableToolStripMenuItem,
            this.manualToolStripMenuItem1,
            this.serverToolStripMenuItem1});
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.exportToolStripMenuItem.Text = "Export";
            // 
            // tableToolStripMenuItem
            // 
            this.tableToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.inMemoryToolStripMenuItem,
            this.serverQueryToolStripMenuItem});
            this.tableToolStripMenuItem.Name = "tableToolStripMenuItem";
            this.tableToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.tableToolStripMenuItem.Text = "To Table";
            // 
            // inMemoryToolStripMenuItem
            // 
            this.inMemoryToolStripMenuItem.Name = "inMemoryToolStripMenuItem";
            this.inMemoryToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.inMemoryToolStripMenuItem.Text = "In Memory";
            this.inMemoryToolStripMenuItem.Click += new System.EventHandler(this.inMemoryToolStripMenuItem_Click);
            // 
            // serverQueryToolStripMenuItem
            // 
            this.serverQueryToolStripMenuItem.Name = "serverQueryToolStripMenuItem";
            this.serverQueryToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.serverQueryToolStripMenuItem.Text = "Server Query";
            this.serverQueryToolStripMenuItem.Click += new System.EventHandler(this.serverQueryToolStripMenuItem_Click);
            // 
            // manualToolStripMenuItem1
            // 
            this.manualToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectedToolStripMenuItem,
            this.allToolStripMenuItem});
            this.manualToolStripMenuItem1.Name = "manualToolStripMenuItem1";
            this.manualToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.manualToolStripMenuItem1.Text = "To Excel";
            // 
            // selectedToolStripMenuItem
            // 
            this.selectedToolStripMenuItem.Name = "selectedToolStripMenuItem";
            this.selectedToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.selectedToolStripMenuItem.Text = "Selected Devices";
            this.selectedToolStripMenuItem.Click += new System.EventHandler(this.selectedToolStripMenuItem_Click);
            // 
            // allToolStripMenuItem
            // 
            this.allToolStripMenuItem.Name = "allToolStripMenuItem";
            this.allToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.allToolStripMenuItem.Text = "All Devices";
            this.allToolStripMenuItem.Click += new System.EventHandler(this.allToolStripMenuItem_Click);
            // 
            // serverToolStripMenuItem1
            // 
            this.serverToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nowToolStripMenuItem});
            this.serverToolStripMenuItem1.Name = "serverToolStripMenuItem1";
            this.serverToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.serverToolStripMenuItem1.Text = "To Server";
            this.serverToolStripMenuItem1.Visible = false;
            // 
            // nowToolStripMenuItem
            // 
            this.nowToolStripMenuItem.Name = "nowToolStripMenuItem";
            this.nowToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.nowToolStripMenuItem.Text = "Now";
            // 
            // fileToolStripMenuItem1
            // 
            this.fileToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectedDeviceToolStripMenuItem,
            this.allDevicesToolStripMenuItem});
            this.fileToolStripMenuItem1.Name = "fileToolStripMenuItem1";
            this.fileToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.fileToolStripMenuItem1.Text = "Clear Data";
            this.fileToolStripMenuItem1.Click += new System.EventHandler(this.fileToolStripMenuItem1_Click);
            // 
            // selectedDeviceToolStripMenuItem
            // 
            this.selectedDeviceToolStripMenuItem.Name = "selectedDeviceToolStripMenuItem";
            this.selectedDeviceToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.selectedDeviceToolStripMenuItem.Text = "Selected Device";
            this.selectedDeviceToolStripMenuItem.Click += new System.EventHandler(this.selectedDeviceToolStripMenuItem_Click);
            // 
            // allDevicesToolStripMenuItem
            // 
            this.allDevicesToolStripMenuItem.Name = "allDevicesToolStripMenuItem";
            this.allDevicesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.allDevicesToolStripMenuItem.Text = "All Devices";
            this.allDevicesToolStripMenuItem.Click += new System.EventHandler(this.allDevicesToolStripMenuItem_Click);
            // 
            // exportSensorListToolStripMenuItem
            // 
            this.exportSensorListToolStripMenuItem.Name = "exportSensorListToolStripMenuItem";
            this.exportSensorListToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.exportSensorListToolStripMenuItem.Text = "Export Sensor List...";
            this.exportSensorListToolStripMenuItem.Click += new System.EventHandler(this.exportSensorListToolStripMenuItem_Click);
            // 
            // importSensorListToolStripMenuItem
            // 
            this.importSensorListToolStripMenuItem.Name = "importSensorListToolStripMenuItem";
            this.importSensorListToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.importSensorListToolStripMenuItem.Text = "Import Sensor List...";
            this.importSensorListToolStripMenuItem.Click += new System.EventHandler(this.importSensorListToolStripMenuItem_Click);
            // 
            // exportSensorListToolStripMenuItem1
            // 
            this.exportSensorListToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.appendToolStripMenuItem});
            this.exportSensorListToolStripMenuItem1.Name = "exportSensorListToolStripMenuItem1";
            this.exportSensorListToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.exportSensorListToolStripMenuItem1.Text = "Export Site Sensor List";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.newToolStripMenuItem.Text = "New File";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // appendToolStripMenuItem
            // 
            this.appendToolStripMenuItem.Name = "appendToolStripMenuItem";
            this.appendToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.appendToolStripMenuItem.Text = "Append To File";
            this.appendToolStripMenuItem.Click += new System.EventHandler(this.appendToolStripMenuItem_Click);
            // 
            // selectToolStripMenuItem1
            // 
            this.selectToolStripMenuItem1.Name = "selectToolStripMenuItem1";
            this.selectToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.selectToolStripMenuItem1.Text = "Select";
            this.selectToolStripMenuItem1.Visible = false;
            this.selectToolStripMenuItem1.Click += new System.EventHandler(this.selectToolStripMenuItem1_Click);
            // 
            // deleteOneToolStripMenuItem
            // 
            this.deleteOneToolStripMenuItem.Name = "deleteOneToolStripMenuItem";
            this.deleteOneToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.deleteOneToolStripMenuItem.Text = "Delete One";
            this.deleteOneToolStripMenuItem.Visible = false;
            this.deleteOneToolStripMenuItem.Click += new System.EventHandler(this.deleteOneToolStripMenuItem_Click);
            // 
            // deviceToolStripMenuItem
            // 
            this.deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.propertiesToolStripMenuItem1,
            this.uploadToolStripMenuItem,
            this.airUpdateToolStripMenuItem,
            this.remoteConfigurationToolStripMenuItem});
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            this.deviceToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.deviceToolStripMenuItem.Text = "D&evice";
            // 
            // propertiesToolStripMenuItem1
            // 
            this.propertiesToolStripMenuItem1.Name = "propertiesToolStripMenuItem1";
            this.propertiesToolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.propertiesToolStripMenuItem1.Text = "Properties";
            this.propertiesToolStripMenuItem1.Click += new System.EventHandler(this.propertiesToolStripMenuItem1_Click);
            // 
            // uploadToolStripMenuItem
            // 
            this.uploadToolStripMenuItem.Name = "uploadToolStripMenuItem";
            this.uploadToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.uploadToolStripMenuItem.Text = "Edit Properties";
            this.uploadToolStripMenuItem.Click += new System.EventHandler(this.uploadToolStripMenuItem_Click);
            // 
            // airUpdateToolStripMenuItem
            // 
            this.airUpdateToolStripMenuItem.Name = "airUpdateToolStripMenuItem";
            this.airUpdateToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.airUpdateToolStripMenuItem.Text = "Air Update";
            this.airUpdateToolStripMenuItem.Click += new System.EventHandler(this.airUpdateToolStripMenuItem_Click);
            // 
            // remoteConfigurationToolStripMenuItem
            // 
            this.remoteConfigurationToolStripMenuItem.Enabled = false;
            this.remoteConfigurationToolStripMenuItem.Name = "remoteConfigurationToolStripMenuItem";
            this.remoteConfigurationToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.remoteConfigurationToolStripMenuItem.Text = "Remote Configuration";
            this.remoteConfigurationToolStripMenuItem.Click += new System.EventHandler(this.remoteConfigurationToolStripMenuItem_Click);
            // 
            // accountsToolStripMenuItem
            // 
            this.accountsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.emailsToolStripMenuItem,
            this.signUPToolStripMenuItem,
            this.registerationToolStripMenuItem,
            this.alertGenerationToolStripMenuItem});
            this.accountsToolStripMenuItem.Name = "accountsToolStripMenuItem";
            this.accountsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.accountsToolStripMenuItem.Text = "&Accounts";
            // 
            // emailsToolStripMenuItem
            // 
            this.emailsToolStripMenuItem.Name = "emailsToolStripMenuItem";
            this.emailsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.emailsToolStripMenuItem.Text = "Emails";
            this.emailsToolStripMenuItem.Click += new System.EventHandler(this.emailsToolStripMenuItem_Click);
            // 
            // signUPToolStripMenuItem
            // 
            this.signUPToolStripMenuItem.Name = "signUPToolStripMenuItem";
            this.signUPToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.signUPToolStripMenuItem.Text = "Sign Up";
            this.signUPToolStripMenuItem.Click += new System.EventHandler(this.signUPToolStripMenuItem_Click);
            // 
            // registerationToolStripMenuItem
            // 
            this.registerationToolStripMenuItem.Enabled = false;
            this.registerationToolStripMenuItem.Name = "registerationToolStripMenuItem";
            this.registerationToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.registerationToolStripMenuItem.Text = "Registration";
            this.registerationToolStripMenuItem.Click += new System.EventHandler(this.registerationToolStripMenuItem_Click);
            // 
            // alertGenerationToolStripMenuItem
            // 
            this.alertGenerationToolStripMenuItem.Enabled = false;
            this.alertGenerationToolStripMenuItem.Name = "alertGenerationToolStripMenuItem";
            this.alertGenerationToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.alertGenerationToolStripMenuItem.Text = "Alert Generation";
            this.alertGenerationToolStripMenuItem.Click += new System.EventHandler(this.alertGenerationToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.preferencesToolStripMenuItem});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.settingsToolStripMenuItem.Text = "Se&ttings";
            this.settingsToolStripMenuItem.Visible = false;
            // 
            // preferencesToolStripMenuItem
            // 
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.preferencesToolStripMenuItem.Text = "Preferences";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.brimeDexManualToolStripMenuItem,
            this.quickStartToolStripMenuItem,
            this.bridgeMapToolStripMenuItem,
            this.toolStripMenuItem1,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.helpToolStripMenuItem.Text = "&Help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // brimeDexManualToolStripMenuItem
            // 
            this.brimeDexManualToolStripMenuItem.Name = "brimeDexManualToolStripMenuItem";
            this.brimeDexManualToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.brimeDexManualToolStripMenuItem.Text = "BrimeDex Manual";
            this.brimeDexManualToolStripMenuItem.Click += new System.EventHandler(this.brimeDexManualToolStripMenuItem_Click);
            // 
            // quickStartToolStripMenuItem
            // 
            this.quickStartToolStripMenuItem.Name = "quickStartToolStripMenuItem";
            this.quickStartToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.quickStartToolStripMenuItem.Text = "Quick Start";
            this.quickStartToolStripMenuItem.Click += new System.EventHandler(this.quickStartToolStripMenuItem_Click);
            // 
            // bridgeMapToolStripMenuItem
            // 
            this.bridgeMapToolStripMenuItem.Name = "bridgeMapToolStripMenuItem";
            this.bridgeMapToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.bridgeMapToolStripMenuItem.Text = "Bridge Map";
            this.bridgeMapToolStripMenuItem.Click += new System.EventHandler(this.bridgeMapToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(180, 22);
            this.toolStripMenuItem1.Text = "Check For Updates";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.aboutToolStripMenuItem.Text = "About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // frmDemoDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1264, 985);
            this.Controls.Add(this.spectrum_analysis_cursor_image);
            this.Controls.Add(this.power_analysys_cursor_image);
            this.Controls.Add(this.splitContainer4);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmDemoDisplay";
            this.Text = "BrimeDex";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDemoDisplay_FormClosing);
            this.Load += new System.EventHandler(this.frmDemoDisplay_Load);
            this.Resize += new System.EventHandler(this.frmDemoDisplay_Resize);
            this.cmsSensorProperties.ResumeLayout(false);
            this.cmsCurveRemove.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spectrum_analysis_cursor_image)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.power_analysys_cursor_image)).EndInit();
            this.splitContainer4.Panel1.ResumeLayout(false);
            this.splitContainer4.Panel2.ResumeLayout(false);
            this.splitContainer4.ResumeLayout(false);
            this.splitContainer9.Panel1.ResumeLayout(false);
            this.splitContainer9.Panel1.PerformLayout();
            this.splitContainer9.Panel2.ResumeLayout(false);
            this.splitContainer9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.splitContainer10.Panel1.ResumeLayout(false);
            this.splitContainer10.Panel2.ResumeLayout(false);
            this.splitContainer10.ResumeLayout(false);
            this.gbDataSource.ResumeLayout(false);
            this.gbDataSource.PerformLayout();
            this.splitContainer7.Panel1.ResumeLayout(false);
            this.splitContainer7.Panel2.ResumeLayout(false);
            this.splitContainer7.ResumeLayout(false);
            this.gbSiteSelection.ResumeLayout(false);
            this.gbSerialPort.ResumeLayout(false);
            this.splitContainer8.Panel1.ResumeLayout(false);
            this.splitContainer8.Panel2.ResumeLayout(false);
            this.splitContainer8.ResumeLayout(false);
            this.gbTimeRange.ResumeLayout(false);
            this.gbTimeRange.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udWindowSize)).EndInit();
            this.splitContainer13.Panel1.ResumeLayout(false);
            this.splitContainer13.Panel2.ResumeLayout(false);
            this.splitContainer13.ResumeLayout(false);
            this.gbDisplayFilter.ResumeLayout(false);
            this.gbDisplayFilter.PerformLayout();
            this.gbSensorList.ResumeLayout(false);
            this.splitContainer14.Panel1.ResumeLayout(false);
            this.splitContainer14.Panel2.ResumeLayout(false);
            this.splitContainer14.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgSensorList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgQuantity)).EndInit();
            this.tcMainPanel.ResumeLayout(false);
            this.tabGraph.ResumeLayout(false);
            this.tabGraph.PerformLayout();
            this.splitContainer5.Panel1.ResumeLayout(false);
            this.splitContainer5.Panel2.ResumeLayout(false);
            this.splitContainer5.ResumeLayout(false);
            this.splitContainer6.Panel1.ResumeLayout(false);
            this.splitContainer6.Panel2.ResumeLayout(false);
            this.splitContainer6.ResumeLayout(false);
            this.gbCurve.ResumeLayout(false);
            this.gbCurve.PerformLayout();
            this.gbAxisRange.ResumeLayout(false);
            this.gbAxisRange.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udLeftAxisMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udLeftAxisMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udLeftAxisTick)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udRightAxisMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udRightAxisMin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udRightAxisTick)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabTable.ResumeLayout(false);
            this.splitContainer15.Panel1.ResumeLayout(false);
            this.splitContainer15.Panel2.ResumeLayout(false);
            this.splitContainer15.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMyTabCtrl1DataTable)).EndInit();
            this.tabQuery.ResumeLayout(false);
            this.tabQuery.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGeneralTable)).EndInit();
            this.tabStatistics.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgImportedStreams)).EndInit();
            this.tabSpectrumAnalysys.ResumeLayout(false);
            this.superTabSpectrumAnalysys.ResumeLayout(false);
            this.CompareSpectrums.ResumeLayout(false);
            this.splitContainer16.Panel1.ResumeLayout(false);
            this.splitContainer16.Panel1.PerformLayout();
            this.splitContainer16.Panel2.ResumeLayout(false);
            this.splitContainer16.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spectrum_analysis_chart)).EndInit();
            this.tabRainFlowAnalysis.ResumeLayout(false);
            this.splitContainer_RFC_1.Panel1.ResumeLayout(false);
            this.splitContainer_RFC_1.Panel2.ResumeLayout(false);
            this.splitContainer_RFC_1.ResumeLayout(false);
            this.groupBox_RFC_1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox_RFC_2.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numUD_RFC_CutOff)).EndInit();
            this.groupBox_RFC_3.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chartRainFlowCounting)).EndInit();
            this.tabPageReportGenerator.ResumeLayout(false);
            this.splitContainer17.Panel1.ResumeLayout(false);
            this.splitContainer17.Panel2.ResumeLayout(false);
            this.splitContainer17.ResumeLayout(false);
            this.splitContainer19.Panel1.ResumeLayout(false);
            this.splitContainer19.Panel2.ResumeLayout(false);
            this.splitContainer19.ResumeLayout(false);
            this.splitContainer21.Panel1.ResumeLayout(false);
            this.splitContainer21.Panel1.PerformLayout();
            this.splitContainer21.Panel2.ResumeLayout(false);
            this.splitContainer21.ResumeLayout(false);
            this.toolStripReportGenerate.ResumeLayout(false);
            this.toolStripReportGenerate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewReportList)).EndInit();
            this.splitContainer20.Panel1.ResumeLayout(false);
            this.splitContainer20.Panel1.PerformLayout();
            this.splitContainer20.Panel2.ResumeLayout(false);
            this.splitContainer20.ResumeLayout(false);
            this.gbUnitSetting.ResumeLayout(false);
            this.gbUnitSetting.PerformLayout();
            this.splitContainer18.Panel1.ResumeLayout(false);
            this.splitContainer18.Panel2.ResumeLayout(false);
            this.splitContainer18.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tabPageLab.ResumeLayout(false);
            this.splitContainer12.Panel1.ResumeLayout(false);
            this.splitContainer12.Panel1.PerformLayout();
            this.splitContainer12.Panel2.ResumeLayout(false);
            this.splitContainer12.ResumeLayout(false);
            this.tabPageStatus.ResumeLayout(false);
            this.splitContainer11.Panel1.ResumeLayout(false);
            this.splitContainer11.Panel2.ResumeLayout(false);
            this.splitContainer11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewStatus)).EndInit();
            this.tabMotionDetection.ResumeLayout(false);
            this.MotionDetectionPanel.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.gbSite1.ResumeLayout(false);
            this.gbSite1.PerformLayout();
            this.gbActuator.ResumeLayout(false);
            this.gbMD_Sensors1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.gbSite2.ResumeLayout(false);
            this.gbSite2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.gbSite3.ResumeLayout(false);
            this.gbSite3.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.gbSite4.ResumeLayout(false);
            this.gbSite4.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.groupBox11.ResumeLayout(false);
            this.PowerAnalysis.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.power_analysis_chart)).EndInit();
            this.tabLocalAddrList.ResumeLayout(false);
            this.splitContainer22.Panel1.ResumeLayout(false);
            this.splitContainer22.Panel2.ResumeLayout(false);
            this.splitContainer22.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
