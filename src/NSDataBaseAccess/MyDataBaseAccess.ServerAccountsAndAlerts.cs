/*
 * Reads and writes a MySQL server's per-account schema, named by the logged-in account's USERNAME
 * in backticks, for login site lists, sensor data queries, device status and alert definitions.
 * All the methods share the static Variables.conn, Variables.cmd and Variables.reader. A command
 * is only built on Variables.conn after CreateMySqlConnection returns true, and several methods
 * close the previous reader before executing a new one. Result rows are mapped one by one into
 * SiteInfo, DeviceStausSummary or AlertGenerationParameters objects, while the sensor data query
 * is handed to SelectQueryFromServer as SQL text. The delete and insert methods catch
 * MySqlException, log it through LogErrorsInLocalServer and show its message on the frmDemoDisplay
 * status strip.
 */
using NSAccounts;
using NSAllClasses;
using NSDemoDisplay;
using BrimeDex;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlServerCe;
using System.Linq;
using System.Windows.Forms;

namespace NSDataBaseAccess
{
    public partial class MyDataBaseAccess
    {
        #region SRVR

        /// <summary>
        /// Returns an account holding the given credentials plus the sites this user may open,
        /// gathered into AllowedSiteIDs. A null Username skips every query and returns the account
        /// with no sites added. A failed connection or a wrong admin password also returns it with
        /// no sites added.
        /// </summary>
        public static frmAccounts.Account_C FindTheListOfSiteAllowedForThisUser(string Username, string Password)
        {
            frmAccounts.Account_C tempAccount = new frmAccounts.Account_C();
            tempAccount.PASSWORD = Password;
            tempAccount.USERNAME = Username;

            string query;
            bool isAdmin = false;

            if (Username != null)
            {
                // The match ignores case, so "admin" and "ADMIN" also take the administrator
                // branch.
                if (Username.Equals("Admin", StringComparison.OrdinalIgnoreCase))
                {
                    // STRCMP returns 0 only when both strings are equal, so this query returns
                    // rows only when both the user name and the password match a stored account.
                    query = "select * from " + "`" + NSLogin.frmLogin.Variables.Account.USERNAME + "`" + ".Accounts where STRCMP (UserName,@UserName)=0 and STRCMP (Password,@Password)=0";
                    if (!CreateMySqlConnection())
                    {
                        // Only the administrator branch writes a message to the demo display's
                        // status label when the connection fails.
                        frmDemoDisplay.status_label_text = "Could not connect to server.";
                        return tempAccount;
                    }
                    Variables.cmd = new MySql.Data.MySqlClient.MySqlCommand(query, Variables.conn);
                    Variables.cmd.Parameters.AddWithValue("@UserName", Username);
                    Variables.cmd.Parameters.AddWithValue("@Password", Password);
                    Variables.reader = Variables.cmd.ExecuteReader();

                    //If due to password only succeeds, all the sites
                    if (Variables.reader.Read())
                    {
                        // An administrator gets every distinct SID and SIDName pair found across
                        // all rows of Accounts, not just the pairs on its own row.
                        query = "select distinct SID, SIDName from " + "`" + NSLogin.frmLogin.Variables.Account.USERNAME + "`" + ".Accounts";
                        isAdmin = true;

                        // The credential reader is closed before the next ExecuteReader, because a
                        // MySQL connection allows only one open reader at a time.
                        if (Variables.reader != null)
                            Variables.reader.Close();
                        Variables.cmd = new MySql.Data.MySqlClient.MySqlCommand(query, Variables.conn);
                        Variables.reader = Variables.cmd.ExecuteReader();

                        // The administrator's sites are added here with only SiteID and SiteName
                        // set.
                        while (Variables.reader.Read())
                        {
                            SiteInfo adminSite = new SiteInfo();
                            adminSite.SiteID = Variables.reader.GetString("SID");
                            adminSite.SiteName = Variables.reader.GetString("SIDName");
                            tempAccount.AllowedSiteIDs.Add(adminSite);
                        }
                    }
                    else
                    {
                        // Wrong administrator credentials end here: the reader and connection are
                        // closed and the account goes back with an empty site list.
                        if (Variables.reader != null)
                            Variables.reader.Close();
                        if (Variables.conn != null)
                            Variables.conn.Close();
                        return tempAccount;
                    }
                }
                else
                {
                    // MySQL safe update mode rejects an UPDATE whose WHERE clause does not use a
                    // key column. It is switched off only around this statement and switched back
                    // on at the end of the same three-statement command.
                    query = "SET SQL_SAFE_UPDATES = 0; ";
                    // LastLogin is stamped in UTC as yyyy-MM-dd HH:mm:ss on every row with this
                    // user name. It runs before the password is checked, so a login attempt with a
                    // wrong password still updates it.
                    query += "update " + "`" + NSLogin.frmLogin.Variables.Account.USERNAME + "`" + ".Accounts set LastLogin='" + DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss") + "' where STRCMP (UserName,@UserName)=0; ";
                    query += "SET SQL_SAFE_UPDATES = 1; ";
                    if (!CreateMySqlConnection())
                    {
                        // Here a failed connection returns the account with no sites, and no
                        // status text is set.
                        return tempAccount;
                    }

                    Variables.cmd = new MySql.Data.MySqlClient.MySqlCommand(query, Variables.conn);
                    Variables.cmd.Parameters.AddWithValue("@UserName", Username);
                    Variables.cmd.ExecuteNonQuery();

                    // A regular user gets one row per site from its own account rows, along with
                    // the account type, three contact addresses and the Enable flag.
                    query = "select distinct SID, SIDName,AccountType,Email1,Email2,Email3, Enable  from " + "`" + NSLogin.frmLogin.Variables.Account.USERNAME + "`" + ".Accounts where STRCMP (UserName,@UserName)=0 and STRCMP (Password,@Password)=0";
                }

                // Shared tail for both branches. For an administrator, query still holds the
                // distinct SID and SIDName select, so those rows are read a second time here.
                if (Variables.reader != null)
                    Variables.reader.Close();
                Variables.cmd = new MySql.Data.MySqlClient.MySqlCommand(query, Variables.conn);
                // The administrator's site query has no @UserName or @Password placeholders, so
                // parameters are only added for a regular user.
                if (!isAdmin)
                {
                    Variables.cmd.Parameters.AddWithValue("@UserName", Username);
                    Variables.cmd.Parameters.AddWithValue("@Password", Password);
                }
                Variables.reader = Variables.cmd.ExecuteReader();

                // Example: with rows (SID 3, Enable 1) and (SID 4, Enable 0), only site 3 is added
                // to AllowedSiteIDs.
                while (Variables.reader.Read())
                {
                    bool enabled = false;
                    SiteInfo site = new SiteInfo();
                    site.SiteID = Variables.reader.GetString("SID");
                    site.SiteName = Variables.reader.GetString("SIDName");

                    if (!isAdmin)
                    {
                        // Each GetString call expects a non-null value in its column. Email1 to
                        // Email3 fill Email slots 0 to 2 in order.
                        site.AccountType = Variables.reader.GetString("AccountType");
                        site.Email[0] = Variables.reader.GetString("Email1");
                        site.Email[1] = Variables.reader.GetString("Email2");
                        site.Email[2] = Variables.reader.GetString("Email3");
                        // Only an Enable value of exactly 1 counts as enabled. Zero or any other
                        // number leaves the site out.
                        enabled = Variables.reader.GetInt16("Enable") == 1;
                    }
                    else
                        site.AccountType = "Administrator";

                    // In the administrator branch, enabled stays false, so this pass adds nothing.
                    // The administrator's list comes only from the first loop.
                    if (enabled)
                        tempAccount.AllowedSiteIDs.Add(site);
                }

                // Both the reader and the connection are closed before the account is returned.
                if (Variables.reader != null)
                    Variables.reader.Close();
                if (Variables.conn != null)
                    Variables.conn.Close();
            }

            return tempAccount;
        }

        /// <summary>
        /// Builds a query for one sensor's stored readings between two local times and returns the
        /// rows as a DataTable via SelectQueryFromServer. The sensor is found in DemoSensorList by
        /// its decimal ID, and its hex site and device IDs select the database and table.
        /// </summary>
        public static DataTable SelectQueryForOneDeviceFromDataBase(uint DID, uint Dataformat, DateTime StartDateTime, DateTime EndDateTime)
        {
            int indx;
            indx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);

            string sidhex = AllClasses.DemoSensorList.Sensor[indx].Info.SID_Hex;
            string didhex = AllClasses.DemoSensorList.Sensor[indx].Info.DID_Hex;
            // Dashes are stripped from both hex IDs. Example: SID_Hex "00-1A", DID_Hex "00-05" and
            // Dataformat 3 give the table Data_001A.`Data.0005.001A.3`.
            string query = "select * from Data_" + sidhex.Replace("-", "") + ".`Data." + didhex.Replace("-", "") + "." + sidhex.Replace("-", "") + "." + Dataformat.ToString() + "`";

            // Both limits are converted to UTC, because the Time column is compared as UTC text.
            // BETWEEN includes rows stamped exactly at the start or the end time.
            query += " where Time between " + "'" + StartDateTime.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss") + "'" + " and " + "'" + EndDateTime.ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss") + "'";
            // Grouping on Time and Optional gives one row per pair, and the result is ordered
            // oldest first.
            query += " group by Time, Optional order by Time";

            return SelectQueryFromServer(query);
        }

        #region SRVR STATUS
        /// <summary>
        /// Returns the most recent Status row for each DeviceID, SiteID and Quantity in the
        /// account. If a key has two rows with the same latest LastUpdateDateTime, both rows come
        /// back.
        /// </summary>
        public static List<AllClasses.DeviceStausSummary> GetTheAccountDevicesStatusFromServer()
        {
            var list = new List<AllClasses.DeviceStausSummary>();
            // The inner query finds the latest timestamp per key, and the join keeps only the
            // Status rows that carry that timestamp.
            var query = $@"
                SELECT tt.*
                FROM `{NSLogin.frmLogin.Variables.Account.USERNAME}`.Status tt
                INNER JOIN
                    (SELECT DeviceID,SiteID,Quantity, MAX(LastUpdateDateTime) AS MaxDateTime
                    FROM `{NSLogin.frmLogin.Variables.Account.USERNAME}`.Status
                    GROUP BY DeviceID,SiteID,Quantity) groupedtt 
                ON tt.DeviceID = groupedtt.DeviceID 
                AND tt.SiteID = groupedtt.SiteID
                AND tt.Quantity = groupedtt.Quantity
                AND tt.LastUpdateDateTime = groupedtt.MaxDateTime";

            // When no connection can be made, the method returns an empty list instead of
            // throwing.
            if (!CreateMySqlConnection())
                return list;

            Variables.cmd = new MySql.Data.MySqlClient.MySqlCommand(query, Variables.conn);
            Variables.reader = Variables.cmd.ExecuteReader();

            int rowscounter = 0;

            // rowscounter always indexes the entry just added, so it equals list.Count - 1 inside
            // the loop.
            while (Variables.reader.Read())
            {
                list.Add(new AllClasses.DeviceStausSummary());

                // Every column is read as text and then converted. A null column or a value that
                // cannot be converted, or does not fit the target type, throws and ends the whole
                // read.
                list[rowscounter].DeviceID = Convert.ToUInt32(Variables.reader.GetString("DeviceID"));
                list[rowscounter].SiteID = Convert.ToUInt16(Variables.reader.GetString("SiteID"));
                list[rowscounter].Quantity = Convert.ToUInt16(Variables.reader.GetString("Quantity"));
                list[rowscounter].AlertType = Convert.ToByte(Variables.reader.GetString("AlertType"));
                list[rowscounter].Status = Convert.ToByte(Variables.reader.GetString("Status"));
                list[rowscounter].Interval = Variables.reader.GetString("Interval");
                list[rowscounter].Offset = Convert.ToUInt32(Variables.reader.GetString("Offset"));
                list[rowscounter].Coef = Convert.ToDecimal(Variables.reader.GetString("Coef"));
                list[rowscounter].TempOffset = Convert.ToDecimal(Variables.reader.GetString("TempOffset"));
                list[rowscounter].TempCoef = Convert.ToDecimal(Variables.reader.GetString("TempCoef"));
                list[rowscounter].DeviceID2 = Convert.ToUInt32(Variables.reader.GetString("DeviceID2"));
                list[rowscounter].SiteID2 = Convert.ToUInt16(Variables.reader.GetString("SiteID2"));
                list[rowscounter].Quantity2 = Convert.ToUInt16(Variables.reader.GetString("Quantity2"));
                list[rowscounter].Offset2 = Convert.ToDecimal(Variables.reader.GetString("Offset2"));
                list[rowscounter].Coef2 = Convert.ToDecimal(Variables.reader.GetString("Coef2"));
                list[rowscounter].TempOffset2 = Convert.ToDecimal(Variables.reader.GetString("TempOffset2"));
                list[rowscounter].TempCoef2 = Convert.ToDecimal(Variables.reader.GetString("TempCoef2"));
                list[rowscounter].LowLow = Convert.ToDecimal(Variables.reader.GetString("LowLow"));
                list[rowscounter].Low = Convert.ToDecimal(Variables.reader.GetString("Low"));
                list[rowscounter].High = Convert.ToDecimal(Variables.reader.GetString("High"));
                list[rowscounter].HighHigh = Convert.ToDecimal(Variables.reader.GetString("HighHigh"));
                list[rowscounter].Count = Convert.ToUInt16(Variables.reader.GetString("Count"));
                // The stored timestamp is marked as UTC and then shown in local time. Example:
                // 12:00 stored, on a machine at UTC+2, becomes 14:00.
                list[rowscounter].LastUpdateDateTime = DateTime.SpecifyKind(DateTime.Parse(Variables.reader.GetString("LastUpdateDateTime")), DateTimeKind.Utc).ToLocalTime();
                list[rowscounter].Max = Convert.ToDecimal(Variables.reader.GetString("Max"));
                list[rowscounter].Min = Convert.ToDecimal(Variables.reader.GetString("Min"));

                // The guard avoids dividing by zero. When Count is 0, the four percentage fields
                // keep their default values.
                if (list[rowscounter].Count > 0)
                {
                    // The raw alarm counts become percentages of Count. Example: LLCount 5 with
                    // Count 20 gives 25.
                    list[rowscounter].LLCount = 100 * Convert.ToDecimal(Variables.reader.GetString("LLCount")) / list[rowscounter].Count;
                    list[rowscounter].LCount = 100 * Convert.ToDecimal(Variables.reader.GetString("LCount")) / list[rowscounter].Count;
                    list[rowscounter].HCount = 100 * Convert.ToDecimal(Variables.reader.GetString("HCount")) / list[rowscounter].Count;
                    list[rowscounter].HHCount = 100 * Convert.ToDecimal(Variables.reader.GetString("HHCount")) / list[rowscounter].Count;
                }

                list[rowscounter].Average = Convert.ToDecimal(Variables.reader.GetString("Average"));

                rowscounter++;
            }

            // Only the reader is closed here; Variables.conn is not closed in this method.
            if (Variables.reader != null)
                Variables.reader.Close();

            return list;
        }

        /// <summary>
        /// Returns the latest Alert row or rows for one device, site and quantity. Two rows come
        /// back when they share the latest timestamp.
        /// </summary>
        public static List<AllClasses.DeviceStausSummary> GetDeviceStatusFromServer(uint DeviceID, ushort SiteID, uint Quantity)
        {
            var list = new List<AllClasses.DeviceStausSummary>();
            // The three numeric keys are written into the SQL as numbers, and the subquery filters
            // to that one key before taking the latest LastUpdateDateTime.
            var query = $@"
                SELECT tt.*
                FROM `{NSLogin.frmLogin.Variables.Account.USERNAME}`.Alert tt
                INNER JOIN
                    (SELECT DeviceID,SiteID,Quantity, MAX(LastUpdateDateTime) AS MaxDateTime
                    FROM `{NSLogin.frmLogin.Variables.Account.USERNAME}`.Alert
                    where DeviceID = {DeviceID.ToString()} AND SiteID= {SiteID.ToString()} AND Quantity = {Quantity.ToString()} 
                    GROUP BY DeviceID,SiteID,Quantity) groupedtt 
                ON tt.DeviceID = groupedtt.DeviceID 
                AND tt.SiteID = groupedtt.SiteID
                AND tt.Quantity = groupedtt.Quantity
                AND tt.LastUpdateDateTime = groupedtt.MaxDateTime";

            if (!CreateMySqlConnection())
                return list;

            Variables.cmd = new MySql.Data.MySqlClient.MySqlCommand(query, Variables.conn);
            Variables.reader = Variables.cmd.ExecuteReader();

            int rowscounter = 0;

            // Only the identifying, calibration and threshold columns are read here. Count, Max,
            // Min, Average and the percentage fields keep their defaults.
            while (Variables.reader.Read())
            {
                list.Add(new AllClasses.DeviceStausSummary());

                list[rowscounter].DeviceID = Convert.ToUInt32(Variables.reader.GetString("DeviceID"));
                list[rowscounter].SiteID = Convert.ToUInt16(Variables.reader.GetString("SiteID"));
                // Quantity comes in as a uint but is read back as a 16-bit value, so a stored
                // number above 65535 throws here.
                list[rowscounter].Quantity = Convert.ToUInt16(Variables.reader.GetString("Quantity"));
                list[rowscounter].AlertType = Convert.ToByte(Variables.reader.GetString("AlertType"));
                list[rowscounter].Status = Convert.ToByte(Variables.reader.GetString("Status"));
                list[rowscounter].Interval = Variables.reader.GetString("Interval");
                list[rowscounter].Offset = Convert.ToUInt32(Variables.reader.GetString("Offset"));
                list[rowscounter].Coef = Convert.ToDecimal(Variables.reader.GetString("Coef"));
                list[rowscounter].TempOffset = Convert.ToDecimal(Variables.reader.GetString("TempOffset"));
                list[rowscounter].TempCoef = Convert.ToDecimal(Variables.reader.GetString("TempCoef"));
                list[rowscounter].DeviceID2 = Convert.ToUInt32(Variables.reader.GetString("DeviceID2"));
                list[rowscounter].SiteID2 = Convert.ToUInt16(Variables.reader.GetString("SiteID2"));
                list[rowscounter].Quantity2 = Convert.ToUInt16(Variables.reader.GetString("Quantity2"));
                list[rowscounter].Offset2 = Convert.ToDecimal(Variables.reader.GetString("Offset2"));
                list[rowscounter].Coef2 = Convert.ToDecimal(Variables.reader.GetString("Coef2"));
                list[rowscounter].TempOffset2 = Convert.ToDecimal(Variables.reader.GetString("TempOffset2"));
                list[rowscounter].TempCoef2 = Convert.ToDecimal(Variables.reader.GetString("TempCoef2"));
                list[rowscounter].LowLow = Convert.ToDecimal(Variables.reader.GetString("LowLow"));
                list[rowscounter].Low = Convert.ToDecimal(Variables.reader.GetString("Low"));
                list[rowscounter].High = Convert.ToDecimal(Variables.reader.GetString("High"));
                list[rowscounter].HighHigh = Convert.ToDecimal(Variables.reader.GetString("HighHigh"));

                rowscounter++;
            }

            if (Variables.reader != null)
                Variables.reader.Close();

            return list;
        }

        /// <summary>
        /// Returns the Status history for one device, site and quantity, newest first by idStatus,
        /// with a row cap chosen by limit.
        /// </summary>
        public static List<AllClasses.DeviceStausSummary> GetTheDeviceStatusLogFromServer(int limit, uint DeviceID, ushort SiteID, uint Quantity)
        {
            var list = new List<AllClasses.DeviceStausSummary>();
            var query = "SELECT * FROM `" + NSLogin.frmLogin.Variables.Account.USERNAME;
            query += "`.Status where DeviceID = " + DeviceID.ToString() + " AND SiteID= " + SiteID.ToString() + " AND Quantity = " + Quantity.ToString() + " order by idStatus desc ";

            // limit 0 caps the result at 10 rows, 1 at 100, 2 at 1000, and 4 returns every row.
            // Any other value, including 3 or a negative number, falls back to 10.
            switch (limit)
            {
                case 0:
                    query += "limit 10;";
                    break;

                case 1:
                    query += "limit 100;";
                    break;

                case 2:
                    query += "limit 1000;";
                    break;

                case 4:
                    query += ";";
                    break;

                default:
                    query += "limit 10;";
                    break;
            }

            if (!CreateMySqlConnection())
                return list;

            Variables.cmd = new MySql.Data.MySqlClient.MySqlCommand(query, Variables.conn);
            Variables.reader = Variables.cmd.ExecuteReader();

            int rowscounter = 0;

            // Each row is mapped exactly as in GetTheAccountDevicesStatusFromServer, including the
            // UTC-to-local timestamp and the zero-Count guard.
            while (Variables.reader.Read())
            {
                list.Add(new AllClasses.DeviceStausSummary());

                list[rowscounter].DeviceID = Convert.ToUInt32(Variables.reader.GetString("DeviceID"));
                list[rowscounter].SiteID = Convert.ToUInt16(Variables.reader.GetString("SiteID"));
                list[rowscounter].Quantity = Convert.ToUInt16(Variables.reader.GetString("Quantity"));
                list[rowscounter].AlertType = Convert.ToByte(Variables.reader.GetString("AlertType"));
                list[rowscounter].Status = Convert.ToByte(Variables.reader.GetString("Status"));
                list[rowscounter].Interval = Variables.reader.GetString("Interval");
                list[rowscounter].Offset = Convert.ToUInt32(Variables.reader.GetString("Offset"));
                list[rowscounter].Coef = Convert.ToDecimal(Variables.reader.GetString("Coef"));
                list[rowscounter].TempOffset = Convert.ToDecimal(Variables.reader.GetString("TempOffset"));
                list[rowscounter].TempCoef = Convert.ToDecimal(Variables.reader.GetString("TempCoef"));
                list[rowscounter].DeviceID2 = Convert.ToUInt32(Variables.reader.GetString("DeviceID2"));
                list[rowscounter].SiteID2 = Convert.ToUInt16(Variables.reader.GetString("SiteID2"));
                list[rowscounter].Quantity2 = Convert.ToUInt16(Variables.reader.GetString("Quantity2"));
                list[rowscounter].Offset2 = Convert.ToDecimal(Variables.reader.GetString("Offset2"));
                list[rowscounter].Coef2 = Convert.ToDecimal(Variables.reader.GetString("Coef2"));
                list[rowscounter].TempOffset2 = Convert.ToDecimal(Variables.reader.GetString("TempOffset2"));
                list[rowscounter].TempCoef2 = Convert.ToDecimal(Variables.reader.GetString("TempCoef2"));
                list[rowscounter].LowLow = Convert.ToDecimal(Variables.reader.GetString("LowLow"));
                list[rowscounter].Low = Convert.ToDecimal(Variables.reader.GetString("Low"));
                list[rowscounter].High = Convert.ToDecimal(Variables.reader.GetString("High"));
                list[rowscounter].HighHigh = Convert.ToDecimal(Variables.reader.GetString("HighHigh"));
                list[rowscounter].Count = Convert.ToUInt16(Variables.reader.GetString("Count"));
                list[rowscounter].LastUpdateDateTime = DateTime.SpecifyKind(DateTime.Parse(Variables.reader.GetString("LastUpdateDateTime")), DateTimeKind.Utc).ToLocalTime();
                list[rowscounter].Max = Convert.ToDecimal(Variables.reader.GetString("Max"));
                list[rowscounter].Min = Convert.ToDecimal(Variables.reader.GetString("Min"));

                // The same percentage rule applies here: 3 HCount out of a Count of 12 gives 25.
                if (list[rowscounter].Count > 0)
                {
                    list[rowscounter].LLCount = 100 * Convert.ToDecimal(Variables.reader.GetString("LLCount")) / list[rowscounter].Count;
                    list[rowscounter].LCount = 100 * Convert.ToDecimal(Variables.reader.GetString("LCount")) / list[rowscounter].Count;
                    list[rowscounter].HCount = 100 * Convert.ToDecimal(Variables.reader.GetString("HCount")) / list[rowscounter].Count;
                    list[rowscounter].HHCount = 100 * Convert.ToDecimal(Variables.reader.GetString("HHCount")) / list[rowscounter].Count;
                }

                list[rowscounter].Average = Convert.ToDecimal(Variables.reader.GetString("Average"));

                rowscounter++;
            }

            if (Variables.reader != null)
                Variables.reader.Close();

            return list;
        }

        /// <summary>
        /// Deletes every Alert row whose seven identifying fields match the given summary.
        /// Thresholds and timestamps are not compared, so all rows for that key pair are removed.
        /// </summary>
        public static void DeleteAlertInserver(AllClasses.DeviceStausSummary DeviceAlert)
        {
            // Each value is written into the SQL as quoted text, and the closing quote and
            // semicolon come from the last fragment.
            var query = "Delete from `" + NSLogin.frmLogin.Variables.Account.USERNAME + "`.Alert " +
                " Where `DeviceID` = '" + DeviceAlert.DeviceID.ToString() +
                "' and `SiteID` = '" + DeviceAlert.SiteID.ToString() +
                "' and `Quantity` = '" + DeviceAlert.Quantity.ToString() +
                "' and `AlertType` = '" + DeviceAlert.AlertType.ToString() +
                "' and `DeviceID2` = '" + DeviceAlert.DeviceID2.ToString() +
                "' and `SiteID2` = '" + DeviceAlert.SiteID2.ToString() +
                "' and `Quantity2` = '" + DeviceAlert.Quantity2.ToString() +
                "';";

            try
            {
                // A failed connection returns quietly, with no log entry and no status message.
                if (!CreateMySqlConnection())
                    return;
                Variables.cmd = new MySql.Data.MySqlClient.MySqlCommand(query, Variables.conn);
                Variables.cmd.ExecuteNonQuery();

                if (Variables.conn != null)
                    Variables.conn.Close();
            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                // The method name passed last identifies where the error came from in the local
                // error log.
                MyDataBaseAccess.LogErrorsInLocalServer(ex.InnerException, ex.HelpLink, ex.GetHashCode(), ex.Message, ex.ToString(), ex.Source, "DeleteAlertInserver");
                if (Variables.conn != null)
                    Variables.conn.Close();

                // The status strip is only updated if a form named frmDemoDisplay is currently
                // open. Only MySqlException is caught, so other exceptions reach the caller.
                frmDemoDisplay Dmf = Application.OpenForms["frmDemoDisplay"] as frmDemoDisplay;

                if (Dmf != null)
                {
                    Dmf.tsslStatus.Text = ex.Message;
                }
            }
        }

        /// <summary>
        /// Returns every AlertGen definition in which the given site is either the first or the
        /// second site.
        /// </summary>
        public static List<frmAlertGeneration.AlertGenerationParameters> ImportAllAlertsFromServer(string site_id)
        {
            List<frmAlertGeneration.AlertGenerationParameters> values = new List<frmAlertGeneration.AlertGenerationParameters>();

            // The single @SiteID parameter fills both placeholders, so one value is matched
            // against SiteID1 and SiteID2.
            string query = "Select * from `" + NSLogin.frmLogin.Variables.Account.USERNAME + "`.AlertGen where SiteID1 = @SiteID or SiteID2 = @SiteID;";

            if (!CreateMySqlConnection())
                return values;

            // Any reader left open by an earlier call is closed before this one is executed on the
            // shared connection.
            if (Variables.reader != null)
                Variables.reader.Close();
            Variables.cmd = new MySql.Data.MySqlClient.MySqlCommand(query, Variables.conn);
            Variables.cmd.Parameters.AddWithValue("@SiteID", site_id);
            Variables.reader = Variables.cmd.ExecuteReader();

            while (Variables.reader.Read())
            {
                frmAlertGeneration.AlertGenerationParameters param = new frmAlertGeneration.AlertGenerationParameters();

                // Most columns are kept as raw strings, and a null column throws from GetString.
                param.Activated = Variables.reader.GetString("Activated");
                param.ALARM_HH_1 = Variables.reader.GetString("ALARM_HH_1");
                param.ALARM_HH_2 = Variables.reader.GetString("ALARM_HH_2");
                param.ALARM_HL_1 = Variables.reader.GetString("ALARM_HL_1");
                param.ALARM_HL_2 = Variables.reader.GetString("ALARM_HL_2");
                param.ALARM_LH_1 = Variables.reader.GetString("ALARM_LH_1");
                param.ALARM_LH_2 = Variables.reader.GetString("ALARM_LH_2");
                param.ALARM_LL_1 = Variables.reader.GetString("ALARM_LL_1");
                param.ALARM_LL_2 = Variables.reader.GetString("ALARM_LL_2");
                param.AlertInterval = Variables.reader.GetString("AlertInterval");
                // AlertStatus and AlertType are the only numeric conversions, and they throw if
                // the stored text is not a 16-bit integer.
                param.AlertStatus = Convert.ToInt16(Variables.reader.GetString("AlertStatus"));
                param.AlertType = Convert.ToInt16(Variables.reader.GetString("AlertType"));
                param.Coef1 = Variables.reader.GetString("Coef1");
                param.Coef2 = Variables.reader.GetString("Coef2");
                param.DeviceID1 = Variables.reader.GetString("DeviceID1");
                param.DeviceID2 = Variables.reader.GetString("DeviceID2");
                param.Email1 = Variables.reader.GetString("Email1");
                param.Email2 = Variables.reader.GetString("Email2");
                param.Email3 = Variables.reader.GetString("Email3");
                param.Email4 = Variables.reader.GetString("Email4");
                param.Email5 = Variables.reader.GetString("Email5");
                param.LastModifBy = Variables.reader.GetString("LastModifBy");
                param.LastModifDateTime = Variables.reader.GetString("LastModifDateTime");
                param.Offset1 = Variables.reader.GetString("Offset1");
                param.Offset2 = Variables.reader.GetString("Offset2");
                param.Quantity1 = Variables.reader.GetString("Quantity1");
                param.Quantity2 = Variables.reader.GetString("Quantity2");
                param.SiteID1 = Variables.reader.GetString("SiteID1");
                param.SiteID2 = Variables.reader.GetString("SiteID2");
                param.TempCoef1 = Variables.reader.GetString("TempCoef1");
                param.TempCoef2 = Variables.reader.GetString("TempCoef2");
                param.TempOffset1 = Variables.reader.GetString("TempOffset1");
                param.TempOffset2 = Variables.reader.GetString("TempOffset2");
                param.WARNING_HH_1 = Variables.reader.GetString("WARNING_HH_1");
                param.WARNING_HH_2 = Variables.reader.GetString("WARNING_HH_2");
                param.WARNING_HL_1 = Variables.reader.GetString("WARNING_HL_1");
                param.WARNING_HL_2 = Variables.reader.GetString("WARNING_HL_2");
                param.WARNING_LH_1 = Variables.reader.GetString("WARNING_LH_1");
                param.WARNING_LH_2 = Variables.reader.GetString("WARNING_LH_2");
                param.WARNING_LL_1 = Variables.reader.GetString("WARNING_LL_1");
                param.WARNING_LL_2 = Variables.reader.GetString("WARNING_LL_2");

                values.Add(param);
            }

            // The reader opened here stays open in Variables.reader after return, and the next
            // method that checks it closes it.
            return values;
        }

        /// <summary>
        /// Expects the caller to pass everything after the table name, such as the column list and
        /// VALUES clause, and prefixes INSERT INTO with the account's AlertGen table.
        /// </summary>
        public static void AddAlert2InServer(string query)
        {
            query = "INSERT INTO `" + NSLogin.frmLogin.Variables.Account.USERNAME + "`.AlertGen " + query;

            try
            {
                // As with the delete, a failed connection returns with nothing written and nothing
                // reported.
                if (!CreateMySqlConnection())
                    return;
                Variables.cmd = new MySql.Data.MySqlClient.MySqlCommand(query, Variables.conn);
                Variables.cmd.ExecuteNonQuery();

                if (Variables.conn != null)
                    Variables.conn.Close();
            }
            catch (MySql.Data.MySqlClient.MySqlException ex)
            {
                // Errors are handled as in DeleteAlertInserver: logged under this method's name,
                // the connection closed, and the message shown on frmDemoDisplay if it is open.
                MyDataBaseAccess.LogErrorsInLocalServer(ex.InnerException, ex.HelpLink, ex.GetHashCode(), ex.Message, ex.ToString(), ex.Source, "AddAlert2InServer");
                if (Variables.conn != null)
                    Variables.conn.Close();

                frmDemoDisplay Dmf = Application.OpenForms["frmDemoDisplay"] as frmDemoDisplay;

                if (Dmf != null)
                {
                    Dmf.tsslStatus.Text = ex.Message;
                }
            }
        }
        #endregion SRVR

        #endregion SRVR
    }
}
