/*
 * Builds the main display form. The long field list holds its controls: chart toolbars, four
 * motion-detection site tabs, and the statistics, report and rainflow tabs. It also holds a few
 * public static workers, a static thread and a static int that other code can reach without an
 * instance. The constructor creates the controls, stores the caller's argument and account in the
 * static Constants class, prepares the charts, then wires three background workers. It then starts
 * the update-file check at once and shows its status in the status strip. The wiring in
 * init_progress_bar has to come before that start.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlServerCe;
using System.Windows.Forms.DataVisualization.Charting;
using System.Threading;
using System.IO.Ports;              //for serialPort
using NSAllClasses;                 // AllClasses
using System.Data.Common;
using Ionic.Zip;
using NSAirUpdate;                  // AirUpdate
using System.Net.Http;
using System.Text.Json;
using DocumentFormat.OpenXml.Bibliography;
using DataTable = System.Data.DataTable;
using BrimeDex;
using NSMotionDT;

namespace NSDemoDisplay
{
    public partial class frmDemoDisplay : Form
    {
        /// <summary>
        /// These five workers are static, so every instance of the form and any other class share
        /// the same five references; nothing here creates them, so each is null until assigned.
        /// </summary>
        public static BackgroundWorker StatisticsProcessStreams_worker;
        public static BackgroundWorker StatisticsScatterPlot_worker;
        public static BackgroundWorker StatisticsDynamicAnalysisPlot_worker;
        public static BackgroundWorker StatisticsReconstructionPlot_worker;
        public static BackgroundWorker StatisticsCSPDPlot_worker;
        /// <summary>
        /// Static and shared across instances; it holds 0, the int default, until some code assigns
        /// it.
        /// </summary>
        public static int excel_export_option;
        /// <summary>
        /// Static thread reference shared by all instances; it is null until a thread is assigned
        /// to it.
        /// </summary>
        public static Thread serial_port_thread;
        private bool lDoingcmbxSiteName;
        private bool lDoingcmbxSiteID;
        private IContainer components;
        /// <summary>
        /// Timer is written with its full namespace because System.Threading is also imported and
        /// has its own Timer, which would make the short name ambiguous and fail to compile.
        /// </summary>
        private System.Windows.Forms.Timer PlotTimer;
        /// <summary>
        /// None of the control fields below has an initializer, so each stays null until assigned;
        /// the constructor calls InitializeComponent before it touches any of them.
        /// </summary>
        private GroupBox gbSensorList;
        private DataGridView dgQuantity;
        private DataGridView dgSensorList;
        private GroupBox gbDataSource;
        private RadioButton rbUSBSink;
        private NumericUpDown udLeftAxisMax;
        private NumericUpDown udLeftAxisMin;
        private GroupBox gbSiteSelection;
        private GroupBox gbSerialPort;
        private ComboBox cmbxSiteName;
        private GroupBox gbTimeRange;
        private RadioButton rbTimeRangeCustom;
        private Label lblTo;
        private Label lblFrom;
        private DateTimePicker dateTimePickerFrom;
        private RadioButton rbTimeRangeWeek;
        private RadioButton rbTimeRangeMonth;
        private System.Windows.Forms.Timer FormLoadTimer;
        private RadioButton rblocal;
        private ContextMenuStrip cmsSensorProperties;
        private ToolStripMenuItem propertiesToolStripMenuItem;
        private RadioButton rbServer;
        private ToolStripButton bindingNavigatorAddNewItem;
        private ToolStripLabel bindingNavigatorCountItem;
        private ToolStripButton bindingNavigatorDeleteItem;
        private ToolStripButton bindingNavigatorMoveFirstItem;
        private ToolStripButton bindingNavigatorMovePreviousItem;
        private ToolStripSeparator bindingNavigatorSeparator;
        private ToolStripTextBox bindingNavigatorPositionItem;
        private ToolStripSeparator bindingNavigatorSeparator1;
        private ToolStripButton bindingNavigatorMoveNextItem;
        private ToolStripButton bindingNavigatorMoveLastItem;
        private ToolStripSeparator bindingNavigatorSeparator2;
        private ToolStripButton accountsBindingNavigatorSaveItem;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem SourceToolStripMenuItem;
        private ToolStripMenuItem ServerToolStripMenuItem;
        private ToolStripMenuItem localToolStripMenuItem;
        private ToolStripMenuItem DataToolStripMenuItem;
        private ToolStripMenuItem exportToolStripMenuItem;
        private ToolStripMenuItem selectToolStripMenuItem1;
        private ToolStripMenuItem deleteOneToolStripMenuItem;
        private ComboBox cmbxSiteID;
        private GroupBox gbDisplayFilter;
        private TextBox txtDeviceNumFiltered;
        private Label label5;
        private TextBox txtDeviceNumAll;
        private Label label1;
        private Label label4;
        private ComboBox cmbxFilter;
        private Button btnGo;
        private Button btnPlayPause;
        private Button btnSerialConfig;
        private Button btnOpenClosePort;
        private ToolStripMenuItem accountsToolStripMenuItem;
        private ToolStripMenuItem emailsToolStripMenuItem;
        private ToolStripMenuItem signUPToolStripMenuItem;
        private ToolStripMenuItem deviceToolStripMenuItem;
        private DateTimePicker dateTimePickerTo;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem brimeDexManualToolStripMenuItem;
        private ToolStripMenuItem quickStartToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Timer LicenseTimer;
        private PictureBox pictureBox1;
        private Label label2;
        private Button btnChangeWinSize;
        private NumericUpDown udWindowSize;
        private PictureBox pictureBox3;
        private Label lblTalraToText;
        private ToolStripMenuItem registerationToolStripMenuItem;
        private ToolStripMenuItem airUpdateToolStripMenuItem;
        private System.Windows.Forms.Timer AirUpdateDelay_timer;
        private ToolStripMenuItem bridgeMapToolStripMenuItem;
        private ToolTip CursorToolTip;
        private ContextMenuStrip cmsCurveRemove;
        private ToolStripMenuItem CurveRemovetoolStripMenuItem1;
        private ToolTip tltpFileOpen;
        private ToolStripMenuItem fileToolStripMenuItem1;
        private ToolStripMenuItem selectedDeviceToolStripMenuItem;
        private ToolStripMenuItem allDevicesToolStripMenuItem;
        private ToolStripMenuItem tableToolStripMenuItem;
        private ToolStripMenuItem serverQueryToolStripMenuItem;
        private ToolStripMenuItem inMemoryToolStripMenuItem;
        private ToolStripMenuItem propertiesToolStripMenuItem1;
        private ToolStripMenuItem serverToolStripMenuItem1;
        private ToolStripMenuItem nowToolStripMenuItem;
        private ToolStripMenuItem manualToolStripMenuItem1;
        private ToolStripMenuItem selectedToolStripMenuItem;
        private ToolStripMenuItem allToolStripMenuItem;
        private ComboBox cmbxDownSampleRate;
        private ToolTip toolTip_NoOpenComPortForAirUpdate;
        private DataGridViewTextBoxColumn Quantity;
        private Label label6;
        private NotifyIcon notifyIcon2;
        private Label lblSignInOut;
        private NotifyIcon notifyIcon1;
        private System.Windows.Forms.Timer setup_timer;
        private PictureBox spectrum_analysis_cursor_image;
        private ToolStripMenuItem uploadToolStripMenuItem;
        /// <summary>
        /// These three status-strip members are public rather than private, so code outside this
        /// class can change the status text and progress bar directly.
        /// </summary>
        public StatusStrip statusStrip1;
        public ToolStripStatusLabel tsslStatus;
        public ToolStripProgressBar tspbProgressBar;
        private ToolStripMenuItem CurveApplyFilter;
        private ToolStripMenuItem CurveRemoveFilter;
        private ToolStripMenuItem removeOutliersToolStripMenuItem;
        private DataGridViewTextBoxColumn SenSpotName;
        private ToolStripMenuItem Annotation;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem remoteConfigurationToolStripMenuItem;
        private ToolStripMenuItem textToolStripMenuItem;
        private ToolStripMenuItem verticalToolStripMenuItem1;
        private ToolStripMenuItem horizontalLineToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem;
        private PictureBox power_analysys_cursor_image;
        private DataGridViewTextBoxColumn SensorName;
        private DataGridViewTextBoxColumn SensorID;
        private DataGridViewTextBoxColumn SensorType;
        private ToolStripMenuItem addNewToolStripMenuItem;
        private ToolStripMenuItem defaultToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private SplitContainer splitContainer4;
        private SplitContainer splitContainer9;
        private SplitContainer splitContainer10;
        private SplitContainer splitContainer7;
        private SplitContainer splitContainer8;
        private SplitContainer splitContainer13;
        private SplitContainer splitContainer14;
        private SplitContainer splitContainer15;
        private NumericUpDown udRightAxisMin;
        private NumericUpDown udRightAxisMax;
        private Label lblLeftAxisMax;
        private Label lblLeftAxisMin;
        private Label lblRightAxisMax;
        private Label lblRightAxisMin;
        private SplitContainer splitContainer5;
        private SplitContainer splitContainer6;
        private ToolStripMenuItem alertGenerationToolStripMenuItem;
        private TabControl tcMainPanel;
        private TabPage tabGraph;
        private Panel chat_panel;
        private GroupBox gbAxisRange;
        private RadioButton rbAxisRangingManual;
        private RadioButton rbAxisRangingAuto;
        private GroupBox gbCurve;
        private RadioButton rbRightAxis;
        private RadioButton rbLeftAxis;
        private ToolStrip toolStrip1;
        private ToolStripButton tsbAddLevels;
        private ToolStripButton tsbAddChart;
        private ToolStripButton tsbRefresh;
        private ToolStripButton tsbRemoveChart;
        private ToolStripButton tsbRemoveAll;
        private ToolStripButton tsbZoomIn;
        private ToolStripButton tsbZoomOut;
        private ToolStripButton tsbBacColor;
        private ToolStripButton tsbNavigateToFirst;
        private ToolStripButton tsbNavigateback;
        private ToolStripButton tsbEqualSpread;
        private ToolStripButton tsbNavigateForward;
        private ToolStripButton tsbNavigateToLast;
        private ToolStripButton tsbFilter;
        private ToolStripButton tsbRemoveTrend;
        private ToolStripButton tsbRemoveOutlier;
        private ToolStripButton tsbSpikes;
        private ToolStripButton tsbFilterOption;
        private ToolStripButton tsbleftAxis;
        private ToolStripButton tsbRightAxis;
        private ToolStripButton tsbAutoAxisRange;
        private ToolStripButton tsbManualAxisRange;
        private ToolStripButton tsbSpectrumAnalysis;
        private ToolStripButton tsbSaveFigure;
        private ToolStripButton Subplot;
        private ToolStripButton tsbColorMode;
        private ToolStripButton power_accel;
        private ToolStripButton ts_find_points;
        private Button btnRSTMax;
        private TabPage tabTable;
        private Button btnCopyToClipborad;
        private DataGridView dgvMyTabCtrl1DataTable;
        private TabPage tabMotionDetection;
        private TabControl MotionDetectionPanel;
        private TabPage tabPage1;
        private GroupBox gbSite1;
        private Button btnClearAll0;
        private Button btnChangeSiteID0;
        private Label lblSiteID0;
        private TextBox txtSiteID0;
        private GroupBox gbActuator;
        /// <summary>
        /// Each of the four site tabs repeats the same set of controls: a site-ID box with change
        /// and clear buttons, one actuator panel and four sensor panels. The suffixes _Site0 to
        /// _Site3 tie each panel to its tab.
        /// </summary>
        private MotionDTPnl MD_ActuatorPnl0_Site0;
        private GroupBox gbMD_Sensors1;
        private MotionDTPnl MD_SensorPnl3_Site0;
        private MotionDTPnl MD_SensorPnl2_Site0;
        private MotionDTPnl MD_SensorPnl1_Site0;
        private MotionDTPnl MD_SensorPnl0_Site0;
        private TabPage tabPage2;
        private GroupBox gbSite2;
        private Button btnClearAll1;
        private Button btnChangeSiteID1;
        private Label lblSiteID1;
        private TextBox txtSiteID1;
        private GroupBox groupBox4;
        private MotionDTPnl MD_ActuatorPnl0_Site1;
        private GroupBox groupBox5;
        private MotionDTPnl MD_SensorPnl3_Site1;
        private MotionDTPnl MD_SensorPnl2_Site1;
        private MotionDTPnl MD_SensorPnl1_Site1;
        private MotionDTPnl MD_SensorPnl0_Site1;
        private TabPage tabPage3;
        private GroupBox gbSite3;
        private Button btnClearAll2;
        private Button btnChangeSiteID2;
        private Label lblSiteID2;
        private TextBox txtSiteID2;
        private GroupBox groupBox7;
        private MotionDTPnl MD_ActuatorPnl0_Site2;
        private GroupBox groupBox8;
        private MotionDTPnl MD_SensorPnl3_Site2;
        private MotionDTPnl MD_SensorPnl2_Site2;
        private MotionDTPnl MD_SensorPnl1_Site2;
        private MotionDTPnl MD_SensorPnl0_Site2;
        private TabPage tabPage4;
        private GroupBox gbSite4;
        private Button btnClearAll3;
        private Button btnChangeSiteID3;
        private Label lblSiteID3;
        private TextBox txtSiteID3;
        private GroupBox groupBox10;
        private MotionDTPnl MD_ActuatorPnl0_Site3;
        private GroupBox groupBox11;
        private MotionDTPnl MD_SensorPnl3_Site3;
        private MotionDTPnl MD_SensorPnl2_Site3;
        private MotionDTPnl MD_SensorPnl1_Site3;
        private MotionDTPnl MD_SensorPnl0_Site3;
        private TabPage tabQuery;
        private ComboBox cmbxCalculation;
        private Label lblCalculationResult;
        private Button btnQueryClear;
        private Label btnQueryReportText;
        private Label lblQueryReport;
        private Button btnQueryRefresh;
        private DataGridView dgvGeneralTable;
        private TabPage tabSerialPort;
        private TabPage tabStatistics;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private SplitContainer splitContainer3;
        private Panel panel2;
        private Button buttonSowdata;
        private Button btn_import_senspot_stream;
        private Button btn_analysis_options;
        private Button btn_reset_analysis;
        private Button btn_remove_selected_stream;
        private Button btn_start_processing;
        private DataGridView dgImportedStreams;
        /// <summary>
        /// The imported-streams grid has a check-box column for selecting a stream and another for
        /// removing its offset, with the text columns between them holding the device ID, name,
        /// type and quantity of each row.
        /// </summary>
        private DataGridViewCheckBoxColumn Selected_Chkbx;
        private DataGridViewTextBoxColumn DID;
        private DataGridViewTextBoxColumn NameofSenspot;
        private DataGridViewTextBoxColumn Type;
        private DataGridViewTextBoxColumn Quant;
        private DataGridViewCheckBoxColumn RemoveOffset;
        private RichTextBox richtxtStat;
        private TabPage PowerAnalysis;
        private NumericUpDown numericUpDown1;
        private Chart power_analysis_chart;
        private TabPage tabPageReportGenerator;
        private SplitContainer splitContainer17;
        private SplitContainer splitContainer19;
        private SplitContainer splitContainer21;
        private CheckBox checkBoxShowGraph;
        private CheckBox checkBoxSavedata;
        private DataGridView dataGridViewReportList;
        private SplitContainer splitContainer18;
        private DataGridView dataGridView1;
        /// <summary>
        /// Columns of the statistics result grid: a note, the device ID, sample size, then mean,
        /// standard deviation, variance, min, max, median, range and sigma range.
        /// </summary>
        private DataGridViewTextBoxColumn note;
        private DataGridViewTextBoxColumn DeviceID;
        private DataGridViewTextBoxColumn Sizee;
        private DataGridViewTextBoxColumn mean;
        private DataGridViewTextBoxColumn std;
        /// <summary>
        /// The @ prefix lets the identifier be written as var; the field's name is simply var.
        /// </summary>
        private DataGridViewTextBoxColumn @var;
        private DataGridViewTextBoxColumn min;
        private DataGridViewTextBoxColumn max;
        private DataGridViewTextBoxColumn median;
        private DataGridViewTextBoxColumn range;
        private DataGridViewTextBoxColumn sigma_range;
        private TabPage tabPageStatus;
        private SplitContainer splitContainer11;
        private ComboBox comboBoxLimitStatusLog;
        private Button buttonShowStatusLogs;
        private Button buttonUpdatestatus;
        private TabPage tabPageLab;
        private SplitContainer splitContainer12;
        private Button button1;
        private Label label11;
        private Label label10;
        private ComboBox comboBoxIndicator;
        private ComboBox comboBoxTimeFrame;
        private ToolStripButton toolStripButton2;
        private DataGridView dataGridViewStatus;
        private SuperTabControl stcAnalysis;
        private TabPage tabSpectrumAnalysys;
        private SuperTabControl superTabSpectrumAnalysys;
        private TabPage CompareSpectrums;
        private SplitContainer splitContainer16;
        private Chart spectrum_analysis_chart;
        private Button reset_spectrum_graphs;
        private CheckBox chkbxLogdisplay;
        private CheckBox chkbxLiveSpectrum;
        private Button button2;
        private Label label13;
        private Label label12;
        private MaskedTextBox maskedTextBoxMaxFreq;
        private MaskedTextBox maskedTextBoxMinFreq;
        private Label label14;
        private MaskedTextBox maskedTextBoxMinDFTLen;
        private ToolStripMenuItem exportSensorListToolStripMenuItem;
        private ToolStripMenuItem importSensorListToolStripMenuItem;
        private ToolStripMenuItem exportSensorListToolStripMenuItem1;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem appendToolStripMenuItem;
        private TabPage tabRainFlowAnalysis;
        private SplitContainer splitContainer_RFC_1;
        private GroupBox groupBox_RFC_1;
        private Button btn_Rainflow_start;
        private NumericUpDown udLeftAxisTick;
        private Label lblLeftAxisTick;
        private NumericUpDown udRightAxisTick;
        private Label lblRightAxisTick;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox textBoxRainflowParameter;
        private ComboBox cmbxRainflowSetting;
        private ComboBox cmbxRainflowMode;
        private Chart chartRainFlowCounting;
        private Label label_RFC_3;
        private TextBox textBoxRainFlowYMod;
        private GroupBox groupBox_RFC_2;
        private Label label_RFC_7;
        private TableLayoutPanel tableLayoutPanel2;
        private GroupBox groupBox_RFC_3;
        private TableLayoutPanel tableLayoutPanel3;
        private Label label_RFC_9;
        private Label label_RFC_8;
        private Button btn_RFC_addDF1;
        private Button btn_RFC_addDF2;
        private Button btn_Rainflow_export;
        private NumericUpDown numUD_RFC_CutOff;
        private Label label3;
        private RadioButton btn_RFC_Metirc;
        private RadioButton btn_RFC_Imperial;
        private Label label_RFC_YModUnit;
        private Label label_RFC_YModUnit2;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem preferencesToolStripMenuItem;
        private CheckBox chbxReportGenSync;
        /// <summary>
        /// Unlike the static workers at the top, this export worker is a private instance field, so
        /// each form has its own.
        /// </summary>
        private BackgroundWorker SyncExport_ExcelGenWorker;
        private SplitContainer splitContainer20;
        private Label lblUnitSetting1;
        private ComboBox cmbxUnitSettingSelect;
        private GroupBox gbUnitSetting;
        private CheckBox chbxUnitSysMetric;
        private CheckBox chbxUnitSysImperial;
        /// <summary>
        /// Report-list columns: a check box for graphing, two name/ID/quantity groups where the ID
        /// and quantity use drop-down cells, a From/To text pair, and drop-down interval, two
        /// filter and graph-type cells.
        /// </summary>
        private DataGridViewCheckBoxColumn GraphChecked;
        private DataGridViewTextBoxColumn Name1;
        private DataGridViewComboBoxColumn ID1;
        private DataGridViewComboBoxColumn Quantity1;
        private DataGridViewTextBoxColumn Name2;
        private DataGridViewComboBoxColumn ID2;
        private DataGridViewComboBoxColumn Quantity2;
        private DataGridViewTextBoxColumn From;
        private DataGridViewTextBoxColumn To;
        private DataGridViewComboBoxColumn Interval;
        private DataGridViewComboBoxColumn Filter1;
        private DataGridViewComboBoxColumn Filter2;
        private DataGridViewComboBoxColumn GraphType;
        private ToolStrip toolStripReportGenerate;
        private ToolStripButton tsbAddSelectedToExport;
        private ToolStripButton tsbDeleteSelectedFromExport;
        private ToolStripButton tsbStartExporting;
        private ToolStripButton tsbEditChart;
        private TabPage tabLocalAddrList;
        private SplitContainer splitContainer22;
        private Button btnRP_Refresh;
        private DataGridView dataGridView2;
        /// <summary>
        /// Columns of the local address grid, pairing each device ID and name with a sensor ID and
        /// name and two address values.
        /// </summary>
        private DataGridViewTextBoxColumn RP_DID;
        private DataGridViewTextBoxColumn RP_DNAME;
        private DataGridViewTextBoxColumn RP_SID;
        private DataGridViewTextBoxColumn RP_SName;
        private DataGridViewTextBoxColumn RP_LA;
        private DataGridViewTextBoxColumn RP_NHA;
        private ToolStripButton tsbExportToFile;
        private ToolStripButton tsbImportFromTemplate;

        /// <summary>
        /// Field initializers run before the constructor body, so this list and the two fields
        /// after it already exist when the constructor calls init_charts.
        /// </summary>
        public List<Chart> main_charts = new List<Chart>();
        /// <summary>
        /// A separate chart-properties object is created for each form instance when the form is
        /// constructed.
        /// </summary>
        private BrimeDexCharts graph_properties = new BrimeDexCharts();
        /// <summary>
        /// Starts empty for each form instance; the element type is AllClasses.QuantityDataStream,
        /// reached through the imported NSAllClasses namespace.
        /// </summary>
        private List<AllClasses.QuantityDataStream> SynchronizedStreams = new List<AllClasses.QuantityDataStream>();
        private Chart ReportChart = new Chart();    // Report Genearator에서 보여질 차트.

        /// <summary>
        /// The argument supplies the signed-in account and is kept in the static Constants class,
        /// so the rest of the program can read it after the constructor returns.
        /// </summary>
        public frmDemoDisplay(DemoDisplayInputArg Arg)
        {
            // Must come first: every control field is null until this call creates it, and the
            // lines below use the timer, the progress bar and the status label.
            InitializeComponent();
            // Constants.Account is static, so constructing a second form replaces the account that
            // every reader sees.
            Constants.Account = Arg.Account;
            // A Windows Forms timer raises Tick through the UI message loop, so the first tick
            // cannot arrive while this constructor is still running on that thread. By the time it
            // fires, Constants.Arg below is already set.
            FormLoadTimer.Enabled = true;
            // Stored before the helper calls that follow, so any of them that reads Constants.Arg
            // sees this form's argument.
            Constants.Arg = Arg;
            ChangeVisualConmponentInDemoDisplayIfNecessary();
            // Charts are prepared before the workers are wired. init_progress_bar has to run
            // before the RunWorkerAsync call below, otherwise the check would start with no DoWork
            // or progress handlers attached.
            init_charts();
            init_progress_bar();
            // The bar is shown and the status text set before the check starts, so the user sees
            // "Checking Updates" while the worker runs on a pool thread and the constructor
            // returns at once.
            tspbProgressBar.Visible = true;
            tsslStatus.Text = "Checking Updates";
            // Starts the update-file check in the background. RunWorkerAsync throws
            // InvalidOperationException if this worker is already busy, which cannot happen on
            // this first start. Its progress and completion handlers run on the UI thread that
            // started it.
            UpdateSetUpFileCheck_worker.RunWorkerAsync();
        }

        /// <summary>
        /// Attaches the event handlers and sets the progress and cancel flags on three workers.
        /// Each += adds another subscription, so this must run only once per form; a second call
        /// would make every handler run twice per event.
        /// </summary>
        private void init_progress_bar()
        {
            // The install worker gets its DoWork, completion and progress handlers here. This
            // method does not start it.
            installUpdateNow_worker.DoWork += new DoWorkEventHandler(installUpdateNow_DoWork);
            installUpdateNow_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(installUpdateNow_RunWorkerCompleted);
            // ReportProgress throws unless WorkerReportsProgress is true, and CancelAsync throws
            // unless WorkerSupportsCancellation is true, so both flags are set before any handler
            // can call those methods.
            installUpdateNow_worker.WorkerReportsProgress = true;
            installUpdateNow_worker.WorkerSupportsCancellation = true;
            installUpdateNow_worker.ProgressChanged += new ProgressChangedEventHandler(installUpdateNow_worker_ProgressChanged);

            // This is the worker the constructor starts right after this method returns, so its
            // flags and handlers have to be in place here.
            UpdateSetUpFileCheck_worker.WorkerReportsProgress = true;
            UpdateSetUpFileCheck_worker.WorkerSupportsCancellation = true;
            UpdateSetUpFileCheck_worker.ProgressChanged += new ProgressChangedEventHandler(UpdateSetUpFileCheck_worker_ProgressChanged);
            // DoWork runs on a pool thread, so work inside it must reach controls through
            // ReportProgress or the completion handler, both of which are raised back on the UI
            // thread.
            UpdateSetUpFileCheck_worker.DoWork += new DoWorkEventHandler(UpdateSetUpFileCheck_DoWork);
            UpdateSetUpFileCheck_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(UpdateSetUpFileCheck_RunWorkerCompleted);

            // The Excel export worker is wired the same way, with both flags set and its three
            // handlers attached, but it is left idle until some other code starts it.
            ExcelExport_worker.WorkerReportsProgress = true;
            ExcelExport_worker.WorkerSupportsCancellation = true;
            ExcelExport_worker.ProgressChanged += new ProgressChangedEventHandler(ExcelExport_worker_ProgressChanged);
            ExcelExport_worker.DoWork += new DoWorkEventHandler(ExcelExport_worker_DoWork);
            ExcelExport_worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ExcelExport_worker_RunWorkerCompleted);
        }
    }
}
