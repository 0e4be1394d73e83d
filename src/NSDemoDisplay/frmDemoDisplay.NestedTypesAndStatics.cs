/*
 * Declares the nested types and static state that the demo display form shares across its partial
 * files. Plotting runs through SeriesList, a fixed table of fifteen PlotSeriesClass slots in which
 * a SensorDID of 0 marks a free slot. PlotIfActive walks a chart's series and draws each active
 * slot from its sensor's data stream, while slots that are inactive or belong to another chart are
 * hidden or freed. PlotLevels turns stored alert thresholds into coloured levels tied to the left
 * or right axis. Motion-detection devices go through MDSiteList, four fixed sites, each with four
 * sensor panels and one actuator panel; an incoming hex ID is bound to the panel that already
 * holds it or to the first free one. Most of this state sits in public static fields, so
 * DemoSeriesList, MotionDTSiteList and the mutable members of Constants are shared by every caller
 * rather than passed around.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Net.NetworkInformation;
using Ionic.Zip;

using NSAllClasses;
using static NSAllClasses.AllClasses;
using NSAccounts;
using NSDataBaseAccess;
using NSSerialTerminal;
using MySql.Data.MySqlClient;


using BrimeDex;
using NSAirUpdate;
using NSMotionDT;


namespace NSDemoDisplay
	{
        public partial class frmDemoDisplay : Form
        {
            
            


            /// <summary>
            /// Start-up argument bundle for the form. A new instance carries a freshly constructed
            /// account and the local operation mode.
            /// </summary>
            public class DemoDisplayInputArg
            {
                public frmAccounts.Account_C Account;
                public int OperationMode; //Local or Online
                public DemoDisplayInputArg()
                {
                    this.Account = new frmAccounts.Account_C();
                    // Local mode (0) is the default. Constants.Arg is built through this
                    // constructor, so code that never sets OperationMode runs in local mode.
                    this.OperationMode = Constants.DemoDisplay_local_MODE;
                }
            }





            /// <summary>
            /// Process-wide mutable state kept in static fields, so every form instance and
            /// background worker reads and writes the same values.
            /// </summary>
            public static class Variables
            {
                public static int SelectedDataSource;

                public static double CursorCordX;
                public static double CursorCordY;
                public static bool UserIsAuthenticated = false;
                public static DateTime Current_DateTimeRange = DateTime.Now;

                /// <summary>
                /// One shared MySQL connection, command and reader slot. They start null and must
                /// be created before any use.
                /// </summary>
                public static MySqlConnection conn = null;
                public static MySqlCommand cmd = null;
                public static MySqlDataReader reader = null;

                public static string Current_DeviceID_hx = null;

                public static int SeriesIndxToRemove = 11;

            }




            public static partial class Constants
            {
                /// <summary>
                /// Codes stored in DemoDisplayInputArg.OperationMode. Local is 0 and is the value
                /// the constructor assigns.
                /// </summary>
                public const int DemoDisplay_local_MODE = 0;
                public const int DemoDisplay_Online_MODE = 1;

                /// <summary>
                /// Number of leading characters that IsCompatibleWithLeftAxis and
                /// IsCompatibleWithRightAxis compare when deciding whether a quantity can share an
                /// axis. A quantity name shorter than this is compared over its own length.
                /// </summary>
                public const int StrLenToMatchForCompatibility = 4;


                /// <summary>
                /// Returned by GetWindowLen when the window text is null or empty.
                /// </summary>
                public const uint DefaultWindowInSec = 180;
                public const uint MaxSensorNum = 1000;
                /// <summary>
                /// These limits size the panel arrays of MotionDetectionSite and the site array of
                /// MDSiteList, and they bound their loops. The Find methods return the limit itself
                /// as their not-found value, so changing a limit changes both the array size and
                /// that sentinel.
                /// </summary>
                public const int MaxNumMotionDTSensorInOneSite = 4;
                public const uint MaxNumMotionDTActuatorInOneSite = 1;
                public const uint MaxNumMotionDTDeviceInOneSite = 5;
                public const uint MaxNumMotionDTSites = 4;
                public const uint MaxSyncQuantityAvaiableForOneSensor = 10;
                public const uint MaxAsyncQuantityAvaiableForOneSensor = 2;
                /// <summary>
                /// Length of SeriesList.Series and the upper bound of every loop over it.
                /// FirstAvaiableSeriesIndx returns this value (15) when no slot is free.
                /// </summary>
                public const uint MaxSeriesNum = 15;

                public const uint MaxNumOfSitesToShowHere = 50;


                public const uint MaxSyncDataVectorLength = 10000000; //10M
                public const uint MaxAsyncDataVectorLength = 1000000; //1M


                /// <summary>
                /// Unlike the const members above, these static fields are mutable and shared by
                /// the whole application.
                /// </summary>
                public static String USERNAME = "";
                public static String PASSWORD = "";
                public static DemoDisplayInputArg Arg = new DemoDisplayInputArg();

                public const double YAXIS_RANGE_STEP_FRACTION = 0.05;
                public const double XAXIS_RANGE_STEP_FRACTION = 0.05;

                public const int MAX_SITE_NUM_OWNED_BY_ONE_PERSON = 100;
                public const int PrecisionInRounding = 3;


                public const uint PAUL_CRACK_SENSOR_AA_AA_A4_01 = 0xaaaaa401;
                public const uint PAUL_CRACK_SENSOR_AA_AA_A4_02 = 0xaaaaa402;
                public const uint PAUL_MMC_SENSOR_AA_AA_A4_08 = 0xaaaaa408;
                public const uint PAUL_MMC_SENSOR_AA_AA_A4_09 = 0xaaaaa409;
                public const uint TELNOZA_MMC_SENSOR_01_02_05_09 = 0x010205_09;



                public const uint PAUL_Strain_SENSOR_AA_AA_A3_03 = 0xaaaaa303;


                public const uint MARCUS_CRACK_SENSOR_AA_AA_AB_04 = 0xAAAAAB04; //LVDT SHM


                public static bool tltpFileOpen_Flag = false;



                /// <summary>
                /// Account whose USERNAME PlotLevels.getAndVerifyLevels passes to the alert-level
                /// query.
                /// </summary>
                public static frmAccounts.Account_C Account = new frmAccounts.Account_C();

       

                public static String MotionDTPnl_Focus_DID_hex = "";
                public static uint MotionDTPnl_Focus_DataFormat = 0;

                public static bool LisenceTooltipIsOpen = false;
                
                public static bool DoNotRunDateTimeEventHandler = false;
                public static bool DoNotRuncmbxSiteIDEventHandler = false;

                public static uint MaxSensorNumToBeShownDemoDisplay = 150;


                public static int DownSampleRate = 0;

                public static int ColorMode = 0;

                /// <summary>
                /// The data-source codes are static fields, not const, so they cannot serve as
                /// switch case labels, and any code may reassign them.
                /// </summary>
                public static int REMOTE_DATA_SOURCE = 1;
                public static int LOCAL_DATA_SOURCE = 2;
                public static int LIVE_DATA_SOURCE = 3;

                // export mode

                public const int EXCEL_EXPORT_SELECTED = 0x00;
                /// <summary>
                /// Export and statistics mode codes are distinct small integers. SYNC is 0x07 while
                /// 0x04 to 0x06 belong to the statistics modes, so a new code must avoid every
                /// value from 0x00 to 0x07.
                /// </summary>
                public const int EXCEL_EXPORT_ALL = 0x01;
                public const int EXCEL_EXPORT_GRAPH = 0x02;
                public const int EXCEL_EXPORT_REPORT = 0x03;
                public const int EXCEL_EXPORT_SYNC = 0x07;
                public const int STATISTICS_PROCESS_STREAMS = 0x04;

                public const int STATISTICS_PLOT_SCATTER = 0x05;

                public const int STATISTICS_DYNAMIC_ANALYSIS = 0x06;



            }



            /// <summary>
            /// Groups the motion-detection panels of one site. A device is bound to a slot by
            /// writing its DID and this site's SID into the panel's device record. An empty SID is
            /// what marks a slot as free.
            /// </summary>
            public class MotionDetectionSite
            {
                public String SiteID
                { get; set; }

                /// <summary>
                /// Sized by MaxNumMotionDTSensorInOneSite (4) and
                /// MaxNumMotionDTActuatorInOneSite (1); the index loops assume these lengths.
                /// </summary>
                MotionDTPnl[] Sensors = new MotionDTPnl[Constants.MaxNumMotionDTSensorInOneSite];
                /// <summary>
                /// Both arrays start with null slots. Panels are placed with the
                /// Assign...PanelToSite methods, and the finder methods skip null slots.
                /// </summary>
                MotionDTPnl[] Actuators = new MotionDTPnl[Constants.MaxNumMotionDTActuatorInOneSite];


                /// <summary>
                /// The ID given here is what MDSiteList.FindIndxOfSite compares ordinally.
                /// </summary>
                public MotionDetectionSite(String AssignedSiteID)
                {
                    SiteID = AssignedSiteID;
                }


                /// <summary>
                /// PanelIndx must be below 4 for sensors and below 1 for actuators, or the array
                /// store throws IndexOutOfRangeException.
                /// </summary>
                public void AssignSensorPanelToSite(MotionDTPnl AssignedSensor, int PanelIndx)
                {
                    Sensors[PanelIndx] = AssignedSensor;
                }

                public void AssignActuatorPanelToSite(MotionDTPnl AssignedSensor, int PanelIndx)
                {
                    Actuators[PanelIndx] = AssignedSensor;
                }



                /// <summary>
                /// A slot counts as free when its panel exists and its device SID is empty, so a
                /// null slot is never returned. Returns 4, the array length, when every slot is
                /// either taken or null.
                /// </summary>
                public int FindFirstAvaiableSensorIndx()
                {
                    for (int i = 0; i < Constants.MaxNumMotionDTSensorInOneSite; i++)
                    {
                        if (Sensors[i] != null)
                        {
                            if (  Sensors[i].OneMDDevice.SID_in_Hex.Length == 0)
                            {
                                return i;
                            }
                        }
                    }
                    return (Constants.MaxNumMotionDTSensorInOneSite); //Not avaiable, so return an impossible value
                }


                /// <summary>
                /// Applies the same rule to the single actuator slot. Returns 0 if that panel
                /// exists with an empty SID, otherwise 1.
                /// </summary>
                public int FindFirstAvaiableActuatorIndx()
                {
                    for (int i = 0; i < Constants.MaxNumMotionDTActuatorInOneSite; i++)
                    {
                        if (Actuators[i] != null)
                        {
                            if (Actuators[i].OneMDDevice.SID_in_Hex.Length == 0)
                            {
                                return i;
                            }
                        }
                    }
                    return ((int)Constants.MaxNumMotionDTActuatorInOneSite); //Not avaiable, so return an impossible value
                }




                /// <summary>
                /// Matches on the device DID with an ordinal, case-sensitive comparison, not on the
                /// SID used by the free-slot search. Returns 4 when no panel holds that DID.
                /// </summary>
                public int FindIndxOfSensorFromHexID(String Sensor_Hex_ID)
                {
                    for (int i = 0; i < Constants.MaxNumMotionDTSensorInOneSite; i++)
                    {
                        if (Sensors[i] != null)
                        {
                            if (Sensor_Hex_ID.Equals(Sensors[i].OneMDDevice.DID_in_Hex, StringComparison.Ordinal))
                            {
                                return i;
                            }
                        }
                    }

                    return (Constants.MaxNumMotionDTSensorInOneSite); //Not avaiable, so return an impossible value
                }



                


                /// <summary>
                /// Same DID match over the actuator array. Returns 1 when no actuator panel holds
                /// that DID.
                /// </summary>
                public int FindIndxOfActuatorFromHexID(String Actuator_Hex_ID)
                {
                    for (int i = 0; i < Constants.MaxNumMotionDTActuatorInOneSite; i++)
                    {
                        if (Actuators[i] != null)
                        {
                            if (Actuator_Hex_ID.Equals(Actuators[i].OneMDDevice.DID_in_Hex, StringComparison.Ordinal))
                            {
                                return i;
                            }
                        }
                    }

                    return ((int)Constants.MaxNumMotionDTActuatorInOneSite); //Not avaiable, so return an impossible value
                }


             

                /// <summary>
                /// Binding has two steps: a panel that already holds this DID is reused, otherwise
                /// the first free panel is claimed. False is returned only when neither exists. For
                /// example, if slot 0 holds DID "X" and slot 1 has an empty SID, a packet from "X"
                /// goes to slot 0 and a packet from "Y" claims slot 1.
                /// </summary>
                public bool AssignedSensorIDToAPanel(String Sensor_Hex_ID, Boolean ASync_packet)
                {
                    int AssignedSensorIndx = FindIndxOfSensorFromHexID(Sensor_Hex_ID);
                    if (AssignedSensorIndx == Constants.MaxNumMotionDTSensorInOneSite)
                    {
                        //No such existing Sensor_Hex_ID, so assign it to the FirstAvaiableSensorPanel
                        AssignedSensorIndx = FindFirstAvaiableSensorIndx();
                        if (AssignedSensorIndx == Constants.MaxNumMotionDTSensorInOneSite)
                        { 
                        //No Sensor Panel is avaiable, return fail.
                            return false;
                        }
                        
                    }


                    uint MDDeviceIndx = (uint)AssignedSensorIndx;
                    Sensors[MDDeviceIndx].OneMDDevice.DID_in_Hex = Sensor_Hex_ID;     //This prevent this panel to be reassigned to other devide immediately.
                    // Writing the SID is what removes the slot from FindFirstAvaiableSensorIndx,
                    // because that search tests the SID, not the DID.
                    Sensors[MDDeviceIndx].OneMDDevice.SID_in_Hex = SiteID;






                    //Do not assign the Sensor Name via a call of panel, as it might not be able to find the DID in LocalSensorInfo.
                    //Rather, it should always be instructed to get it.

                    MotionDTPnl AssignedPanel = ReturnSensorPanel(MDDeviceIndx);
                    // The DID and SID are written before the packet is handed to the panel. The
                    // device type is set to 1 here, and actuators below get 2.
                    AssignedPanel.NewPacketArrivalProcess(ASync_packet);
                    AssignedPanel.OneMDDevice.MDDevice_type = 1;

                    return true;

                }

                /// <summary>
                /// Mirrors AssignedSensorIDToAPanel for the single actuator slot. Here the
                /// not-found sentinel is 1.
                /// </summary>
                public bool AssignedActuatorIDToAPanel(String Actuator_Hex_ID, Boolean ASync_packet)
                {
                    int StoreIndx = FindIndxOfActuatorFromHexID(Actuator_Hex_ID);
                    if (StoreIndx == ((int)Constants.MaxNumMotionDTActuatorInOneSite))
                    {
                        //No such existing Sensor_Hex_ID, so assign it to the FirstAvaiableSensorPanel
                        StoreIndx = FindFirstAvaiableActuatorIndx();
                        if (StoreIndx == ((int)Constants.MaxNumMotionDTActuatorInOneSite))
                        {
                            //No Sensor Panel is avaiable, return fail.
                            return false;
                        }

                    }

                    uint MDDeviceIndx = (uint)StoreIndx;
                    Actuators[MDDeviceIndx].OneMDDevice.DID_in_Hex = Actuator_Hex_ID;
                    Actuators[MDDeviceIndx].OneMDDevice.SID_in_Hex = SiteID;


                    //Do not assign the Sensor Name via a call of panel, as it might not be able to find the DID in LocalSensorInfo.
                    //Rather, it should always be instructed to get it.


                    MotionDTPnl AssignedPanel = ReturnActuatorPanel(MDDeviceIndx);
                    AssignedPanel.NewPacketArrivalProcess(ASync_packet);
                    AssignedPanel.OneMDDevice.MDDevice_type = 2;

                    return true;

                }


                /// <summary>
                /// Returns the slot as stored, which is null until AssignSensorPanelToSite has
                /// filled it. An index of 4 or more throws.
                /// </summary>
                public MotionDTPnl ReturnSensorPanel(uint PanelIndx)
                {
                    return Sensors[PanelIndx];
                }
                public MotionDTPnl ReturnActuatorPanel(uint PanelIndx)
                {
                    return Actuators[PanelIndx];
                }


                /// <summary>
                /// Forwards a packet to a panel that is already bound, without changing its DID or
                /// SID. The slot must hold a panel.
                /// </summary>
                public void PacketArrivalSensor(int PanelIndx, Boolean ASync)
                {
                    Sensors[PanelIndx].NewPacketArrivalProcess(ASync);
                }

                public void PacketArrivalActuator(int PanelIndx, Boolean ASync)
                {
                    Actuators[PanelIndx].NewPacketArrivalProcess(ASync);
                }



            }




            /// <summary>
            /// Fixed set of four sites, all created in the constructor. Sites are never added or
            /// removed, only looked up by ID.
            /// </summary>
            public class MDSiteList
            {
                public MotionDetectionSite[] Site = new MotionDetectionSite[Constants.MaxNumMotionDTSites];

                public MDSiteList()
                {
                    // These four IDs are the only ones FindIndxOfSite can match.
                    Site[0] = new MotionDetectionSite(@"AA-AA");
                    Site[1] = new MotionDetectionSite(@"BB-BB");
                    Site[2] = new MotionDetectionSite(@"CC-CC");
                    Site[3] = new MotionDetectionSite(@"DD-DD");
                }

                /// <summary>
                /// Ordinal match on SiteID. Returns 4 (MaxNumMotionDTSites) when no site matches,
                /// so callers must compare against that value before indexing Site.
                /// </summary>
                public uint FindIndxOfSite(String SiteID2Match)
                {
                    for (uint i = 0; i < Constants.MaxNumMotionDTSites; i++)
                    {
                        if (SiteID2Match.Equals(Site[i].SiteID, StringComparison.Ordinal))
                        {
                            return i;
                        }
                    }
                    return (Constants.MaxNumMotionDTSites); //Not avaiable, so return an impossible value
                }

                /// <summary>
                /// Asks each bound panel to recheck its status. A panel counts as bound when its
                /// DID is non-empty, and only sites whose first sensor panel exists are visited.
                /// </summary>
                public void RecheckAllMDDeviceStatuses()
                {
                    uint i,j;
                    for (i = 0; i < Constants.MaxNumMotionDTSites; i++)
                    {
                        // A site whose panels are not assigned yet is skipped.
                        if (Site[i].ReturnSensorPanel(0) != null)
                        {
                            // Once panel 0 is present, every sensor and actuator slot of that site
                            // is dereferenced, so a site's panels need to be assigned together.
                            for (j = 0; j < Constants.MaxNumMotionDTSensorInOneSite; j++)
                            {
                                // Binding is judged by the DID here, while the free-slot searches
                                // use the SID.
                                if (Site[i].ReturnSensorPanel(j).OneMDDevice.DID_in_Hex.Length > 0)
                                {
                                    Site[i].ReturnSensorPanel(j).RecheckTheSensorStatusNow();
                                }
                            }
                            for (j = 0; j < Constants.MaxNumMotionDTActuatorInOneSite; j++)
                            {
                                if (Site[i].ReturnActuatorPanel(j).OneMDDevice.DID_in_Hex.Length > 0)
                                {
                                    Site[i].ReturnActuatorPanel(j).RecheckTheSensorStatusNow();
                                }
                            }
                        }
                    }
                }



                
            }



            /// <summary>
            /// Describes what a chart shows: fifteen series slots, the quantity, limits and tick of
            /// the left and right axes, and the time window. PlotIfActive and the compatibility
            /// checks write to the static DemoSeriesList instance of this class.
            /// </summary>
            public class SeriesList
            {
                /// <summary>
                /// A slot with SensorDID 0 is free. RemoveEntry returns a slot to that state by
                /// replacing it with a fresh PlotSeriesClass.
                /// </summary>
                public PlotSeriesClass[] Series = new PlotSeriesClass[Constants.MaxSeriesNum];
                public string LeftAxisDataType { get; set; }
                public string RightAxisDataType { get; set; }


                public double LeftAxisMax { get; set;}
                public double LeftAxisMin { get; set; }
                public double LeftAxisTick { get; set; }

                public double RightAxisMax { get; set; }
                public double RightAxisMin { get; set; }
                public double RightAxisTick { get; set; }




                public DateTime BeginTime { get; set; }
                public DateTime EndTime { get; set; }

                /// <summary>
                /// An empty Name on these QuantityInfo objects means the axis has no quantity yet.
                /// IsCompatibleWith...Axis then lets the axis adopt the next quantity offered.
                /// </summary>
                public QuantityInfo LeftAxisQuantityInfo = new QuantityInfo();
                public QuantityInfo RightAxisQuantityInfo = new QuantityInfo();


                public bool AxisAutoRanging { get; set; }
                public uint WindowLenInSec { get; set; }
                public bool NoDataAvaiableToBeShown { get; set; }


                /// <summary>
                /// Fills slots 0 to MaxSeriesNum−1 and starts with auto-ranging on, no data shown,
                /// and a 500-second window ending now. BeginTime is therefore EndTime minus 500 s.
                /// </summary>
                public SeriesList(uint MaxSeriesNum)
                {
                    for (int i = 0; i < MaxSeriesNum; i++)
                    {
                        Series[i] = new PlotSeriesClass();
                    }
                    AxisAutoRanging = true;
                    NoDataAvaiableToBeShown = true;
                    WindowLenInSec = 500;
                    EndTime = DateTime.Now;
                    BeginTime = EndTime.AddSeconds(-WindowLenInSec);
                }


                public double GetLeftAxisMax()
                {
                    return LeftAxisMax;
                }

                public double GetRightAxisMax()
                {
                    return RightAxisMax;
                }

                public double GetLeftAxisMin()
                {
                    return LeftAxisMin;
                }

                public double GetRightAxisMin()
                {
                    return RightAxisMin;
                }

                public double GetRightAxisTick()
                {
                    return RightAxisTick;
                }

                public double GetLeftAxisTick()
                {
                    return LeftAxisTick;
                }




                /// <summary>
                /// Linear scan for the first slot whose SensorDID is 0. With slots 0 and 1 taken it
                /// returns 2. With all fifteen taken it returns 15, which is not a valid index.
                /// </summary>
                public uint FirstAvaiableSeriesIndx()
                {
                    uint SeriesIndx = 0;
                    while ((SeriesIndx < Constants.MaxSeriesNum) && (Series[SeriesIndx].SensorDID != 0))
                    {
                        SeriesIndx++;
                    }
                    return (SeriesIndx);
                }


                /// <summary>
                /// Reads and writes the static DemoSeriesList, not this instance. If the right axis
                /// already has a quantity, only the first min(4, length) characters are compared.
                /// For example, "Strain" against an axis quantity "Strain-X" compares "Stra" and
                /// passes. If the axis has no quantity, it takes this one and the call returns
                /// true.
                /// </summary>
                public bool IsCompatibleWithRightAxis(String QuantityStr)
                {
                    int CompareLimit = Math.Min(Constants.StrLenToMatchForCompatibility, QuantityStr.Length);
                    if (!String.IsNullOrEmpty(DemoSeriesList.RightAxisQuantityInfo.Name)) //unit hasa value
                    {
                        String strToCheck = QuantityStr.Substring(0, CompareLimit);
                        String strGotMatchWith = DemoSeriesList.RightAxisQuantityInfo.Name.Substring(0, CompareLimit);


                        if (!strToCheck.Equals(strGotMatchWith, StringComparison.Ordinal))
                        {
                            return false;
                        } 

                    } else //unit hasn't value
                    {
                        uint dataFormat = QuantityBank.GetQuantityDataFormatFromName(QuantityStr);



                        // Claiming the axis also overwrites its Max and Min with the quantity's
                        // defaults, discarding any earlier limits.
                        DemoSeriesList.RightAxisQuantityInfo = QuantityBank.FindTheQuantityInfo(1, dataFormat);
                        DemoSeriesList.RightAxisMax = DemoSeriesList.RightAxisQuantityInfo.DefaultMax;
                        DemoSeriesList.RightAxisMin = DemoSeriesList.RightAxisQuantityInfo.DefaultMin;
                    }
                    return (true);
                }


                /// <summary>
                /// Applies the same rules as IsCompatibleWithRightAxis to the left axis of the
                /// static DemoSeriesList.
                /// </summary>
                public bool IsCompatibleWithLeftAxis(String QuantityStr)
                {
                    int CompareLimit = Math.Min(Constants.StrLenToMatchForCompatibility, QuantityStr.Length);
                    if (!String.IsNullOrEmpty(DemoSeriesList.LeftAxisQuantityInfo.Name)) //unit hasa value
                    {
                        String strToCheck = QuantityStr.Substring(0, CompareLimit);
                        String strGotMatchWith = DemoSeriesList.LeftAxisQuantityInfo.Name.Substring(0, CompareLimit);


                        if (!strToCheck.Equals(strGotMatchWith, StringComparison.Ordinal))
                        {
                            return false;
                        }

                    }
                    else //unit hasn't value
                    {
                        uint dataFormat = QuantityBank.GetQuantityDataFormatFromName(QuantityStr);



                        DemoSeriesList.LeftAxisQuantityInfo = QuantityBank.FindTheQuantityInfo(1, dataFormat);
                        DemoSeriesList.LeftAxisMax = DemoSeriesList.LeftAxisQuantityInfo.DefaultMax;
                        DemoSeriesList.LeftAxisMin = DemoSeriesList.LeftAxisQuantityInfo.DefaultMin;
                    }
                    return (true);
                }


                
                /// <summary>
                /// Null or empty text yields 180. Otherwise the text is parsed with
                /// Convert.ToInt32, which throws FormatException for non-numeric text, and the
                /// result is cast to uint.
                /// </summary>
                public uint GetWindowLen(String WindowLenInSecTxt)
                {
                    if (String.IsNullOrEmpty(WindowLenInSecTxt))
                    {
                        return Constants.DefaultWindowInSec; //180 sec.
                    }
                    else
                    {
                        return (uint)Convert.ToInt32(WindowLenInSecTxt);
                    }
                }




                /// <summary>
                /// Counts occupied slots (SensorDID non-zero) that are flagged for the named axis.
                /// The name is matched ignoring case, so "left" and "LEFT" both work, and any other
                /// string gives 0.
                /// </summary>
                public uint GetTotNumOfSeries( string LeftOrRight)
                {
                    uint SeriesCounter = 0;
                    if (LeftOrRight.Equals("Left", StringComparison.OrdinalIgnoreCase))
                    {
                        for (uint i = 0; i < Constants.MaxSeriesNum; i++)
                        {
                            if ((Series[i].SensorDID != 0) & (Series[i].LeftAxis))
                            {
                                SeriesCounter++;
                            }
                        }
                    }


                    
                    if (LeftOrRight.Equals("Right", StringComparison.OrdinalIgnoreCase))
                    {
                        for (uint i = 0; i < Constants.MaxSeriesNum; i++)
                        {
                            if ((Series[i].SensorDID != 0) & (Series[i].RightAxis))
                            {
                                SeriesCounter++;
                            }
                        }
                    }


                    return (SeriesCounter);
                }


                

                /// <summary>
                /// Only the RightAxis flag is tested, not SensorDID. It relies on freed slots
                /// having their flags cleared, which RemoveEntry does by replacing the slot.
                /// </summary>
                public bool CheckIfAnyRightAxisExists()
                {
                    uint i = 0;
                    while ((i < Constants.MaxSeriesNum) && (!Series[i].RightAxis))
                    {
                        i++;
                    }

                    return (i < Constants.MaxSeriesNum);
                }




                public bool CheckIfAnyLeftAxisExists()
                {
                    uint i = 0;
                    while ((i < Constants.MaxSeriesNum) && (!Series[i].LeftAxis))
                    {
                        i++;
                    }

                    return (i < Constants.MaxSeriesNum);

                }




                /// <summary>
                /// Returns the first slot that matches the DID, the data format and the chart name
                /// together, or -1 if none does. The chart-name comparison is ordinal and
                /// case-sensitive.
                /// </summary>
                public int FindTheIndx(uint DID, uint DataFormat, string chart_name)
                {
  

                     int i = 0;
                    while ((i < Constants.MaxSeriesNum) && ((Series[i].SensorDID != DID) ||
                                                            (Series[i].DataFormat != DataFormat) || !Series[i].ChartName.Equals(chart_name)))
                    {
                        i++;
                    }

                    if (i == Constants.MaxSeriesNum)
                    {
                        i = -1;
                    }


                    return (i);
                }



                /// <summary>
                /// Replacing the object instead of editing it resets every field to the constructor
                /// defaults. That includes SensorDID 0, which frees the slot.
                /// </summary>
                public void RemoveEntry(uint Indx)
                {
                    Series[Indx] = new PlotSeriesClass();
                }




                /// <summary>
                /// Removes every inactive slot from the chart and frees it in the static
                /// DemoSeriesList. The loop runs over the chart's series count, so chart series i
                /// is paired with slot i.
                /// </summary>
                public void RemoveIfNotActive(Chart chart_name)
                {

                    for (int i = 0; i < chart_name.Series.Count(); i++)
                    {
                        if (!Series[i].Active)
                        { 
                            remove_series_from_chart(chart_name, i);
                            DemoSeriesList.RemoveEntry(((uint) i));
                            chart_name.Series[i].IsVisibleInLegend = false;
                        }
                     }
                    

                }



                /// <summary>
                /// Redraws one chart from the slot table. With auto-ranging on, the axis limits are
                /// reset first. Each chart series i is then paired with slot i: an active slot for
                /// this chart, or with no chart name, is drawn from its sensor's stream for its
                /// data format. An active slot of another chart is only hidden here, and an
                /// inactive slot is removed and freed. Axis scales are recalculated at the end.
                /// </summary>
                public void PlotIfActive(Chart chart_name)
                {
                    //Axis is disabled to remove residual glitch when we swith one UnitType to another
                    chart_name.ChartAreas["Default"].AxisY2.Enabled = AxisEnabled.False;
                    // Both Y axes are switched off before drawing, and this method does not switch
                    // them back on.
                    chart_name.ChartAreas["Default"].AxisY.Enabled = AxisEnabled.False;


                    //Default Axis Canvas to re-draw
                    if (DemoSeriesList.AxisAutoRanging)
                    {
                        // Infinite sentinels ensure that any finite value is larger than the reset
                        // max and smaller than the reset min. These writes go to the static
                        // DemoSeriesList while Series below is this instance; the two are the same
                        // object when the method is called on DemoSeriesList.
                        DemoSeriesList.LeftAxisMax = Double.NegativeInfinity;
                        DemoSeriesList.LeftAxisMin = Double.PositiveInfinity;
                        DemoSeriesList.LeftAxisTick = 0;

                        DemoSeriesList.RightAxisMax = Double.NegativeInfinity;
                        DemoSeriesList.RightAxisMin = Double.PositiveInfinity;
                        DemoSeriesList.RightAxisTick = 0;
                    }


                    bool DataGotPlotted = false;  //If all of requested data turns out zero, then we won't draw the plot here.
                    // Collects the hex IDs of sensors whose streams have values but no time
                    // samples.
                    String NoDataCh4Name = "";


                    for (int i = 0; i < chart_name.Series.Count(); i++)
                    {
                        int index = i;
                        if (Series[index].Active) //excluding some sensors as it is no longer selected.
                        {
                            if (Series[index].ChartName.Length == 0 || Series[index].ChartName.Equals(chart_name.Name))
                            {
                                // Sensor.Count is the not-found result of GetSensorIndxFromDecID,
                                // so an unknown sensor is skipped and its chart series is left
                                // untouched.
                                int SensorIndx = DemoSensorList.GetSensorIndxFromDecID(DemoSeriesList.Series[index].SensorDID);
                                if (SensorIndx != DemoSensorList.Sensor.Count)
                                {
                                    QuantityDataStream TheStream = DemoSensorList.Sensor[SensorIndx].Data.GetStream(Series[index].DataFormat);




                                    if (TheStream.Value.Count > 0) //check length of a data availabec,e and plot only if it exists
                                    {

                                        //Check length of data availability again. Here, if Time.Count is zero, Do not update  SeriesList.NoDataAvaiableToBeShown status.
                                        bool LengthOfOneStreamMoreThanZero = false;
                                        LengthOfOneStreamMoreThanZero = (TheStream.Time.Count > 0);



                                        if (LengthOfOneStreamMoreThanZero)
                                        {
                                            // This flag is only ever cleared here. The method
                                            // never sets it back to true.
                                            NoDataAvaiableToBeShown = !LengthOfOneStreamMoreThanZero;


                                            DataGotPlotted = true;


                                            //Switch on a major X Grid
                                            chart_name.ChartAreas["Default"].AxisX.MajorGrid.Enabled = true;
                                            // The whole stream is plotted, from index 0 to
                                            // Time.Count−1.
                                            frmDemoDisplay.Plot_Given_Indx_sample(chart_name, DemoSeriesList.Series[index], TheStream, 0, TheStream.Time.Count - 1);
                                        }
                                        else
                                        {
                                            //When the Time.Count <= 0, i.e., We didn't find any data of requested datanum that fell between begin and endtimes.
                                            //Series point is cleared anyway, as the point, especially when data were plotted where did_name was empty.
                                            chart_name.Series[index].Points.Clear(); //For instance, Sensor STR-005, DATETIME,  was not resampled. It was confusing.
                                                                                     //therefore if there is no data to show, we must clear its content
                                            if (NoDataCh4Name.Length == 0)
                                            {
                                                // Trace for missing sensors A and then B: the first
                                                // adds ": " (length 2, so no comma) and then "A".
                                                // The second finds a length above 2, adds ", " and
                                                // then "B", giving ": A, B".
                                                NoDataCh4Name = NoDataCh4Name + @": ";
                                            }
                                            if (NoDataCh4Name.Length > 2)
                                            {
                                                NoDataCh4Name = NoDataCh4Name + @", ";
                                            }
                                            NoDataCh4Name = NoDataCh4Name + DemoSensorList.Sensor[SensorIndx].Info.DID_Hex; 
                                        }
                                    }
                                }
                            }
                            else //if names are different, remove it
                            {
                                // The slot belongs to another chart, so it is hidden here but kept
                                // in the table.
                                frmDemoDisplay.remove_series_from_chart(chart_name, index);

                                chart_name.Series[index].IsVisibleInLegend = false;
                            }
                        }
                        else //another sensor was introduced, or this one is no longer selected.
                        {
                            frmDemoDisplay.remove_series_from_chart(chart_name, index);
                            // Freeing the slot lets FirstAvaiableSeriesIndx hand it out again.
                            frmDemoDisplay.DemoSeriesList.RemoveEntry((uint) index);
                            chart_name.Series[index].IsVisibleInLegend = false;
                        }
                    } //End of for loop over Series[i] ---

                    if (!DataGotPlotted)
                    {
                        //Turns off the Major X grid, when no time data sample is falling in the range of Begin and End Datetime Range requested by the user.
                        chart_name.ChartAreas["Default"].AxisX.MajorGrid.Enabled = false;

                    }


                    chart_name.ChartAreas[0].RecalculateAxesScale(); //This for sure should update the AxisY values that were switched on and off the call of AutoRanging.

                }

            }



            //Each series on plot is describe here.
            //It allows series to be labelled to separate out different sensors.
            public class PlotSeriesClass
            {
                public uint DataFormat { get; set; }
                public uint SensorDID { get; set; } // aa aa b2 3f or similar
                public String ChartName { get; set; }
                public String SeriesTitle { get; set; }
                public uint SeriesIndex { get; set; } // 1 2 3 ...
                /// <summary>
                /// Active, ChartName and the two axis flags decide how PlotIfActive treats the
                /// slot. A slot can have both axis flags false.
                /// </summary>
                public bool Active { get; set; }
                public bool RightAxis { get; set; }
                public bool LeftAxis { get; set; }

                public double ReferenceLevel { get; set; } // level for zero reference



                /// <summary>
                /// These defaults define a free slot, and SeriesList treats SensorDID 0 as
                /// unoccupied.
                /// </summary>
                public PlotSeriesClass()
                {
                    SensorDID = 0;  //Assume 0x00 is an impossible value for the number of sensors on one UART port. 
                    Active = false;
                    SeriesIndex = 0;  //Let's assume this series index won't be more than 255.
                    ChartName = "";
                    SeriesTitle = "";
                    RightAxis = false;
                    LeftAxis = false;
                    DataFormat = 0;
                    ReferenceLevel = 0;
                }
            }

            //Each level is described here.
            //Level mainly refers to threshold with which we can notify the user of an event.
            public partial class PlotLevels
            {
                /// <summary>
                /// Each entry carries a level value, a colour, an axis code (1 left, 2 right, -1
                /// unknown), a name and a severity.
                /// </summary>
                public List<AlertLevel> lvlCollection;
                public double stripLineWidthCoef;
                
                public PlotLevels()
                {
                    lvlCollection = new List<AlertLevel>();
                    stripLineWidthCoef = 0.05; //Width determines how wider than whole axis range will be colored to bold the mark. If 0, then the reference is thin. (0.05 means 5%).
                }

                // Getting (and verifying) levels call.
                public void   getAndVerifyLevels(SeriesList DemoSeriesList, Chart chart, String username, String SID, String DID, uint dataformat)
                {
                    double lvlHH, lvlH, lvlL, lvlLL;
                    // The axis code comes from the series slot for this DID, data format and
                    // chart, so the series must already be in the table for a level to land on an
                    // axis; otherwise the code is -1.
                    int axisInfo = getAxisInfo(DemoSeriesList, chart, DID, dataformat);
                    NSDataBaseAccess.MyDataBaseAccess.getAlertLevelsForPlotting(Constants.Account.USERNAME, SID, DID, dataformat, out lvlHH, out lvlH, out lvlL, out lvlLL);
                    verifyAndPushLevels("THRHH", lvlHH, 2, axisInfo, dataformat);
                    verifyAndPushLevels("THRLL", lvlLL, 2, axisInfo, dataformat);
                    verifyAndPushLevels("THRH", lvlH, 1, axisInfo, dataformat);
                    verifyAndPushLevels("THRL", lvlL, 1, axisInfo, dataformat);
                }

                public void clearLevels()
                {
                    lvlCollection.Clear();
                }

                /// <summary>
                /// Besides emptying the list, also removes the strip lines from both Y axes of the
                /// first chart area. The parameterless overload only empties the list.
                /// </summary>
                public void clearLevels(Chart chart)
                {
                    chart.ChartAreas[0].AxisY.StripLines.Clear();
                    chart.ChartAreas[0].AxisY2.StripLines.Clear();
                    lvlCollection.Clear();
                }



                //Functions below assist the getAndVerifyLevels call.


                //retrieving axis information using quantity and chart.
                private int  getAxisInfo(SeriesList DemoSeriesList, Chart chart, String DID, uint dataformat)
                {
  
                    // The DID arrives as hex text and is converted to the decimal ID that
                    // SensorDID stores. The right axis wins if both flags are set. -1 covers both
                    // a missing slot and a slot with neither flag set.
                    int i = DemoSeriesList.FindTheIndx(BrimeDexToolFxns.HexIDToDecID(DID), dataformat, chart.Name);
                    if (-1 != i)
                    {
                        if (DemoSeriesList.Series[i].RightAxis)
                        {
                            return 2;
                        }
                        else if (DemoSeriesList.Series[i].LeftAxis)
                        {
                            return 1;
                        }
                    }
                    return -1; //error state
                }




                //Verifying whether the value to be pushed (ich would be a level value) is a valid one.
                // Also, below function builds up a total collection of levels in a list, that is to be displayed/scaled_on the plot.
                private void verifyAndPushLevels(String lvlName, double lvl, int severity, int axisInfo, uint dataformat)
                {
                    // Infinite values are dropped, so a threshold reported as ±Infinity never
                    // reaches the list.
                    if ((Double.NegativeInfinity != lvl) && (Double.PositiveInfinity != lvl))
                    {
                        // AlertLevel is used as a value type: all five fields are assigned before
                        // the Add, which the compiler requires for an uninitialised local struct.
                        AlertLevel newLevel;

                        // Severity 0 maps to green, 1 to orange, 2 to red, and any other value to
                        // black. getAndVerifyLevels only passes 1 and 2.
                        if (severity == 0)
                        {
                            newLevel.colorSetting = Color.Green;
                        }
                        else if (severity == 1)
                        {
                            newLevel.colorSetting = Color.Orange;
                        }
                        else if (severity == 2)
                        {
                            newLevel.colorSetting = Color.Red;
                        }
                        else
                        {
                            newLevel.colorSetting = Color.Black;
                        }


                        // For quantity versions above 127, the stored threshold is mapped through
                        // the calibration line. For example, coefficient 2, offset 1 and threshold
                        // 10 give a plotted level of 21. Otherwise the threshold is kept
                        // unchanged.
                        QuantityInfo RetrievedQuantityCoef = QuantityBank.GetQuantityPlottingInfo(dataformat, 1);
                        if (RetrievedQuantityCoef.Version > 127) //it should be a version of new ARBIT that sends uncalibrated data
                        {
                            newLevel.level = lvl * RetrievedQuantityCoef.CalibCoef + RetrievedQuantityCoef.CalibOffset;
                        }  else
                        {
                            newLevel.level = lvl;
                        }
                            newLevel.axis = axisInfo;
                            newLevel.name = lvlName;
                            newLevel.severity = severity;

                        lvlCollection.Add(newLevel);
                    }
                }


               

            }

            // Global Classes
            public static SubPlot graph_forms = new SubPlot();
            /// <summary>
            /// Static initialisers in one file run in textual order, so SerialArg exists before
            /// new_frmTerminal is constructed with it. Keep these two lines in this order.
            /// </summary>
            public static frmTerminal.SerialTerminalInputArg SerialArg = new frmTerminal.SerialTerminalInputArg(frmTerminal.Constants.DemoDisplay_Caller, false);
            public static frmTerminal new_frmTerminal = new frmTerminal(SerialArg);




            // Variables
            public static SeriesList DemoSeriesList = new SeriesList(Constants.MaxSeriesNum);
            /// <summary>
            /// The single shared site table. The MDSiteList constructor builds all four sites when
            /// this initialiser runs.
            /// </summary>
            public static MDSiteList MotionDTSiteList = new MDSiteList();
            /// <summary>
            /// Shared level list: getAndVerifyLevels appends to it and clearLevels empties it.
            /// </summary>
            public static PlotLevels DemoPlotLevels = new PlotLevels();
            public static List<String> SensorListToBeShown = new List<string>(); //dor0, aad8, timemst
            public static List<String> QuantityListToBeShown = new List<string>(); //0x10, 0x03, 0x00
            public static List<string> SiteNameListToBeShown = new List<string>(); //nyc101, nyc101, nyc101, nyc101, nyc101
            public static List<string> SiteIDListToBeShown = new List<string>(); //1, 1, 1, 1  - 1st click
            public static List<String> tabpage_info = new List<String>(); //1, 1, 1, 1 etc..
            private static List<String> tabpage_info2 = new List<String>(); //1, 1, 1, 1 etc.calc..
            public static bool clear_all_chart_series_anyway = false; //when tab paged differed, just let't reset all series in the chart anyway.

            /// <summary>
            /// This Arg is the air-update argument, distinct from Constants.Arg. It must be
            /// initialised before new_frmAirUpdate on the next line, which receives it.
            /// </summary>
            public static NSAirUpdate.frmAirUpdate.AirUpdateInputArg Arg = new NSAirUpdate.frmAirUpdate.AirUpdateInputArg();
            public static frmAirUpdate new_frmAirUpdate = new frmAirUpdate(Arg);
            public static bool frmAirUpdate_IsOpen = false;

            public static Color chart_area_color = System.Drawing.Color.White;

            public static int query_to_db_seq_num = 0;
            public static int query_to_db_seq_num_chk = 0;

            /// <summary>
            /// readonly fixes each worker instance for the life of the process. Because the fields
            /// are static, handlers attached to a worker apply to every use of it.
            /// </summary>
            public static readonly BackgroundWorker installUpdateNow_worker = new BackgroundWorker();
            public static readonly BackgroundWorker UpdateSetUpFileCheck_worker = new BackgroundWorker();
            public static readonly BackgroundWorker ExcelExport_worker = new BackgroundWorker();

            public static readonly BackgroundWorker ReportExport_worker = new BackgroundWorker();



            public static SyncDataExportInfo excel_export_info = new SyncDataExportInfo();

            public static int toolStripProgressBar1_Value = 0;

            public static DataPoint clicked_point_on_chart = new DataPoint();

    public static List<QuantityDataStream> All_Streams_to_process = new  List<QuantityDataStream>();
            public static String status_label_text = @"Ready";

            public static InfoListClass localSensorInfo = new InfoListClass(); 

        }
    }
