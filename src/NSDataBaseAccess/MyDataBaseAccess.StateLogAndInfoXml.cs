/*
 * Keeps the program's local SQL Server Compact database and its remote MySQL account in step
 * through static helpers. They find a device's latest stored sample time, run statements, write
 * failures into the local Log table, move the Info table to and from XML files picked in file
 * dialogs, and read alert thresholds. Each local method opens its own connection from
 * Variables.Local_DB_Connection_String, while the remote Info export and append share
 * Variables.conn and Variables.cmd. SQL CE failures go to LogSQLCeErrors and other exceptions to
 * LogErrorsInLocalServer; both add Log rows and show the message in the open frmDemoDisplay status
 * strip when that form exists.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlServerCe;
using MySql.Data.MySqlClient;
using NSLogin;
using System.Data.Common;
using System.Linq;
using System.Threading;
using System.Text.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Globalization;
using System.Xml;
using System.Text.RegularExpressions;
using Ionic.Zip;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using DocumentFormat.OpenXml;
using NSDemoDisplay;

namespace NSDataBaseAccess
{
    public partial class MyDataBaseAccess
    {
        /// <summary>
        /// Static state shared by every caller in the process: the remote MySQL connection objects
        /// and the connection string the local methods use.
        /// </summary>
        public static class Variables
        {
            /// <summary>
            /// After CreateMySqlConnection returns true, the export and append methods build
            /// commands on this connection; getAlertLevelsForPlotting assigns a new connection
            /// here, and its using block disposes it.
            /// </summary>
            public static MySqlConnection conn = null;
            public static MySqlCommand cmd = null;
            public static MySqlDataReader reader = null;

            /// <summary>
            /// Points SQL CE at sensors_v3.sdf in the application's startup folder; Max Database
            /// Size is given in megabytes.
            /// </summary>
            public static string DEFAULT_LOCAL_DB_CONN_STRING = "Data Source=" + Application.StartupPath + "\\sensors_v3.sdf;Max Database Size=4000;Persist Security Info=False;";
            /// <summary>
            /// Every SQL CE method here reads this field when it builds its connection, so
            /// reassigning it moves all later local reads and writes to another file; it starts as
            /// the default above.
            /// </summary>
            public static string Local_DB_Connection_String = DEFAULT_LOCAL_DB_CONN_STRING;
        }
        public class SiteInfo
        {
            public string SiteID;
            public string SiteName;
            public string[] Email = new string[3];
            public string AccountType;

            /// <summary>
            /// Sets every field to an empty string, including each of the three Email slots, so no
            /// slot is null.
            /// </summary>
            public SiteInfo()
            {
                this.SiteID = "";
                this.SiteName = "";
                this.Email[0] = "";
                this.Email[1] = "";
                this.Email[2] = "";
                this.AccountType = "";
            }
        }
        public static class Constants
        {
            public const int MySqlConnectionTimeOut = 180;
            public const int MySqlCommandExecTimeOut = 120;

            public const int TELNOZA_SERVER = 0;
            public const int AMAZON_SERVER = 1;
        }

        /// <summary>
        /// Returns the newest Time in the table of the device's first data format. On an SQL CE
        /// error the failure is logged and shown in the status bar, and the result is left with its
        /// default validity.
        /// </summary>
        public static NSAllClasses.AllClasses.ValidatedDateTime FindTheDateTimeOfLatestSampleFromLocalDB_in_UTC(NSAllClasses.AllClasses.DeviceClass Device)
        {
            String myQuery;
            int did = (int)Device.Info.DID; //number 

            // Returned as constructed, with its default validity, when the cell is empty or any
            // exception is caught below.
            NSAllClasses.AllClasses.ValidatedDateTime timeStamp_ = new NSAllClasses.AllClasses.ValidatedDateTime();

            try
            {
                // The table name is bracketed; top(1) with order by Time desc returns the newest
                // sample only.
                myQuery = "select top(1) Time as MAX_TIME_TO_RETURN from " +
                    QuoteTableName("Data_" + Device.Info.DID_Hex.Replace("-", "") + "_" + Device.Info.Sync_DataFormat[0]) + " order by Time desc;";
                try
                {
                    // A new connection is opened and closed within each call; none is kept between
                    // calls.
                    SqlCeConnection openCon = new SqlCeConnection(Variables.Local_DB_Connection_String);

                    if (openCon.State != ConnectionState.Open)
                    {
                        openCon.Open();
                    }

                    SqlCeDataAdapter ada = new SqlCeDataAdapter(new SqlCeCommand(myQuery, openCon));

                    DataTable tbl = new DataTable();
                    ada.Fill(tbl);
                    openCon.Close();

                    // Rows[0] throws IndexOutOfRange when the table has no rows. That falls to
                    // the outer catch, gets logged, and returns the default ValidatedDateTime.
                    if (tbl.Rows[0][0].ToString().Length > 0)
                    {
                        // The stored value is compared ordinally against this exact text and, on a
                        // match, is returned as invalid without being parsed.
                        if (tbl.Rows[0][0].ToString().Equals("0000-00-00 12:00:00", StringComparison.Ordinal))
                        {
                            timeStamp_.Valid = false;
                            return timeStamp_;
                        }

                        // DateTime.Parse uses the current culture, and SpecifyKind only labels the
                        // result as UTC without shifting it, so the stored text is taken to be UTC
                        // already.
                        timeStamp_.value = DateTime.SpecifyKind(DateTime.Parse(tbl.Rows[0][0].ToString()), DateTimeKind.Utc);
                        timeStamp_.Valid = true;
                    }
                }
                catch (SqlCeException se)
                {
                    LogSQLCeErrors(se);
                    // The status text is set only when a form registered as frmDemoDisplay is
                    // open; otherwise the error is only logged.
                    frmDemoDisplay demoDisplay = Application.OpenForms["frmDemoDisplay"] as frmDemoDisplay;
                    if (demoDisplay != null) demoDisplay.tsslStatus.Text = se.Message;
                }
            }
            catch (Exception e1)
            {
                // Arguments fill the parameters by position: the hash code takes the HResult slot,
                // so it becomes the hex Error_Code, the full ToString goes to Minor_Err truncated
                // to 100 characters, and this method's name is stored in Err_Param.
                LogErrorsInLocalServer(e1.InnerException, e1.HelpLink, e1.GetHashCode(), e1.Message, e1.ToString(), e1.Source, "FindTheDateTimeOfLatestSampleFromLocalDB_in_UTC");
            }

            return timeStamp_;
        }

        /// <summary>
        /// Runs one statement against the local database and returns true when it finishes without
        /// a SqlCeException. That exception is logged, shown in the status strip and turned into
        /// false; any other exception reaches the caller.
        /// </summary>
        public static bool UpdateQueryFromLocalDB(string Query)
        {
            try
            {
                SqlCeConnection connection = new SqlCeConnection(Variables.Local_DB_Connection_String);
                SqlCeCommand command = new SqlCeCommand(Query, connection);

                if (connection.State != ConnectionState.Open)
                {
                    connection.Open();
                }

                command.ExecuteReader();
                connection.Close();
                return true;

            }
            catch (SqlCeException se)
            {
                LogSQLCeErrors(se);

                frmDemoDisplay demoDisplay = Application.OpenForms["frmDemoDisplay"] as frmDemoDisplay;
                if (demoDisplay != null) demoDisplay.tsslStatus.Text = se.Message;

                return false;
            }
        }

        /// <summary>
        /// Writes one Log row for each SqlCeError in the exception, all through one connection that
        /// opens on the first insert. An empty collection writes nothing and never opens it.
        /// </summary>
        public static void LogSQLCeErrors(SqlCeException e)
        {
            SqlCeConnection connection = new SqlCeConnection(Variables.Local_DB_Connection_String);
            SqlCeErrorCollection errorCollection = e.Errors;
            System.Exception inner = e.InnerException;
            string helpLink = "";
            string innerEx = "";

            if (!string.IsNullOrEmpty(e.HelpLink))
            {
                helpLink = e.HelpLink;
            }


            if (inner != null)
            {
                innerEx = inner.ToString();
            }

            // Each error has its own row; the inner exception text and help link are the same in
            // every row.
            foreach (SqlCeError er in errorCollection)
            {
                string Query = "insert into Log (Error_Code,Message,Minor_Err,Source,Inner_Exception,Command,Err_Param,Time) values (@Error_Code,@Message,@Minor_Err,@Source,@Inner_Exception,@Command,@Err_Param,@Time);";
                string errParams = "";
                // Non-empty parameters are joined with a newline after each, so parameters "a", ""
                // and "b" give "a\nb\n".
                foreach (string errPar in er.ErrorParameters)
                {
                    if (!string.IsNullOrEmpty(errPar))
                    {
                        errParams += errPar + "\n";
                    }
                }

                try
                {
                    if (connection.State != ConnectionState.Open)
                    {
                        connection.Open();
                    }

                    SqlCeCommand command1 = new SqlCeCommand(Query, connection);
                    // HResult is written as upper-case hex, so -2147217900 is stored as
                    // "80040E14".
                    command1.Parameters.AddWithValue("@Error_Code", er.HResult.ToString("X", System.Globalization.CultureInfo.InvariantCulture));
                    command1.Parameters.AddWithValue("@Message", er.Message ?? "");
                    command1.Parameters.AddWithValue("@Minor_Err", er.NativeError.ToString());
                    command1.Parameters.AddWithValue("@Source", er.Source ?? "");
                    command1.Parameters.AddWithValue("@Inner_Exception", innerEx);
                    // The exception's help link is stored in the Command column.
                    command1.Parameters.AddWithValue("@Command", helpLink);
                    command1.Parameters.AddWithValue("@Err_Param", errParams);
                    command1.Parameters.AddWithValue("@Time", System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));
                    command1.ExecuteReader();
                }
                catch (SqlCeException excep)
                {
                    // A failed insert closes the connection, shows the message and returns without
                    // logging the remaining errors, so a logging failure never loops back into
                    // logging.
                    connection.Close();

                    frmDemoDisplay demoDisplay = Application.OpenForms["frmDemoDisplay"] as frmDemoDisplay;
                    if (demoDisplay != null) demoDisplay.tsslStatus.Text = excep.Message;
                    return;
                }
            }
            if (connection.State != ConnectionState.Closed)
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Writes a single Log row from loose exception fields, so callers can log exceptions that
        /// are not SqlCeException. The outer catch discards any failure other than a SqlCeException
        /// on the insert, so this method never throws to its caller.
        /// </summary>
        public static void LogErrorsInLocalServer(System.Exception inner, string nHelpLink, int HResult, string nMessage, string nNativeError, string nSource, string nErrorParameters)
        {
            try
            {
                SqlCeConnection connection = new SqlCeConnection(Variables.Local_DB_Connection_String);

                // Each text is cut to at most 100 characters, the message to 1000; for example, a
                // 250-character source keeps its first 100 characters and a null becomes "".
                string helpLink = (nHelpLink == null ? "" : nHelpLink.Substring(0, Math.Min(100, nHelpLink.Length)));
                string message = (nMessage == null ? "" : nMessage.Substring(0, Math.Min(1000, nMessage.Length)));
                string nativeError = (nNativeError == null ? "" : nNativeError.Substring(0, Math.Min(100, nNativeError.Length)));
                string source = (nSource == null ? "" : nSource.Substring(0, Math.Min(100, nSource.Length)));
                string errorParameters = (nErrorParameters == null ? "" : nErrorParameters.Substring(0, Math.Min(100, nErrorParameters.Length)));

                string helpLink1 = "";
                string innerEx1 = "";

                if (!string.IsNullOrEmpty(helpLink))
                {
                    helpLink1 = helpLink;
                }


                if (inner != null)
                {
                    innerEx1 = inner.ToString();
                }

                string Query = "insert into Log (Error_Code,Message,Minor_Err,Source,Inner_Exception,Command,Err_Param,Time) values (@Error_Code,@Message,@Minor_Err,@Source,@Inner_Exception,@Command,@Err_Param,@Time);";
                    string errParams = "";
                    if (!string.IsNullOrEmpty(errorParameters))
                    {
                        // A non-empty value gets a trailing newline, matching the Err_Param layout
                        // written by LogSQLCeErrors.
                        errParams = errorParameters + "\n";
                    }

                try
                {
                    if (connection.State != ConnectionState.Open)
                    {
                        connection.Open();
                    }

                    SqlCeCommand command1 = new SqlCeCommand(Query, connection);
                    // HResult goes in as upper-case hex, the same Error_Code format LogSQLCeErrors
                    // uses, so rows from both methods read alike.
                    command1.Parameters.AddWithValue("@Error_Code", HResult.ToString("X", System.Globalization.CultureInfo.InvariantCulture));
                    command1.Parameters.AddWithValue("@Message", message);
                    command1.Parameters.AddWithValue("@Minor_Err", nativeError);
                    command1.Parameters.AddWithValue("@Source", source);
                    command1.Parameters.AddWithValue("@Inner_Exception", innerEx1);
                    command1.Parameters.AddWithValue("@Command", helpLink1);
                    command1.Parameters.AddWithValue("@Err_Param", errParams);
                    command1.Parameters.AddWithValue("@Time", System.DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss"));
                    command1.ExecuteReader();
                }
                catch (SqlCeException excep)
                {
                    // On an insert failure the message goes to the status strip and the row is
                    // dropped.
                    connection.Close();
                    frmDemoDisplay demoDisplay = Application.OpenForms["frmDemoDisplay"] as frmDemoDisplay;
                    if (demoDisplay != null) demoDisplay.tsslStatus.Text = excep.Message;
                    return;
                }
                if (connection.State != ConnectionState.Closed)
                {
                    connection.Close();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Writes every row of the local Info table to the XML file chosen in the save dialog,
        /// using Info as the table name. Choosing cancel does nothing; exceptions reach the caller.
        /// </summary>
        public static void ExportLocalInfoTableToXml()
        {
            try
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "xml files (*.xml)|*.xml";
                saveFileDialog1.FilterIndex = 2;
                saveFileDialog1.RestoreDirectory = true;

                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    SqlCeConnection connection = new SqlCeConnection(Variables.Local_DB_Connection_String);
                    SqlCeCommand command = new SqlCeCommand("SELECT * FROM Info", connection);

                    connection.Open();

                    DataTable InfoTableReturn = new DataTable("Info");
                    SqlCeDataAdapter da = new SqlCeDataAdapter(command);
                    da.Fill(InfoTableReturn);

                    // WriteXml without a schema omits each null cell's element from its row, which
                    // the import below turns back into NULL.
                    InfoTableReturn.WriteXml(saveFileDialog1.FileName);
                    connection.Close();
                }
            }
            catch (Exception)
            { throw; }

        }
        /// <summary>
        /// Replaces the local Info table with the rows of a chosen XML file. It parses the file,
        /// renames the current table to a UTC-timestamped name, creates a new Info table with a
        /// fixed column set, then inserts each file row. The rename must come before the create,
        /// since both use the name Info.
        /// </summary>
        public static void ImportLocalInfoTableFromXml()
        {
            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.Filter = "xml files (*.xml)|*.xml";
                fileDialog.FilterIndex = 2;
                fileDialog.RestoreDirectory = true;

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    DataSet ds = new DataSet();
                    // The data set's locale is set to the invariant culture.
                    ds.Locale = CultureInfo.InvariantCulture;

                    XmlTextReader xmlrdr = new XmlTextReader(fileDialog.FileName);
                    // With no resolver, external resources that the file refers to are not loaded
                    // while it is read.
                    xmlrdr.XmlResolver = null;
                    ds.ReadXml(xmlrdr);

                    SqlCeConnection connection = new SqlCeConnection(Variables.Local_DB_Connection_String);
                    connection.Open();
                    // The backup name is Info followed by the UTC time in the yyyy-MM-dd--HH-mm-ss
                    // format.
                    string backupTableName = "Info" + System.DateTime.UtcNow.ToString("yyyy-MM-dd--HH-mm-ss");

                    SqlCeCommand command = new SqlCeCommand(
                    "sp_rename 'Info', '" + backupTableName + "' ", connection);
                    command.ExecuteNonQuery();

                    command.CommandText = "CREATE TABLE Info (  DID nvarchar(11) NULL,TTL nvarchar(100) NULL,DES nvarchar(100) NULL,TYP nvarchar(100) NULL,PFil nvarchar(11) NULL,STT tinyint NULL,SID nvarchar(11) NULL,FirmVer tinyint NULL,M1 integer NULL,DOF1 float NULL,COF1 float NULL,M2 integer NULL,DOF2 float NULL,COF2 float NULL,M3 integer NULL,DOF3 float NULL,COF3 float NULL,M4 integer NULL,DOF4 float NULL,COF4 float NULL,M5 integer NULL,DOF5 float  NULL,COF5 float  NULL,M6 integer NULL,DOF6 float  NULL,COF6 float  NULL,M7 integer NULL,DOF7 float  NULL,COF7 float  NULL,M8 integer NULL,DOF8 float  NULL,COF8 float  NULL,M9 integer NULL,DOF9 float  NULL,COF9 float  NULL,M10 integer NULL,DOF10 float  NULL,COF10 float  NULL,Last_Update datetime NULL,idInfo int NULL);";
                    command.ExecuteNonQuery();

                    command.CommandText = "INSERT INTO Info  ([DID],[TTL],[DES],[TYP],[PFil],[STT],[SID],[FirmVer],[M1],[DOF1],[COF1],[M2],[DOF2],[COF2],[M3],[DOF3],[COF3],[M4],[DOF4],[COF4],[M5],[DOF5],[COF5],[M6],[DOF6],[COF6],[M7],[DOF7],[COF7],[M8],[DOF8],[COF8],[M9],[DOF9],[COF9],[M10],[DOF10],[COF10],[idInfo]) VALUES (@DID,@TTL,@DES,@TYP,@PFil,@STT,@SID,@FirmVer,@M1,@DOF1,@COF1,@M2,@DOF2,@COF2,@M3,@DOF3,@COF3,@M4,@DOF4,@COF4,@M5,@DOF5,@COF5,@M6,@DOF6,@COF6,@M7,@DOF7,@COF7,@M8,@DOF8,@COF8,@M9,@DOF9,@COF9,@M10,@DOF10,@COF10,@idInfo)";

					// Dots in the file's values are swapped for the current culture's decimal
					// separator before binding, so "1.5" is sent as "1,5" where the separator is a
					// comma.
					string decimalSeparator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;

                    // Parameter names are the INSERT's placeholders, each filled from the file's
                    // column of that name. Last_Update, which the file holds with a UTC offset
                    // that the datetime column does not take, has no placeholder and is not read.
                    // Null cells, and the columns the export leaves out because they are null in
                    // every row, are sent as NULL.
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // The INSERT text has 39 placeholders; each name after @ is used both as
                        // the parameter name and as the file column to read.
                        foreach (Match placeholder in Regex.Matches(command.CommandText, @"@(\w+)"))
                        {
                            string column = placeholder.Groups[1].Value;
                            object cell = ds.Tables[0].Columns.Contains(column) ? ds.Tables[0].Rows[i][column] : DBNull.Value;
                            if (cell != DBNull.Value)
                            {
                                command.Parameters.AddWithValue("@" + column,
                                cell.ToString().Replace(".", decimalSeparator));
                            }
                            else
                            {
                                command.Parameters.AddWithValue("@" + column, DBNull.Value);
                            }
                        }
                        command.ExecuteNonQuery();
                        // One command object is reused for every row, so its parameters are
                        // cleared after each insert; otherwise the next row would add a second set
                        // of the same names.
                        command.Parameters.Clear();
                    }

                    connection.Close();
                }
            }
            catch (Exception)
            { throw; }

        }

        /// <summary>
        /// Saves to the chosen XML file the remote Info rows that match SID, read from the schema
        /// named after the logged-in account. If CreateMySqlConnection returns false, the method
        /// returns without writing anything.
        /// </summary>
        public static void ExportremoteInfoTableToXml(string SID)
        {
            try
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();
                saveFileDialog1.Filter = "xml files (*.xml)|*.xml";
                saveFileDialog1.FilterIndex = 2;
                saveFileDialog1.RestoreDirectory = true;

                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string SQLQuery = "select DID,TTL,DES,TYP,STT,SID,FirmVer,M1,DOF1,COF1,M2,DOF2,COF2,M3,DOF3,COF3,M4,DOF4,COF4,M5,DOF5,COF5,M6,DOF6,COF6,M7,DOF7,COF7,M8,DOF8,COF8,M9,DOF9,COF9,M10,DOF10,COF10 ";
                    SQLQuery += "from `" + frmLogin.Variables.Account.USERNAME + "`.Info where STT=1 and  ";
                    // AND binds tighter than OR, so a row matches when it has STT=1 and SID equal
                    // to @SID, or when its PFil is non-empty and shared with a row whose SID
                    // equals @SID; STRCMP returning 0 means equal.
                    SQLQuery += "STRCMP(SID,@SID)=0  or (PFil in (select PFil from `" + frmLogin.Variables.Account.USERNAME + "`.Info where (PFil is not NULL and Pfil <>'') and STRCMP(SID,@SID)=0));";

                    if (!CreateMySqlConnection())
                        return;

                    Variables.cmd = new MySqlCommand(SQLQuery, Variables.conn);
                    Variables.cmd.Parameters.AddWithValue("@SID", SID);
                    Variables.cmd.ExecuteNonQuery();

                    MySqlDataAdapter da = new MySqlDataAdapter(Variables.cmd);

                    DataTable InfoTableReturn = new DataTable("Info");
                    da.Fill(InfoTableReturn);

                    // The remote query selects no PFil, so the exported file has no PFil column.
                    InfoTableReturn.WriteXml(saveFileDialog1.FileName);

                    if (Variables.conn != null)
                    {
                        Variables.conn.Close();
                    }
                }
            }
            catch (Exception)
            { throw; }
        }

        /// <summary>
        /// Adds the server's current matching Info rows to an existing XML file. It reads the file,
        /// queries the server with the same filter the export uses, merges the file rows into the
        /// server rows, and overwrites the file with the result.
        /// </summary>
        public static void AppendremoteInfoTableToXml(string SID)
        {
            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.Filter = "xml files (*.xml)|*.xml";
                fileDialog.FilterIndex = 2;
                fileDialog.RestoreDirectory = true;

                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    DataSet ds = new DataSet();
                    XmlTextReader xmlrdr = new XmlTextReader(fileDialog.FileName);
                    xmlrdr.XmlResolver = null;

                    ds.ReadXml(xmlrdr);

                    string SQLQuery = "select DID,TTL,DES,TYP,STT,SID,FirmVer,M1,DOF1,COF1,M2,DOF2,COF2,M3,DOF3,COF3,M4,DOF4,COF4,M5,DOF5,COF5,M6,DOF6,COF6,M7,DOF7,COF7,M8,DOF8,COF8,M9,DOF9,COF9,M10,DOF10,COF10 ";
                    SQLQuery += "from `" + frmLogin.Variables.Account.USERNAME + "`.Info where STT=1 and  ";
                    SQLQuery += "STRCMP(SID,@SID)=0  or (PFil in (select PFil from `" + frmLogin.Variables.Account.USERNAME + "`.Info where (PFil is not NULL and Pfil <>'') and STRCMP(SID,@SID)=0));";

                    if (!CreateMySqlConnection())
                        return;

                    Variables.cmd = new MySqlCommand(SQLQuery, Variables.conn);
                    Variables.cmd.Parameters.AddWithValue("@SID", SID);
                    Variables.cmd.ExecuteNonQuery();

                    MySqlDataAdapter da = new MySqlDataAdapter(Variables.cmd);

                    DataTable InfoTableReturn = new DataTable("Info");
                    da.Fill(InfoTableReturn);

                    // Server rows come first and the file's rows follow.
                    // MissingSchemaAction.Ignore drops file columns the query did not return, and
                    // the filled table has no primary key, so rows are appended rather than
                    // matched and repeats stay.
                    InfoTableReturn.Merge(ds.Tables[0], true, MissingSchemaAction.Ignore);

                    // The reader keeps the file open, so it is closed before WriteXml writes to
                    // the same path.
                    xmlrdr.Close();

                    InfoTableReturn.WriteXml(fileDialog.FileName);

                    if (Variables.conn != null)
                    {
                        Variables.conn.Close();
                    }
                }
            }
            catch (Exception)
            { throw; }
        }
        /// <summary>
        /// Returns 0 with the four thresholds from the first QuantityList row that matches SID, DID
        /// and DataFormat in the given account's schema. Any failure, including no matching row, a
        /// null threshold or a connection error, returns -1 with the low levels at negative
        /// infinity and the high levels at positive infinity, so a plotted value never crosses
        /// them.
        /// </summary>
        public static int getAlertLevelsForPlotting(string account_name, string SID, string DID, uint DataFormat, out double lvlHH, out double lvlH, out double lvlL, out double lvlLL)
        {
            DataSet DS = new DataSet();
            string connectionString = frmLogin.CreateConnectionString();
            string query = String.Format("SELECT * FROM `{0}`.QuantityList WHERE SID=@SID and DID=@DID and DataFormat=@DataFormat;", account_name);

            try
            {
                using (Variables.conn = new MySqlConnection(connectionString))
                using (MySqlDataAdapter adapter = new MySqlDataAdapter(query, Variables.conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@SID", SID);
                    adapter.SelectCommand.Parameters.AddWithValue("@DID", DID);
                    // DataFormat is bound as its decimal text, for example 3 as "3".
                    adapter.SelectCommand.Parameters.AddWithValue("@DataFormat", DataFormat.ToString());
                    adapter.Fill(DS);
                }

                // Only the first matching row is read; any further rows are ignored.
                lvlLL = Convert.ToDouble(DS.Tables[0].Rows[0]["THRLL"]);
                lvlL = Convert.ToDouble(DS.Tables[0].Rows[0]["THRL"]);
                lvlH = Convert.ToDouble(DS.Tables[0].Rows[0]["THRH"]);
                lvlHH = Convert.ToDouble(DS.Tables[0].Rows[0]["THRHH"]);

                return 0;
            }
            catch
            {
                lvlLL = double.NegativeInfinity;
                lvlL = double.NegativeInfinity;
                lvlH = double.PositiveInfinity;
                lvlHH = double.PositiveInfinity;

                return -1;
            }
        }
    }

}
