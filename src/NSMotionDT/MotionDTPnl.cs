/*
 * Shows one motion-detection device in a small WinForms control: its ID, name, type, two probe
 * temperatures, voltage and last detection or actuation time, with the background color showing
 * its state. InsertSensorInThePanel binds a device to an empty panel by hex ID.
 * NewPacketArrivalProcess then reads the latest samples for that device from the shared
 * DemoSensorList, scales them through QuantityBank and passes them to UpdatePanelValues for
 * display. RecheckTheSensorStatusNow recolors the panel by how long ago the last motion-stream
 * sample arrived. ResetThePanel, which also runs on double-click, clears the state held in
 * OneMDDevice, and PrepareTheTextBox moves every text-box write onto the UI thread when needed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using NSAllClasses;

namespace NSMotionDT
{
    public partial class MotionDTPnl : UserControl
    {
        /// <summary>
        /// Holds the state of the bound device. It is created once and then cleared in place by
        /// ResetThePanel, never replaced, so any caller holding a reference to it still sees
        /// current values.
        /// </summary>
        public MDDataClass OneMDDevice;

        public MotionDTPnl()
        {
            InitializeComponent();

            // Must exist before ResetThePanel runs, because the reset writes its fields.
            // InitializeComponent must run first too, because the reset also writes to the text
            // boxes.
            OneMDDevice = new MDDataClass(0, 0);

            ResetThePanel();
        }

        /// <summary>
        /// Color meanings used below: red means an event or actuation, blue means no motion,
        /// deactuated, or a sensor still reporting; yellow means no recent data, and gray means
        /// empty or reset.
        /// </summary>
        public void ChangeBackgroundColor2Red()
        {
            pnlBackground.BackColor = Color.Red;
        }

        public void ChangeBackgroundColor2Yellow()
        {
            pnlBackground.BackColor = Color.Yellow;
        }

        public void ChangeBackgroundColor2Blue()
        {
            pnlBackground.BackColor = Color.Blue;
        }

        public void ChangeBackgroundColor2Gray()
        {
            pnlBackground.BackColor = Color.LightGray;
        }

        /// <summary>
        /// Refreshes the status, color and measurements from the latest stored samples. It does
        /// nothing while no device is bound.
        /// </summary>
        public void NewPacketArrivalProcess(bool ASync_packet)
        {
            int SensorIndx;
            uint FirmwareVersion;
            double QuantityCoef;
            double QuantityOffset;

            // ResetThePanel sets the hex ID to an empty string, so a cleared panel ignores packets
            // until InsertSensorInThePanel binds a device.
            if (OneMDDevice.DID_in_Hex.Length > 0)
            {
                OneMDDevice.Alive = true;

                SensorIndx = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromHexID( OneMDDevice.DID_in_Hex );

                // Sensors are judged by stream 11 and actuators by stream 12. Any other device
                // type skips the status and color update but still refreshes the measurements.
                switch (OneMDDevice.MDDevice_type)
                {
                    case MotionDTPnl.Constants.MD_DEVICE_TYPE_SENSOR:
                        {
                            // For a sensor, any valid last time on stream 11 counts as a
                            // detection. This branch only ever turns the panel red; it is
                            // RecheckTheSensorStatusNow that later turns it blue or yellow.
                            if ( NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Data.GetLastMeasTime( 11  ).Valid ) // motion detect sensors
                            {
                                OneMDDevice.Device_Status = MotionDTPnl.Constants.EVENT_DETECTED_OR_ACTUATION;
                                ChangeBackgroundColor2Red();
                                OneMDDevice.LastDetectionOrActuationTime = NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Data.GetLastMeasTime( 11 ).value;
                                PrepareTheTextBox(txtLastDetectionOrActuationTime, Color.Black, OneMDDevice.LastDetectionOrActuationTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
                            }
                        }
                        break;

                    case MotionDTPnl.Constants.MD_DEVICE_TYPE_ACTUATOR:
                        {
                            if ( NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Data.GetLastMeasTime( 12 ).Valid )
                            {
                                // The last stream-12 value is cast to uint and compared with the
                                // status codes. For example, 2.0 becomes 2, so the panel turns red
                                // and the time is stamped; 1.0 turns it blue and keeps the old
                                // time. Any other value leaves both status and color unchanged.
                                uint CurrentActuationState = ( uint ) NSAllClasses.AllClasses.DemoSensorList.Sensor[ SensorIndx ].Data.GetLastMeas( 12 );
                                if ( CurrentActuationState == MotionDTPnl.Constants.NO_MOTION_OR_DEACTUATED )
                                {
                                    OneMDDevice.Device_Status = MotionDTPnl.Constants.NO_MOTION_OR_DEACTUATED;
                                    ChangeBackgroundColor2Blue();
                                }
                                else if ( CurrentActuationState == MotionDTPnl.Constants.EVENT_DETECTED_OR_ACTUATION )
                                {
                                    OneMDDevice.Device_Status = MotionDTPnl.Constants.EVENT_DETECTED_OR_ACTUATION;
                                    ChangeBackgroundColor2Red();
                                    OneMDDevice.LastDetectionOrActuationTime = NSAllClasses.AllClasses.DemoSensorList.Sensor[ SensorIndx ].Data.GetLastMeasTime( 12 ).value;
                                    PrepareTheTextBox( txtLastDetectionOrActuationTime, Color.Black, OneMDDevice.LastDetectionOrActuationTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
                                }
                            }
                        }
                        break;
                }

                SensorIndx = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromHexID(OneMDDevice.DID_in_Hex);        
                // The firmware version selects the scaling that QuantityBank applies to each
                // quantity ID.
                FirmwareVersion = NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.FirmwareVersion;
                // A coefficient of 1 and an offset of 0 give no scaling. Each block below
                // overwrites both values before using them.
                QuantityCoef = 1;
                QuantityOffset = 0;

                // Each quantity is converted as (raw - offset) * coef; for example, raw 300 with
                // offset 273 and coef 0.5 gives 13.5. When a stream has no samples, the field
                // keeps its previous value.
                if(NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Data.GetStream(3002).Value.Count > 0)    // internal temperature
                {
                    OneMDDevice.Temp_internal = NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Data.GetLastMeas( 3002 );
                    QuantityCoef = NSAllClasses.AllClasses.QuantityBank.GetQuantityCoefFromDataFormat(FirmwareVersion, 3002);
                    QuantityOffset = NSAllClasses.AllClasses.QuantityBank.GetQuantityOffsetFromDataFormat(FirmwareVersion, 3002);
                    OneMDDevice.Temp_internal = (OneMDDevice.Temp_internal - QuantityOffset) * QuantityCoef;
                }

                if(NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Data.GetStream(3003).Value.Count > 0)   // voltage
                {
                    OneMDDevice.Volt = NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Data.GetLastMeas( 3003 );
                    QuantityCoef = NSAllClasses.AllClasses.QuantityBank.GetQuantityCoefFromDataFormat( FirmwareVersion, 3003 );
                    QuantityOffset = NSAllClasses.AllClasses.QuantityBank.GetQuantityOffsetFromDataFormat( FirmwareVersion, 3003 );
                    OneMDDevice.Volt = (OneMDDevice.Volt -QuantityOffset) * QuantityCoef;
                }

                if(NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Data.GetStream(8001).Value.Count > 0)   // external temperature probe 1
                {
                    OneMDDevice.Temp1_prob = NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Data.GetLastMeas( 8001 );
                    QuantityCoef = NSAllClasses.AllClasses.QuantityBank.GetQuantityCoefFromDataFormat( FirmwareVersion, 8001 );
                    QuantityOffset = NSAllClasses.AllClasses.QuantityBank.GetQuantityOffsetFromDataFormat( FirmwareVersion, 8001 );
                    OneMDDevice.Temp1_prob = (OneMDDevice.Temp1_prob - QuantityOffset) * QuantityCoef;
                }

                if(NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Data.GetStream(8002).Value.Count > 0)   // external temperature probe 2
                {
                    OneMDDevice.Temp2_prob = NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Data.GetLastMeas( 8002 );
                    QuantityCoef = NSAllClasses.AllClasses.QuantityBank.GetQuantityCoefFromDataFormat( FirmwareVersion, 8002 );
                    QuantityOffset = NSAllClasses.AllClasses.QuantityBank.GetQuantityOffsetFromDataFormat( FirmwareVersion, 8002 );
                    OneMDDevice.Temp2_prob = (OneMDDevice.Temp2_prob - QuantityOffset) * QuantityCoef;
                }

                // Runs after scaling so the boxes show converted values rather than raw ones.
                UpdatePanelValues();
            }
        }

        /// <summary>
        /// Stream times are compared in UTC and shown in local time. Stream 11 is used for both
        /// device types. For example, if the last sample arrived 300 s ago, the 60 s test fails and
        /// the 720 s test passes, so a sensor turns blue and an actuator keeps its color. With no
        /// samples, or a last sample older than 720 s, the panel turns yellow.
        /// </summary>
        public void RecheckTheSensorStatusNow()
        {
            int SensorIndx = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromHexID(OneMDDevice.DID_in_Hex);

            // An index of 1000 or more is taken as no valid sensor, and then nothing changes.
            if ( SensorIndx < 1000 ) //1000 means not a valid sensor.
            {
                NSAllClasses.AllClasses.QuantityDataStream motionStream = NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Data.GetStream(11); // Motion detect Stream

                if(motionStream.Value.Count > 0)
                {
                    // Check if the packet has arrived during the timeout
                    if ( DateTime.Now.ToUniversalTime() < motionStream.Time[ motionStream.Time.Count - 1 ].AddSeconds(Constants.LastMotionTimeOutInSec) )
                    {
                        // If the status matches neither code, for example 0 after a reset, the
                        // color is left as it is but the method still returns.
                        if ( OneMDDevice.Device_Status == MotionDTPnl.Constants.EVENT_DETECTED_OR_ACTUATION )
                        {
                            ChangeBackgroundColor2Red();
                            OneMDDevice.LastDetectionOrActuationTime = motionStream.Time[ motionStream.Time.Count - 1 ];
                            PrepareTheTextBox(txtLastDetectionOrActuationTime, Color.Black, OneMDDevice.LastDetectionOrActuationTime.ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss"));
                        }

                        if ( OneMDDevice.Device_Status == MotionDTPnl.Constants.NO_MOTION_OR_DEACTUATED )
                        {
                            ChangeBackgroundColor2Blue();
                        }

                        return;
                    }
                    else if ( DateTime.Now.ToUniversalTime() < motionStream.Time[ motionStream.Time.Count - 1 ].AddSeconds(Constants.LastPacketTimeOutInSec) )
                    {
                        if ( OneMDDevice.MDDevice_type == MotionDTPnl.Constants.MD_DEVICE_TYPE_SENSOR )
                        {
                            ChangeBackgroundColor2Blue();
                        }

                        return;
                    }
                }

                ChangeBackgroundColor2Yellow();
            }
        }

        /// <summary>
        /// A zero value is treated as "no reading", so its box keeps its placeholder or previous
        /// text.
        /// </summary>
        public void UpdatePanelValues()
        {
            int SensorIndx = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromHexID(OneMDDevice.DID_in_Hex);

            PrepareTheTextBox(txtDeviceID, Color.Black, OneMDDevice.DID_in_Hex);
            PrepareTheTextBox(txtDeviceName, Color.Black, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.CustomizedDeviceName);
            PrepareTheTextBox(txtDeviceType, Color.Black, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.DeviceType);

            if (OneMDDevice.Temp1_prob != 0)
            {
                PrepareTheTextBox(txtTemp1, Color.Black, OneMDDevice.Temp1_prob.ToString());
            }

            if (OneMDDevice.Temp2_prob != 0)
            {
                PrepareTheTextBox(txtTemp2, Color.Black, OneMDDevice.Temp2_prob.ToString());
            }

            if (OneMDDevice.Volt != 0)
            {
                PrepareTheTextBox(txtVolt, Color.Black, OneMDDevice.Volt.ToString());
            }

            // When both probes read 0 but the voltage does not, the internal temperature is shown
            // in the Temp1 box instead. For example, probes 0, 0 and Volt 3.1 show Temp_internal
            // there.
            if ((OneMDDevice.Temp1_prob == 0) & (OneMDDevice.Temp2_prob == 0) & (OneMDDevice.Volt != 0))
            {
                PrepareTheTextBox(txtTemp1, Color.Black, OneMDDevice.Temp_internal.ToString());
            }
        }

        /// <summary>
        /// Returns true only if the panel was free, which is marked by the exact placeholder text
        /// "Device ID". A caller can therefore try panels in turn until one accepts the sensor.
        /// </summary>
        public bool InsertSensorInThePanel(int SensorIndx)
        {
            bool ReturnValue = false;

            if (txtDeviceID.Text.Equals("Device ID", StringComparison.Ordinal))
            {
                // Must be set before NewPacketArrivalProcess, which exits while the hex ID is
                // empty. The update then writes the ID into txtDeviceID, so the panel no longer
                // counts as free.
                OneMDDevice.DID_in_Hex = NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.DID_Hex;

                NewPacketArrivalProcess(false);

                ReturnValue = true;
            }
            else
            {
                ReturnValue = false;
            }

            return ReturnValue;
        }

        /// <summary>
        /// Wired to double-clicks on both the background panel and the control itself.
        /// </summary>
        private void pnlBackground_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ResetThePanel();
        }

        /// <summary>
        /// Device_Status 0 equals SENSOR_NOT_ALIVE. MDDevice_type, CustomizedName and
        /// LastDetectionOrActuationTime are left as they are. Restoring "Device ID" marks the panel
        /// as free for InsertSensorInThePanel.
        /// </summary>
        public void ResetThePanel()
        {
            ChangeBackgroundColor2Gray();

            OneMDDevice.Device_Status = 0;
            OneMDDevice.DID_in_Hex = "";
            OneMDDevice.SID_in_Hex = "";
            OneMDDevice.DID = 0;
            OneMDDevice.SID = 0;
            OneMDDevice.Temp_internal = 0;
            OneMDDevice.Temp1_prob = 0;
            OneMDDevice.Temp2_prob = 0;
            OneMDDevice.Volt = 0;
            OneMDDevice.Alive = false;

            PrepareTheTextBox(txtLastDetectionOrActuationTime, Color.Gray, "Last Detection Time");
            PrepareTheTextBox(txtDeviceName, Color.Gray, "Name");      
            PrepareTheTextBox(txtDeviceType, Color.Gray, "Type");          
            PrepareTheTextBox(txtTemp1, Color.Gray, "Temp1");            
            PrepareTheTextBox(txtTemp2, Color.Gray, "Temp2");            
            PrepareTheTextBox(txtVolt, Color.Gray, "Volt");               
            PrepareTheTextBox(txtDeviceID, Color.Gray, "Device ID");             
        }

        /// <summary>
        /// Checks InvokeRequired on this control. If the call comes from another thread, each of
        /// the three assignments is sent to the UI thread through a separate synchronous Invoke;
        /// otherwise they run directly. The alignment is set after the text is replaced.
        /// </summary>
        public void PrepareTheTextBox(RichTextBox txtbox, Color color, string mystring)
        {
             if (this.InvokeRequired == true)
            {
                txtbox.Invoke(new MethodInvoker(delegate { txtbox.Text = mystring; }));
                txtbox.Invoke(new MethodInvoker(delegate { txtbox.ForeColor = color; }));
                txtbox.Invoke(new MethodInvoker(delegate { txtbox.SelectionAlignment = HorizontalAlignment.Center; }));
            }
            else
            {
                txtbox.Text= mystring;
                txtbox.ForeColor = color;          
                txtbox.SelectionAlignment = HorizontalAlignment.Center;
            }
        }

        /// <summary>
        /// The two timeouts are in seconds and drive RecheckTheSensorStatusNow. The status codes
        /// are the values stored in Device_Status, and the device-type codes are compared with
        /// MDDevice_type.
        /// </summary>
        public static class Constants
        {
            public const int LastMotionTimeOutInSec = 60;   //1 minute
            public const int LastPacketTimeOutInSec = 720;  //12 minutes  

            public const int SENSOR_NOT_ALIVE = 0;
            public const int NO_MOTION_OR_DEACTUATED = 1;
            public const int EVENT_DETECTED_OR_ACTUATION = 2;

            public const int MD_DEVICE_TYPE_SENSOR = 1;
            public const int MD_DEVICE_TYPE_ACTUATOR = 2;
        }

        /// <summary>
        /// The constructor sets only DID and SID. The string properties stay null until
        /// ResetThePanel sets them to empty strings, and the measurements are plain public fields
        /// written directly by the panel.
        /// </summary>
        public class MDDataClass
        {
            public MDDataClass(uint value_DID, uint value_SID)
            {
                DID = value_DID;
                SID = value_SID;
            }

            public uint MDDevice_type { get; set; }
            public uint Device_Status { get; set; }
            public string DID_in_Hex { get; set; }
            public string SID_in_Hex { get; set; }
            public string CustomizedName { get; set; }
            public uint DID { get; set; }
            public uint SID { get; set; }
            public double Temp_internal;
            public double Temp1_prob;
            public double Temp2_prob;
            public double Volt;
            public bool Alive;
            public DateTime LastDetectionOrActuationTime;
        }
    }
}
