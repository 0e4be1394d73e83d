/*
 * Reads and rewrites text files line by line, and loads per-device sensor settings from log
 * workbooks in the working directory's Data\Log folder. Each workbook reader takes a device and
 * may replace it with the entry that DemoSensorList.GetDeviceFromHexID returns for its DID_Hex. It
 * then calls a create step and reads the Info sheet: rows from 13 on hold one quantity each (name
 * in A, coefficient in B, offset in C, column index in D), and cells B6 to B9 hold the device ID,
 * site ID, custom name and firmware value. A B6 value of "Inaccesible" makes a reader set FileOpen
 * instead of loading anything. The folder scanners run the local-mode reader on every file to
 * gather info records, site IDs or device IDs. The sample-time methods read the device file as
 * comma-separated text; the first line decides how many header lines come before the data rows.
 */
using NSAllClasses;
using NSDemoDisplay;
using NSMyXMLOperations;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Windows.Forms;

namespace NSMyFileOperation
{
    class MyFileOperation
    {
        public static string ReadALineFromAFile(string FileName, int line_no_to_read)
        {
            string strResult = "";

            using (StreamReader sr = new StreamReader(FileName))
            {
                int LineIndx = 1;
                // The read comes before the index test, so when the test fails strResult already
                // holds the requested line.
                while (((strResult = sr.ReadLine()) != null) && (LineIndx < line_no_to_read))
                {
                    LineIndx += 1;
                }
            }

            return strResult;
        }

        /// <summary>
        /// Copies the file into FileName + "_temp" and writes `line` in place of 1-based line
        /// line_no_to_edit, then puts the copy in the original's place. A number of 0, a negative
        /// number or one past the end gives an unchanged copy, and an empty file gives an empty
        /// one.
        /// </summary>
        public static void ModifyALineInAFile(string FileName, string line, int line_no_to_edit)
        {
            string source = FileName;
            string tempfile_temp = FileName + "_temp";
            int line_no = 1;
            string line_read = null;
            using (StreamReader reader = new StreamReader(source))
            {
                if (reader != null)
                {
                    // The writer is closed when this block ends, before the rename below, so the
                    // temp file is complete and unlocked when it is moved.
                    using (StreamWriter writer = new StreamWriter(tempfile_temp))
                    {
                        while ((line_read = reader.ReadLine()) != null)
                        {
                            if (line_no != line_no_to_edit)
                            {
                                writer.WriteLine(line_read);
                            }
                            else
                            {
                                writer.WriteLine(line);
                            }
                            // Counts from 1, the same numbering that ReadALineFromAFile uses.
                            line_no++;
                        }
                    }
                    reader.Close();
                }
            }

            //---------------Rename the file
            RenameFile(source, tempfile_temp);
        }
        /// <summary>
        /// Puts newFilename in place of oldFilename by deleting oldFilename and then moving
        /// newFilename to that path. When oldFilename does not exist nothing is done and
        /// newFilename stays where it is. Retries follow each other at once, with no delay between
        /// them.
        /// </summary>
        public static void RenameFile(string oldFilename, string newFilename, int tries = 10)
        {
            var fileInfo = new FileInfo(oldFilename);

            // Check if file exists with its full path    
            if (fileInfo.Exists)
            {
                try
                {
                    // The delete must come first, because File.Move(string, string) throws when
                    // the destination already exists.
                    File.Delete(oldFilename);
                    File.Move(newFilename, oldFilename);
                }
                catch
                {
                    // On any failure it calls itself again with the same files, up to tries
                    // attempts in all; the last failure is thrown to the caller.
                    if (tries <= 1)
                        throw;
                    RenameFile(oldFilename, newFilename, tries - 1);
                }
            }
        }

        /// <summary>
        /// Encodes value as UTF-8 and writes it at the stream's current position.
        /// UTF8Encoding.GetBytes never adds a byte-order mark, even with true, so none is written.
        /// The caller owns fs and must flush and close it.
        /// </summary>
        public static void AddText(FileStream fs, string value) // Write string to a file
        {
            byte[] info = new UTF8Encoding(true).GetBytes(value);
            fs.Write(info, 0, info.Length);
        }

        /// <summary>
        /// Reads every file in Data\Log, creating the folder if it is missing, through
        /// GetTheSensorInfoFromExcelFileForLocalMode. SiteID "All", matched case-sensitively, keeps
        /// every file; any other value keeps only files whose SID_Hex is exactly SiteID. An empty
        /// folder gives an empty list.
        /// </summary>
        public static AllClasses.InfoListClass GetTheSensorInfoFromlocalDataForAGivenSite(string SiteID)
        {
            string StartupPath = Directory.GetCurrentDirectory();
            if (!Directory.Exists(StartupPath + @"\Data\Log"))
            {
                Directory.CreateDirectory(StartupPath + @"\Data\Log");
            }
            // Only bare file names are kept here; the full path is rebuilt for each file below.
            string[] fileEntries = Directory.GetFiles(StartupPath + @"\Data\Log", "*.*")
                .Select(path => Path.GetFileName(path))
                .ToArray();

            AllClasses.InfoListClass InfoList = new AllClasses.InfoListClass();
            if (fileEntries.Length != 0)
            {
                for (int ii = 0; ii < fileEntries.Length; ii++)
                {

                    // A new device for each file, so each read starts from nothing but that file's
                    // path.
                    AllClasses.DeviceClass DeviceBuf = new AllClasses.DeviceClass();
                    DeviceBuf.Info.FileName = StartupPath + @"\Data\Log\" + fileEntries[ii];
                    AllClasses.DeviceClass Device = GetTheSensorInfoFromExcelFileForLocalMode(DeviceBuf);
                    AllClasses.InfoClass info = Device.Info;
                    bool ShouldAdd = true;
                    if (!(SiteID.Equals("All", StringComparison.Ordinal)))
                    {
                        ShouldAdd = SiteID.Equals(info.SID_Hex, StringComparison.Ordinal);
                    }


                    if (ShouldAdd) 
                    {
                        InfoList.Add(info);
                    }
                }
            }

            return InfoList;
        }

        /// <summary>
        /// Makes sure Data\Log exists. If FileName is empty it builds one from the IDs, so SID
        /// "0A1B" and DID "22" give Data\Log\0A1B---22.xlsx. When DID_Hex is non-empty the device
        /// is replaced by the registered one, whose FileName is then used. A missing file is
        /// created and that device is returned. Otherwise the values are read into a new
        /// DeviceClass, and that new object is returned in its place.
        /// </summary>
        public static AllClasses.DeviceClass GetTheSensorInfoFromExcelFile_old(AllClasses.DeviceClass Device)
        {
            //----------Make sure the location exists
            string StartupPath = Directory.GetCurrentDirectory();
            if (!Directory.Exists(StartupPath + @"\Data\Log"))
            {
                Directory.CreateDirectory(StartupPath + @"\Data\Log");
            }

            //-------------If file name is not available, generate it
            if (Device.Info.FileName.Length == 0)
            {
                Device.Info.FileName = StartupPath + @"\Data\Log\" + Device.Info.SID_Hex + "---" + Device.Info.DID_Hex + ".xlsx";
            }

            if (Device.Info.DID_Hex.Length > 0)
            {
                Device = AllClasses.DemoSensorList.GetDeviceFromHexID(Device.Info.DID_Hex); //find information from DemoSensorList
            }

            AllClasses.DeviceClass Device1 = new AllClasses.DeviceClass();
            // Check if file does not exist, create it first
            if (!File.Exists(Device.Info.FileName))
            {
                Excel.CreateDeviceLogWorkbook(true, Device);
            }
            else
            {
                if (!(Excel.GetCellValue(Device.Info.FileName, "Info", "B6").Equals("Inaccesible", StringComparison.Ordinal)))//add this condition to check if file is open or not
                {
                    //GetInfo and Data
                    Device1.Info.FileName = Device.Info.FileName;
                    // Scans a fixed ten rows, 13 to 22: ii = 0 reads A13 to D13. Rows whose name
                    // maps to UNKNOWN_DATA_FORMAT or 0 are skipped. Only formats that Device1
                    // already has a stream for are updated; any other row is ignored.
                    for (uint ii = 0; ii < 10; ii++)
                    {
                        uint DataFormat = AllClasses.QuantityBank.GetQuantityDataFormatFromName(Excel.GetCellValue(Device1.Info.FileName, "Info", "A" + (13 + ii).ToString()));
                        if ((DataFormat != AllClasses.Constants.UNKNOWN_DATA_FORMAT) && DataFormat != 0)
                        {
                            if (Device1.GetStreamIndex(DataFormat) != -1)
                            {
                                // Column D is parsed as an int column index, and B and C as
                                // doubles in the current culture. Text that does not parse throws.
                                Device1.Data.GetStream(DataFormat).ExcelIndx = Convert.ToInt32(Excel.GetCellValue(Device.Info.FileName, "Info", "D" + (13 + ii).ToString()));
                                Device1.Data.GetStream(DataFormat).DataFormat = DataFormat;
                                Device1.Data.GetStream(DataFormat).Coef = Convert.ToDouble(Excel.GetCellValue(Device.Info.FileName, "Info", "B" + (13 + ii).ToString()));
                                Device1.Data.GetStream(DataFormat).Offset = Convert.ToDouble(Excel.GetCellValue(Device.Info.FileName, "Info", "C" + (13 + ii).ToString()));
                            }
                        }
                    }
                    Device1.Info.DeviceStatus = true;
                    Device1.Info.DID_Hex = Excel.GetCellValue(Device.Info.FileName, "Info", "B6");
                    Device1.Info.SID_Hex = Excel.GetCellValue(Device.Info.FileName, "Info", "B7").Replace(" ", "");//replace all the WhiteSpaces in the string
                    Device1.Info.CustomizedDeviceName = Excel.GetCellValue(Device.Info.FileName, "Info", "B8");
                    Device1.Info.DID = frmDemoDisplay.HexID2Dec(Device.Info.DID_Hex);
                    Device1.Info.SID = frmDemoDisplay.HexID2Dec(Device.Info.SID_Hex);
                    Device1.Info.DeviceType = AllClasses.GenerateTheSensorType(Device.Info);
                    Device1.Info.InfoLoaded = true;
                    Device1.Info.FileOpen = false;
                }
                else
                {
                    // Only this flag is set, and Device1 still replaces Device below, so the
                    // caller gets an otherwise blank device marked as open.
                    Device1.Info.FileOpen = true;

                }
                Device = Device1;
            }
            return Device;
        }

        /// <summary>
        /// Updates Device, or the registered device it is swapped for, in place and returns it.
        /// Sheet row 13 + ii is tied to stream index ii, and the number of rows read is bounded by
        /// Sync_DataFormat.Count. A recognised row with no stream at that index gets a new stream
        /// and sets ANewQuantityIsJustAdded. An "Inaccesible" B6 sets only FileOpen.
        /// </summary>
        public static AllClasses.DeviceClass GetTheSensorInfoFromExcelFileForLocalMode(AllClasses.DeviceClass Device)
        {

            if (Device.Info.DID_Hex.Length > 0)
            {
                Device = AllClasses.DemoSensorList.GetDeviceFromHexID(Device.Info.DID_Hex); //find information from DemoSensorList
            }

            // Runs before any cell is read, so every workbook read below depends on it.
            AllClasses.CreateFile(Device); // Check if file does not exist, create it first

            if (!(Excel.GetCellValue(Device.Info.FileName, "Info", "B6").Equals("Inaccesible", StringComparison.Ordinal)))//add this condition to check if file is open or not
            {
                //GetInfo and Data
                for (uint ii = 0; ii < Device.Info.Sync_DataFormat.Count; ii++)
                {
                    uint DataFormat = AllClasses.QuantityBank.GetQuantityDataFormatFromName(Excel.GetCellValue(Device.Info.FileName, "Info", "A" + (13 + ii).ToString()));
                    if ((DataFormat != AllClasses.Constants.UNKNOWN_DATA_FORMAT) && DataFormat != 0)
                    {
                        // With 2 streams, row 15 (ii = 2) holding a known quantity adds a stream
                        // at index 2 and sets the flag.
                        if (Device.Data.Stream.Count <= ii)
                        {
                            Device.Info.ANewQuantityIsJustAdded = true; //need to re-write the file
                            Device.AddStream(new AllClasses.QuantityDataStream(), (int)ii);
                        }
                        // Keeps Sync_DataFormat and Data.Stream aligned by position with the sheet
                        // rows.
                        Device.Info.Sync_DataFormat[(int)ii] = DataFormat;
                        Device.Data.Stream[(int)ii].ExcelIndx = Convert.ToInt32(Excel.GetCellValue(Device.Info.FileName, "Info", "D" + (13 + ii).ToString()));
                        Device.Data.Stream[(int)ii].DataFormat = DataFormat;
                        Device.Data.Stream[(int)ii].Coef = Convert.ToDouble(Excel.GetCellValue(Device.Info.FileName, "Info", "B" + (13 + ii).ToString()));
                        Device.Data.Stream[(int)ii].Offset = Convert.ToDouble(Excel.GetCellValue(Device.Info.FileName, "Info", "C" + (13 + ii).ToString()));
                    }
                }
                Device.Info.DeviceStatus = true;
                Device.Info.DID_Hex = Excel.GetCellValue(Device.Info.FileName, "Info", "B6");
                Device.Info.SID_Hex = Excel.GetCellValue(Device.Info.FileName, "Info", "B7").Replace(" ", "");//replace all the WhiteSpaces in the string
                Device.Info.CustomizedDeviceName = Excel.GetCellValue(Device.Info.FileName, "Info", "B8");
                Device.Info.DID = frmDemoDisplay.HexID2Dec(Device.Info.DID_Hex);
                Device.Info.SID = frmDemoDisplay.HexID2Dec(Device.Info.SID_Hex);
                Device.Info.InfoLoaded = true;
                Device.Info.FileOpen = false;
            }
            else
            {
                Device.Info.FileOpen = true;
            }
            return Device;
        }
        /// <summary>
        /// Matches sheet rows to streams by data format rather than by position, and appends
        /// streams for formats the device lacks. Any exception, such as a cell that does not parse,
        /// is swallowed, and Device is returned as far as it got. When B9 reads 0 the method
        /// returns early: it first calls CreateDeviceLogWorkbook only if the device already has a
        /// nonzero FirmwareVersion, and it reads no IDs from the sheet. After a full read, a sheet
        /// with fewer known quantities than the device has streams is rebuilt through ReCreateFile.
        /// </summary>
        public static AllClasses.DeviceClass GetTheSensorInfoFromExcelFileForLiveMode(AllClasses.DeviceClass Device)
        {
            try
            {
                if (Device.Info.DID_Hex.Length > 0)
                {
                    Device = AllClasses.DemoSensorList.GetDeviceFromHexID(Device.Info.DID_Hex); //find information from DemoSensorList
                }

                AllClasses.CreateFile(Device); // Check if file does not exist, create it first

                if (!(Excel.GetCellValue(Device.Info.FileName, "Info", "B6").Equals("Inaccesible", StringComparison.Ordinal)))//add this condition to check if file is open or not
                {
                    int QuantityRowCount = 0;
                    //GetInfo and Data for existing devices in drop list
                    for (uint ii = 0; ii < 10; ii++)
                    {
                        uint DataFormat = AllClasses.QuantityBank.GetQuantityDataFormatFromName(Excel.GetCellValue(Device.Info.FileName, "Info", "A" + (13 + ii).ToString()));
                        if ((DataFormat != AllClasses.Constants.UNKNOWN_DATA_FORMAT) && DataFormat != 0)
                        {
                            if (Device.GetStreamIndex(DataFormat) != -1)    // found in datastream, modify
                            {
                                Device.Data.GetStream(DataFormat).ExcelIndx = Convert.ToInt32(Excel.GetCellValue(Device.Info.FileName, "Info", "D" + (13 + ii).ToString()));
                                Device.Data.GetStream(DataFormat).DataFormat = DataFormat;
                                Device.Data.GetStream(DataFormat).Coef = Convert.ToDouble(Excel.GetCellValue(Device.Info.FileName, "Info", "B" + (13 + ii).ToString()));
                                Device.Data.GetStream(DataFormat).Offset = Convert.ToDouble(Excel.GetCellValue(Device.Info.FileName, "Info", "C" + (13 + ii).ToString()));
                            }
                            else                                           // add to datastream if not
                            {
                                AllClasses.QuantityDataStream qds = new AllClasses.QuantityDataStream();
                                qds.ExcelIndx = Convert.ToInt32(Excel.GetCellValue(Device.Info.FileName, "Info", "D" + (13 + ii).ToString()));
                                qds.DataFormat = DataFormat;
                                qds.Coef = Convert.ToDouble(Excel.GetCellValue(Device.Info.FileName, "Info", "B" + (13 + ii).ToString()));
                                qds.Offset = Convert.ToDouble(Excel.GetCellValue(Device.Info.FileName, "Info", "C" + (13 + ii).ToString()));
                                // Linear search; the first QuantityBank entry with this format
                                // supplies the precision and time format. With no match, the
                                // values QuantityDataStream starts with are kept.
                                for (int jj = 0; jj < AllClasses.QuantityBank.Bank.Count(); jj++)
                                {
                                    if (AllClasses.QuantityBank.Bank[jj].DataFormat == DataFormat)
                                    {
                                        qds.DecimalPointNum = AllClasses.QuantityBank.Bank[jj].NumPrecision;
                                        qds.TimeFormat = AllClasses.QuantityBank.Bank[jj].DateTimeFormat;
                                        break;
                                    }
                                }
                                // Both lists are appended together so their indexes stay aligned.
                                Device.Info.Sync_DataFormat.Add(DataFormat);
                                Device.Data.Stream.Add(qds);
                            }
                            // Counts each recognised row, whether it updated a stream or added
                            // one, for the comparison with the stream count below.
                            QuantityRowCount++;
                        }
                    }
                    Device.Info.DeviceStatus = true;
                    // B9 is parsed as an unsigned integer; text that is not numeric throws and
                    // lands in the catch.
                    if (Convert.ToUInt32(Excel.GetCellValue(Device.Info.FileName, "Info", "B9")) == 0)
                    {
                        if (Device.Info.FirmwareVersion > 0)
                        {
                            Excel.CreateDeviceLogWorkbook(true, Device);
                        }
                        return Device;

                    }

                    Device.Info.DID_Hex = Excel.GetCellValue(Device.Info.FileName, "Info", "B6");
                    Device.Info.FirmwareVersion = Convert.ToUInt32(Excel.GetCellValue(Device.Info.FileName, "Info", "B9"));
                    Device.Info.SID_Hex = Excel.GetCellValue(Device.Info.FileName, "Info", "B7").Replace(" ", "");//replace all the WhiteSpaces in the string
                    Device.Info.CustomizedDeviceName = Excel.GetCellValue(Device.Info.FileName, "Info", "B8");
                    Device.Info.DID = frmDemoDisplay.HexID2Dec(Device.Info.DID_Hex);
                    Device.Info.SID = frmDemoDisplay.HexID2Dec(Device.Info.SID_Hex);
                    Device.Info.DeviceType = AllClasses.GenerateTheSensorType(Device.Info);
                    Device.Info.InfoLoaded = true;
                    Device.Info.FileOpen = false;
                    // Cleared after every full read, whether or not streams were added above.
                    Device.Info.ANewQuantityIsJustAdded = false;
                    // For example, 4 streams but only 3 known quantities on the sheet gives 3 < 4,
                    // so the file is rewritten.
                    if (QuantityRowCount < Device.Data.Stream.Count)
                    {
                        AllClasses.ReCreateFile(Device);    //Need to Re-Write the File
                    }
                }
            }
            catch
            {
            }
            return Device;
        }

        /// <summary>
        /// Returns how many lines come before the data, judged from the first line only. The
        /// characters from index 3 up to the first comma are parsed as a product code: "abc1,x"
        /// gives "1" and returns 4, while "abc12,x" gives 12 and returns 6. A first line with no
        /// comma leaves the code at 0, which also returns 6. A missing or empty file returns -1. A
        /// code that is not numeric, or a comma before index 3, throws.
        /// </summary>
        public static int FindTheFirstLineOfDataInFile(string FileName)
        {
            if (!File.Exists(FileName))
            {
                return -1;
            }

            // Only the first line is needed, so the reader is closed right after it.
            StreamReader Reader = new StreamReader(FileName);

            int IndexOfProductLine;
            string line;
            line = Reader.ReadLine();
            Reader.Close();
            uint ProductCodeInProductLine = 0;
            if (line == null)
            {
                return -1;
            }
            else
            {
                if (line.IndexOf(",") != -1)
                {
                    IndexOfProductLine = line.IndexOf(",");
                    ProductCodeInProductLine = Convert.ToUInt32(line.Substring(3, IndexOfProductLine - 3));
                    line = line.Substring(IndexOfProductLine + 1, line.Length - IndexOfProductLine - 1);
                }
                if (ProductCodeInProductLine == 1)
                {
                    return 4; // 4 lines of text before data, so the data starts at line number 5
                }
                else
                {
                    return 6; // 6 lines of text before data, so the data starts at line number 7
                }
            }


        }
        /// <summary>
        /// Finds the sensor by its decimal DID and passes it to Excel.GetWorkSheetData with the
        /// format and time range. It returns true whenever it returns; a failure shows up only as
        /// an exception.
        /// </summary>
        public static bool FillDataForOneDeviceFromExcelFile(uint DID, DateTime StartDateTime, DateTime EndDateTime, uint DataFormat)
        {
            int DeviceIndx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);
            Excel.GetWorkSheetData(AllClasses.DemoSensorList.Sensor[DeviceIndx], DataFormat, StartDateTime, EndDateTime); // fill data and add updated data time range to QuantityData

            return true;
        }

        /// <summary>
        /// Skips the header lines counted by FindTheFirstLineOfDataInFile and reads to the end,
        /// keeping the last line. It then parses that line's second comma-separated field with
        /// Convert.ToDateTime in the current culture, with no time-zone conversion. A missing file
        /// or a -1 header count returns ReturnValue as it was constructed.
        /// </summary>
        public static AllClasses.ValidatedDateTime FindTheDateTimeOfLatestSampleFromFile_in_UTC(uint DID)
        {
            AllClasses.ValidatedDateTime ReturnValue = new AllClasses.ValidatedDateTime();

            int DeviceIndx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);
            string FileName = AllClasses.DemoSensorList.Sensor[DeviceIndx].Info.FileName;
            if (!File.Exists(FileName))
            {
                return ReturnValue;
            }
            int IndexOfLineBeforeData = FindTheFirstLineOfDataInFile(FileName);
            if (IndexOfLineBeforeData == -1)
            {
                return ReturnValue;
            }
            StreamReader Reader = new StreamReader(FileName);
            for (int ii = 0; ii < IndexOfLineBeforeData; ii++)
            {
                Reader.ReadLine();
            }

            string line;
            string BufferLine;
            line = Reader.ReadLine();
            // Seeds the result with the first data line, so a file with a single data row still
            // yields it. With no data rows it stays null and the result is left unset.
            BufferLine = line; // so later we will have the last line!
            while (!((line = Reader.ReadLine()) == null))
            {
                BufferLine = line;
            }
            if (!(BufferLine == null))
            {
                int IndexOfDelimiter;
                IndexOfDelimiter = BufferLine.IndexOf(",");
                // Traced on "A,B,C": dropping the first field leaves "B,C", and the next cut
                // returns "B". A line with fewer than two commas makes Substring throw.
                BufferLine = BufferLine.Substring(IndexOfDelimiter + 1, BufferLine.Length - IndexOfDelimiter - 1); //get rid of product id

                IndexOfDelimiter = BufferLine.IndexOf(",");
                ReturnValue.value = Convert.ToDateTime(BufferLine.Substring(0, IndexOfDelimiter));  //Datetime is in local time
                ReturnValue.Valid = true;
            }

            Reader.Close();

            return ReturnValue;

        }
        /// <summary>
        /// Same steps as the latest-sample method, but it parses the first data line instead of the
        /// last. Valid is set false up front, so every early return reports no result.
        /// </summary>
        public static AllClasses.ValidatedDateTime FindTheDateTimeOfEarliestSampleFromFile_in_UTC(uint DID)
        {
            AllClasses.ValidatedDateTime ReturnValue = new AllClasses.ValidatedDateTime();
            ReturnValue.Valid = false;
            int DeviceIndx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);
            string FileName = AllClasses.DemoSensorList.Sensor[DeviceIndx].Info.FileName;
            if (!File.Exists(FileName))
            {
                return ReturnValue;
            }
            int IndexOfLineBeforeData = FindTheFirstLineOfDataInFile(FileName);
            if (IndexOfLineBeforeData == -1)
            {
                return ReturnValue;
            }
            StreamReader Reader = new StreamReader(FileName);
            for (int ii = 0; ii < IndexOfLineBeforeData; ii++)
            {
                Reader.ReadLine();
            }

            string line;
            line = Reader.ReadLine();
            if (!(line == null))
            {
                int IndexOfDelimiter;
                IndexOfDelimiter = line.IndexOf(",");
                line = line.Substring(IndexOfDelimiter + 1, line.Length - IndexOfDelimiter - 1); //get rid of product id

                IndexOfDelimiter = line.IndexOf(",");
                ReturnValue.value = Convert.ToDateTime(line.Substring(0, IndexOfDelimiter));
                ReturnValue.Valid = true;
            }

            Reader.Close();

            return ReturnValue;

        }

        /// <summary>
        /// Lists the distinct SID_Hex values of the files in Data\Log, in the order first seen and
        /// compared case-sensitively. It creates the folder if it is missing. It also deletes every
        /// file that has no first line, so calling it changes the folder.
        /// </summary>
        public static List<string> GetTheSiteIDsFromlocalData()
        {
            string StartupPath = Directory.GetCurrentDirectory();
            if (!Directory.Exists(StartupPath + @"\Data\Log"))
            {
                Directory.CreateDirectory(StartupPath + @"\Data\Log");
            }
            string[] fileEntries = Directory.GetFiles(StartupPath + @"\Data\Log", "*.*")
                .Select(path => Path.GetFileName(path))
                .ToArray();

            List<string> SiteIDList = new List<string>();
            if (fileEntries.Length != 0)
            {
                for (int ii = 0; ii < fileEntries.Length; ii++)
                {
                    string FileName = StartupPath + @"\Data\Log\" + fileEntries[ii];
                    // The file is opened as text only to detect emptiness, and it is closed before
                    // File.Delete because an open reader would make the delete fail.
                    StreamReader Reader = new StreamReader(FileName);
                    string line;
                    line = Reader.ReadLine();
                    if (line == null)
                    {
                        Reader.Close();
                        File.Delete(FileName);
                        continue;
                    }
                    Reader.Close();
                    AllClasses.DeviceClass _Device = new AllClasses.DeviceClass();
                    _Device.Info.FileName = FileName;
                    GetTheSensorInfoFromExcelFileForLocalMode(_Device);
                    AllClasses.InfoClass info = _Device.Info;

                    if (SiteIDList.Count == 0)
                    {
                        SiteIDList.Add(info.SID_Hex);
                    }
                    else
                    {
                        int ii2;
                        for (ii2 = 0; ii2 < SiteIDList.Count; ii2++)
                        {
                            if (SiteIDList[ii2].Equals(info.SID_Hex, StringComparison.Ordinal))
                            {
                                break;
                            }
                        }
                        // ii2 reaches Count only when the loop found no equal entry, so each ID is
                        // added once.
                        if (ii2 == SiteIDList.Count)
                        {
                            SiteIDList.Add(info.SID_Hex);
                        }
                    }
                }
            }
            return SiteIDList;
        }

        /// <summary>
        /// Returns the DID_Hex read from each file in Data\Log. "All" keeps every file; any other
        /// SiteID keeps only exact, case-sensitive SID_Hex matches.
        /// </summary>
        public List<string> GetTheSensorIDsFromlocalDataForAGivenSite(string SiteID)
        {
            // Unlike the other scanners, this one does not create Data\Log, so the folder must
            // already exist or Directory.GetFiles throws.
            string StartupPath = Directory.GetCurrentDirectory();
            string[] fileEntries = Directory.GetFiles(StartupPath + @"\Data\Log", "*.*")
                .Select(path => Path.GetFileName(path))
                .ToArray();

            List<string> DeviceIDList = new List<string>();
            if (fileEntries.Length != 0)
            {
                for (int ii = 0; ii < fileEntries.Length; ii++)
                {
                    string FileName = StartupPath + @"\Data\Log\" + fileEntries[ii];

                    AllClasses.DeviceClass DeviceBuf = new AllClasses.DeviceClass();
                    DeviceBuf.Info.FileName = FileName;
                    AllClasses.InfoClass info = GetTheSensorInfoFromExcelFileForLocalMode(DeviceBuf).Info;
                    bool ShouldAdd = true;
                    if (!(SiteID.Equals("All", StringComparison.Ordinal)))
                    {
                        ShouldAdd = SiteID.Equals(info.SID_Hex, StringComparison.Ordinal);
                    }
                    if (ShouldAdd)
                    {
                        DeviceIDList.Add(info.DID_Hex);
                    }
                }
            }

            return DeviceIDList;
        }
        /// <summary>
        /// Parses the text with trailing commas allowed and returns the root element. JSON that is
        /// not valid throws a JsonException.
        /// </summary>
        public JsonElement GetConfigRootElementFromJSON(string fileBuffer)
        {
            JsonDocumentOptions jdo = new JsonDocumentOptions();
            jdo.AllowTrailingCommas = true;
            return JsonDocument.Parse(fileBuffer, jdo).RootElement;
        }
        /// <summary>
        /// Creates or overwrites fileName with the whole string. It returns 0 on success and -1 on
        /// any exception, without keeping the cause.
        /// </summary>
        public int WriteToConfigFile(string fileName, string configContents)
        {
            try
            {
                System.IO.File.WriteAllText(fileName, configContents);
                return 0;
            }
            catch
            {
                return -1;
            }
        }
    }
}
