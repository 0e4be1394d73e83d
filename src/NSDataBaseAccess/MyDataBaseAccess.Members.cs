using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using NSAllClasses;

namespace NSDataBaseAccess
{
    public partial class MyDataBaseAccess
    {
        /// <summary>
        /// Runs a SELECT on the MySQL server and returns its rows. On a connection or query
        /// failure the table comes back empty and the error is shown in the main window's status
        /// bar.
        /// </summary>
        public static DataTable SelectQueryFromServer(string query)
        {
            DataTable dt = new DataTable();
            if (Variables.reader != null)
                Variables.reader.Close();
            if (!CreateMySqlConnection())
                return dt;
            try
            {
                Variables.cmd = new MySqlCommand(query, Variables.conn);
                MySqlDataAdapter da = new MySqlDataAdapter(Variables.cmd);
                da.Fill(dt);
            }
            catch (MySqlException ex)
            {
                ShowErrorInStatus(ex.Message);
            }
            finally
            {
                if (Variables.conn != null)
                    Variables.conn.Close();
            }
            return dt;
        }

        /// <summary>
        /// Server twin of GetTempCalibrationForADeviceFromLocaSqlDataBase: reads the account's
        /// TempCalib rows of a device (DID, Time, DataFormat, COF, DOF, SRC_DF), newest first,
        /// and applies the latest row of each data format to that stream's TempCoef, TempOff and
        /// TempCalibDF.
        /// </summary>
        public static void GetTempCalibrationForADevice(string DID_in_Hex)
        {
            // Only an ID in hyphenated form, e.g. "12-34-56-78" (11 characters), is looked up.
            if (DID_in_Hex == null || DID_in_Hex.Length != 11)
            {
                return;
            }

            AllClasses.DeviceClass TempDevice = AllClasses.DemoSensorList.GetDeviceFromHexID(DID_in_Hex);
            if (TempDevice == null)
            {
                return;
            }

            string query = "select * from " + QuoteMySqlIdentifier(NSLogin.frmLogin.Variables.Account.USERNAME) + ".TempCalib where DID = @DID order by Time desc";
            DataTable dt = new DataTable();
            if (Variables.reader != null)
                Variables.reader.Close();
            if (!CreateMySqlConnection())
                return;
            try
            {
                Variables.cmd = new MySqlCommand(query, Variables.conn);
                Variables.cmd.Parameters.AddWithValue("@DID", DID_in_Hex);
                MySqlDataAdapter da = new MySqlDataAdapter(Variables.cmd);
                da.Fill(dt);
            }
            catch (MySqlException ex)
            {
                ShowErrorInStatus(ex.Message);
            }
            finally
            {
                if (Variables.conn != null)
                    Variables.conn.Close();
            }

            List<uint> EnteredDataFormats = new List<uint>();
            uint IntV = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                uint.TryParse(dt.Rows[i]["DataFormat"].ToString(), out IntV);
                if (EnteredDataFormats.IndexOf(IntV) == -1)
                {
                    AllClasses.QuantityDataStream TempStream = TempDevice.Data.GetStream(IntV);
                    if (TempStream != null)
                    {
                        double.TryParse(dt.Rows[i]["COF"].ToString(), out TempStream.TempCoef);
                        double.TryParse(dt.Rows[i]["DOF"].ToString(), out TempStream.TempOff);
                        uint.TryParse(dt.Rows[i]["SRC_DF"].ToString(), out TempStream.TempCalibDF);
                    }
                    EnteredDataFormats.Add(IntV);
                }
            }
        }

        private static void ShowErrorInStatus(string message)
        {
            NSDemoDisplay.frmDemoDisplay DemoForm = Application.OpenForms["frmDemoDisplay"] as NSDemoDisplay.frmDemoDisplay;
            if (DemoForm != null)
                DemoForm.tsslStatus.Text = message;
        }
    }
}
