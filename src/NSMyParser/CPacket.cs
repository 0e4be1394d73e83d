/*
 * Decodes radio packets from wireless sensor nodes into per-device data streams, and builds
 * outgoing packets. ExtractOnePacket turns a received buffer into an ActualPktStruct. Parse then
 * drops repeats, checks the field layout with ParseCheck, sends notification-site packets to
 * ParseNotificationPacket and walks the payload field by field, choosing an analyze_ method from
 * each field's first byte. Each analyze_ method maps its bytes onto a fixed-layout struct, returns
 * the field's byte size so the walk can advance and, outside check mode, stores values through
 * UpdateDevice. UpdateDevice feeds the live display or the local database, depending on the
 * selected data source. State shared across calls lives in static fields here and in the global
 * sensor list, display settings and update form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using BrimeDex;
using System.IO;
using NSAirUpdate;

namespace NSMyParser
{
    public class CPacket
    {
        public static int USBSink_version = 2;


        /// <summary>
        /// Layout of a received buffer as read by ByteArrayToSyncPacket. With default packing it
        /// takes 1012 bytes: ID at offset 0, site at 4, length at 6, sequence at 7, payload from 8
        /// and TimeOffset at 1008. ExtractOnePacket byte-swaps the ID and site before using them.
        /// </summary>
        public struct RawPktStruct
        {
            public UInt32 device_id;
            public UInt16 site_id;
            public Byte length;
            public Byte seq_num;
            /// <summary>
            /// SizeConst 1000 makes the payload a fixed inline block, which is why the trailing
            /// TimeOffset sits at offset 1008 rather than right after the used payload.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
            public byte[] pkt_payload;
            public UInt32 TimeOffset;
        }

        /// <summary>
        /// Header values of a decoded or built packet. Len counts the whole packet including the 8
        /// header bytes, so everywhere else the payload length is Len minus
        /// SENSOR_HEADER_LENGTH_NO_ROUT. getAllBytes writes the four local address fields only when
        /// Len is not exactly payload count plus 8.
        /// </summary>
        public class ActualPktHeaderStruct
        {
            public UInt32 DID;
            public UInt16 SID;
            /// <summary>
            /// Being a Byte, every increase by the Add methods wraps modulo 256, so a packet can
            /// describe at most 255 bytes.
            /// </summary>
            public Byte Len;
            public Byte SeqNo;
            public Byte SrcLocalAddr;
            public Byte DstLocalAddr;
            public Byte NextHopLocalAddr;
            public Byte RelayedByLocalAddr;

            public ActualPktHeaderStruct(uint nDID, UInt16 nSID, Byte nLen, Byte nSeqNo, Byte nSrcLocalAddr, Byte nDstLocalAddr, Byte nNextHopLocalAddr, Byte nRelayedByLocalAddr)
            {
                DID = nDID;
                SID = nSID;
                Len = nLen;
                SeqNo = nSeqNo;
                SrcLocalAddr = nSrcLocalAddr;
                DstLocalAddr = nDstLocalAddr;
                NextHopLocalAddr = nNextHopLocalAddr;
                RelayedByLocalAddr = nRelayedByLocalAddr;
            }

        }

        /// <summary>
        /// Mutable packet being parsed or built. The Add methods grow Payload and Header.Len
        /// together, so Len stays equal to header size plus payload count. getAllBytes depends on
        /// that relation to choose its layout and buffer size.
        /// </summary>
        public class ActualPktStruct
        {
            public ActualPktHeaderStruct Header;
            public List<byte> Payload;
            /// <summary>
            /// Set once, in UTC, at construction. The analyzers pass it to UpdateDevice as the
            /// absolute reference time, and each sample's own position is carried by a separate
            /// offset.
            /// </summary>
            public DateTime RxTime;
            /// <summary>
            /// The constructor does not set it, so it stays 0 unless a caller assigns it. The
            /// single-value analyzers pass it unchanged to UpdateDevice as the sample offset.
            /// </summary>
            public UInt32 TimeOffset;

            public ActualPktStruct(UInt32 nDID, UInt16 nSID, Byte nLen, Byte nSeqNo, Byte nSrcLocalAddr, Byte nDstLocalAddr, Byte nNextHopLocalAddr, Byte nRelayedByLocalAddr)
            {
                Header = new ActualPktHeaderStruct(nDID, nSID, nLen, nSeqNo, nSrcLocalAddr, nDstLocalAddr, nNextHopLocalAddr, nRelayedByLocalAddr);
                Payload = new List<byte>();
                RxTime = System.DateTime.Now.ToUniversalTime();
            }

            /// <summary>
            /// Appends one byte and raises Len by one, keeping the header length in step with the
            /// payload.
            /// </summary>
            public void AddByte(Byte input)
            {
                Payload.Add(input);
                Header.Len = (Byte)(Header.Len + 1);
            }

            /// <summary>
            /// Appends Len zero bytes and raises the header length by the same amount in one step.
            /// For example, AddZeros(3) on a packet with Len 12 gives Len 15 and three more payload
            /// bytes.
            /// </summary>
            public void AddZeros(int Len)
            {
                for (int i = 0; i < Len; i++)
                {
                    Payload.Add(0);
                }

                Header.Len = (Byte)(Header.Len + Len);
            }

            /// <summary>
            /// Copies each byte of the list onto the payload. A null list is ignored and leaves Len
            /// unchanged.
            /// </summary>
            public void AddList(List<byte> input)
            {

                if (input == null)
                    return;

                for (int i = 0; i < input.Count; i++)
                {
                    Payload.Add(input[i]);
                }
                // (Byte)input.Count keeps only the low eight bits of the count, so Len grows by
                // the count modulo 256.
                Header.Len = (Byte)(Header.Len + (Byte)input.Count);
            }

            /// <summary>
            /// Lets a caller reserve a fixed-size slot. When AddInput is false, Len zero bytes go
            /// in place of the list, so later fields keep their offsets. When true, Len is ignored
            /// and the list's own length is used.
            /// </summary>
            public void AddListOrZeros(List<Byte> input, int Len, bool AddInput)
            {
                if (AddInput)
                {
                    AddList(input);
                }
                else
                {
                    AddZeros(Len);
                }
            }

            /// <summary>
            /// Serialises header and payload into a buffer of exactly Len bytes, in machine byte
            /// order through BitConverter. The payload is first padded to a multiple of four, which
            /// also raises Len. When Len equals payload count plus 8 the payload follows the header
            /// at offset 8. Otherwise the four local addresses fill offsets 8 to 11 and the payload
            /// starts at 12, which needs Len to equal count plus 12. Calling it changes Payload and
            /// Len in place.
            /// </summary>
            public Byte[] getAllBytes()
            {
                // Padding comes first so that the buffer size and the layout test below both see
                // the padded Len. For example, 13 payload bytes with Len 21 become 16 bytes with
                // Len 24.
                ZeroPaddr_4Multiplicant();
                Byte[] outputBuf = new Byte[Header.Len];

                // add Header
                BitConverter.GetBytes(Header.DID).CopyTo(outputBuf, 0);
                BitConverter.GetBytes(Header.SID).CopyTo(outputBuf, 4);
                // Len and SeqNo are written as two-byte values one offset apart. The SeqNo write
                // replaces byte 7 with SeqNo and byte 8 with zero, which leaves Len in byte 6 and
                // SeqNo in byte 7. Byte 8 is then overwritten by the payload or by the source
                // address.
                BitConverter.GetBytes((short)Header.Len).CopyTo(outputBuf, 6);
                BitConverter.GetBytes((short)Header.SeqNo).CopyTo(outputBuf, 7);
                // Equality means Len counts no routing bytes. For example, 16 payload bytes with
                // Len 24 take this branch, and with Len 28 they take the routed branch.
                if (Payload.Count + 8 == Header.Len)
                {

                    Payload.ToArray().CopyTo(outputBuf, 8);
                }
                else
                {
                    // These are the same overlapping two-byte writes as in the header: each spills
                    // a zero into the next offset, which the following write replaces. The
                    // relayed-by address is set as a single byte at 11 so nothing spills onto
                    // offset 12, where the payload begins.
                    BitConverter.GetBytes((short)Header.SrcLocalAddr).CopyTo(outputBuf, 8);
                    BitConverter.GetBytes((short)Header.DstLocalAddr).CopyTo(outputBuf, 9);
                    BitConverter.GetBytes((short)Header.NextHopLocalAddr).CopyTo(outputBuf, 10);
                    outputBuf[11] = Header.RelayedByLocalAddr;

                    // add actual payload
                    Payload.ToArray().CopyTo(outputBuf, 12);
                }

                return outputBuf;
            }

            /// <summary>
            /// Builds the unrouted layout from a packet whose Len still counts four routing bytes.
            /// On entry Len is expected to be payload count plus 12. Len is lowered by 4 and the
            /// site is forced to the notification site, both in place, so every further call lowers
            /// Len by another 4. The payload always starts at offset 8 here.
            /// </summary>
            public Byte[] getAllBytes_oldFormatAirUpdate()
            {
                // The notification site ID replaces whatever site the packet held, and this change
                // stays on the packet object after the call.
                Header.SID = Constants.NOTIFICATION_SITE_ID;
                Header.Len = (Byte)(Header.Len - 4);
                
                ZeroPaddr_4Multiplicant();
                Byte[] outputBuf = new Byte[Header.Len];

                // add Header
                BitConverter.GetBytes(Header.DID).CopyTo(outputBuf, 0);
                BitConverter.GetBytes(Header.SID).CopyTo(outputBuf, 4);
                BitConverter.GetBytes((short)Header.Len).CopyTo(outputBuf, 6);
                BitConverter.GetBytes((short)Header.SeqNo).CopyTo(outputBuf, 7);

                Payload.ToArray().CopyTo(outputBuf, 8);

                return outputBuf;
            }
            /// <summary>
            /// Pads Payload with zeros up to the next multiple of four and raises Len by the same
            /// number of bytes. With an 8- or 12-byte header, the serialised total is then a
            /// multiple of four as well. Counts already divisible by four, including 0, are left as
            /// they are; 17 becomes 20 by adding 3 zeros.
            /// </summary>
            public void ZeroPaddr_4Multiplicant()
            {
                int sizePayload = Payload.Count;
                int sizeTotal = sizePayload;
                if (sizeTotal % 4 != 0)
                {
                    //calculate total nuver of bytes we should send
                    sizeTotal = (sizePayload / 4 + 1) * 4;
                }

                // we pad to make sure send always send 4 byte at time
                for (int i = sizePayload; i < sizeTotal; i++)
                {
                    Payload.Add(0);
                    Header.Len = (Byte)(Header.Len + 1);
                }
            }

        }

        /// <summary>
        /// Builder for an outgoing notification. Its 16-byte header has the same layout as
        /// ASyncPktStruct_Notif: ID, site, length, sequence, target ID, type, status and two
        /// reserved bytes, followed by option_buf. length starts at the constructor's nLen and
        /// grows with each added byte. getAllBytes allocates exactly length bytes, so nLen must be
        /// 16 or more for the options to fit.
        /// </summary>
        public class NotifPacketClass
        {
            public UInt32 device_id;
            public UInt16 site_id;
            public Byte length;
            public Byte SeqNo;

            public UInt32 target_device_id;
            public Byte notif_type;
            public Byte notif_status;

            public Byte reserved2;
            public Byte reserved3;


            public List<Byte> option_buf;

            public NotifPacketClass(UInt32 nDID, UInt16 nSID, Byte nLen, Byte nSeqNo, UInt32 nTarg_DID)
            {
                device_id = nDID;
                // The site is fixed to NOTIFICATION_SITE_ID (0xFEFE fits a UInt16), which is the
                // value Parse and ParseCheck use to recognise a notification.
                site_id = Constants.NOTIFICATION_SITE_ID;
                length = nLen;
                SeqNo = nSeqNo;
                target_device_id = nTarg_DID;
                option_buf = new List<Byte>();
            }

            /// <summary>
            /// Appends one option byte and raises length with it. length is a Byte and wraps past
            /// 255.
            /// </summary>
            public void AddByte(Byte input)
            {
                option_buf.Add(input);

                length = (Byte)(length + 1);
            }

            /// <summary>
            /// A null list is ignored. The count is cut to a Byte before it is added to length, so
            /// more than 255 bytes wrap the length.
            /// </summary>
            public void AddList(List<byte> input)
            {

                if (input == null)
                    return;

                for (int i = 0; i < input.Count; i++)
                {
                    option_buf.Add(input[i]);
                }
                length = (Byte)(length + (Byte)input.Count);
            }

            /// <summary>
            /// Pads the options to a multiple of four, then writes the 16-byte header and the
            /// options into a buffer of exactly length bytes, in machine byte order. The two-byte
            /// writes at offsets 6, 7, 12, 13 and 14 each spill a zero into the next offset, which
            /// the next write replaces. At offset 15 only the first byte of reserved3 is copied, so
            /// a header-only packet of length 16 stays inside the buffer.
            /// </summary>
            public Byte[] getAllBytes()
            {
                ZeroPaddr_4Multiplicant();
                Byte[] outputBuf = new Byte[length];

                // add Header
                BitConverter.GetBytes(device_id).CopyTo(outputBuf, 0);
                BitConverter.GetBytes(site_id).CopyTo(outputBuf, 4);
                BitConverter.GetBytes((short)length).CopyTo(outputBuf, 6);
                BitConverter.GetBytes((short)SeqNo).CopyTo(outputBuf, 7);

                BitConverter.GetBytes(target_device_id).CopyTo(outputBuf, 8);
                BitConverter.GetBytes((short)notif_type).CopyTo(outputBuf, 12);
                BitConverter.GetBytes((short)notif_status).CopyTo(outputBuf, 13);
                BitConverter.GetBytes((short)reserved2).CopyTo(outputBuf, 14);
                BitConverter.GetBytes((short)reserved3).Take(1).ToArray().CopyTo(outputBuf, 15);

                // The options start at offset 16. The copy fits only when length is at least 16
                // plus the option count.
                if (option_buf != null)
                    option_buf.ToArray().CopyTo(outputBuf, 16);

                return outputBuf;
            }
            /// <summary>
            /// Uses the same round-up-to-four padding as the ActualPktStruct version, applied to
            /// option_buf and length. A null option list is left untouched.
            /// </summary>
            public void ZeroPaddr_4Multiplicant()
            {
                if (option_buf == null)
                    return;
                int sizePayload = option_buf.Count;
                int sizeTotal = sizePayload;
                if (sizeTotal % 4 != 0)
                {
                    //calculate total nuver of bytes we should send
                    sizeTotal = (sizePayload / 4 + 1) * 4;
                }

                // we pad to make sure send always send 4 byte at time
                for (int i = sizePayload; i < sizeTotal; i++)
                {
                    option_buf.Add(0);
                    length = (Byte)(length + 1);
                }
            }

        }

        /// <summary>
        /// Shared numeric codes. They cover the header sizes subtracted from Len, the site ID that
        /// marks notifications, the notification type codes matched by the switch in
        /// ParseNotificationPacket, and sample counts and buffer lengths that match array sizes in
        /// the marshalled structs.
        /// </summary>
        public static class Constants
        {
            /// <summary>
            /// Header bytes counted in Len. Len minus this is the payload length used by
            /// ExtractOnePacket, Parse and ParseCheck.
            /// </summary>
            public const byte SENSOR_HEADER_LENGTH_NO_ROUT = 8;
            /// <summary>
            /// Header plus the four local address bytes. This matches the literal offset 12 at
            /// which getAllBytes puts the payload in the routed layout.
            /// </summary>
            public const byte SENSOR_HEADER_LENGTH_WITH_ROUT = 12;
            public const uint ParserMode = 0;
            /// <summary>
            /// Parse and ParseCheck compare Header.SID with this to treat a packet as a
            /// notification, and NotifPacketClass stamps it on every packet it builds.
            /// </summary>
            public const int NOTIFICATION_SITE_ID = 0xFEFE;
            public const byte TOTAL_STRAIN_SAMPLES = 3;
            public const byte TOTAL_HIGH_RATE_STRAIN_SAMPLES = 40;
            /// <summary>
            /// Loop count of both vibration analyzers, equal to the 32 entries of vib_data.
            /// </summary>
            public const byte TOTAL_VIBRATION_SAMPLES = 32;
            public const int NOTIF_FLASH_ACTION_SUCCESS = 1;
            public const int NOTIF_FLASH_ACTION_FAILED = 2;
            public const int NOTIF_MOTION_DETECTED = 3;
            public const int NOTIF_NEW_PEAK_MAX_DETECTED = 4;
            public const int NOTIF_NEW_PEAK_MIN_DETECTED = 5;
            public const int NOTIF_ACTUATION_ACTIVE = 6;
            public const int NOTIF_ACTUATION_ENDED = 7;
            public const int NOTIF_SENSPOT_REAPETED_PACKET_RECEIVED = 8;
            public const int NOTIF_AIR_CONFIG_COMMAND = 0xF0;
            public const int NOTIF_SYLATRA_KEEP_ALIVE = 0x0B;
            public const int NOTIF_SENSPOT_VIBRATION = 0x0C;
            public const int NOTIF_SENSPOT_VIBRATION_XYZ = 0x14;
            public const int NOTIF_REPEATER_KEEP_ALIVE = 0x11;
            public const int NOTIF_SENMAX_INTEACTIVE_COMMAND = 0x12;
            public const int NOTIF_SYLATRA_INFO = 0x15;
            public const int NOTIF_SENSPOT_ENCAPSULATED_PACKET = 0x16;
            /// <summary>
            /// Loop count for the single-axis vibration notification. It equals the 128-entry
            /// option_buf of ASyncPktStruct_Notif.
            /// </summary>
            public const int NOTIFICATION_OPTION_LENGTH = 128;
            /// <summary>
            /// Byte budget of the XYZ vibration notification. It is read six bytes per sample,
            /// giving 21 samples that start at 0, 6, ..., 120.
            /// </summary>
            public const int XYZ_NOTIFICATION_OPTION_LENGTH = 128;
            /// <summary>
            /// Sample count of the high-resolution vibration field and the SizeConst of its
            /// vib_data array, so the loop never reads past the marshalled array.
            /// </summary>
            public const int MAX_VIB_XMIT_SAMPLES = 24;
            public const int MAX_GENERICT_SAMPLES = 32;
        }

        /// <summary>
        /// ID and sequence number of the last packet that contained a recognised field. Parse
        /// returns early when a packet repeats both, so a packet received twice is decoded once.
        /// The value is shared by every caller of Parse.
        /// </summary>
        public static uint last_parsed_sensor_id = 0;
        public static Byte last_parsed_seqnum = 0;

        /// <summary>
        /// Marshalled as 12 bytes: format, count, two 16-bit times and three 16-bit samples.
        /// analyze_strain_low_rate does not use this size; it counts 6 + 2 × num_samples, which
        /// equals 12 for three samples.
        /// </summary>
        public struct strain_low_rate_struct
        {
            public Byte data_format;
            public Byte num_samples;
            public UInt16 time_diff;
            public UInt16 last_sample_time;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
            public Int16[] strain_samples;
        }

        // new for low resolution and low rate
        public struct moisture_low_rate_struct
        {
            public Byte data_format;
            public Byte temperature;
            public UInt16 moisture;
        }

        /// <summary>
        /// Four bytes: format, a length code and one unsigned 16-bit sample.
        /// analyze_displacement_low_rate picks the stream from the length code: 100, 50 or any
        /// other value.
        /// </summary>
        public struct displacement_low_rate_struct
        {
            public Byte data_format;
            public Byte Displacement_Meas_Length;
            public UInt16 displacement_1d_sample;
        }
        /// <summary>
        /// Four-byte field whose bytes after the format are not read; the field's presence alone
        /// records a motion event.
        /// </summary>
        public struct motion_sensor_struct
        {
            public Byte data_format;
            public Byte unused1;
            public Byte unused2;
            public Byte unused3;
        }

        // * SenSpot new data format for actuation detection sensor info
        public struct actuation_sensor_struct
        {
            public Byte data_format;
            /// <summary>
            /// Despite the names, analyze_actuation_detection reads these three bytes and stores
            /// them under formats 12, 121 and 122.
            /// </summary>
            public Byte unused1;
            public Byte unused2;
            public Byte unused3;
        }

        // new data format for high rate vibration sensor info
        // t_sample = t_HR_xmit - average + vib_data[i] * quantization_step;
        public struct sensor_vibration_data_struct
        {
            /// <summary>
            /// Marshalled size is 44 bytes: two single bytes, three 16-bit words at offsets 2, 4
            /// and 6, a 32-bit start time at 8 and 32 signed deltas from 12. Both vibration
            /// analyzers return this fixed 44.
            /// </summary>
            public Byte data_format;
            public Byte Interval;                               // resolution of vibration sampling interval(in 10ms)
            /// <summary>
            /// The analyzers take bits 0 to 2 and bit 3 of this first word as step selector and
            /// threshold flag, and shift each of the three words right by 4 to get its average.
            /// </summary>
            public Int16 avg_acc_samples1;                      //average vibration x(MSB 4 bits), number of samples in averaging(3 LSB), 8 bit resolution(LSB) 
            public Int16 avg_acc_samples2;                      //average vibration y(MSB 4 bits), number of samples in averaging(3 LSB), 8 bit resolution(LSB)
            public Int16 avg_acc_samples3;                      //average vibration z(MSB 4 bits), number of samples in averaging(3 LSB), 8 bit resolution(LSB) 
            public UInt32 vib_event_start_time;                 //resolution of 10ms
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public SByte[] vib_data;                        // acceleration change over threshold   
        }

        // * SenSpot new data format for electolyte internal tilt
        public struct e_tilt_y_low_rate_struct
        {
            public Byte data_format;
            public Byte unused;
            public Int16 e_tilt_y;
        }

        // * SenSpot new data format for peak displacement
        public struct sensor_peak_displacement_low_rate_struct
        {
            public Byte data_format;
            public Byte max;
            public Byte min;
            public Byte curr;
        }

        /// <summary>
        /// SENSPOT new data format for double temperature
        /// </summary>
        public struct sensor_double_temp_low_rate_struct
        {
            public Byte data_format;
            public SByte temperature_1;
            public SByte temperature_2;
            public SByte reserved;
        }

        /// <summary>
        /// SENSPOT new data format for TILT xyz
        /// </summary>
        public struct TILT_xyz_struct
        {
            /// <summary>
            /// Eight bytes with default packing: format, count and three signed 16-bit samples at
            /// offsets 2, 4 and 6. analyze_tilt_xyz returns this size.
            /// </summary>
            public Byte data_format;
            public Byte num_samples_in_avg;
            public Int16 tilt_sample_1;
            public Int16 tilt_sample_2;
            public Int16 tilt_sample_3;
        }

        /// <summary>
        /// SENSPOT new data format for acceleration xyz
        /// </summary>
        public struct ACCELERATION_xyz_struct
        {
            public Byte data_format;
            public Byte num_samples_in_avg;
            public Int16 ACCELERATION_sample_1;
            public Int16 ACCELERATION_sample_2;
            public Int16 ACCELERATION_sample_3;
        }

        /// <summary>
        /// 2D E Tilt
        /// </summary>
        public struct ETILT_2D_struct
        {
            /// <summary>
            /// Same 8-byte shape as TILT_xyz_struct. analyze_2d_e_tilt stores only the first two
            /// samples but still consumes all 8 bytes.
            /// </summary>
            public Byte data_format;
            public Byte num_samples_in_avg;
            public Int16 tilt_sample_1;
            public Int16 tilt_sample_2;
            public Int16 tilt_sample_3;
        }

        /// <summary>
        /// actual displacements
        /// </summary>
        public struct sensor_displacement_3d_low_rate_struct
        {
            /// <summary>
            /// Twelve bytes: four signed 16-bit readings at offsets 2 to 8 between reserved bytes.
            /// The reserved bytes only count toward the size returned to the payload walk.
            /// </summary>
            public Byte data_format;
            public Byte res1;
            public Int16 s1;
            public Int16 s2;
            public Int16 s3;
            public Int16 s4;
            public Byte res2;
            public Byte res3;
        }

        // * SenSpot new data format for volt and temperature
        public struct volt_temp_struct
        {
            /// <summary>
            /// Four bytes. While a device's firmware version is still 0, analyze_volt_temp reads
            /// dlink_lqi as the version number; after that it reads it as link quality.
            /// </summary>
            public Byte data_format;
            public Byte dlink_lqi;
            public Byte temp;
            public Byte volt;
        }

        public struct padding_struct
        {
            public Byte data_format;
            public Byte padding_length;
        }

        //* SENSPOT new data format for general purpose word monitoring
        public struct sensor_generic_1_struct
        {
            /// <summary>
            /// The fixed part is 12 bytes, from data_format through interval, so generic_data
            /// starts at offset 12. analyze_generic_packet sizes the field as 12 plus the packed
            /// sample bytes.
            /// </summary>
            public Byte data_format;
            public Byte sub_type;
            /// <summary>
            /// Bits 0-1 select 1, 2, 4 or 8 bytes per sample, bits 2-5 a power-of-two multiplier
            /// and bits 6-7 the interval scaling, as decoded in analyze_generic_packet.
            /// </summary>
            public Byte flg_bts;                // number of bytes, multiplicant, last sample time add
            /// <summary>
            /// Top byte of the 24-bit average that is used when sub_type is 13 or more.
            /// </summary>
            public SByte sample_avg_ext;         // average extention for multiplicant greater than 128
            public Int16 sampl_avg;             // average of the samples
            /// <summary>
            /// When the division bits are 2, this byte also serves as the high byte of the 16-bit
            /// interval.
            /// </summary>
            public Byte threshold;              // threhsold for peak sampling
            public Byte num_samp;               // number of samples
            public Byte last_samp_time_ext;     // extention of last sampling time
            public Byte last_samp_time1;        // last sampling time
            public Byte last_samp_time2;        // last sampling time
            public Byte interval;               // sampling interval
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public SByte[] generic_data;        // actual samples

        }

        // * SenSpot new data format for ADC2 general purpose word monitoring
        public struct sensor_generic_differential_struct
        {
            /// <summary>
            /// value_lo and value_hi form a signed 16-bit reading that analyze_generic_differential
            /// assembles by hand.
            /// </summary>
            public Byte data_format;
            public Byte value_lo;
            public Byte value_hi;
            public Byte ia_gain;                // Current Gain
        }

        /// <summary>
        /// 2 hop repeater status
        /// </summary>
        public struct SYLATRA_NOTIF
        {
            public Byte volt1;
            public Byte curr1;
            public Byte volt2;
            public Byte curr2;
            public Byte notif_type;
            public Byte tx_interval;
            public short sit_id;
        }

        /// <summary>
        /// ACTUATION activation command
        /// </summary>
        public struct set_time_period_command_struct
        {
            public Byte data_format;
            public Byte time_byte1;
            public Byte time_byte2;
            public Byte time_byte3;
        }

        /// <summary>
        /// SenMax new data format for battery status
        /// </summary>
        public struct SylaTra_stat
        {
            /// <summary>
            /// Eight bytes. The status analyzer stores volt, charge_curr1, volt2, charge_curr2,
            /// rssi and temp under formats in the 22001 to 22007 range.
            /// </summary>
            public Byte data_format;
            public Byte ver;
            public Byte rssi;
            public Byte temp;
            public Byte volt;
            public Byte volt2;
            public Byte charge_curr1;
            public Byte charge_curr2;

        }

        // * SenSpot new data format for repeater info
        public struct repeater_info_struct
        {
            /// <summary>
            /// Four bytes. All three values after data_format go to streams 14001 to 14003, and the
            /// device is marked as a repeater.
            /// </summary>
            public Byte data_format;
            public Byte num_children;
            public Byte synch_with_sylatra;
            public Byte xmit_period_sec;
        }

        // * SENSPOT new data format for high resolution vibration
        public struct sensor_hi_res_vib_struct
        {
            /// <summary>
            /// Marshalled as 60 bytes: four single bytes, a 32-bit time offset at 4, a signed
            /// 32-bit average at 8 and 24 signed 16-bit samples from 12. The hi-res analyzers
            /// return 3600 / 60, which is this same 60.
            /// </summary>
            public Byte data_format;
            public Byte Interval;           // resolution in 10ms
            public Byte Threshold;
            public Byte reserved2;
            public UInt32 time_offset; //in 10 ms time offset of first sample
            public int average; //actually signed
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = CPacket.Constants.MAX_VIB_XMIT_SAMPLES)]
            public short[] vib_data;
        }

        // * SENSPOT new data format for high rate strain sensors
        public struct strain_high_rate_struct
        {
            /// <summary>
            /// The fixed part is 8 bytes and each sample is one signed byte.
            /// analyze_high_rate_strain therefore sizes the field as 8 + num_samples, not as the
            /// 88-byte marshalled size.
            /// </summary>
            public Byte data_format;    //=28
            public Byte num_samples;		//=40
            public UInt16 time_diff;		// resolution in 0.1ms
            public short sam_avg;
            public Byte resltn;			// resolution
            public Byte resv1;			// reserved
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 80)]
            public SByte[] strain_samples;
        }
        /// <summary>
        /// The fixed part is 16 bytes: four single bytes, a signed 32-bit average at 4, a 32-bit
        /// time offset at 8 and two 16-bit counts at 12 and 14. Samples follow from offset 16,
        /// packed at 1, 2 or 4 bytes each.
        /// </summary>
        public struct sensor_super_generic_struct
        {
            public Byte data_format;        //=30
            public Byte sub_type;           //for all the other general purpose packets
            public Byte flg_bts;            //=field( first 2 bits), division(second 2 bits), common scaling(third 4 bits)
            public Byte reserved;
            public int sampl_avg;	       // signed  average of the samples
            public UInt32 last_sample_time_offset;
            public UInt16 num_samp;         //=number of generic samples
            public UInt16 interval;         //=4444
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public SByte[] super_generic_data;        //general data
        }


        /// <summary>
        /// 144-byte view of a notification: 8-byte header, target ID at 8, type at 12, status at
        /// 13, two signed reserved bytes and 128 option bytes from 16. ParseNotificationPacket uses
        /// the target ID, status and reserved bytes as data carriers whose meaning depends on the
        /// type.
        /// </summary>
        public struct ASyncPktStruct_Notif
        {
            public UInt32 device_id;
            public UInt16 site_id;
            public Byte length;
            public Byte seq_num;
            public UInt32 target_device_id;
            public Byte notif_type;
            public Byte notif_status;
            public SByte reserved2;
            public SByte reserved3;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
            public SByte[] option_buf;       // temp , sensor_info and idle time
        }

        /// <summary>
        /// Maps a received buffer onto RawPktStruct. A short buffer is first zero-extended to the
        /// 1012-byte struct size so PtrToStructure never reads past the array. The handle must be
        /// freed after the copy, and the returned struct holds its own payload array.
        /// </summary>
        public static RawPktStruct ByteArrayToSyncPacket(Byte[] bytes)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(RawPktStruct)), GCHandleType.Pinned);
            RawPktStruct pkt_method = (RawPktStruct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(RawPktStruct));
            handle.Free();

            return pkt_method;
        }
       
        /// <summary>
        /// Returns the input itself when it is at least as long as the struct. Otherwise it returns
        /// a new zero-filled array of exactly the struct size with the input copied to its start.
        /// For example, a 6-byte field against a 12-byte struct gives 12 bytes whose last 6 are
        /// zero, so missing trailing fields read as 0.
        /// </summary>
        private static byte[] PadToStructSize(byte[] bytes, Type structType)
        {
            int size = Marshal.SizeOf(structType);
            if (bytes.Length >= size)
                return bytes;
            byte[] padded = new byte[size];
            Buffer.BlockCopy(bytes, 0, padded, 0, bytes.Length);
            return padded;
        }

        /// <summary>
        /// Same pad, pin and copy sequence for the 144-byte notification layout. A buffer shorter
        /// than 144 bytes leaves the end of option_buf zero.
        /// </summary>
        public static ASyncPktStruct_Notif ByteArrayToASyncPacket_Notif(Byte[] bytes)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(ASyncPktStruct_Notif)), GCHandleType.Pinned);
            ASyncPktStruct_Notif pkt_method = (ASyncPktStruct_Notif)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(ASyncPktStruct_Notif));
            handle.Free();

            return pkt_method;
        }

        /// <summary>
        /// Every analyze_ method follows the same contract. bytes starts at the field's format
        /// byte, max_potential_size is the number of payload bytes left, and the return value is
        /// the field size, or 0xFF when recording and the field would run past the end. With
        /// CheckPacket true, as ParseCheck calls it with a null Device, only the size is computed.
        /// This 4-byte field stores moisture under 6001 and temperature under 6002.
        /// </summary>
        public static byte analyze_moisture_temp_probe(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(moisture_low_rate_struct)), GCHandleType.Pinned);
            moisture_low_rate_struct pkt_method = (moisture_low_rate_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(moisture_low_rate_struct));
            handle.Free();

            // CheckPacket is tested first so the null Device passed in check mode is never
            // touched. A FirmwareVersion of 0 means no version has been learned yet from a voltage
            // field, and nothing is stored until one has.
            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            {
                // 0xFF returns to Parse as the size to add to its running offset, in place of the
                // field size.
                if (max_potential_size < Marshal.SizeOf(pkt_method))
                    return 0xFF;
                Device = UpdateDevice(Device, 6001, pkt_method.moisture, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 6002, pkt_method.temperature, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
            }
            return (byte)Marshal.SizeOf(pkt_method);
        }

        /// <summary>
        /// Stores each strain sample under format 1 with a time offset that falls by one sample
        /// interval per sample, the first sample getting the largest offset. The size 6 + 2 ×
        /// num_samples is computed before the mode check, so ParseCheck also advances by the sample
        /// count rather than by the 12-byte struct.
        /// </summary>
        public static byte analyze_strain_low_rate(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(strain_low_rate_struct)), GCHandleType.Pinned);
            strain_low_rate_struct pkt_method = (strain_low_rate_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(strain_low_rate_struct));
            handle.Free();

            // For example, three samples give 12 bytes and two samples give 10.
            int total_size = 6 + pkt_method.num_samples * 2;

            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            {
                // All samples share the packet's receive time as their absolute reference; only
                // their offsets differ.
                DateTime ABS_Strain_Sample_Time = PKT.RxTime;
                int i;
                // Example: time_diff 50 gives 5.0 per sample. With three samples nTimeoffset
                // starts at 5 × 2 + 2.5 = 12.5, so the stored offsets after the × 1000 scaling are
                // 12500, 7500 and 2500.
                double diffsample_time = Convert.ToDouble(pkt_method.time_diff / 10.0);
                double nTimeoffset = Convert.ToDouble(diffsample_time * (pkt_method.num_samples - 1) + diffsample_time / 2);
                if (total_size > max_potential_size)
                    return 0xFF;
                for (i = 0; i < pkt_method.num_samples; i++)
                {
                    Device = UpdateDevice(Device, 1, pkt_method.strain_samples[i], (uint)(nTimeoffset * 1000), ABS_Strain_Sample_Time, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                    nTimeoffset -= diffsample_time;
                }
            }

            return (byte)(total_size);
        }

        /// <summary>
        /// Besides storing link quality, voltage and temperature, this is where a device's firmware
        /// version is learned. While the version is 0, a packet with an odd sequence number sets it
        /// from dlink_lqi (2 to 9) or to 1, and nothing is stored. The analyzers that check the
        /// version skip storing until then, so earlier samples are dropped while the walk still
        /// advances by their sizes.
        /// </summary>
        public static byte analyze_volt_temp(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(volt_temp_struct)), GCHandleType.Pinned);
            volt_temp_struct pkt_method = (volt_temp_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(volt_temp_struct));
            handle.Free();

            if (CheckPacket == false)
            {
                if (Device.Info.FirmwareVersion == 0)
                {
                    // Even sequence numbers leave the version at 0, so the first odd-numbered
                    // packet that carries this field decides it.
                    if (PKT.Header.SeqNo % 2 == 1)
                    {
                            // For example, dlink_lqi 4 sets version 4, while 0, 1 or anything from
                            // 10 up sets version 1.
                            if (pkt_method.dlink_lqi < 10 && pkt_method.dlink_lqi > 1)
                            {
                                if (Device.Info.FirmwareVersion != pkt_method.dlink_lqi)
                                {

                                    Device.Info.FirmwareVersion = pkt_method.dlink_lqi;
                                } 
                            }
                            else
                            {
                                Device.Info.FirmwareVersion = 1;
                            }

                        // Returns without storing values. The version set here applies from the
                        // next field onward, including later fields of the same packet.
                        return (byte)Marshal.SizeOf(pkt_method);
                    }
                }
                else
                {
                    // The size limit is checked only once the version is known; the version-0 path
                    // above returns the size unchecked.
                    if (max_potential_size < Marshal.SizeOf(pkt_method))
                        return 0xFF;

                    if (Device.Info.FirmwareVersion != 0)
                    {

                        // pkt_method.dlink_lqi != 2 // on some old template we use 2 as constant value for dlink_lqi before correct firmware implementation existed.
                        // Such devices send garbage value for this part of packet, so it is better to ignore. Possibly we will receive signal strength much later.
                        if (pkt_method.dlink_lqi != 2)
                            Device = UpdateDevice(Device, 3001, pkt_method.dlink_lqi, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);

                        // Voltage goes to 3003 and temperature to 3002 on every field; link
                        // quality goes to 3001 only when it is not 2.
                        Device = UpdateDevice(Device, 3003, pkt_method.volt, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                        Device = UpdateDevice(Device, 3002, pkt_method.temp, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);


                    }
                }
            }
            return (byte)Marshal.SizeOf(pkt_method);
        }

        /// <summary>
        /// Stores one unsigned 16-bit displacement and chooses the stream from the length code: 100
        /// gives 5003, 50 gives 5002 and any other value gives 5001.
        /// </summary>
        public static byte analyze_displacement_low_rate(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(displacement_low_rate_struct)), GCHandleType.Pinned);
            displacement_low_rate_struct pkt_method = (displacement_low_rate_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(displacement_low_rate_struct));
            handle.Free();

            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            {
                if (max_potential_size < Marshal.SizeOf(pkt_method))
                    return 0xFF;
                switch (pkt_method.Displacement_Meas_Length)
                {
                    case 100:
                        Device = UpdateDevice(Device, 5003, pkt_method.displacement_1d_sample, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                        break;
                    case 50:
                        Device = UpdateDevice(Device, 5002, pkt_method.displacement_1d_sample, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                        break;
                    default:
                        Device = UpdateDevice(Device, 5001, pkt_method.displacement_1d_sample, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                        break;
                }
            }
            return (byte)Marshal.SizeOf(pkt_method);
        }

        /// <summary>
        /// Stores two signed temperatures under 8001 and 8002. Being SByte, a raw byte 0xF6 arrives
        /// as -10.
        /// </summary>
        public static byte analyze_double_temp(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(sensor_double_temp_low_rate_struct)), GCHandleType.Pinned);
            sensor_double_temp_low_rate_struct pkt_method = (sensor_double_temp_low_rate_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(sensor_double_temp_low_rate_struct));
            handle.Free();

            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            {
                if (max_potential_size < Marshal.SizeOf(pkt_method))
                    return 0xFF;
                Device = UpdateDevice(Device, 8001, pkt_method.temperature_1, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 8002, pkt_method.temperature_2, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
            }
            return (byte)Marshal.SizeOf(pkt_method);
        }

        /// <summary>
        /// Central sink for every decoded value. In live mode ModifyStream is called with true; in
        /// local mode it is called with false and the value is also inserted into the database.
        /// ANewQuantityIsJustAdded is ORed with ModifyStream's result, so it stays set once any
        /// call reports a new quantity, and in local mode a set flag reloads device info after
        /// every insert. Any other data source records nothing. The same Device reference is
        /// returned.
        /// </summary>
        public static NSAllClasses.AllClasses.DeviceClass UpdateDevice(NSAllClasses.AllClasses.DeviceClass Device, uint DataFormat, int nValue, uint nTimeOffset, DateTime ABS_Time, byte nSeqNo, uint FirmwareVersion)
        {
            NSAllClasses.AllClasses.QuantityInfo TheQuantityInfo = NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(FirmwareVersion, DataFormat);
            if (NSDemoDisplay.frmDemoDisplay.Variables.SelectedDataSource == NSDemoDisplay.frmDemoDisplay.Constants.LIVE_DATA_SOURCE)
                Device.Info.ANewQuantityIsJustAdded = (Device.Info.ANewQuantityIsJustAdded | Device.ModifyStream(DataFormat, nValue, nTimeOffset, ABS_Time, nSeqNo, FirmwareVersion, true));

            if (NSDemoDisplay.frmDemoDisplay.Variables.SelectedDataSource == NSDemoDisplay.frmDemoDisplay.Constants.LOCAL_DATA_SOURCE)
            {
                Device.Info.ANewQuantityIsJustAdded = (Device.Info.ANewQuantityIsJustAdded | Device.ModifyStream(DataFormat, nValue, nTimeOffset, ABS_Time, nSeqNo, FirmwareVersion, false));

                //insert to database
                NSDataBaseAccess.MyDataBaseAccess.InsertDataForOneDeviceToLocaSqlDataBase(Device, DataFormat, nValue, nTimeOffset, ABS_Time, nSeqNo);

                if (Device.Info.ANewQuantityIsJustAdded)
                    NSDataBaseAccess.MyDataBaseAccess.FillInfoForOneDeviceFromLOcalDataBase(Device);
            }

            return Device;
        }


        /// <summary>
        /// Resets each stream's calibration from the quantity bank, using the firmware version
        /// passed in rather than the device's own. The bank's coefficient is passed as the max and
        /// its offset as the min. A device with no streams is returned unchanged.
        /// </summary>
        public static NSAllClasses.AllClasses.DeviceClass UpdateAllCalibInfo(NSAllClasses.AllClasses.DeviceClass Device, uint FirmwareVersion)
        {

            for (int i = 0; i < Device.Data.Stream.Count; i++)
            {
                double nOriginalMax = NSAllClasses.AllClasses.QuantityBank.GetQuantityCoefFromDataFormat(FirmwareVersion, Device.Data.Stream[i].DataFormat);
                double nOriginalMin = NSAllClasses.AllClasses.QuantityBank.GetQuantityOffsetFromDataFormat(FirmwareVersion, Device.Data.Stream[i].DataFormat);
                Device.UpdateStreamCalib(Device.Data.Stream[i].DataFormat, nOriginalMax, nOriginalMin);
            }
            return Device;
        }


        /// <summary>
        /// Stores three signed 16-bit tilt samples under 2001 to 2003, each with the packet's
        /// offset and receive time. The field is always the 8-byte struct size.
        /// </summary>
        public static byte analyze_tilt_xyz(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(TILT_xyz_struct)), GCHandleType.Pinned);
            TILT_xyz_struct pkt_method = (TILT_xyz_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(TILT_xyz_struct));
            handle.Free();

            //  Store the samples into the device
            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            {
                if (max_potential_size < Marshal.SizeOf(pkt_method))
                    return 0xFF;
                
                Device = UpdateDevice(Device, 2001, pkt_method.tilt_sample_1, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 2002, pkt_method.tilt_sample_2, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 2003, pkt_method.tilt_sample_3, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
            }
            return (byte)Marshal.SizeOf(pkt_method);
        }

        /// <summary>
        /// Same 8-byte shape as the tilt field, stored under 10001 to 10003.
        /// </summary>
        public static byte analyze_ACCELERATION_xyz(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(ACCELERATION_xyz_struct)), GCHandleType.Pinned);
            ACCELERATION_xyz_struct pkt_method = (ACCELERATION_xyz_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(ACCELERATION_xyz_struct));
            handle.Free();

            //  Store the samples into the device
            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            {
                if (max_potential_size < Marshal.SizeOf(pkt_method))
                    return 0xFF;

                Device = UpdateDevice(Device, 10001, pkt_method.ACCELERATION_sample_1, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 10002, pkt_method.ACCELERATION_sample_2, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 10003, pkt_method.ACCELERATION_sample_3, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
            }
            return (byte)Marshal.SizeOf(pkt_method);
        }

        /// <summary>
        /// Four-byte field whose signed 16-bit reading goes to format 7.
        /// </summary>
        public static byte analyze_electoryte_tilt_y(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(e_tilt_y_low_rate_struct)), GCHandleType.Pinned);
            e_tilt_y_low_rate_struct pkt_method = (e_tilt_y_low_rate_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(e_tilt_y_low_rate_struct));
            handle.Free();

            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            {
                if (max_potential_size < Marshal.SizeOf(pkt_method))
                    return 0xFF;
                Device = UpdateDevice(Device, 7, pkt_method.e_tilt_y, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
            }
            return (byte)Marshal.SizeOf(pkt_method);
        }

        /// <summary>
        /// high resiolution peak displacement
        /// </summary>
        public static byte analyze_peak_displacement_low_rate(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(sensor_peak_displacement_low_rate_struct)), GCHandleType.Pinned);
            sensor_peak_displacement_low_rate_struct pkt_method = (sensor_peak_displacement_low_rate_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(sensor_peak_displacement_low_rate_struct));
            handle.Free();

            // Stores max, min and current as unsigned bytes under 9001, 9002 and 9003. The
            // peak-max notification later compares against the newest 9001 value.
            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            {
                if (max_potential_size < Marshal.SizeOf(pkt_method))
                    return 0xFF;
                Device = UpdateDevice(Device, 9001, pkt_method.max, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 9002, pkt_method.min, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 9003, pkt_method.curr, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
            }
            return (byte)Marshal.SizeOf(pkt_method);
        }

        /// <summary>
        /// motion detection packet is just for alarm, that's all
        /// </summary>
        public static byte analyze_motion_detection(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(motion_sensor_struct)), GCHandleType.Pinned);
            motion_sensor_struct pkt_method = (motion_sensor_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(motion_sensor_struct));
            handle.Free();

            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            {
                if (max_potential_size < Marshal.SizeOf(pkt_method))
                    return 0xFF;
                // Value 1 under format 11 marks a motion event; the motion notification writes the
                // same value.
                Device = UpdateDevice(Device, 11, 1, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);

                // update any panel that has this actuation SenSpot
                uint SiteIndx = NSDemoDisplay.frmDemoDisplay.MotionDTSiteList.FindIndxOfSite(Device.Info.SID_Hex);
                // The site index is compared against 4, so only a site at index 0 to 3 gets this
                // device assigned to a panel, and any larger result is ignored.
                if (SiteIndx < 4)
                {
                    NSDemoDisplay.frmDemoDisplay.MotionDTSiteList.Site[(int)SiteIndx].AssignedSensorIDToAPanel(Device.Info.DID_Hex, false);
                }

            }
            return (byte)Marshal.SizeOf(pkt_method);
        }

        /// <summary>
        /// Stores the three bytes after the format byte under 12, 121 and 122, whatever their field
        /// names say.
        /// </summary>
        public static byte analyze_actuation_detection(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(actuation_sensor_struct)), GCHandleType.Pinned);
            actuation_sensor_struct pkt_method = (actuation_sensor_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(actuation_sensor_struct));
            handle.Free();

            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            {
                if (max_potential_size < Marshal.SizeOf(pkt_method))
                    return 0xFF;
                Device = UpdateDevice(Device, 12, pkt_method.unused1, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 121, pkt_method.unused2, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 122, pkt_method.unused3, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);


            }
            return (byte)Marshal.SizeOf(pkt_method);
        }


        /// <summary>
        /// new ADC2 general data format for power usage monitoring
        /// </summary>
        public static byte analyze_generic_differential(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(sensor_generic_differential_struct)), GCHandleType.Pinned);
            sensor_generic_differential_struct pkt_method = (sensor_generic_differential_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(sensor_generic_differential_struct));
            handle.Free();

            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            {
                if (max_potential_size < Marshal.SizeOf(pkt_method))
                    return 0xFF;
                // Rebuilds a signed 16-bit value from two bytes. For example, hi 0xFF and lo 0xFE
                // give 65534, and since hi is above 0x7F the result is 65534 − 65536 = −2. The
                // gain byte goes to 13002 unchanged.
                int nHelper = pkt_method.value_hi * 256 + pkt_method.value_lo;
                if (pkt_method.value_hi > 0x7F)
                    nHelper -= 0x10000;
                Device = UpdateDevice(Device, 13001, nHelper, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 13002, pkt_method.ia_gain, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
            }
            return (byte)Marshal.SizeOf(pkt_method);
        }

        /// <summary>
        /// Unlike most analyzers there is no firmware-version check, so these six values are stored
        /// even before the version is known. CheckPacket still keeps the null Device from
        /// ParseCheck untouched.
        /// </summary>
        public static byte analyze_sylatra_info(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(SylaTra_stat)), GCHandleType.Pinned);
            SylaTra_stat pkt_method = (SylaTra_stat)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(SylaTra_stat));
            handle.Free();

            if (CheckPacket == false)
            {
                if (max_potential_size < Marshal.SizeOf(pkt_method))
                    return 0xFF;

                Device = UpdateDevice(Device, 22002, pkt_method.volt, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 22006, pkt_method.charge_curr1, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 22005, pkt_method.volt2, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 22007, pkt_method.charge_curr2, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 22003, pkt_method.rssi, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 22001, pkt_method.temp, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                
            }
            return (byte)Marshal.SizeOf(pkt_method);
        }


        /// <summary>
        /// If sensors are more tha 2 hops away of the gateway
        /// 
        /// gateway status
        /// </summary>
        public static byte analyze_repeater_info(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(repeater_info_struct)), GCHandleType.Pinned);
            repeater_info_struct pkt_method = (repeater_info_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(repeater_info_struct));
            handle.Free();

            // No firmware-version check here, unlike the notification variant below. The three
            // values go to 14001 to 14003, and every such field sets the device type to
            // "Repeater".
            if (CheckPacket == false)
            {
                if (max_potential_size < Marshal.SizeOf(pkt_method))
                    return 0xFF;

                Device = UpdateDevice(Device, 14001, pkt_method.num_children, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 14002, pkt_method.synch_with_sylatra, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 14003, pkt_method.xmit_period_sec, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);

                Device.Info.DeviceType = "Repeater";
            }
            return (byte)Marshal.SizeOf(pkt_method);
        }

        /// <summary>
        /// repreater infomation by notification
        /// </summary>
        public static byte analyze_repeater_info_notif(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(repeater_info_struct)), GCHandleType.Pinned);
            repeater_info_struct pkt_method = (repeater_info_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(repeater_info_struct));
            handle.Free();

            // Same decoding as analyze_repeater_info, but nothing is stored until the firmware
            // version is known.
            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            { 
                if (max_potential_size < Marshal.SizeOf(pkt_method))
                    return 0xFF;

                Device = UpdateDevice(Device, 14001, pkt_method.num_children, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 14002, pkt_method.synch_with_sylatra, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 14003, pkt_method.xmit_period_sec, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);

                Device.Info.DeviceType = "Repeater";
            }
            return (byte)Marshal.SizeOf(pkt_method);
        }
        /// <summary>
        /// Decodes a 44-byte vibration burst of 32 signed deltas. Each stored value is the third
        /// word's average, that word shifted right by 4, plus delta × step. Sample times fall back
        /// from the event start time by Interval per sample. After the loop, the interval, the low
        /// nibbles of two words and a threshold step from bit 3 are copied to Device.Info. The
        /// fixed return of 44 is the marshalled struct size.
        /// </summary>
        public static byte analyze_vibration_regular_xyz(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(sensor_vibration_data_struct)), GCHandleType.Pinned);
            sensor_vibration_data_struct pkt_method = (sensor_vibration_data_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(sensor_vibration_data_struct));
            handle.Free();

            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            {
                // 44 is the whole struct: 12 header bytes plus 32 deltas.
                if (max_potential_size < 44)
                    return 0xFF;
                DateTime ABS_PKT_RxTime = PKT.RxTime;
                Boolean A = (pkt_method.avg_acc_samples1 & 1) == 1;
                Boolean B = (pkt_method.avg_acc_samples2 & 1) == 1;
                Boolean C = (pkt_method.avg_acc_samples3 & 1) == 1;
                int quantization_step = 0;

                // The low three bits of the first word choose the step: 0 selects the default
                // vibration step and n selects 2^(n−1). For example, 1 gives 1, 3 gives 4 and 7
                // gives 64.
                if ((pkt_method.avg_acc_samples1 & 0x07) == 0)
                    quantization_step = NSAllClasses.AllClasses.Constants.Vibration_Quantization_Step;
                else
                    quantization_step = 1 << ((pkt_method.avg_acc_samples1 & 0x07) - 1);
                // These assignments replace the bit-0 flags read above. With these values each of
                // the 32 samples is stored only under stream 16003.
                A = false;
                B = false;
                C = true;
                for (int i = 0; i < Constants.TOTAL_VIBRATION_SAMPLES; i++)
                {
                        uint sample_interval = pkt_method.Interval;
                        // Example: start time 1000 and Interval 10 give 1000, 990, ..., 690 for
                        // samples 0 to 31. The uint cast wraps if the subtracted amount exceeds
                        // the start time.
                        uint t_sample = (uint)(pkt_method.vib_event_start_time - (sample_interval * i));
                        if (A)
                        {
                            if (i == 0)
                            {
                                NSAllClasses.AllClasses.QuantityDataStream DataStreamLiveVibrationX = Device.Data.GetStream(16001);
                                if (DataStreamLiveVibrationX.Time.Count > 1)
                                {
                                    if ((ABS_PKT_RxTime - DataStreamLiveVibrationX.Time[DataStreamLiveVibrationX.Time.Count - 1]).TotalMilliseconds > 1000)
                                    {
                                        Device = UpdateDevice(Device, 16001, ((pkt_method.avg_acc_samples1 >> 4)), 0, DataStreamLiveVibrationX.Time[DataStreamLiveVibrationX.Time.Count - 1].AddMilliseconds(sample_interval), PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                                        Device = UpdateDevice(Device, 16001, ((pkt_method.avg_acc_samples1 >> 4)), t_sample, ABS_PKT_RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                                    }
                                }
                            }
                            Device = UpdateDevice(Device, 16001, ((pkt_method.avg_acc_samples1 + 8) >> 4) + pkt_method.vib_data[i] * NSAllClasses.AllClasses.Constants.Vibration_Quantization_Step, t_sample, ABS_PKT_RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                        }
                        if (B)
                        {
                            if (i == 0)
                            {
                                NSAllClasses.AllClasses.QuantityDataStream DataStreamLiveVibrationY = Device.Data.GetStream(16002);
                                if (DataStreamLiveVibrationY.Time.Count > 1)
                                {
                                    if ((ABS_PKT_RxTime - DataStreamLiveVibrationY.Time[DataStreamLiveVibrationY.Time.Count - 1]).TotalMilliseconds > 1000)
                                    {
                                        Device = UpdateDevice(Device, 16002, (pkt_method.avg_acc_samples2 >> 4), 0, DataStreamLiveVibrationY.Time[DataStreamLiveVibrationY.Time.Count - 1].AddMilliseconds(sample_interval), PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                                        Device = UpdateDevice(Device, 16002, (pkt_method.avg_acc_samples2 >> 4), t_sample, ABS_PKT_RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                                    }
                                }
                            }
                            Device = UpdateDevice(Device, 16002, ((pkt_method.avg_acc_samples2 >> 4) + pkt_method.vib_data[i] * NSAllClasses.AllClasses.Constants.Vibration_Quantization_Step), t_sample, ABS_PKT_RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                        }
                        // avg_acc_samples3 >> 4 is an arithmetic shift on the promoted int, so a
                        // negative word keeps its sign. For example, word 0x0120 gives 18, and a
                        // delta of −3 with step 4 makes 18 − 12 = 6.
                        if (C)
                            Device = UpdateDevice(Device, 16003, (pkt_method.avg_acc_samples3 >> 4) + pkt_method.vib_data[i] * quantization_step, t_sample, ABS_PKT_RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                }
                // Integer division: an Interval of 25 gives 2.
                Device.Info.OPTION_BYTE1 = (Byte)(pkt_method.Interval / 10);
                // Packs the low nibbles of the second and third words into one byte. Low nibbles 3
                // and 5 give 0x35.
                Device.Info.OPTION_BYTE2 = (Byte)(((pkt_method.avg_acc_samples2 & 0x0F) << 4) + (pkt_method.avg_acc_samples3 & 0x0F));
                // Bit 3 of the first word clear gives a threshold step of 0x10; set gives 0x02.
                if ((pkt_method.avg_acc_samples1 & 0x08) == 0)
                    Device.Info.TriggerTresholdStep = 0x10;
                else
                    Device.Info.TriggerTresholdStep = 0x02;
            }
            return 44;
        }

        /// <summary>
        /// Same decoding as the regular burst, stored under 17003, except that every sample time is
        /// moved later by three intervals. The step uses Math.Pow, which gives the same powers of
        /// two as the shift.
        /// </summary>
        public static byte analyze_vibration_event_xyz(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(sensor_vibration_data_struct)), GCHandleType.Pinned);
            sensor_vibration_data_struct pkt_method = (sensor_vibration_data_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(sensor_vibration_data_struct));
            handle.Free();

            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            {
                if (max_potential_size < 44)
                    return 0xFF;
                DateTime ABS_PKT_RxTime = PKT.RxTime;
                Boolean A = (pkt_method.avg_acc_samples1 & 1) == 1;
                Boolean B = (pkt_method.avg_acc_samples2 & 1) == 1;
                Boolean C = (pkt_method.avg_acc_samples3 & 1) == 1;
                int quantization_step = 0;
                if ((pkt_method.avg_acc_samples1 & 0x07) == 0)
                    quantization_step = NSAllClasses.AllClasses.Constants.Vibration_Quantization_Step;
                else
                    quantization_step = (int)Math.Pow(2, ((pkt_method.avg_acc_samples1 & 0x07) - 1));
                A = false;
                B = false;
                C = true;
                for (int i = 0; i < Constants.TOTAL_VIBRATION_SAMPLES; i++)
                {
                    
                    
                        uint sample_interval = pkt_method.Interval;
                        // Example: start 1000 and Interval 10 put sample 0 at 1030 and sample 31
                        // at 720.
                        uint t_sample = (uint)(pkt_method.vib_event_start_time - (sample_interval * i)) + (sample_interval * 3);
                        if (A)
                        {
                            if (i == 0)
                            {
                                NSAllClasses.AllClasses.QuantityDataStream DataStreamLiveVibrationX = Device.Data.GetStream(17001);
                                if (DataStreamLiveVibrationX.Time.Count > 1)
                                {
                                    if ((ABS_PKT_RxTime - DataStreamLiveVibrationX.Time[DataStreamLiveVibrationX.Time.Count - 1]).TotalMilliseconds > 1000)
                                    {
                                        Device = UpdateDevice(Device, 17001, ((pkt_method.avg_acc_samples1 >> 4)), 0, DataStreamLiveVibrationX.Time[DataStreamLiveVibrationX.Time.Count - 1].AddMilliseconds(sample_interval), PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                                        Device = UpdateDevice(Device, 17001, ((pkt_method.avg_acc_samples1 >> 4)), t_sample, ABS_PKT_RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                                    }
                                }
                            }
                            Device = UpdateDevice(Device, 17001, (((pkt_method.avg_acc_samples1 + 8) >> 4)) + pkt_method.vib_data[i] * NSAllClasses.AllClasses.Constants.Vibration_Quantization_Step, t_sample, ABS_PKT_RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                        }
                        if (B)
                        {
                            if (i == 0)
                            {
                                NSAllClasses.AllClasses.QuantityDataStream DataStreamLiveVibrationY = Device.Data.GetStream(17002);
                                if (DataStreamLiveVibrationY.Time.Count > 1)
                                {
                                    if ((ABS_PKT_RxTime - DataStreamLiveVibrationY.Time[DataStreamLiveVibrationY.Time.Count - 1]).TotalMilliseconds > 1000)
                                    {
                                        Device = UpdateDevice(Device, 17002, (pkt_method.avg_acc_samples2 >> 4), 0, DataStreamLiveVibrationY.Time[DataStreamLiveVibrationY.Time.Count - 1].AddMilliseconds(sample_interval), PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                                        Device = UpdateDevice(Device, 17002, (pkt_method.avg_acc_samples2 >> 4), t_sample, ABS_PKT_RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                                    }
                                }
                            }
                            Device = UpdateDevice(Device, 17002, ((pkt_method.avg_acc_samples2 >> 4) + pkt_method.vib_data[i] * NSAllClasses.AllClasses.Constants.Vibration_Quantization_Step), t_sample, ABS_PKT_RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                        }
                        if (C)
                            Device = UpdateDevice(Device, 17003, (pkt_method.avg_acc_samples3 >> 4) + pkt_method.vib_data[i] * quantization_step, t_sample, ABS_PKT_RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                    
                }
                Device.Info.OPTION_BYTE1 = (Byte)(pkt_method.Interval / 10);
                Device.Info.OPTION_BYTE2 = (Byte)(((pkt_method.avg_acc_samples2 & 0x0F) << 4) + (pkt_method.avg_acc_samples3 & 0x0F));
                if ((pkt_method.avg_acc_samples1 & 0x08) == 0)
                    Device.Info.TriggerTresholdStep = 0x10;
                else
                    Device.Info.TriggerTresholdStep = 0x02;
            }
            return 44;
        }

        /// <summary>
        /// Stores four 16-bit readings rounded toward zero to a multiple of eight. It then derives
        /// four angles from the newest stored values relative to each stream's offset, and from
        /// pairs of angles the quantities A, B, D and X. Angles are stored in whole degrees; A, B
        /// and X are scaled by 1000 and D by 1.8 × 1000.
        /// </summary>
        public static byte analyze_displacement_3d_low_rate(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(sensor_displacement_3d_low_rate_struct)), GCHandleType.Pinned);
            sensor_displacement_3d_low_rate_struct pkt_method = (sensor_displacement_3d_low_rate_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(sensor_displacement_3d_low_rate_struct));
            handle.Free();

            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            {
                if (max_potential_size < Marshal.SizeOf(pkt_method))
                    return 0xFF;
                // Integer division then multiplication rounds toward zero to a multiple of 8: 13
                // becomes 8, and −13 becomes −8.
                Device = UpdateDevice(Device, 18001, pkt_method.s1 / 8 * 8, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 18002, pkt_method.s2 / 8 * 8, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 18003, pkt_method.s3 / 8 * 8, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 18004, pkt_method.s4 / 8 * 8, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);

                NSAllClasses.AllClasses.QuantityDataStream DataStreamLiveDisplacement3D_0 = Device.Data.GetStream(18001);
                NSAllClasses.AllClasses.QuantityDataStream DataStreamLiveDisplacement3D_1 = Device.Data.GetStream(18002);
                NSAllClasses.AllClasses.QuantityDataStream DataStreamLiveDisplacement3D_2 = Device.Data.GetStream(18003);
                NSAllClasses.AllClasses.QuantityDataStream DataStreamLiveDisplacement3D_3 = Device.Data.GetStream(18004);
                double theta_1 = 0, theta_2 = 0, theta_3 = 0, theta_4 = 0;
                if (DataStreamLiveDisplacement3D_0.Offset == 0)
                    DataStreamLiveDisplacement3D_0.Offset = 0;
                // When the first stream has no values, all angles stay 0, both guards below are
                // false and zeros are stored for every derived quantity.
                if (DataStreamLiveDisplacement3D_0.Value.Count > 0)
                {
                    // Each stream's newest value is read at the index of the first stream's last
                    // entry, so the four streams are expected to hold the same number of values.
                    // The scaled difference is clamped to [−1, 1] for Asin and then negated.
                    double result1 = -Math.Min(1, Math.Max(-1, (DataStreamLiveDisplacement3D_0.Value[DataStreamLiveDisplacement3D_0.Value.Count - 1] - DataStreamLiveDisplacement3D_0.Offset) / 4096 * 3 * 1000 / 873 / 1.13));
                    double result2 = -Math.Min(1, Math.Max(-1, (DataStreamLiveDisplacement3D_1.Value[DataStreamLiveDisplacement3D_0.Value.Count - 1] - DataStreamLiveDisplacement3D_1.Offset) / 4096 * 3 * 1000 / 873 / 1.13));
                    double result3 = -Math.Min(1, Math.Max(-1, (DataStreamLiveDisplacement3D_2.Value[DataStreamLiveDisplacement3D_0.Value.Count - 1] - DataStreamLiveDisplacement3D_2.Offset) / 4096 * 3 * 1000 / 873 / 1.13));
                    double result4 = -Math.Min(1, Math.Max(-1, (DataStreamLiveDisplacement3D_3.Value[DataStreamLiveDisplacement3D_0.Value.Count - 1] - DataStreamLiveDisplacement3D_3.Offset) / 4096 * 3 * 1000 / 873 / 1.13));

                    // 3.14/2 minus half the arcsine. A ratio of 0 gives about 1.57, and the clamp
                    // keeps each angle between about 0.79 and 2.36.
                    theta_1 = (3.14 / 2) - (0.5) * Math.Asin(result1);
                    theta_2 = (3.14 / 2) - (0.5) * Math.Asin(result2);
                    theta_3 = (3.14 / 2) - (0.5) * Math.Asin(result3);
                    theta_4 = (3.14 / 2) - (0.5) * Math.Asin(result4);
                }

                double A = 0, B = 0, X = 0, D = 0;
                // Runs only when the first pair is not both zero and the two angles differ, so the
                // sine of their difference in the denominator is not zero.
                if ((theta_1 != 0 | theta_2 != 0) & (theta_1 != theta_2))
                {
                    D = Math.Sin(theta_1) * Math.Sin(theta_2) / Math.Sin(theta_2 - theta_1);
                    X = -Math.Cos(theta_2) * Math.Sin(theta_1) / Math.Sin(theta_2 - theta_1);
                }
                if ((theta_3 != 0 | theta_4 != 0) & (theta_4 != theta_3))
                {
                    A = Math.Sin(theta_3) * Math.Sin(theta_4) / Math.Sin(theta_3 - theta_4);
                    B = -Math.Cos(theta_3) * Math.Sin(theta_4) / Math.Sin(theta_3 - theta_4);

                    // Whenever the second pair is usable, the X from the first block is replaced
                    // by A / tan(theta_2). A, B and X are then clamped to the default ranges the
                    // quantity bank gives for 18005 to 18007.
                    X = A / Math.Tan(theta_2);
                    A = Math.Min(NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(Device.Info.FirmwareVersion, 18005).DefaultMax, A);
                    A = Math.Max(NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(Device.Info.FirmwareVersion, 18005).DefaultMin, A);
                    B = Math.Min(NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(Device.Info.FirmwareVersion, 18006).DefaultMax, B);
                    B = Math.Max(NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(Device.Info.FirmwareVersion, 18006).DefaultMin, B);
                    X = Math.Min(NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(Device.Info.FirmwareVersion, 18007).DefaultMax, X);
                    X = Math.Max(NSAllClasses.AllClasses.QuantityBank.FindTheQuantityInfo(Device.Info.FirmwareVersion, 18007).DefaultMin, X);
                }

                // Converts to degrees with 3.14 rather than Math.PI, so 1.57 becomes exactly 90.
                Device = UpdateDevice(Device, 18008, (int)(theta_1 * 180 / 3.14), PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 18009, (int)(theta_2 * 180 / 3.14), PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 18010, (int)(theta_3 * 180 / 3.14), PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 18011, (int)(theta_4 * 180 / 3.14), PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 18005, (int)(A * 1000), PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 18012, (int)(D * 1.8 * 1000), PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 18006, (int)(B * 1000), PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 18007, (int)(X * 1000), PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);

            }
            return (byte)Marshal.SizeOf(pkt_method);
        }

        /// <summary>
        /// Only the first two of the three marshalled samples are stored (23001, 23002); the size
        /// returned is still the full 8 bytes.
        /// </summary>
        public static byte analyze_2d_e_tilt(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(ETILT_2D_struct)), GCHandleType.Pinned);
            ETILT_2D_struct pkt_method = (ETILT_2D_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(ETILT_2D_struct));
            handle.Free();

            // Store the samples into the device
            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            {
                if (max_potential_size < Marshal.SizeOf(pkt_method))
                    return 0xFF;
                Device = UpdateDevice(Device, 23001, pkt_method.tilt_sample_1, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                Device = UpdateDevice(Device, 23002, pkt_method.tilt_sample_2, PKT.TimeOffset, PKT.RxTime, PKT.Header.SeqNo, Device.Info.FirmwareVersion);

            }
            return (byte)Marshal.SizeOf(pkt_method);
        }

        /// <summary>
        /// Decodes a variable-length generic field. flg_bts gives bytes per sample, a power-of-two
        /// multiplier and an interval scale (0.01, 0.1, 1 or 10). Each sample is the signed 32-bit
        /// average plus raw value × multiplier. With a nonzero interval all samples go to one
        /// stream, spaced by the interval. With interval 0, each of the first nine samples goes to
        /// its own stream at one shared offset. Stream numbers are 60000 (15000 for notifications)
        /// plus sub_type × 100 plus the sample index.
        /// </summary>
        public static byte analyze_super_generic_packet(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket, bool IsNotification)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(sensor_super_generic_struct)), GCHandleType.Pinned);
            sensor_super_generic_struct pkt_method = (sensor_super_generic_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(sensor_super_generic_struct));
            handle.Free();

            Byte mult = 0;
            // Example: flg_bts 0x45 has low bits 01, so each sample takes 2 bytes.
            mult = (Byte)(1 << (pkt_method.flg_bts & 0x3)); // number of bytes  = 2^(flg_bts & 0x3);

            // With flg_bts 0x45 and 10 samples the size is 2 × 10 + 16 = 36 bytes. The Byte cast
            // keeps only the low eight bits of larger totals.
            Byte size = (Byte)((int)mult * pkt_method.num_samp + 16);  // 16 = size of the sensor_super_generic_struct header
            if (CheckPacket == false)
            {
                if (max_potential_size < size)
                    return 0xFF;
                // For flg_bts 0x45, (0x45 >> 2) & 0x0F = 1 gives multiplier 2, and (0x45 >> 6) & 3
                // = 1 selects interval × 0.1.
                UInt16 multiplicant = (UInt16)(1 << ((pkt_method.flg_bts >> 2) & 0x0F)); // multiplicant = 2^((flg_bts>>2)&0x0F);
                Byte division = (Byte)((pkt_method.flg_bts >> 6) & 0x3);     // division = (flg_bts >> 6)&0x3;
                double interval = 1;

                switch (division)
                {
                    case 0:
                        interval = pkt_method.interval * 0.01;
                        break;
                    case 1:
                        interval = pkt_method.interval * 0.1;
                        break;
                    case 2:
                        interval = pkt_method.interval * 1.0;
                        break;
                    case 3:
                        interval = pkt_method.interval * 10.0;
                        break;
                };

                // needed for only demo display 
                int sample_average = pkt_method.sampl_avg;


                // All samples share the packet's receive time as the absolute reference; only
                // their offsets differ.
                DateTime ABS_Displacement_Sample_Time = PKT.RxTime;


                List<uint> DataFormatIDs = new List<uint>();
                // With interval 0, one stream ID per sample is prepared, capped at nine, and
                // samples beyond the ninth are not stored below.
                if (pkt_method.interval == 0)
                {
                    {
                        for (uint i = 0; i < Math.Min((int)pkt_method.num_samp, 9); i++)
                        {
                            // Example: sub_type 3 outside a notification gives 60300, 60301 and so
                            // on.
                            DataFormatIDs.Add((uint)((IsNotification ? 15 : 60) * 1000) + (pkt_method.sub_type * 100u) + i);
                        }
                    }
                }
                else
                {
                    DataFormatIDs.Add((uint)((IsNotification ? 15 : 60) * 1000) + (pkt_method.sub_type * 100u));
                }
                // i is a byte offset into the sample data that steps by the sample width, so i /
                // mult is the sample index.
                for (int i = 0; i < mult * pkt_method.num_samp; i += mult)
                {
                    int sample_value = 0;

                    // Only widths 1, 2 and 4 have a case; with width 8 no case matches and such
                    // samples are stored as 0.
                    switch (mult)
                    {
                        case 0x01:
                            sample_value = sample_average + (int)pkt_method.super_generic_data[i] * multiplicant;
                            break;
                        case 0x02:
                            // The sbyte array is reinterpreted as byte[] through Array, which the
                            // runtime allows for integer arrays of the same element size.
                            // BitConverter reads the bytes in machine byte order.
                            sample_value = sample_average + BitConverter.ToInt16((byte[])(Array)pkt_method.super_generic_data, i) * multiplicant;
                            break;
                        case 0x04:
                            sample_value = sample_average + BitConverter.ToInt32((byte[])(Array)pkt_method.super_generic_data, i) * multiplicant;
                            break;
                    }


                    if (DataFormatIDs.Count == 1)
                    {
                        // Sample k gets last + interval × (1 + n − k). For example, last 1000,
                        // interval 2 and three samples give 1008, 1006 and 1004.
                        uint time_offset = (uint)(pkt_method.last_sample_time_offset - i * interval / mult + interval * (1 + pkt_method.num_samp));

                        Device = UpdateDevice(Device, DataFormatIDs[0], sample_value, time_offset, ABS_Displacement_Sample_Time, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                    }
                    else
                    {
                        // Every per-sample stream gets the same last-sample time offset.
                        uint time_offset = pkt_method.last_sample_time_offset;
                        if ((i / mult) < DataFormatIDs.Count)
                        {
                            Device = UpdateDevice(Device, DataFormatIDs[i / mult], sample_value, time_offset, ABS_Displacement_Sample_Time, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                        }
                    }
                }

            }
            return size;
        }

        /// <summary>
        /// Older generic field with a 12-byte header, using the same width and multiplier bits as
        /// the super-generic field. The interval scaling differs: ×1, ×10, a 16-bit interval with
        /// threshold as high byte ×10, or ×0.1. The average is 16-bit, or 24-bit for sub_type 13
        /// and above, and width 8 means 4-bit delta coding. It also copies threshold and interval
        /// into Device.Info. Stream numbers start at 28000, or 15000 inside a notification.
        /// </summary>
        public static byte analyze_generic_packet(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket, bool IsNotification)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(sensor_generic_1_struct)), GCHandleType.Pinned);
            sensor_generic_1_struct pkt_method = (sensor_generic_1_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(sensor_generic_1_struct));
            handle.Free();

            Byte mult = 0;

            mult = (Byte)(1 << (pkt_method.flg_bts & 0x3)); // number of bytes  = 2^(flg_bts & 0x3);


            // Example: 10 samples of 2 bytes give 2 × 10 + 12 = 32.
            Byte size = (Byte)(mult * pkt_method.num_samp + 12);  // 12 = size of header + sensor_generic1_struct


            // special case for avg val packet
            if (mult == 0x8)
            {
                // Width 8 packs two samples per byte. Ten samples give 0.5 × 10 + 12 = 17, and an
                // odd count rounds down, so 11 samples also give 17.
                size = (Byte)((0.5 * pkt_method.num_samp + 12));  // 12 = size of header + sensor_generic1_struct
            }
            // end of special case

            if (CheckPacket == false)
            {
                if (max_potential_size < size)
                    return 0xFF;
                UInt16 multiplicant = (UInt16)(1 << ((pkt_method.flg_bts >> 2) & 0x0F)); // multiplicant = 2^((flg_bts>>2)&0x0F);
                Byte division = (Byte)((pkt_method.flg_bts >> 6) & 0x3);     // division = (flg_bts >> 6)&0x3;
                double interval = 1;



                switch (division)
                {
                    case 0:
                        interval = pkt_method.interval;

                        break;
                    case 1:
                        interval = (uint)(pkt_method.interval * 10);
                        break;
                    case 2:
                        // Example: interval 0x10 and threshold 0x01 give (16 + 256) × 10 = 2720.
                        interval = (uint)((pkt_method.interval + pkt_method.threshold * 256) * 10);
                        break;
                    case 3:
                        interval = pkt_method.interval * 0.1;
                        break;
                };






                int sample_average = 0;
                // sub_type below 13 uses the signed 16-bit average as it is.
                if (pkt_method.sub_type < 13)
                {
                    sample_average = pkt_method.sampl_avg;
                }
                else
                {
                    // 24-bit case: sampl_avg bits 0x0000 and extension 0xFF combine to 0xFF0000.
                    // Shifting left 8 gives 0xFF000000, and dividing by 256 sign-extends it to
                    // −65536.
                    sample_average += (UInt16)pkt_method.sampl_avg;
                    sample_average += (Byte)pkt_method.sample_avg_ext << 16;
                    sample_average = sample_average << 8;
                    sample_average = sample_average / 256;
                }


                // These Device.Info writes happen for every generic field, before any sample is
                // stored.
                Device.Info.threshold = pkt_method.threshold;
                Device.Info.interval = pkt_method.interval;
                Device.Info.OPTION_BYTE1 = pkt_method.interval;
                if (division == 0x03)
                {
                    // Example: interval 57 gives 57 / 100 = 0.57, times 10 is 5.7, and
                    // Convert.ToByte rounds that to 6.
                    Device.Info.OPTION_BYTE1 = Convert.ToByte(10 * Math.Round((Double)(Device.Info.OPTION_BYTE1) / 100.0, 2));
                }
                Device.Info.OPTION_BYTE2 = pkt_method.threshold;


                DateTime ABS_Displacement_Sample_Time = PKT.RxTime;


                List<uint> DataFormatIDs = new List<uint>();
                if (pkt_method.interval == 0)
                {
                    {
                        for (uint i = 0; i < Math.Min((int)pkt_method.num_samp, 9); i++)
                        {
                            // Example: sub_type 2 gives 28200, 28201 and so on, or 15200 onward
                            // inside notifications.
                            DataFormatIDs.Add((uint)((IsNotification ? 15 : 28) * 1000) + (pkt_method.sub_type * 100u) + i);
                        }
                    }
                }
                else
                {
                    DataFormatIDs.Add((uint)((IsNotification ? 15 : 28) * 1000) + (pkt_method.sub_type * 100u));
                }
                if (mult != 8)
                {
                    for (int i = 0; i < mult * pkt_method.num_samp; i += mult)
                    {
                        int sample_value = 0;

                        switch (mult)
                        {
                            case 0x01:
                                sample_value = sample_average + (int)pkt_method.generic_data[i] * multiplicant;
                                break;
                            case 0x02:
                                sample_value = sample_average + BitConverter.ToInt16((byte[])(Array)pkt_method.generic_data, i) * multiplicant;
                                break;
                            case 0x04:
                                sample_value = sample_average + BitConverter.ToInt32((byte[])(Array)pkt_method.generic_data, i) * multiplicant;
                                break;
                        }


                        if (DataFormatIDs.Count == 1)
                        {
                            // The last time is the 24-bit value time1 + time2 × 256 + ext × 65536,
                            // so bytes 0x10, 0x02, 0x00 give 528. Sample k then gets last +
                            // interval × (1 + n − k).
                            uint time_offset = (uint)(pkt_method.last_samp_time1 + (pkt_method.last_samp_time2 << 8) + (pkt_method.last_samp_time_ext << 16) - i * interval / mult + interval * (1 + pkt_method.num_samp));

                            Device = UpdateDevice(Device, DataFormatIDs[0], sample_value, time_offset, ABS_Displacement_Sample_Time, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                        }
                        else
                        {
                            uint time_offset = pkt_method.last_samp_time1 + ((uint)pkt_method.last_samp_time2 << 8) + ((uint)pkt_method.last_samp_time_ext << 16);
                            if ((i / mult) < DataFormatIDs.Count)
                            {
                                Device = UpdateDevice(Device, DataFormatIDs[i / mult], sample_value, time_offset, ABS_Displacement_Sample_Time, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                            }
                        }
                    }
                }
                else
                {
                    // Width 8 uses nibble deltas. Sample 0 is the average and sample 1 adds
                    // data[0] × multiplier. Each later sample i adds g1 × multiplier to the
                    // previous sample, where g1 is data[0] plus the sign-extended nibbles 2 to i.
                    // An even nibble j is the low half of data[j/2], an odd one the high half.
                    Int32 calc_sample = 0;
                    for (int i = 0; i < pkt_method.num_samp; i++)
                    {
                        if (i == 0)
                        {
                            calc_sample = sample_average;
                        }
                        if (i == 1)
                        {
                            calc_sample = sample_average + multiplicant * pkt_method.generic_data[0];
                        }
                        if (i > 1)
                        {
                            SByte g1 = pkt_method.generic_data[0];
                            SByte g2 = 0;
                            // Example: average 100, multiplier 1, data[0] = 3 and data[1] = 0x21
                            // give samples 100, 103, 107 (g1 = 3 + 1) and 113 (g1 = 3 + 1 + 2).
                            for (int j = 2; j <= i; j++)
                            {
                                g2 = pkt_method.generic_data[j / 2];
                                if (j % 2 == 0)
                                    g2 &= 0x0F;
                                else
                                {
                                    g2 >>= 4;
                                    g2 &= 0x0F;
                                }
                                // Nibbles 8 to 15 stand for −8 to −1. g1 is an sbyte, so its
                                // running sum wraps at 8 bits.
                                if (g2 >= 8)
                                    g2 -= 16;
                                g1 += g2;
                            }
                            calc_sample += g1 * multiplicant;
                        }

                        if (DataFormatIDs.Count == 1)
                        {
                            // Here i is already a sample index, so sample i gets last + interval ×
                            // (1 + n − i).
                            uint time_offset = (uint)(pkt_method.last_samp_time1 + (pkt_method.last_samp_time2 << 8) + (pkt_method.last_samp_time_ext << 16) - i * interval + interval * (1 + pkt_method.num_samp));

                            Device = UpdateDevice(Device, DataFormatIDs[0], calc_sample, time_offset, ABS_Displacement_Sample_Time, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                        }
                        else
                        {
                            uint time_offset = pkt_method.last_samp_time1 + ((uint)pkt_method.last_samp_time2 << 8) + ((uint)pkt_method.last_samp_time_ext << 16);
                            if (i < DataFormatIDs.Count)
                            {
                                Device = UpdateDevice(Device, DataFormatIDs[i], calc_sample, time_offset, ABS_Displacement_Sample_Time, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                            }
                        }
                    }

                }
            }
            return size;
        }

        /// <summary>
        /// Stores 24 samples under format 24, each the 32-bit average plus a signed 16-bit sample,
        /// spaced back from time_offset by Interval × 10 per sample. There is no firmware-version
        /// check. The returned 60 equals the marshalled struct size, while the bounds check asks
        /// for only 36 bytes.
        /// </summary>
        public static byte analyze_hi_res_vib_x(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(sensor_hi_res_vib_struct)), GCHandleType.Pinned);
            sensor_hi_res_vib_struct pkt_method = (sensor_hi_res_vib_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(sensor_hi_res_vib_struct));
            handle.Free();

            if (CheckPacket == false)
            {
                if (max_potential_size < 36)
                    return 0xFF;
                DateTime ABS_FrequencyStrain_Sample_Time = PKT.RxTime;

                {
                    for (int i = 0; i < Constants.MAX_VIB_XMIT_SAMPLES; i++)
                    {
                        uint sample_interval = pkt_method.Interval * 10u;
                        // Example: time_offset 5000 and Interval 2 give 5000, 4980, ..., 4540 for
                        // samples 0 to 23.
                        uint t_sample = (uint)(pkt_method.time_offset - (sample_interval * i));
                        Device = UpdateDevice(Device, 24, pkt_method.average + pkt_method.vib_data[i], t_sample, ABS_FrequencyStrain_Sample_Time, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                    }
                }
            }
            return 3600 / 60;
        }


        /// <summary>
        /// Same decoding as the x variant, stored under format 25.
        /// </summary>
        public static byte analyze_hi_res_vib_y(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(sensor_hi_res_vib_struct)), GCHandleType.Pinned);
            sensor_hi_res_vib_struct pkt_method = (sensor_hi_res_vib_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(sensor_hi_res_vib_struct));
            handle.Free();

            if (CheckPacket == false)
            {
                if (max_potential_size < 36)
                    return 0xFF;
                DateTime ABS_FrequencyStrain_Sample_Time = PKT.RxTime;
                {
                    for (int i = 0; i < Constants.MAX_VIB_XMIT_SAMPLES; i++)
                    {
                        uint sample_interval = pkt_method.Interval * 10u;
                        uint t_sample = (uint)(pkt_method.time_offset - (sample_interval * i));
                        Device = UpdateDevice(Device, 25, pkt_method.average + pkt_method.vib_data[i], t_sample, ABS_FrequencyStrain_Sample_Time, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                    }
                }
            }
            return 3600 / 60;
        }

        /// <summary>
        /// Same decoding as the x variant, stored under format 26.
        /// </summary>
        public static byte analyze_hi_res_vib_z(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(sensor_hi_res_vib_struct)), GCHandleType.Pinned);
            sensor_hi_res_vib_struct pkt_method = (sensor_hi_res_vib_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(sensor_hi_res_vib_struct));
            handle.Free();

            if (CheckPacket == false)
            {
                if (max_potential_size < 36)
                    return 0xFF;
                DateTime ABS_FrequencyStrain_Sample_Time = PKT.RxTime;
                {
                    for (int i = 0; i < Constants.MAX_VIB_XMIT_SAMPLES; i++)
                    {
                        uint sample_interval = pkt_method.Interval * 10u;
                        uint t_sample = (uint)(pkt_method.time_offset - (sample_interval * i));
                        Device = UpdateDevice(Device, 26, pkt_method.average + pkt_method.vib_data[i], t_sample, ABS_FrequencyStrain_Sample_Time, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                    }
                }
            }
            return 3600 / 60;
        }

        /// <summary>
        /// Stores num_samples signed byte deltas under format 27, each scaled by 2^resltn and added
        /// to the 16-bit average. The size is 8 + num_samples, so 40 samples give 48.
        /// </summary>
        public static byte analyze_high_rate_strain(byte[] bytes, byte max_potential_size, NSAllClasses.AllClasses.DeviceClass Device, ActualPktStruct PKT, bool CheckPacket)
        {
            // Pin the managed memory while, copy it out the data, then unpin it
            GCHandle handle = GCHandle.Alloc(PadToStructSize(bytes, typeof(strain_high_rate_struct)), GCHandleType.Pinned);
            strain_high_rate_struct pkt_method = (strain_high_rate_struct)Marshal.PtrToStructure(
                                          handle.AddrOfPinnedObject(), typeof(strain_high_rate_struct));
            handle.Free();

            int total_size = 8 + pkt_method.num_samples;

            // Store the samples into the device
            if ((CheckPacket == false) && (Device.Info.FirmwareVersion != 0))
            {
                if (max_potential_size < total_size)
                    return 0xFF;
                DateTime ABS_FrequencyStrain_Sample_Time = PKT.RxTime;

                double resl = Math.Pow(2, pkt_method.resltn);
                for (byte i = 0; i < pkt_method.num_samples; i++)
                {
                    // Times count down toward the packet: with 40 samples and time_diff 5, sample
                    // 0 gets 200 and sample 39 gets 5.
                    uint t_sample = ((uint)(pkt_method.num_samples) - (uint)i) * pkt_method.time_diff;
                    // Example: sam_avg 1000, resltn 2 and sample −3 give 1000 + (int)(−3 × 4) =
                    // 988.
                    Device = UpdateDevice(Device, 27, pkt_method.sam_avg + (int)(pkt_method.strain_samples[i] * resl), t_sample, ABS_FrequencyStrain_Sample_Time, PKT.Header.SeqNo, Device.Info.FirmwareVersion);
                }
            }

            return (byte)(total_size);
        }

        /// <summary>
        /// Handles a packet on the notification site. The device is looked up by ID, and an unknown
        /// device is appended only when automatic adding is on. The notification type then selects
        /// what is stored, and several types use the target ID, status and reserved bytes as data.
        /// Every path that does not throw returns true; an exception reaches Parse's handler.
        /// </summary>
        public static bool ParseNotificationPacket(ActualPktStruct PKT)
        {
            // The packet is serialised and re-read onto the notification layout, so the first
            // eight payload bytes land in target_device_id, notif_type, notif_status and the
            // reserved bytes, and the rest in option_buf. getAllBytes pads PKT's payload and
            // raises its Len in place. Both steps use machine byte order, so pkt.device_id comes
            // back equal to PKT.Header.DID.
            ASyncPktStruct_Notif pkt = ByteArrayToASyncPacket_Notif(PKT.getAllBytes());
            DateTime ABS_NOTIF_RxTime = PKT.RxTime;

            // A blank device is created up front so that the code below always has an object, even
            // for an unknown ID.
            NSAllClasses.AllClasses.DeviceClass Device = new NSAllClasses.AllClasses.DeviceClass();
            int nIndex = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromDecID(pkt.device_id);
            bool IsNewSensor = false;

            // An index past the last entry means the ID is not listed. If automatic adding is off,
            // the new Device stays local and the updates below go into an object that is not kept.
            if (nIndex > (NSAllClasses.AllClasses.DemoSensorList.GetSizeofTheList() - 1))
            {
                if (NSAllClasses.AllClasses.DemoSensorList.AutomaticSensorAddToList == true)
                {
                    IsNewSensor = true;
                }
            }
            else
            {
                Device = NSAllClasses.AllClasses.DemoSensorList.Sensor[nIndex];
            }

            // The device ID is refreshed on every notification and formatted as 8 hex digits with
            // dashes.
            Device.Info.DID_Hex = GenerateHexIDfromDec(pkt.device_id, 8);
            Device.Info.DID = pkt.device_id;
            // Keeps the notification sequence number separate from the sync sequence number that
            // Parse stores.
            Device.Info.LastNotifSeqNo = pkt.seq_num;


            switch (pkt.notif_type)
            {
                case Constants.NOTIF_FLASH_ACTION_SUCCESS:
                    foreach (var SenSpot_Info in frmAirUpdate.SenSpot_ARG_List)
                    {
                        // Each stored DeviceID byte list is reversed before being read as a
                        // UInt32, so it is compared in the opposite byte order to how it is
                        // stored. The target ID must also be 0xFEFEFEFE for a match.
                        if (SenSpot_Info.DeviceID.Count > 0 &&
                        BitConverter.ToUInt32(SenSpot_Info.DeviceID.ToArray().Reverse().ToArray(), 0) == pkt.device_id && pkt.target_device_id == 0xFEFEFEFE) // A set of bytes
                        {
                            SenSpot_Info.Successfully_Updated = true;
                        }
                    }
                    if (frmAirUpdate.SylaTra_ARG.DeviceID.Count > 0 && frmAirUpdate.SylaTra_ARG.GetDecimalDeviceID() == pkt.device_id) // A set of bytes
                        frmAirUpdate.SylaTra_ARG.Successfully_Updated = true;
                    break;
                case Constants.NOTIF_FLASH_ACTION_FAILED:
                    // Shows a modal message box on the calling thread, so parsing waits until it
                    // is closed.
                    System.Windows.Forms.MessageBox.Show("Canot update the flash of this device!");
                    break;
                case Constants.NOTIF_MOTION_DETECTED:
                    Device = UpdateDevice(Device, 11, 1, 0, ABS_NOTIF_RxTime, pkt.seq_num, Device.Info.FirmwareVersion);
                    break;
                case Constants.NOTIF_NEW_PEAK_MAX_DETECTED:
                    // Keeps the larger of the newest stored maximum and reserved2, then stores
                    // reserved2 as the current value under 9003. Stream 9001 must already hold a
                    // value for Count − 1 to index it.
                    NSAllClasses.AllClasses.QuantityDataStream TheDataStreamMax = Device.Data.GetStream(9001);
                    int TheLastMax = TheDataStreamMax.Value[TheDataStreamMax.Value.Count - 1];
                    // reserved2 is signed, so a raw byte 0xF0 compares as −16.
                    if (TheLastMax > pkt.reserved2)
                    {
                        Device = UpdateDevice(Device, 9001, TheLastMax, 0, ABS_NOTIF_RxTime, pkt.seq_num, Device.Info.FirmwareVersion);
                    }
                    else
                    {
                        Device = UpdateDevice(Device, 9001, pkt.reserved2, 0, ABS_NOTIF_RxTime, pkt.seq_num, Device.Info.FirmwareVersion);
                    }
                    Device = UpdateDevice(Device, 9003, pkt.reserved2, 0, ABS_NOTIF_RxTime, pkt.seq_num, Device.Info.FirmwareVersion);
                    break;
                case Constants.NOTIF_SYLATRA_INFO:

                    NSAllClasses.AllClasses.QuantityDataStream DataStreamLiveSylaTraVolt0 = Device.Data.GetStream(22002);
                    NSAllClasses.AllClasses.QuantityDataStream DataStreamLiveSylaTraVolt2 = Device.Data.GetStream(22005);
                    NSAllClasses.AllClasses.QuantityDataStream DataStreamLiveSylaTraCurr0 = Device.Data.GetStream(22006);
                    NSAllClasses.AllClasses.QuantityDataStream DataStreamLiveSylaTraCurr1 = Device.Data.GetStream(22007);
                    NSAllClasses.AllClasses.QuantityDataStream DataStreamLiveGWStatus = Device.Data.GetStream(22008);

                    // The five streams get the notification time as their last sample time and are
                    // flagged as not parsed while the values are written. They are flagged parsed
                    // again once all five are stored.
                    DataStreamLiveSylaTraVolt0.LastSampleTime = ABS_NOTIF_RxTime;
                    DataStreamLiveSylaTraVolt2.LastSampleTime = ABS_NOTIF_RxTime;
                    DataStreamLiveSylaTraCurr0.LastSampleTime = ABS_NOTIF_RxTime;
                    DataStreamLiveSylaTraCurr1.LastSampleTime = ABS_NOTIF_RxTime;
                    DataStreamLiveGWStatus.LastSampleTime = ABS_NOTIF_RxTime;
                    DataStreamLiveSylaTraVolt0.LastPacketParsed = false;
                    DataStreamLiveSylaTraVolt2.LastPacketParsed = false;
                    DataStreamLiveSylaTraCurr0.LastPacketParsed = false;
                    DataStreamLiveSylaTraCurr1.LastPacketParsed = false;
                    DataStreamLiveGWStatus.LastPacketParsed = false;
                    // target_device_id is used as four data bytes: bits 0-7 go to 22002, 8-15 to
                    // 22006, 16-23 to 22005 and 24-31 to 22007, and the status byte goes to 22008.
                    Device = UpdateDevice(Device, 22002, (int)pkt.target_device_id & 0xFF, 0, ABS_NOTIF_RxTime, pkt.seq_num, Device.Info.FirmwareVersion);
                    Device = UpdateDevice(Device, 22006, (int)(pkt.target_device_id >> 8) & 0xFF, 0, ABS_NOTIF_RxTime, pkt.seq_num, Device.Info.FirmwareVersion);
                    Device = UpdateDevice(Device, 22005, (int)(pkt.target_device_id >> 16) & 0xFF, 0, ABS_NOTIF_RxTime, pkt.seq_num, Device.Info.FirmwareVersion);
                    Device = UpdateDevice(Device, 22007, (int)(pkt.target_device_id >> 24) & 0xFF, 0, ABS_NOTIF_RxTime, pkt.seq_num, Device.Info.FirmwareVersion);
                    Device = UpdateDevice(Device, 22008, pkt.notif_status, 0, ABS_NOTIF_RxTime, pkt.seq_num, Device.Info.FirmwareVersion);
                    DataStreamLiveSylaTraVolt0.LastPacketParsed = true;
                    DataStreamLiveSylaTraVolt2.LastPacketParsed = true;
                    DataStreamLiveSylaTraCurr0.LastPacketParsed = true;
                    DataStreamLiveSylaTraCurr1.LastPacketParsed = true;
                    DataStreamLiveGWStatus.LastPacketParsed = true;
                    break;

                case Constants.NOTIF_ACTUATION_ACTIVE:

                    // Value 2 under format 12 marks an active actuation; the ended case below
                    // writes 1.
                    Device = UpdateDevice(Device, 12, 0x02, 0, ABS_NOTIF_RxTime, pkt.seq_num, Device.Info.FirmwareVersion);

                    // update any panel that has this actuation SenSpot
                    string Target_SID_Hex = GenerateHexIDfromDec((uint)(pkt.reserved2 * 256 + pkt.reserved3), 0x04);
                    uint target_SiteIndx = NSDemoDisplay.frmDemoDisplay.MotionDTSiteList.FindIndxOfSite(Target_SID_Hex);
                    if (target_SiteIndx < 4)
                    {
                        NSDemoDisplay.frmDemoDisplay.MotionDTSiteList.Site[(int)target_SiteIndx].AssignedActuatorIDToAPanel(Device.Info.DID_Hex, true);
                    }

                    break;

                case Constants.NOTIF_ACTUATION_ENDED:
                    // Stamped with the current UTC time rather than the packet's receive time.
                    Device = UpdateDevice(Device, 12, 0x01, 0, DateTime.UtcNow, pkt.seq_num, Device.Info.FirmwareVersion);

                    // update any panel that has this actuation SenSpot
                    string Target_SID_Hex_07 = GenerateHexIDfromDec((uint)(pkt.reserved2 * 256 + pkt.reserved3), 0x04);
                    uint target_SiteIndx_07 = NSDemoDisplay.frmDemoDisplay.MotionDTSiteList.FindIndxOfSite(Target_SID_Hex_07);
                    if (target_SiteIndx_07 < 4)
                    {
                        NSDemoDisplay.frmDemoDisplay.MotionDTSiteList.Site[(int)target_SiteIndx_07].AssignedActuatorIDToAPanel(Device.Info.DID_Hex, true);
                    }

                    break;

                case Constants.NOTIF_SENSPOT_REAPETED_PACKET_RECEIVED:

                    // Marks the device as a gateway. Both vibration cases below compare against
                    // this same string and ignore vibration notifications from such a device.
                    Device.Info.DeviceType = "Gateway -- SylaTra";

                    break;


                case Constants.NOTIF_SENSPOT_VIBRATION:

                    uint option_holder;
                    short reserved;
                    DateTime Timeholder;
                    // Returns true before anything is stored when the device is already marked as
                    // the gateway.
                    if (Device.Info.DeviceType != null &&
                            Device.Info.DeviceType.Equals("Gateway -- SylaTra", StringComparison.OrdinalIgnoreCase))
                        return true;

                    Timeholder = ABS_NOTIF_RxTime;
                    // notif_status is the spacing between samples. reserved3 and reserved2 form a
                    // 16-bit baseline, with the low byte in reserved2.
                    option_holder = Convert.ToUInt32(pkt.notif_status);
                    reserved = (short)((0 | Convert.ToUInt16((Byte)(pkt.reserved3))) << 8 | Convert.ToUInt16((Byte)(pkt.reserved2)));

                    NSAllClasses.AllClasses.QuantityDataStream TheVibrationStream = Device.Data.GetStream(15);
                    // Example: status 4 gives TimeOffset 512 for 128 samples. If the last sample
                    // was 200 ms ago, the reference time moves 312 ms later, so at least 512 ms
                    // separate it from that sample.
                    uint TimeOffset = option_holder * 128;
                    if ((Timeholder - TheVibrationStream.LastSampleTime).TotalMilliseconds < TimeOffset)
                    {
                        Timeholder = Timeholder.AddMilliseconds(TimeOffset - (Timeholder - TheVibrationStream.LastSampleTime).TotalMilliseconds);
                    }
                    TheVibrationStream.LastSampleTime = Timeholder;
                    TheVibrationStream.LastPacketParsed = false;
                    int quantization_step = 0;
                    // The step comes from the low three bits of target_device_id (0 gives the
                    // default step, n gives 2^(n−1)). Bit 3 sets the trigger threshold step, as in
                    // the vibration analyzers.
                    if ((pkt.target_device_id & 0x07) == 0)
                        quantization_step = NSAllClasses.AllClasses.Constants.Vibration_Quantization_Step;
                    else                                                            
                        quantization_step = 1 << ((int)(pkt.target_device_id & 0x07) - 1);
                    if ((pkt.target_device_id & 0x08) == 0)
                        Device.Info.TriggerTresholdStep = 0x10;
                    else
                        Device.Info.TriggerTresholdStep = 0x02;
                    for (int i = 0; i < Constants.NOTIFICATION_OPTION_LENGTH; i++)
                    {
                        // Offsets fall by the status value per sample: 512, 508, ..., 4 for status
                        // 4.
                        Device = UpdateDevice(Device, 15, (reserved + Convert.ToInt32(pkt.option_buf[i]) * quantization_step), TimeOffset, Timeholder, pkt.seq_num, Device.Info.FirmwareVersion);
                        TimeOffset -= option_holder;
                    }
                    // The stream stays flagged as not parsed during the 128 writes and is flagged
                    // parsed only after the last one.
                    TheVibrationStream.LastPacketParsed = true;
                    break;
                case Constants.NOTIF_SENSPOT_VIBRATION_XYZ:

                    if (Device.Info.DeviceType != null &&
                            Device.Info.DeviceType.Equals("Gateway -- SylaTra", StringComparison.OrdinalIgnoreCase))
                        return true;

                    option_holder = Convert.ToUInt32(pkt.notif_status);
                    Timeholder = ABS_NOTIF_RxTime;
                    reserved = Convert.ToInt16(pkt.reserved3 * 256 + pkt.reserved2);
                    TimeOffset = option_holder * 21; // 21 samples of 6 bytes below; 21 * 128 = 2.688 seconds
                    NSAllClasses.AllClasses.QuantityDataStream TheVibrationXYZStream = Device.Data.GetStream(15);
                    // If the newest stored sample lies within TimeOffset of the receive time, the
                    // reference moves to TimeOffset after that sample so the new burst follows it.
                    if (TheVibrationXYZStream.Time.Count > 1)
                    {
                        if (TheVibrationXYZStream.Time[TheVibrationXYZStream.Time.Count - 1].ToOADate() >= Timeholder.AddMilliseconds(-1 * TimeOffset).ToOADate())
                            Timeholder = TheVibrationXYZStream.Time[TheVibrationXYZStream.Time.Count - 1].AddMilliseconds((double)TimeOffset);
                    }
                    // Each pass reads X, Y and Z from six consecutive bytes. The increments inside
                    // the body add 5 and the loop's own i++ adds the sixth, so samples start at 0,
                    // 6, ..., 120, 21 in all.
                    for (int i = 0; i + 6 <= Constants.XYZ_NOTIFICATION_OPTION_LENGTH; i++)
                    {
                        // Each axis is a 16-bit value divided by 16, truncating toward zero.
                        int X = BitConverter.ToInt16((byte[])(Array)System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Take(System.Linq.Enumerable.Skip(pkt.option_buf, i), 2)), 0) / 16;
                        i += 2;
                        int Y = BitConverter.ToInt16((byte[])(Array)System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Take(System.Linq.Enumerable.Skip(pkt.option_buf, i), 2)), 0) / 16;
                        i += 2;
                        int Z = BitConverter.ToInt16((byte[])(Array)System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Take(System.Linq.Enumerable.Skip(pkt.option_buf, i), 2)), 0) / 16;
                        i += 1;

                        // Magnitude times the default step over 16, truncated. For example, X 3, Y
                        // 4 and Z 0 give 5 × step / 16.
                        double t = (int)(Math.Sqrt(Math.Pow(X, 2) + Math.Pow(Y, 2) + Math.Pow(Z, 2)) * NSAllClasses.AllClasses.Constants.Vibration_Quantization_Step / (16));

                        Device = UpdateDevice(Device, 15, (int)t, TimeOffset, Timeholder, pkt.seq_num, Device.Info.FirmwareVersion);
                        TimeOffset -= option_holder;

                    }
                    break;



                case Constants.NOTIF_SENSPOT_ENCAPSULATED_PACKET:
                    // option_buf is reinterpreted as bytes and decoded as a generic field with
                    // 0xFF as its size limit, storing under the 15000 + sub_type × 100 streams.
                    analyze_generic_packet((byte[])(Array)pkt.option_buf, 0xFF, Device, PKT, false, true);
                    break;

                case Constants.NOTIF_SYLATRA_KEEP_ALIVE:

                    
                    Device.Info.DeviceType = "Gateway -- SylaTra";

                    // The site ID comes from reserved2 as high byte and reserved3 as low byte, so
                    // 0x12 and 0x34 give 0x1234 and "12-34".
                    Device.Info.SID = (uint)(pkt.reserved2 * 256 + pkt.reserved3);
                    Device.Info.SID_Hex = GenerateHexIDfromDec(Device.Info.SID, 4);
                    break;
  
                // Interactive Mode Notifications
                case Constants.NOTIF_SENMAX_INTEACTIVE_COMMAND:
                    // Status 0x02 sets the interactive-mode state to 1 and 0x05 sets it to 0; any
                    // other status leaves it unchanged.
                    if (pkt.notif_status == 0x02)
                    {
                        frmAirUpdate.Constants.INTERACTIVE_MODE_STATE = 0x01;
                    }
                    else if (pkt.notif_status == 0x05)
                    {
                        frmAirUpdate.Constants.INTERACTIVE_MODE_STATE = 0x00;
                    }
                    break;

                // Packets not to updated the Device
                case Constants.NOTIF_NEW_PEAK_MIN_DETECTED: break;
                // These types, like any type not listed, store nothing.
                case 0x09: break;
                case 0x0a: break;
                case 0x0d: break;
                case 0x0e: break;
                case 0x0f: break;
                case 0x10: break;
                case Constants.NOTIF_REPEATER_KEEP_ALIVE: break;
                case 0x13: break;
                case Constants.NOTIF_AIR_CONFIG_COMMAND: break;
            }
            // A new device is appended only after its fields have been filled, and with the
            // new-quantity flag set.
            if (IsNewSensor)
            {
                Device.Info.ANewQuantityIsJustAdded = true;
                NSAllClasses.AllClasses.DemoSensorList.Sensor.Add(Device);
            }
            return true;
            // end of notification parser
        }


        /// <summary>
        /// Turns a received byte array into an ActualPktStruct. The ID and site are byte-swapped
        /// with ReverseID, Len and sequence are copied, and Len − 8 payload bytes follow. The
        /// header's routing address fields stay 0; when present, the addresses remain the first
        /// four payload bytes, which is where Parse reads them. RxTime is the time of this call.
        /// </summary>
        public static ActualPktStruct ExtractOnePacket(byte[] array)
        {
            ActualPktStruct actualpkt = new ActualPktStruct(0, 0, 0, 0, 0, 0, 0, 0);

            RawPktStruct pkt = ByteArrayToSyncPacket(array);

            // Parsing the header
            actualpkt.Header.DID = ReverseID(pkt.device_id, 4);
            actualpkt.Header.SID = (ushort)ReverseID(pkt.site_id, 2);
            actualpkt.Header.Len = pkt.length;
            actualpkt.Header.SeqNo = pkt.seq_num;

            // Parsing the payload
            for (int i = 0; i < actualpkt.Header.Len - Constants.SENSOR_HEADER_LENGTH_NO_ROUT; i++)
            {
                actualpkt.Payload.Add(pkt.pkt_payload[i]);
            }

            return actualpkt;
        }


        /// <summary>
        /// Entry point for one received packet. Repeats of the last parsed ID and sequence are
        /// skipped. A fifth payload byte from 0x1F to 0x26 sends the packet to the update form's
        /// high-performance vibration check and returns false; other packets go to the update form,
        /// then must pass ParseCheck. Notification-site packets go to ParseNotificationPacket,
        /// 24-byte packets with payload byte 4 equal to 4 are ignored, and the rest update a device
        /// and walk the fields. Any exception is logged and gives false.
        /// </summary>
        public static bool Parse(ActualPktStruct PKT, uint ParserMode)
        {
            try
            {
                // Returns true without work. Both static values are set only after a recognised
                // field, so a packet that held none is not treated as seen.
                if (PKT.Header.DID == last_parsed_sensor_id && PKT.Header.SeqNo == last_parsed_seqnum)
                    return true;

                // Reading Payload[4] needs at least five payload bytes; a shorter payload throws,
                // which the handler below logs as a failure.
                if (PKT.Payload[4] >= 0x1F && PKT.Payload[4] <= 0x26)
                {
                    frmAirUpdate.CheckHighPerfVibPktMKK(PKT);
                    return false;
                }
                else
                    frmAirUpdate.ProcessReceivedPKT(PKT);
                // ParseCheck runs the whole field walk in size-only mode, so a packet whose sizes
                // do not add up stops here before any device entry is touched.
                if (!ParseCheck(PKT, ParserMode))
                    return false;
                //  the packet is notification type ( code = 0xfefe by default)
                if (PKT.Header.SID == Constants.NOTIFICATION_SITE_ID)
                {
                    ParseNotificationPacket(PKT);
                    return true;
                }

                //if type is sospandi package (gateway reciver and shutdown , not important know)
                if (PKT.Header.Len == 24 && PKT.Payload[0x04] == 0x04)
                {
                    //sospandi package is just informational, and it is not important to parse...
                    return true;
                }

                // Get the sensor index from the list given its Decimal ID
                int SensorIndx = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromDecID(PKT.Header.DID);
                // An index equal to the list size is treated as not found: the over-the-air
                // counter grows and a blank device is appended, making that index valid. Known
                // devices at or beyond the display limit are ignored and return true.
                if (SensorIndx == NSAllClasses.AllClasses.DemoSensorList.Sensor.Count)
                {
                    NSAllClasses.AllClasses.DemoSensorList.NumOfAllSensorsInTheAirNotNecessarilyInTheList++;
                    NSAllClasses.AllClasses.DemoSensorList.Sensor.Add(new NSAllClasses.AllClasses.DeviceClass());
                }
                else if (SensorIndx >= NSDemoDisplay.frmDemoDisplay.Constants.MaxSensorNumToBeShownDemoDisplay)
                    return true;
                // Update the device list with the information from the packet and local time
                NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.DID_Hex = GenerateHexIDfromDec(PKT.Header.DID, 8);
                NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.DID = PKT.Header.DID;
                NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.SID = PKT.Header.SID;
                // The site is refreshed on every packet and formatted as 4 hex digits with one
                // dash.
                NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.SID_Hex = GenerateHexIDfromDec(PKT.Header.SID, 4);
                // A new device just joined the list
                if (NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Data.Stream.Count == 0)
                {
                    if (NSDemoDisplay.frmDemoDisplay.Variables.SelectedDataSource == NSDemoDisplay.frmDemoDisplay.Constants.LIVE_DATA_SOURCE)
                        NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx] = NSMyFileOperation.MyFileOperation.GetTheSensorInfoFromExcelFileForLiveMode(NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx]);
                    if (NSDemoDisplay.frmDemoDisplay.Variables.SelectedDataSource == NSDemoDisplay.frmDemoDisplay.Constants.LOCAL_DATA_SOURCE)
                    {
                        NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.ANewQuantityIsJustAdded = true;
                        NSDataBaseAccess.MyDataBaseAccess.FillInfoForOneDeviceFromLOcalDataBase(NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx]);
                    }
                }

                // Parsing the payload
                byte analyze_strain_sum = 0;
                byte parsed_size = 0;
                byte num_of_data_fields_updated = 0;

                // Packets longer than 32 bytes carry four local address bytes at the start of the
                // payload. They are copied to the device, and the field walk starts at offset 4.
                if (PKT.Header.Len > 32)
                {
                    NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.SrcLocalAddr = PKT.Payload[0];
                    NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.DstLocalAddr = PKT.Payload[1];
                    NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.NextHopLocalAddr = PKT.Payload[2];
                    NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.RelayedByLocalAddr = PKT.Payload[3];
                    // When the relaying node is the source itself, the next hop is also recorded
                    // as the original next hop.
                    if (NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.RelayedByLocalAddr == NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.SrcLocalAddr)
                    {
                        NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.OriginalNextHopLocalAddr = NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.NextHopLocalAddr;
                    }
                    analyze_strain_sum = 4;

                    NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.LastSyncSeqNo = PKT.Header.SeqNo;
                }

                // Get the payload from the packet
                byte[] analyze_strain = new byte[PKT.Header.Len - Constants.SENSOR_HEADER_LENGTH_NO_ROUT];
                // Copies exactly the payload length, so Payload must hold at least Len − 8 bytes.
                Buffer.BlockCopy(PKT.Payload.ToArray(), 0, analyze_strain, 0, PKT.Header.Len - Constants.SENSOR_HEADER_LENGTH_NO_ROUT);

                // Slide the pointer to the first field
                byte[] analyze_strain1 = analyze_strain.Skip(analyze_strain_sum).ToArray();
                bool PacketParsed = false;
                while (analyze_strain_sum < PKT.Header.Len - Constants.SENSOR_HEADER_LENGTH_NO_ROUT)
                {
                    // The format byte is read from Payload at the running offset, while the
                    // analyzer receives analyze_strain1. The two stay in step because each case
                    // first skips the previous field's size.
                    UInt32 data_format = PKT.Payload[analyze_strain_sum];
                    // Bytes left in the payload from this field onward, passed as the analyzer's
                    // size limit.
                    byte analyze_strain_check_size = (byte)(PKT.Header.Len - Constants.SENSOR_HEADER_LENGTH_NO_ROUT - analyze_strain_sum);
                    PacketParsed = true;
                    //Check the packet ID for low rate devices
                    switch (data_format)
                    {
                        // 1 dimensional strain sensor
                        case 1:
                            // parsed_size still holds the previous field's size (0 for the first
                            // field), so this Skip drops that field before the current one is
                            // decoded.
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_strain_low_rate(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            // The returned size moves the running offset; a 0xFF return adds 255
                            // to it.
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 1);
                            break;

                        // 3 axis tilt sensor
                        case 2:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_tilt_xyz(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 3);
                            break;

                        // peak displacement
                        case 9:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_peak_displacement_low_rate(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 3);
                            break;

                        // acceleration
                        case 10:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_ACCELERATION_xyz(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 3);
                            break;
                        // voltage and temperature
                        case 3:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_volt_temp(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 2);
                            break;

                        // combined displacement and soil moisture say temperature
                        case 5:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_displacement_low_rate(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 1);
                            break;

                        // combiled moisture and temperature sensor
                        case 6:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_moisture_temp_probe(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 2);
                            break;

                        // electrolyte tilt Y
                        case 7:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_electoryte_tilt_y(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 1);
                            break;

                        // combiled dual temp sensor
                        case 8:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_double_temp(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 2);
                            break;


                        // actuator
                        case 12:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_actuation_detection(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 1);
                            break;

                        // motion
                        case 11:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_motion_detection(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 1);
                            break;

                        // 100 mV differential voltage data
                        case 13:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_generic_differential(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 2);
                            break;

                        // SylaTra status
                        case 22:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_sylatra_info(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 3);
                            break;

                        // Repeater status
                        case 14:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_repeater_info(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 3);
                            break;
                        // low rate vibration
                        case 16:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_vibration_regular_xyz(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 3);
                            break;
                        case 17:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_vibration_event_xyz(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 3);
                            break;
                        // low rate packet with generic word (old firmware)
                        case 18:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_displacement_3d_low_rate(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            break;

                        // 2-axis E tilt
                        case 23:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_2d_e_tilt(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 2);
                            break;

                        // new hi res frequenct strain sensor
                        case 24:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_hi_res_vib_x(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 1);
                            break;
                        case 25:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_hi_res_vib_y(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 1);
                            break;
                        case 26:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_hi_res_vib_z(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 1);
                            break;

                        // new high rate strain packet
                        case 27:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_high_rate_strain(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 1);
                            break;

                        case 28:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_generic_packet(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 1);
                            break;

                        case 60:
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            parsed_size = analyze_super_generic_packet(analyze_strain1, analyze_strain_check_size, NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx], PKT, false, false);
                            analyze_strain_sum = (byte)(analyze_strain_sum + parsed_size);
                            num_of_data_fields_updated = (byte)(num_of_data_fields_updated + 1);
                            break;

                        //loop back packet which was designed to have variable size and when sending, it has some sequnce inside it , not zeros.
                        case 0x0F:
                            // Loop-back field: its second byte is its length and nothing is stored
                            // from it. If the remaining buffer is longer than the bytes left, the
                            // offset is set to 0xFF to end the walk.
                            PacketParsed = false;
                            analyze_strain1 = analyze_strain1.Skip(parsed_size).ToArray();
                            analyze_strain_sum = (byte)(analyze_strain_sum + analyze_strain1[1]);
                            if (analyze_strain1.Length > analyze_strain_check_size)
                            {
                                analyze_strain_sum = 0xFF;
                            }
                            break;

                        default:
                            PacketParsed = false;
                            // An unknown format ends the walk by jumping the offset to the payload
                            // end without storing anything.
                            analyze_strain_sum = (byte)(PKT.Header.Len - Constants.SENSOR_HEADER_LENGTH_NO_ROUT);
                            break;
                    }

                    // Any recognised field marks the packet as the last one parsed; the duplicate
                    // check at the top relies on this.
                    if (PacketParsed)
                    {
                        NSMyParser.CPacket.last_parsed_sensor_id = PKT.Header.DID;
                        NSMyParser.CPacket.last_parsed_seqnum = PKT.Header.SeqNo;
                    }
                }

                // Saving data to file
                if (NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Data.Stream.Count > 0 &&
    NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Data.Stream[0].Value.Count > (1))
                {
                    //Export to excel file if device sends data and FileName is empty 
                    if (NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.FileName.Length == 0)
                        NSAllClasses.AllClasses.CreateFile(NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx]);
                    else
                    {
                        //Export to excel file if device is remove from default save folder 
                        if (!File.Exists(NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx].Info.FileName))
                        {
                            // A log file is created when the first stream holds more than one
                            // value and the device either has no file name yet or its file no
                            // longer exists.
                            NSAllClasses.AllClasses.CreateFile(NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx]);
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                // The exception is written to the local error log with this method's location tag,
                // and the packet counts as not parsed.
                MyErrorLog log = new MyErrorLog();
                log.log_error_to_local_file(ex, "MyParser.cs@NSMyParser.CPacket.Parse");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Dry run of the payload walk: each analyzer is called with a null Device and CheckPacket
        /// true, so only sizes are computed. The packet passes when the sizes add up exactly to the
        /// payload length. An unknown format or a loop-back field without a length gives false at
        /// once. Notification packets, and 24-byte packets with payload byte 4 equal to 4, pass
        /// without a walk.
        /// </summary>
        public static bool ParseCheck(ActualPktStruct PKT, uint ParserMode)
        {
            // it is a notifictation packet
            if (PKT.Header.SID == Constants.NOTIFICATION_SITE_ID)
                return true;

            // SOSPANDI packet (kind of gateway alive packet In Air)
            if (PKT.Header.Len == 24 && PKT.Payload[0x04] == 0x04)
            {
                return true;
            }

            byte analyze_check_sum = 0;
            byte parsed_size = 0;
            // Same routing rule as Parse: in a packet longer than 32 bytes the first field starts
            // at offset 4.
            if (PKT.Header.Len > 32)
            {
                analyze_check_sum = 4;
            }
            // Extract the packet from the payload. First 4 bytes should be the physisal and link local addresses if the length is greater than 32 bytes
            byte[] analyze_check = new byte[PKT.Header.Len - Constants.SENSOR_HEADER_LENGTH_NO_ROUT];
            Buffer.BlockCopy(PKT.Payload.ToArray(), 0, analyze_check, 0, PKT.Header.Len - Constants.SENSOR_HEADER_LENGTH_NO_ROUT);
            byte[] analyze_check1 = analyze_check.Skip(analyze_check_sum).ToArray();
            while (analyze_check_sum < PKT.Header.Len - Constants.SENSOR_HEADER_LENGTH_NO_ROUT)
            {
                UInt32 data_format = PKT.Payload[analyze_check_sum];
                byte analyze_check_size = (byte)(PKT.Header.Len - Constants.SENSOR_HEADER_LENGTH_NO_ROUT - analyze_check_sum);

                switch (data_format)
                {
                    case 1:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        // With CheckPacket true, the analyzers skip their size limit, so in this
                        // walk they never return 0xFF.
                        parsed_size = analyze_strain_low_rate(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    case 2:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_tilt_xyz(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    case 9:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_peak_displacement_low_rate(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    case 10:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_ACCELERATION_xyz(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    case 3:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_volt_temp(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    case 5:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_displacement_low_rate(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    case 6:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_moisture_temp_probe(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    case 7:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_electoryte_tilt_y(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    case 8:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_double_temp(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    case 12:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_actuation_detection(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    case 11:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_motion_detection(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;


                    case 13:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_generic_differential(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    case 22:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_sylatra_info(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    case 14:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_repeater_info(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    //low rate vibration
                    case 16:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_vibration_regular_xyz(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;
                    case 17:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_vibration_event_xyz(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;


                    // low rate packet with generic word (old firmware)
                    case 18:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_displacement_3d_low_rate(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    case 23:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_2d_e_tilt(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    case 24:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_hi_res_vib_x(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;
                    case 25:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_hi_res_vib_y(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;
                    case 26:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_hi_res_vib_z(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;
                    case 27:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_high_rate_strain(analyze_check1, analyze_check_size, null, PKT, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    case 28:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        // IsNotification is true here and false in Parse. It only affects stream
                        // numbers, which are not computed in check mode.
                        parsed_size = analyze_generic_packet(analyze_check1, analyze_check_size, null, PKT, true, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    case 60:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        parsed_size = analyze_super_generic_packet(analyze_check1, analyze_check_size, null, PKT, true, true);
                        analyze_check_sum = (byte)(analyze_check_sum + parsed_size);
                        break;

                    //loop back packet
                    case 0x0F:
                        analyze_check1 = analyze_check1.Skip(parsed_size).ToArray();
                        // A loop-back field must have a nonzero length byte, or the packet fails
                        // at once. A zero length would otherwise leave the offset where it is and
                        // repeat this case forever.
                        if (analyze_check1.Length > 1 && analyze_check1[1] != 0)
                            analyze_check_sum = (byte)(analyze_check_sum + analyze_check1[1]);
                        else
                            return false;
                        if (analyze_check1.Length > analyze_check_size)
                        {
                            analyze_check_sum = 0xFF;
                        }
                        break;

                    default:
                        return false;
                }
            }

            // Example: Len 40 gives 32 payload bytes. Routing 4, a voltage field 4, a tilt field 8
            // and a high-rate strain field with 8 samples (16) add up to 32, so the packet passes.
            if (analyze_check_sum == (byte)(PKT.Header.Len - Constants.SENSOR_HEADER_LENGTH_NO_ROUT))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //Convert sensor ID from decimal to hex string
        public static string GenerateHexIDfromDec(uint device_id, uint HexDigitNum)
        {

            // Formats the ID as upper-case hex, left-pads it with zeros to HexDigitNum digits and
            // inserts dashes every two digits. For example, 0x1A2B3C with 8 digits becomes
            // "001A2B3C" and then "00-1A-2B-3C". With 4 digits only one dash is added, so 0xFEFE
            // gives "FE-FE". Longer values are not cut.
            string hex = device_id.ToString("X");

            // Each zero is inserted at position k, so all padding lands at the front: "F" padded
            // to 4 digits gives "000F".
            for (int i = hex.Length, k = 0; k < HexDigitNum - i; k++)
            {
                hex = hex.Insert(k, "0");
            }
            // Positions 2, 5 and 8 allow for the dashes already inserted, so each dash falls after
            // the next pair of digits.
            hex = hex.Insert(2, "-");
            if (HexDigitNum != 0x04)
            {
                hex = hex.Insert(5, "-");
                hex = hex.Insert(8, "-");
            }

            return hex;
        }


        /// <summary>
        /// Reverses the lowest len bytes of the value by taking bytes off the low end and shifting
        /// them up. For example, 0x11223344 with len 4 gives 0x44332211, and 0x1234 with len 2
        /// gives 0x3412. Bytes above len are dropped.
        /// </summary>
        public static UInt32 ReverseID(UInt32 device_id, int len)
        {
            int byte_index = 0, byte_base = 256;
            UInt32 remaining = device_id;
            UInt32 reversed = 0;
            //Reverse the byte order of a 32 bit integer
            for (; byte_index < len; byte_index++)
            {

                reversed = (UInt32)(reversed + remaining % byte_base);
                if (byte_index < len - 1)
                {
                    // No shift after the last byte; otherwise the result would gain an extra zero
                    // byte.
                    reversed = (UInt32)(reversed * byte_base);
                }
                remaining = (UInt32)(remaining / byte_base);
            }
            return reversed;
        }

        /// <summary>
        /// Verify the checksum at the end 
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        public static bool ChkSumVerify(byte[] buffer, int len)
        {
            // Accepts the first len bytes when their sum modulo 256 is 0, as with 0x10 and 0xF0. A
            // buffer shorter than len, a len of 0, or len bytes that are all zero are rejected.
            byte ChkSum = 0;
            bool AreZeros = true;
            if (buffer.Length < len)
            {
                return false;
            }
            for (int i = 0; i < len; i++)
            {
                if (buffer[i] != 0)
                {
                    AreZeros = false;
                    // Skipping zero bytes leaves the sum unchanged; the test only records whether
                    // any nonzero byte was seen.
                    ChkSum = (byte)((ChkSum + buffer[i]) % 256);
                }
            }

            if (!AreZeros)
            {
                if (ChkSum == 0x00)
                    return true;
                else
                    return false;
            }
            else
            {
                return false;
            }
        }

        public static int ChkSumCalculate(byte[] buffer, int len)
        {
            // Returns 0x55 minus the low byte of the sum of the first len bytes, as an int, so the
            // result is negative when that byte exceeds 0x55; a sum of 0x60 gives −11. A buffer
            // shorter than len returns 0.
            byte ChkSum = 0;
            if (buffer.Length < len)
            {
                return 0;
            }
            for (int i = 0; i < len; i++)
            {
                if (buffer[i] != 0)
                {
                    ChkSum = (byte)((ChkSum + buffer[i]) % 256);
                }
            }
            return (0x55 - ChkSum);
        }

        public static void ExportToExcelFile_old(NSAllClasses.AllClasses.DeviceClass Device)
        {
            // Appends a device's data to its workbook named SID---DID.xlsx in a Data\Log folder
            // under the current directory, creating the folder and the workbook when they are
            // missing. For example, the name might be "FE-FE---00-1A-2B-3C.xlsx". Devices with no
            // samples, or not found in the list, are skipped. The updated device replaces its list
            // entry at the end.
            if (Device.Data.MaxSampleCount() == 0)
                return;
            int SensorIndx = NSAllClasses.AllClasses.DemoSensorList.GetSensorIndxFromHexID(Device.Info.DID_Hex);
            if (SensorIndx == NSAllClasses.AllClasses.DemoSensorList.Sensor.Count)
                return;
            string current_dir = Directory.GetCurrentDirectory();

            if (!Directory.Exists(current_dir + "\\Data\\Log"))
            {
                Directory.CreateDirectory(current_dir + "\\Data\\Log");
            }

            string[] AbsFilePaths = Directory.GetFiles(current_dir + "\\Data\\Log", "*.*");

            string[] FilePaths = AbsFilePaths.Select(filePath => Path.GetFileName(filePath)).ToArray();

            int i;
            // i ends equal to the file count when no name matches, and that selects workbook
            // creation below.
            for (i = 0; i < FilePaths.Length; i++)
            {
                if ((FilePaths[i].Equals(Device.Info.SID_Hex + "---" + Device.Info.DID_Hex + ".xlsx", StringComparison.Ordinal)))
                {
                    break;
                }
            }

            string path = Path.Combine(current_dir + "\\Data\\Log\\" + Device.Info.SID_Hex + "---" + Device.Info.DID_Hex + ".xlsx");
            Device.Info.FileName = path;
            if (i == FilePaths.Length)
            {
                NSMyXMLOperations.Excel.CreateDeviceLogWorkbook(true, Device);
            }
            else
            {
                // With an existing workbook, device info is read from it only if it has not been
                // loaded yet.
                if (!Device.Info.InfoLoaded)
                    Device = NSMyFileOperation.MyFileOperation.GetTheSensorInfoFromExcelFileForLiveMode(Device);
            }
            NSMyXMLOperations.Excel.AppendData(Device);

            NSAllClasses.AllClasses.DemoSensorList.Sensor[SensorIndx] = Device;
        }

        public static void ExportToExcelFile(NSAllClasses.AllClasses.DeviceClass Device, BackgroundWorker worker)
        {
            // Exports a whole device through a background worker; a device with no samples or no
            // site ID is skipped. Info is first read from any existing workbook, and a nonzero
            // workbook index on the first stream means a file already exists. In that case the
            // user chooses between appending (OK) and stopping (Cancel).
            if (Device.Data.MaxSampleCount() == 0 || Device.Info.SID_Hex.Length == 0)
                return;

            Device = NSMyFileOperation.MyFileOperation.GetTheSensorInfoFromExcelFileForLiveMode(Device);
            if (Device.Data.Stream[0].ExcelIndx != 0)
            {
                string message = "A file exists with the same name. Select OK to append data to the existing file or cancel to rename the old file first.";
                string title = "Overwrite!";
                System.Windows.Forms.MessageBoxButtons buttons = System.Windows.Forms.MessageBoxButtons.OKCancel;
                System.Windows.Forms.DialogResult result;
                System.Windows.Forms.MessageBoxIcon icon = System.Windows.Forms.MessageBoxIcon.Warning;

                // Displays the MessageBox on the main window's thread.
                result = (System.Windows.Forms.DialogResult)System.Windows.Forms.Application.OpenForms["frmDemoDisplay"].Invoke(
                    new Func<System.Windows.Forms.DialogResult>(() => System.Windows.Forms.MessageBox.Show(message, title, buttons, icon)));
                switch (result)
                {
                    case System.Windows.Forms.DialogResult.OK:
                        Device = NSMyFileOperation.MyFileOperation.GetTheSensorInfoFromExcelFileForLiveMode(Device);
                        break;
                    case System.Windows.Forms.DialogResult.Cancel:
                        return;
                }
            }

            NSMyXMLOperations.Excel.ExportDeviceEntirely(Device, worker);
        }

        protected static bool IsFileLocked(FileInfo file)
        {
            // Reports whether the file can be opened for read and write with no sharing. Any
            // IOException, including a missing file, counts as locked; other exceptions, such as
            // access denial, propagate. The stream is closed in finally, so a successful probe
            // releases the file before false is returned.
            FileStream stream = null;
            try
            {
                stream = file.Open(System.IO.FileMode.Open, FileAccess.ReadWrite, System.IO.FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            return false;
        }
    }
}
