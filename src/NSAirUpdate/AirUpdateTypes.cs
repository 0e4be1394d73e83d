using System;
using System.Collections.Generic;
using System.Drawing;

namespace NSAirUpdate
{
    /// <summary>
    /// Options of the diagnostic terminal.
    /// </summary>
    public class AirUpdateDiagnostic
    {
        public bool showHex = false;
        public bool showText = true;
    }

    /// <summary>
    /// One over-the-air reconfiguration of a SenSpot sensor: the values to send (wire order IDs),
    /// which of them are selected, and its progress In Dongle -> In Air -> Updated.
    /// </summary>
    public class AirUpdateSenSpot
    {
        public List<byte> DeviceID = new List<byte>();
        public List<byte> SiteID = new List<byte>();
        public string DeviceType = "";
        public bool IsRepeated = false;
        public byte LocalAddr = 0;
        public byte TxInterval = 0;
        public byte NextHopAddr = 0;
        public bool SiteIDSelected = false;
        public bool LocalAddrSelected = false;
        public bool TxIntervalSelected = false;
        public bool NextHopAddrSelected = false;
        public bool OPTION_BYTE1Selected = false;
        public bool OPTION_BYTE2Selected = false;
        public List<byte> OPTION_BYTE1 = new List<byte>();
        public List<byte> OPTION_BYTE2 = new List<byte>();
        public int TriggerTresholdStep = 0;
        public DateTime StartTime = DateTime.Now;
        public bool InDongle = false;
        public bool Successfully_Updated = false;
    }

    /// <summary>
    /// The pending over-the-air configuration of a SylaTra gateway.
    /// </summary>
    public class AirUpdateSylaTra
    {
        public List<byte> DeviceID = new List<byte>();
        public byte[] Packet = null;
        public bool InDongle = false;
        public bool Successfully_Updated = false;

        /// <summary>
        /// The device ID (kept in wire order, most significant byte first) as a number.
        /// </summary>
        public uint GetDecimalDeviceID()
        {
            uint id = 0;
            for (int i = 0; i < DeviceID.Count && i < 4; i++)
            {
                id = (id << 8) | DeviceID[i];
            }
            return id;
        }
    }

    /// <summary>
    /// The device of the high-performance vibration test console.
    /// </summary>
    public class EnhancedDeviceTestArg
    {
        public string DID_hex = "";
        public string SID_hex = "";
    }

    /// <summary>
    /// State of the high-performance vibration test console and of its download.
    /// </summary>
    public class HighPerfVibMKKArg
    {
        public int get_state = 0;
        public string test_name = "";
        public byte test_int = 0;
        public int test_len = 0;
        public int x_sampes_received_so_far = 0;
        public int y_sampes_received_so_far = 0;
        public int z_sampes_received_so_far = 0;
        public int Last_seq_num_x = 0;
        public int Last_seq_num_y = 0;
        public int Last_seq_num_z = 0;
        public char command = ' ';
        public int sub_command = 0;
    }

    /// <summary>
    /// Message categories, matching frmAirUpdate.LogMsgTypeColor.
    /// </summary>
    public enum LogMsgType
    {
        Incoming,
        Outgoing,
        Normal,
        Warning,
        Error
    }

    /// <summary>
    /// One coloured line of a terminal box.
    /// </summary>
    public class MyrtfString
    {
        public Color color = Color.Black;
        public string prefix = "";
        public string content = "";
    }
}
