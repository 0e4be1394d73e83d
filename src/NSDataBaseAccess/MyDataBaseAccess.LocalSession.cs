/*
 * Queues sensor samples for a local SQL Server Compact database and writes them there, and keeps
 * that database's Info table of devices in step with its per-device data tables. A sample becomes
 * a LocalDB entry on frmTerminal's static queue, and InsertDataForAllDevicesToLocaSqlDataBase
 * later drains that queue into tables named "Data_<DID without dashes>_<format>", creating any
 * missing table on the way. The shared LocalDBBusy flag sends new entries to a side buffer while
 * the main queue is being handled, and the next insert that finds the flag clear moves them over.
 * The Info table holds one row per device, with M, COF and DOF column groups for data format,
 * coefficient and offset. CheckLocalInfoTableForMeasurements adds missing formats to Info,
 * GetTheSensorInfoListFromLocalServer builds device objects from it, and
 * FillInfoForOneDeviceFromLOcalDataBase writes a device's formats back. Most failures are logged
 * and swallowed, and the caller gets an empty or partial result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using NSAllClasses;

namespace NSDataBaseAccess
{
	public partial class MyDataBaseAccess
	{
		/// <summary>
		/// Turns one sample into a queue entry and hands it to the shared queue without touching
		/// the database. It returns false when the handoff fails or an ArgumentOutOfRangeException
		/// is raised, and true otherwise. Other exception types from the outer part are not caught
		/// here.
		/// </summary>
		public static bool InsertDataForOneDeviceToLocaSqlDataBase(AllClasses.DeviceClass Device, uint DataFormat, int Value, uint TimeOffset, DateTime ABS_Time, Byte SeqNo)
		{
			try
			{
				// Counts the samples queued since the last drain.
				// InsertDataForAllDevicesToLocaSqlDataBase resets it to 0 after a pass.
				NSSerialTerminal.frmTerminal.LocalDBDataOffset++;
				NSSerialTerminal.frmTerminal.LocalDB Entry = new NSSerialTerminal.frmTerminal.LocalDB();

				// Builds the same table name that CreatLocalDBTableIfNotExists builds: DID_Hex
				// "01-02-0A-FF" with format 5 gives "Data_01020AFF_5".
				Entry.DataTable = "Data_" + Device.Info.DID_Hex.Replace("-", "") + "_" + DataFormat;

				Entry.DataQuery = "";

				// The sample time is the absolute time moved back by TimeOffset milliseconds:
				// 12:00:00.500 with an offset of 200 gives 12:00:00.300.
				ABS_Time = ABS_Time.AddMilliseconds(-TimeOffset);
				// DataQuery is the value list that the drain appends after "select", in the column
				// order SiteID,SeqNo,Time,Value, for example 3,7,'<time>',150. The Int16 cast and
				// the byte SeqNo match the smallint and tinyint columns of the created table.
				Entry.DataQuery += "" + (Int16)Device.Info.SID + "," + SeqNo + ",'" + ABS_Time.ToString("yyyy-MM-dd HH:mm:ss.fff") + "'," + Value + "";

				// Copies the device ID onto every stream of the device. This has no effect on the
				// queued entry.
				for (int i = 0; i < Device.Data.Stream.Count; i++)
				{
					Device.Data.Stream[i].DeviceID = Device.Info.DID;
				}

				// While the flag is set, the entry goes to the side buffer and not to
				// LocalDBDataQuery.
				if (NSSerialTerminal.frmTerminal.LocalDBBusy)
				{
					NSSerialTerminal.frmTerminal.LocalDBDataQuery_buffer.AddLast(Entry);
				}
				else
				{
					try
					{
						NSSerialTerminal.frmTerminal.LocalDBBusy = true;

						// Buffered entries are moved first, so they reach the main queue in
						// arrival order and ahead of the current entry.
						if (NSSerialTerminal.frmTerminal.LocalDBDataQuery_buffer.Count != 0)
						{
							foreach (NSSerialTerminal.frmTerminal.LocalDB tempDB in NSSerialTerminal.frmTerminal.LocalDBDataQuery_buffer)
							{
								NSSerialTerminal.frmTerminal.LocalDBDataQuery.AddLast(tempDB);
							}

							NSSerialTerminal.frmTerminal.LocalDBDataQuery_buffer.Clear();
						}

						NSSerialTerminal.frmTerminal.LocalDBDataQuery.AddLast(Entry);

						NSSerialTerminal.frmTerminal.LocalDBBusy = false;
					}
					catch (Exception e)
					{
						// Clears the flag so that one failed handoff does not send every later
						// entry to the side buffer.
						NSSerialTerminal.frmTerminal.LocalDBBusy = false;
						BrimeDex.MyErrorLog ErrorLog = new BrimeDex.MyErrorLog();
						ErrorLog.log_error_to_local_file(e, "MyDataBaseAccess.cs@InsertDataForOneDeviceToLocaSqlDataBase");
						return false;
					}
				}

			}
			catch (ArgumentOutOfRangeException Excpt)
			{
				// ParamName is passed as the last argument here, where the other callers pass
				// their method name.
				LogErrorsInLocalServer(Excpt.InnerException, Excpt.HelpLink, Excpt.GetHashCode(), Excpt.Message, Excpt.ToString(), Excpt.Source, Excpt.ParamName);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Drains the shared queue over one connection, one entry at a time from the front. Each
		/// entry becomes an INSERT ... SELECT into its own table. A missing table is created and
		/// the same entry is retried, and an entry that fails for any other reason is logged and
		/// dropped.
		/// </summary>
		public static void InsertDataForAllDevicesToLocaSqlDataBase()
		{
			string TableName = "";

			try
			{
				// With an empty queue, no connection is opened and the busy flag is left as it is.
				if (NSSerialTerminal.frmTerminal.LocalDBDataQuery.Count == 0)
				{
					return;
				}

				// Sets the flag for the drain so that concurrent calls to
				// InsertDataForOneDeviceToLocaSqlDataBase put their entries in the side buffer.
				NSSerialTerminal.frmTerminal.LocalDBBusy = true;
				SqlCeConnection conn = new SqlCeConnection(MyDataBaseAccess.Variables.Local_DB_Connection_String);
				SqlCeCommand cmd = conn.CreateCommand();
				if (conn.State != ConnectionState.Open)
					conn.Open();

				if (NSSerialTerminal.frmTerminal.LocalDBDataQuery.Count > 0)
				{
					while (NSSerialTerminal.frmTerminal.LocalDBDataQuery.Count > 0)
					{
						// A null first node ends the loop early and clears the flag.
						if (NSSerialTerminal.frmTerminal.LocalDBDataQuery.First == null)
						{
							NSSerialTerminal.frmTerminal.LocalDBBusy = false;
							break;
						}

						TableName = NSSerialTerminal.frmTerminal.LocalDBDataQuery.First.Value.DataTable;

						try
						{
							// The table name is bracket-quoted, but the value list is inserted as
							// text. ExecuteReader runs the insert, and its reader is not read.
							SqlCeCommand InsertCommand = new SqlCeCommand("INSERT INTO " + QuoteTableName(TableName) + "  (SiteID,SeqNo,Time,Value) select " + NSSerialTerminal.frmTerminal.LocalDBDataQuery.First.Value.DataQuery, conn);
							InsertCommand.ExecuteReader();

							// The entry is removed after its insert succeeds, or after an error
							// other than a missing table, so when the catch below creates the
							// missing table, the next pass of the while loop retries the same
							// sample against the new table.
							NSSerialTerminal.frmTerminal.LocalDBDataQuery.RemoveFirst();
						}
						catch (SqlCeException e)
						{
							// A missing table is recognised only by this text in the error
							// message. If creating the table or its index throws, the exception
							// leaves this catch and reaches the outer catch, which ends the drain
							// with the entry still queued.
							if (e.Message.Contains("table does not exist"))
							{
								cmd.CommandText = "CREATE TABLE " + QuoteTableName(TableName) + " ( SiteID smallint NULL,SeqNo tinyint NULL,Time datetime NULL,Value int NULL);";
								cmd.ExecuteNonQuery();

								cmd.CommandText = "CREATE NONCLUSTERED INDEX time_index ON " + QuoteTableName(TableName) + " (Time ASC) ";
								cmd.ExecuteNonQuery();
							}
							else
							{
								BrimeDex.MyErrorLog ErrorLog = new BrimeDex.MyErrorLog();
								ErrorLog.log_error_to_local_file(e, "MyDataBaseAccess.cs@InsertDataForAllDevicesToLocaSqlDataBase->Loop Query");
								NSSerialTerminal.frmTerminal.LocalDBDataQuery.RemoveFirst();
							}
							// Runs after every SqlCeException, so for the rest of this drain new
							// entries bypass the side buffer and go straight to LocalDBDataQuery.
							NSSerialTerminal.frmTerminal.LocalDBBusy = false;
						}
					}
				}
				// Reached after the queue is empty or the loop breaks. The sample count is reset
				// and the flag cleared.
				conn.Close();
				NSSerialTerminal.frmTerminal.LocalDBDataOffset = 0;
				NSSerialTerminal.frmTerminal.LocalDBBusy = false;
			}
			catch (Exception Excpt)
			{
				// Any other failure is logged twice and the flag is cleared. The entries still
				// queued stay there for the next call.
				LogErrorsInLocalServer(Excpt.InnerException, Excpt.HelpLink, Excpt.GetHashCode(), Excpt.Message, Excpt.ToString(), Excpt.Source, "InsertDataForAllDevicesToLocaSqlDataBase");
				BrimeDex.MyErrorLog ErrorLog = new BrimeDex.MyErrorLog();
				ErrorLog.log_error_to_local_file(Excpt, "MyDataBaseAccess.cs@InsertDataForAllDevicesToLocaSqlDataBase");
				NSSerialTerminal.frmTerminal.LocalDBBusy = false;
			}
		}

		/// <summary>
		/// Creates the data table for a device and format if information_schema lists no table of
		/// that name. The table gets four nullable columns, SiteID, SeqNo, Time and Value, plus an
		/// index on Time. Only SqlCeException is caught here, and any other exception goes to the
		/// caller.
		/// </summary>
		public static void CreatLocalDBTableIfNotExists(string DID_Hex, string DataFormat)
		{
			try
			{
				string TableName = "Data_" + DID_Hex.Replace("-", "") + "_" + DataFormat;

				SqlCeConnection conn = new SqlCeConnection(MyDataBaseAccess.Variables.Local_DB_Connection_String);

				if (conn.State != ConnectionState.Open)
					conn.Open();

				SqlCeCommand cmd = conn.CreateCommand();

				cmd.CommandText = "SELECT COUNT(*) FROM information_schema.tables WHERE table_name = @TableName";
				cmd.Parameters.AddWithValue("@TableName", TableName);
				object existingTable = cmd.ExecuteScalar();
				// Clears the @TableName parameter so the DDL commands that reuse cmd carry no
				// leftover parameter.
				cmd.Parameters.Clear();

				if (Convert.ToInt32(existingTable) == 0)
				{
					cmd.CommandText = "CREATE TABLE " + QuoteTableName(TableName) + " ( SiteID smallint NULL,SeqNo tinyint NULL,Time datetime NULL,Value int NULL);";
					cmd.ExecuteNonQuery();

					cmd.CommandText = "CREATE NONCLUSTERED INDEX time_index ON " + QuoteTableName(TableName) + " (Time ASC) ";
					cmd.ExecuteNonQuery();
				}
				conn.Close();
			}
			catch (SqlCeException e)
			{
				BrimeDex.MyErrorLog ErrorLog = new BrimeDex.MyErrorLog();
				ErrorLog.log_error_to_local_file(e, "MyDataBaseAccess.cs@CreatLocalDBTableIfNotExists");
			}
		}

		/// <summary>
		/// Wraps a name in square brackets and doubles every "]" inside it, so the name cannot end
		/// the bracket early: "a]b" becomes "[a]]b]". A null name gives "[]".
		/// </summary>
		private static string QuoteTableName(string name)
		{
			return "[" + (name ?? "").Replace("]", "]]") + "]";
		}

		/// <summary>
		/// Loads temperature calibration for one device from TempCalib. Rows come newest first, and
		/// only the first row seen for each DataFormat is applied to the matching stream. That row
		/// sets the stream's TempCoef, TempOff and TempCalibDF.
		/// </summary>
		public static void GetTempCalibrationForADeviceFromLocaSqlDataBase(string DID_in_Hex)
		{
			try
			{
				// Any length other than 11 returns at once. The dashed form built in
				// CheckLocalInfoTableForMeasurements, "01-02-0A-FF", has 11 characters.
				if (DID_in_Hex.Length != 11)
				{
					return;
				}

				AllClasses.DeviceClass TempDevice = AllClasses.DemoSensorList.GetDeviceFromHexID(DID_in_Hex);
				string QueryString = "select * from TempCalib where DID = @DID order by Time desc";

				SqlCeConnection conn = new SqlCeConnection(MyDataBaseAccess.Variables.Local_DB_Connection_String);
				DataTable dt = new DataTable();

				try
				{
					if (conn.State != System.Data.ConnectionState.Open)
						conn.Open();

					SqlCeCommand SelectCommand = new SqlCeCommand(QueryString, conn);
					SelectCommand.Parameters.AddWithValue("@DID", DID_in_Hex);
					SqlCeDataAdapter da = new SqlCeDataAdapter(SelectCommand);
					da.Fill(dt);
				}
				catch (SqlCeException err)
				{
					// If the query fails, the error is logged and shown in the demo form's status
					// strip. The loop below then finds no rows and changes nothing.
					LogSQLCeErrors(err);
					NSDemoDisplay.frmDemoDisplay DemoForm = Application.OpenForms["frmDemoDisplay"] as NSDemoDisplay.frmDemoDisplay;
					if (DemoForm != null)
						DemoForm.tsslStatus.Text = err.Message;
				}

				List<uint> EnteredDataFormats = new List<uint>();
				uint IntV = 0;

				for (int i = 0; i < dt.Rows.Count; i++)
				{
					// A DataFormat that does not parse is read as 0.
					uint.TryParse(dt.Rows[i]["DataFormat"].ToString(), out IntV);

					// Because the rows are ordered by Time descending, the first row kept for each
					// format is its latest.
					if (EnteredDataFormats.IndexOf(IntV) == -1)
					{
						AllClasses.QuantityDataStream TempStream = TempDevice.Data.GetStream(IntV);

						// A COF, DOF or SRC_DF value that does not parse is written as 0.
						double.TryParse(dt.Rows[i]["COF"].ToString(), out TempStream.TempCoef);

						double.TryParse(dt.Rows[i]["DOF"].ToString(), out TempStream.TempOff);

						uint.TryParse(dt.Rows[i]["SRC_DF"].ToString(), out TempStream.TempCalibDF);

						EnteredDataFormats.Add(IntV);
					}
				}

				if (conn.State != System.Data.ConnectionState.Closed)
					conn.Close();
			}
			catch (Exception Excpt)
			{
				LogErrorsInLocalServer(Excpt.InnerException, Excpt.HelpLink, Excpt.GetHashCode(), Excpt.Message, Excpt.ToString(), Excpt.Source, "GetTempCalibrationForADeviceFromLocaSqlDataBase");
			}
		}

		/// <summary>
		/// First adds missing formats to Info with CheckLocalInfoTableForMeasurements, outside the
		/// try, and then builds one DeviceClass per Info row. Each device gets a stream for every
		/// column group whose M, COF and DOF values are all non-empty, and the data table of each
		/// of those streams is ensured. On an exception it returns the devices built so far.
		/// </summary>
		public static List<AllClasses.DeviceClass> GetTheSensorInfoListFromLocalServer()
		{
			CheckLocalInfoTableForMeasurements();

			List<AllClasses.DeviceClass> rslt = new List<AllClasses.DeviceClass>();

			try
			{
				string QueryString = "select * from Info ;";

				SqlCeConnection conn = new SqlCeConnection(MyDataBaseAccess.Variables.Local_DB_Connection_String);
				DataTable dt = new DataTable();

				try
				{
					if (conn.State != System.Data.ConnectionState.Open)
						conn.Open();

					SqlCeDataAdapter da = new SqlCeDataAdapter(new SqlCeCommand(QueryString, conn));
					da.Fill(dt);
				}
				catch (SqlCeException err)
				{
					LogSQLCeErrors(err);
					NSDemoDisplay.frmDemoDisplay DemoForm = Application.OpenForms["frmDemoDisplay"] as NSDemoDisplay.frmDemoDisplay;
					if (DemoForm != null)
						DemoForm.tsslStatus.Text = err.Message;
				}

				for (int i = 0; i < dt.Rows.Count; i++)
				{
					rslt.Add(new AllClasses.DeviceClass());
					rslt[i].Info.DID_Hex = dt.Rows[i]["DID"].ToString();
					rslt[i].Info.CustomizedDeviceName = dt.Rows[i]["TTL"].ToString();
					rslt[i].Info.Description = dt.Rows[i]["DES"].ToString();
					// Only the exact text "1" marks the device as active.
					rslt[i].Info.DeviceStatus = dt.Rows[i]["STT"].ToString().Equals("1", StringComparison.Ordinal);
					rslt[i].Info.SID_Hex = dt.Rows[i]["SID"].ToString();
					// An empty or non-numeric FirmVer throws here. The outer catch then returns
					// the list, which already holds this partly filled device.
					rslt[i].Info.FirmwareVersion = Convert.ToUInt32(dt.Rows[i]["FirmVer"].ToString());
					rslt[i].Info.DeviceType = dt.Rows[i]["TYP"].ToString();

					// A column group is used only when its format, coefficient and offset are all
					// non-empty. Groups with gaps are skipped, so stream order follows the column
					// numbers.
					for (int j = 0; j < NSDemoDisplay.frmDemoDisplay.Constants.MaxSyncQuantityAvaiableForOneSensor; j++)
					{
						if (dt.Rows[i]["M" + (j + 1)].ToString().Length > 0)
						{
							if (dt.Rows[i]["COF" + (j + 1)].ToString().Length > 0)
							{
								if (dt.Rows[i]["DOF" + (j + 1)].ToString().Length > 0)
								{
									rslt[i].Info.Sync_DataFormat.Add(Convert.ToUInt32(dt.Rows[i]["M" + (j + 1)].ToString()));

									rslt[i].Data.Stream.Add(new AllClasses.QuantityDataStream());

									rslt[i].Data.Stream[rslt[i].Data.Stream.Count - 1].Coef = Convert.ToDouble(dt.Rows[i]["COF" + (j+1)].ToString());
										rslt[i].Data.Stream[rslt[i].Data.Stream.Count - 1].Offset = Convert.ToDouble(dt.Rows[i]["DOF" + (j + 1)].ToString());
									rslt[i].Data.Stream[rslt[i].Data.Stream.Count - 1].DataFormat = Convert.ToUInt32(dt.Rows[i]["M" + (j + 1)].ToString());
									CreatLocalDBTableIfNotExists(rslt[i].Info.DID_Hex, rslt[i].Data.Stream[rslt[i].Data.Stream.Count - 1].DataFormat.ToString());
								}
							}
						}
					}

					// Numeric IDs are derived from the hex strings after the columns have been
					// read.
					rslt[i].Info.DID = AllClasses.HexID2Dec(rslt[i].Info.DID_Hex);
					rslt[i].Info.SID = AllClasses.HexID2Dec(rslt[i].Info.SID_Hex);
					AllClasses.DemoSensorList.NumOfAllSensorsInTheAirNotNecessarilyInTheList++;
				}
				if (conn.State != System.Data.ConnectionState.Closed)
					conn.Close();

				return rslt;
			}
			catch (Exception Excpt)
			{
				LogErrorsInLocalServer(Excpt.InnerException, Excpt.HelpLink, Excpt.GetHashCode(), Excpt.Message, Excpt.ToString(), Excpt.Source, "GetTheSensorInfoListFromLocalServer");
				return rslt;
			}
		}
		 
		/// <summary>
		/// Adds to Info every data format that has a "Data_&lt;id&gt;_&lt;format&gt;" table but is
		/// not yet listed for its device. The format goes into the device's first empty column of
		/// M1 to M10, with default calibration from QuantityBank. A table whose id matches no Info
		/// row gets a new row with the format in M1. A failed read of Info or of the table list is
		/// logged and the method returns.
		/// </summary>
		public static void CheckLocalInfoTableForMeasurements()
		{
			string QueryString = "select * from Info ;";

			SqlCeConnection conn = new SqlCeConnection(MyDataBaseAccess.Variables.Local_DB_Connection_String);
			DataTable dt = new DataTable();

			try
			{
				if (conn.State != System.Data.ConnectionState.Open)
					conn.Open();

				SqlCeDataAdapter da = new SqlCeDataAdapter(new SqlCeCommand(QueryString, conn));
				da.Fill(dt);
				conn.Close();
			}
			catch (SqlCeException err)
			{
				LogSQLCeErrors(err);
				NSDemoDisplay.frmDemoDisplay DemoForm = Application.OpenForms["frmDemoDisplay"] as NSDemoDisplay.frmDemoDisplay;
				if (DemoForm != null)
					DemoForm.tsslStatus.Text = err.Message;
				return;
			}

			// In LIKE, "_" matches any single character. The split below expects every listed name
			// to have the shape "Data_<id>_<format>".
			QueryString = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME LIKE 'Data_%';";
			DataTable dt1 = new DataTable();

			try
			{
				if (conn.State != System.Data.ConnectionState.Open)
					conn.Open();

				SqlCeDataAdapter da = new SqlCeDataAdapter(new SqlCeCommand(QueryString, conn));
				da.Fill(dt1);
				conn.Close();
			}
			catch (SqlCeException err)
			{
				LogSQLCeErrors(err);
				NSDemoDisplay.frmDemoDisplay DemoForm = Application.OpenForms["frmDemoDisplay"] as NSDemoDisplay.frmDemoDisplay;
				if (DemoForm != null)
					DemoForm.tsslStatus.Text = err.Message;
				return;
			}

			for (int i = 0; i < dt1.Rows.Count; i++)
			{
				// "Data_01020AFF_5" splits into "Data", "01020AFF" and "5".
				string[] TableName = dt1.Rows[i][0].ToString().Split('_');
				int FirstEmptyColumnWithMatchingFMEnd = 0;

				int j = 0;
				for (j = 0; j < dt.Rows.Count; j++)
				{
					// The connection is closed and recreated on every pass through the Info rows.
					conn.Close();
					conn = new SqlCeConnection(MyDataBaseAccess.Variables.Local_DB_Connection_String);
					if (dt.Rows[j]["DID"].ToString().Replace("-", "").Equals(TableName[1]))
					{//same devices ID
						int ColumnVer = 1;
						FirstEmptyColumnWithMatchingFMEnd = 0;
						// Checks the ten columns M1 to M10 for the table's format and notes the
						// first empty column.
						for (ColumnVer = 1; ColumnVer < 11; ColumnVer++)
						{
							if (dt.Rows[j]["M" + ColumnVer].ToString().Equals(TableName[2]))
							{
								break;
							}
							else if (dt.Rows[j]["M" + ColumnVer].ToString().Length == 0 && FirstEmptyColumnWithMatchingFMEnd == 0)
							{
								FirstEmptyColumnWithMatchingFMEnd = ColumnVer;
								// Writes 1 into the empty cell of the in-memory row only. A later
								// table with the same device then sees that column as taken and
								// uses the next empty one in this pass.
								dt.Rows[j]["M" + ColumnVer] = 1;
							}
						}

						// ColumnVer reaches 11 only when no column held the format. The update
						// also needs a free column and a format below 32767. A format that does
						// not parse as uint throws, and this method does not catch it.
						if (ColumnVer == 11 && FirstEmptyColumnWithMatchingFMEnd > 0 && uint.Parse(TableName[2]) < 32767)
						{
							// The coefficient is written with up to eight decimals and the offset
							// with up to six, in invariant culture, so 0.5 becomes "0.5" and 1.0
							// becomes "1".
							QueryString = "update Info set M" + FirstEmptyColumnWithMatchingFMEnd + "= " + TableName[2] + ",COF" + FirstEmptyColumnWithMatchingFMEnd + "=  '" + AllClasses.QuantityBank.FindTheQuantityInfo(AllClasses.Constants.ALL_DEVICES_VERSION, uint.Parse(TableName[2])).CalibCoef.ToString("0.########", System.Globalization.CultureInfo.InvariantCulture) + "', DOF" + FirstEmptyColumnWithMatchingFMEnd + "= '" + AllClasses.QuantityBank.FindTheQuantityInfo(AllClasses.Constants.ALL_DEVICES_VERSION, uint.Parse(TableName[2])).CalibOffset.ToString("0.######", System.Globalization.CultureInfo.InvariantCulture) + "' where DID = @DID;";

							try
							{
								if (conn.State != System.Data.ConnectionState.Open)
									conn.Open();

								SqlCeCommand myCeCommand1 = new SqlCeCommand(QueryString, conn);
								myCeCommand1.Parameters.AddWithValue("@DID", dt.Rows[j]["DID"].ToString());
								SqlCeDataReader rdr1 = myCeCommand1.ExecuteReader();
							}
							catch (SqlCeException err)
							{
								LogSQLCeErrors(err);
								NSDemoDisplay.frmDemoDisplay DemoForm = Application.OpenForms["frmDemoDisplay"] as NSDemoDisplay.frmDemoDisplay;
								if (DemoForm != null)
									DemoForm.tsslStatus.Text = err.Message;
							}
							conn.Close();
						}

						// Stops at the first row with a matching ID, which leaves j below the row
						// count.
						break;
					}
				}

				// j equals the row count only when no Info row has this table's device ID.
				if (j == dt.Rows.Count)
				{
					// Rebuilds the dashed ID: "01020AFF" becomes "01-020AFF", then "01-02-0AFF",
					// then "01-02-0A-FF".
					string DID_Hex = TableName[1].Insert(2, "-").Insert(5, "-").Insert(8, "-");
					// The new row gets status '1', firmware '2', the table's format in M1 and its
					// default calibration.
					QueryString = "insert into Info (DID,STT,FirmVer,M1,COF1,DOF1) values (@DID,'1','2','" + TableName[2] + "','" + AllClasses.QuantityBank.FindTheQuantityInfo(AllClasses.Constants.ALL_DEVICES_VERSION, uint.Parse(TableName[2])).CalibCoef.ToString(System.Globalization.CultureInfo.InvariantCulture) + "','" + AllClasses.QuantityBank.FindTheQuantityInfo(AllClasses.Constants.ALL_DEVICES_VERSION, uint.Parse(TableName[2])).CalibOffset.ToString(System.Globalization.CultureInfo.InvariantCulture) + "');";
					try
					{
						if (conn.State != System.Data.ConnectionState.Open)
							conn.Open();

						SqlCeCommand myCeCommand1 = new SqlCeCommand(QueryString, conn);
						myCeCommand1.Parameters.AddWithValue("@DID", DID_Hex);
						SqlCeDataReader rdr1 = myCeCommand1.ExecuteReader();
					}
					catch (SqlCeException err)
					{
						LogSQLCeErrors(err);
						NSDemoDisplay.frmDemoDisplay DemoForm = Application.OpenForms["frmDemoDisplay"] as NSDemoDisplay.frmDemoDisplay;
						if (DemoForm != null)
							DemoForm.tsslStatus.Text = err.Message;
					}
					conn.Close();
				}
			}
		}

		/// <summary>
		/// Records a device's streams in Info, and does so only when ANewQuantityIsJustAdded is
		/// set. If the device has a row, each stream's format has its coefficient and offset
		/// refreshed in place, or is written into the first empty column. If there is no row, one
		/// is inserted and stream i fills column i+1. Every stream's data table is ensured, and
		/// each stream gets the device ID.
		/// </summary>
		public static void FillInfoForOneDeviceFromLOcalDataBase(AllClasses.DeviceClass Device)
		{
			try
			{
				if (!Device.Info.ANewQuantityIsJustAdded)
				{
					return;
				}

				// The flag is cleared before any query, so a failed attempt is not repeated until
				// the flag is set again.
				Device.Info.ANewQuantityIsJustAdded = false;

				string QueryString = "select * from Info where DID = @DID;";

				SqlCeConnection conn = new SqlCeConnection(MyDataBaseAccess.Variables.Local_DB_Connection_String);
				DataTable dt = new DataTable();

				try
				{
					if (conn.State != System.Data.ConnectionState.Open)
						conn.Open();

					SqlCeCommand SelectCommand = new SqlCeCommand(QueryString, conn);
					SelectCommand.Parameters.AddWithValue("@DID", Device.Info.DID_Hex ?? "");
					SqlCeDataAdapter da = new SqlCeDataAdapter(SelectCommand);
					da.Fill(dt);
				}
				catch (SqlCeException err)
				{
					LogSQLCeErrors(err);
					NSDemoDisplay.frmDemoDisplay DemoForm = Application.OpenForms["frmDemoDisplay"] as NSDemoDisplay.frmDemoDisplay;
					if (DemoForm != null)
						DemoForm.tsslStatus.Text = err.Message;
					// A failed read returns before anything is written.
					return;
				}

				if (dt.Rows.Count > 0)
				{
					for (int i = 0; i < Device.Data.Stream.Count; i++)
					{

						CreatLocalDBTableIfNotExists(Device.Info.DID_Hex, Device.Data.Stream[i].DataFormat.ToString());

						// Streams beyond the column limit get a data table but no Info column.
						if (i < NSDemoDisplay.frmDemoDisplay.Constants.MaxSyncQuantityAvaiableForOneSensor)
						{
							int k = 1;
							int FirstEmptyColumn = 0;
							bool AlreadyExists = false;
							for (k = 1; k <= NSDemoDisplay.frmDemoDisplay.Constants.MaxSyncQuantityAvaiableForOneSensor; k++)
							{
								if (dt.Rows[0]["M" + k].ToString().Length > 0)
								{
									// Both sides are converted to Int16, so a value outside that
									// range throws, and the outer catch handles it.
									if (Convert.ToInt16(dt.Rows[0]["M" + k]) == Convert.ToInt16(Device.Data.Stream[i].DataFormat.ToString()))
									{
										// The first column that holds the format is refreshed, and
										// any later column with the same format is set to NULL. If
										// M2 and M4 both hold format 5, M2 gets the current values
										// and M4 is cleared.
										if (AlreadyExists)
										{
											QueryString = "update Info set M" + k + "= NULL,COF" + k + "= NULL ,DOF" + k + "= NULL where DID = @DID;";
											if (FirstEmptyColumn == 0)
												FirstEmptyColumn = k;
										}
										else
										{
											QueryString = "update Info set M" + k + "=" + Device.Data.Stream[i].DataFormat.ToString() + ",COF" + k + "=" + Device.Data.Stream[i].Coef.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",DOF" + k + "=" + Device.Data.Stream[i].Offset.ToString(System.Globalization.CultureInfo.InvariantCulture) + " where DID = @DID;";
											AlreadyExists = true;
										}

										try
										{
											if (conn.State != System.Data.ConnectionState.Open)
												conn.Open();

											SqlCeCommand myCeCommand1 = new SqlCeCommand(QueryString, conn);
											myCeCommand1.Parameters.AddWithValue("@DID", Device.Info.DID_Hex ?? "");
											SqlCeDataReader rdr1 = myCeCommand1.ExecuteReader();
										}
										catch (SqlCeException err)
										{
											LogSQLCeErrors(err);
											NSDemoDisplay.frmDemoDisplay DemoForm = Application.OpenForms["frmDemoDisplay"] as NSDemoDisplay.frmDemoDisplay;
											if (DemoForm != null)
												DemoForm.tsslStatus.Text = err.Message;
										}
										conn.Close();
									}
								}
								else
								{
									// Remembers the lowest empty column in case the format is not
									// found.
									if (FirstEmptyColumn == 0)
										FirstEmptyColumn = k;
								}
							}

							// Used only when no column held the format. With no empty column, the
							// format is not recorded in Info.
							if (!AlreadyExists && FirstEmptyColumn > 0)
							{
								// The coefficient and offset are written as unquoted
								// invariant-culture numbers.
								QueryString = "update Info set M" + FirstEmptyColumn + "=" + Device.Data.Stream[i].DataFormat.ToString() + ",COF" + FirstEmptyColumn + "=" + Device.Data.Stream[i].Coef.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",DOF" + FirstEmptyColumn + "=" + Device.Data.Stream[i].Offset.ToString(System.Globalization.CultureInfo.InvariantCulture) + " where DID = @DID;";
								try
								{
									if (conn.State != System.Data.ConnectionState.Open)
										conn.Open();

									SqlCeCommand myCeCommand1 = new SqlCeCommand(QueryString, conn);
									myCeCommand1.Parameters.AddWithValue("@DID", Device.Info.DID_Hex ?? "");
									SqlCeDataReader rdr1 = myCeCommand1.ExecuteReader();
								}
								catch (SqlCeException err)
								{
									LogSQLCeErrors(err);
									NSDemoDisplay.frmDemoDisplay DemoForm = Application.OpenForms["frmDemoDisplay"] as NSDemoDisplay.frmDemoDisplay;
									if (DemoForm != null)
										DemoForm.tsslStatus.Text = err.Message;
								}
								conn.Close();
							}
						}
					}
				}
				else
				{
					// Status and firmware are written inline. The text fields are parameters, and
					// a null field becomes "".
					QueryString = "insert into Info (DID,TTL,SID,DES,TYP,STT,FirmVer) values (@DID,@TTL,@SID,@DES,@TYP,'" + (Device.Info.DeviceStatus ? "1" : "0") + "','" + Device.Info.FirmwareVersion.ToString() + "');";
					try
					{
						if (conn.State != System.Data.ConnectionState.Open)
							conn.Open();

						SqlCeCommand myCeCommand1 = new SqlCeCommand(QueryString, conn);
						myCeCommand1.Parameters.AddWithValue("@DID", Device.Info.DID_Hex ?? "");
						myCeCommand1.Parameters.AddWithValue("@TTL", Device.Info.CustomizedDeviceName ?? "");
						myCeCommand1.Parameters.AddWithValue("@SID", Device.Info.SID_Hex ?? "");
						myCeCommand1.Parameters.AddWithValue("@DES", Device.Info.Description ?? "");
						myCeCommand1.Parameters.AddWithValue("@TYP", Device.Info.DeviceType ?? "");
						SqlCeDataReader rdr1 = myCeCommand1.ExecuteReader();

						// After the insert, the streams fill M1, M2 and so on in order, up to the
						// column limit.
						for (int i = 0; i < Device.Data.Stream.Count; i++)
						{
							CreatLocalDBTableIfNotExists(Device.Info.DID_Hex, Device.Data.Stream[i].DataFormat.ToString());

							if (i < NSDemoDisplay.frmDemoDisplay.Constants.MaxSyncQuantityAvaiableForOneSensor)
							{
								QueryString = "update Info set M" + (i + 1) + "=" + Device.Data.Stream[i].DataFormat.ToString() + ",COF" + (i + 1) + "=" + Device.Data.Stream[i].Coef.ToString(System.Globalization.CultureInfo.InvariantCulture) + ",DOF" + (i + 1) + "=" + Device.Data.Stream[i].Offset.ToString(System.Globalization.CultureInfo.InvariantCulture) + " where DID = @DID;";
								try
								{
									if (conn.State != System.Data.ConnectionState.Open)
										conn.Open();

									SqlCeCommand myCeCommand2 = new SqlCeCommand(QueryString, conn);
									myCeCommand2.Parameters.AddWithValue("@DID", Device.Info.DID_Hex ?? "");
									SqlCeDataReader rdr2 = myCeCommand2.ExecuteReader();
								}
								catch (SqlCeException err)
								{
									LogSQLCeErrors(err);
									NSDemoDisplay.frmDemoDisplay DemoForm = Application.OpenForms["frmDemoDisplay"] as NSDemoDisplay.frmDemoDisplay;
									if (DemoForm != null)
										DemoForm.tsslStatus.Text = err.Message;
								}
								conn.Close();
							}
						}
					}
					catch (SqlCeException err)
					{
						LogSQLCeErrors(err);
						NSDemoDisplay.frmDemoDisplay DemoForm = Application.OpenForms["frmDemoDisplay"] as NSDemoDisplay.frmDemoDisplay;
						if (DemoForm != null)
							DemoForm.tsslStatus.Text = err.Message;
					}
				}

				conn.Close();

				// Every stream is stamped with the device ID after the Info work, on every path
				// that gets past the early returns.
				for (int i = 0; i < Device.Data.Stream.Count; i++)
				{
					Device.Data.Stream[i].DeviceID = Device.Info.DID;
				}
			}
			catch (Exception Excpt)
			{
				LogErrorsInLocalServer(Excpt.InnerException, Excpt.HelpLink, Excpt.GetHashCode(), Excpt.Message, Excpt.ToString(), Excpt.Source, "FillInfoForOneDeviceFromLOcalDataBase");
			}
		}
		
		/// <summary>
		/// Returns the earliest sample time in the table of the device's first data format, taken
		/// as UTC. When the query returns no row, the lookup throws, the outer catch handles it,
		/// and the result is returned as constructed.
		/// </summary>
		public static AllClasses.ValidatedDateTime FindTheDateTimeOfEarliestSampleFromLocalDB_in_UTC(AllClasses.DeviceClass Device)
		{
			AllClasses.ValidatedDateTime rslt = new AllClasses.ValidatedDateTime();

			try
			{
				string QueryString;

				// The query uses Sync_DataFormat[0]. An empty list throws here, and the outer
				// catch handles it.
				QueryString = "select top(1) Time as MIN_TIME from " + QuoteTableName("Data_" + Device.Info.DID_Hex.Replace("-", "") + "_" + Device.Info.Sync_DataFormat[0]) + " order by Time;";

				SqlCeConnection conn = new SqlCeConnection(MyDataBaseAccess.Variables.Local_DB_Connection_String);

				try
				{
					if (conn.State != System.Data.ConnectionState.Open)
						conn.Open();

					SqlCeCommand SelectCommand = new SqlCeCommand(QueryString, conn);
					SqlCeDataAdapter da = new SqlCeDataAdapter(SelectCommand);
					DataTable dt = new DataTable();
					da.Fill(dt);

					// A NULL Time reads as an empty string and leaves the result as constructed.
					if (dt.Rows[0][0].ToString().Length > 0)
					{
						// This exact text marks the stored time as unusable, and the result is
						// returned with Valid set to false.
						if (dt.Rows[0][0].ToString().Equals("0000-00-00 12:00:00", StringComparison.Ordinal))
						{
							rslt.Valid = false;
							return rslt;
						}

						// Parse uses the current culture. SpecifyKind only marks the value as UTC
						// and does not shift it.
						rslt.value = DateTime.SpecifyKind(DateTime.Parse(dt.Rows[0][0].ToString()), DateTimeKind.Utc);
						rslt.Valid = true;
					}
				}
				catch (SqlCeException err)
				{
					LogSQLCeErrors(err);
					NSDemoDisplay.frmDemoDisplay DemoForm = Application.OpenForms["frmDemoDisplay"] as NSDemoDisplay.frmDemoDisplay;
					if (DemoForm != null)
						DemoForm.tsslStatus.Text = err.Message;
				}
			}
			catch (Exception Excpt)
			{
				LogErrorsInLocalServer(Excpt.InnerException, Excpt.HelpLink, Excpt.GetHashCode(), Excpt.Message, Excpt.ToString(), Excpt.Source, "FindTheDateTimeOfEarliestSampleFromLocalDB_in_UTC");
				NSDemoDisplay.frmDemoDisplay DemoForm = Application.OpenForms["frmDemoDisplay"] as NSDemoDisplay.frmDemoDisplay;
				if (DemoForm != null)
					DemoForm.tsslStatus.Text = Excpt.Message;
			}
			return rslt;
		}
	}
}
