/*
 * Handles the query, graph, sensor-grid, time-range and menu events of the main display form. All
 * of them read and write form-wide state: the global sensor list in AllClasses, the series list
 * DemoSeriesList, the data source picked by the radio buttons and Variables.SelectedDataSource,
 * and the two date pickers. Query and graph refresh turn the picker range into UTC and load rows
 * for the selected device, or for each active series, from the database or a local spreadsheet
 * file, then plot on the last chart in main_charts. Choosing a site rebuilds the sensor list under
 * suppression flags, and selecting a sensor refills the quantity grid and, once the air update
 * window has been opened, its arguments. Handlers with a body catch any exception and put its
 * message in the status strip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlServerCe;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO.Ports;
using NSDataBaseAccess;
using NSAirUpdate;
using NSMyFileOperation;
using NSSerialTerminal;
using NSAllClasses;
using NSSoftwareProfile;
using NSAccounts;
using NSAbout;
using NSRegistration;
using System.Security.Authentication;
using Ionic.Zip;
using System.Xml.Linq;
using System.Diagnostics;
using System.Security.Policy;

namespace NSDemoDisplay
{
    public partial class frmDemoDisplay : Form
    {

        /// <summary>
        /// Loads the database rows for the selected sensor and quantity over the picker range into
        /// the general table, and reports how many rows came back.
        /// </summary>
        private void btnQueryRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                // Only an 11-character sensor ID from the grid starts a query; with any other
                // length the table is left untouched and only the cursor updates run.
                if ((GetDataGridSensorID().Length == 11))
                {
                    // The grid shows the hex ID, but the database query needs the numeric DID, so
                    // the ID goes through the sensor list's index to the sensor's Info.
                    long lSensorIndx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(GetDataGridSensorID());
                    uint ulDID = AllClasses.DemoSensorList.Sensor[(int)lSensorIndx].Info.DID;
                    // The pickers hold local time and the query bounds are converted to UTC first,
                    // so the database range and the on-screen range refer to the same instants.
                    // The quantity name in the grid is mapped to its data format code by
                    // QuantityBank.
                    dgvGeneralTable.DataSource = MyDataBaseAccess.SelectQueryForOneDeviceFromDataBase(
                        ulDID,
                        AllClasses.QuantityBank.GetQuantityDataFormatFromName(GetDataGridQuantity()),
                        dateTimePickerFrom.Value.ToUniversalTime(),
                        dateTimePickerTo.Value.ToUniversalTime());
                    // Column 0 is taken to be the timestamp column and gets a month/day/year
                    // 24-hour format. A result with no columns would throw here, and the message
                    // would go to the status strip.
                    dgvGeneralTable.Columns[0].DefaultCellStyle.Format = "MM/dd/yyyy HH:mm:ss";
                    this.btnQueryReportText.Text = dgvGeneralTable.RowCount.ToString() + " row(s) were returned for this query";
                }
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        private void btnQueryClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Rows.Clear is not allowed on a DataGridView that is bound to a data source, so
                // the binding is dropped first. Without this step the clear would throw and the
                // table would stay filled.
                this.dgvGeneralTable.DataSource = null;
                this.dgvGeneralTable.Rows.Clear();
                this.btnQueryReportText.Text = "Table cleared!";
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Reloads the data behind every active series from the selected source over the picker
        /// range, sets the series window to that range and redraws the last chart.
        /// </summary>
        private void btnGraphRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                UpdateGraphWindowSize();
                // With neither the server nor the local source checked, for example in live mode,
                // no data is reloaded, but the chart is still redrawn below from whatever the
                // series already hold.
                if ((rbServer.Checked || rblocal.Checked))
                {
                    // Series slots run from 0 to Constants.MaxSeriesNum - 1. Inactive slots are
                    // skipped, so a chart with two active series loads two devices, each with its
                    // own data format.
                    for (int i = 0; i < Constants.MaxSeriesNum; i++)
                    {
                        if ((DemoSeriesList.Series[i].Active))
                        {
                            uint ulDID = DemoSeriesList.Series[i].SensorDID;
                            long n = AllClasses.DemoSensorList.GetSensorIndxFromDecID(ulDID);
                            uint ulDataFormat = DemoSeriesList.Series[i].DataFormat;
                            // Server and local are separate checks; when both are checked, the
                            // series gets the database load followed by the file load.
                            if ((rbServer.Checked))
                            {
                                LocalFillDataForOneDeviceFromDataBase(ulDID,
                                    dateTimePickerFrom.Value.ToUniversalTime(),
                                    dateTimePickerTo.Value.ToUniversalTime(),
                                    ulDataFormat);
                            }
                            if ((rblocal.Checked))
                            {
                                MyFileOperation.FillDataForOneDeviceFromExcelFile(ulDID,
                                    dateTimePickerFrom.Value.ToUniversalTime(),
                                    dateTimePickerTo.Value.ToUniversalTime(), ulDataFormat);
                            }
                            // The window values come only from the pickers, so every active series
                            // writes the same begin, end and length. For example, a From that is
                            // exactly one day before To gives a WindowLenInSec of 86400.
                            DemoSeriesList.EndTime = dateTimePickerTo.Value.ToUniversalTime();
                            DemoSeriesList.WindowLenInSec =
                                (uint)(dateTimePickerTo.Value - dateTimePickerFrom.Value).TotalSeconds;
                            DemoSeriesList.BeginTime = dateTimePickerFrom.Value.ToUniversalTime();
                        }
                    }
                }
                // The plot always goes to the most recently added chart in main_charts, and it
                // runs once, after all series have been loaded.
                DemoSeriesList.PlotIfActive(this.main_charts[this.main_charts.Count - 1]);
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        private void btnApplyFilter_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// When a site is picked by ID, both site boxes are synced to that list entry, the range is
        /// reset to the last 24 hours, and the sensor list and grids are rebuilt for that site.
        /// </summary>
        private void cmbxSiteID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A guard against re-entry: while the site-name handler is running, this one does
            // nothing. lDoingcmbxSiteID, set below, is the matching flag for the other direction,
            // because writing cmbxSiteName.Text raises that box's own change event.
            if ((lDoingcmbxSiteName))
            {
                return;
            }
            try
            {
                lDoingcmbxSiteID = true;
                // These flags are raised before the pickers and boxes are written below, and
                // lowered again on both normal exits from the try block.
                Constants.DoNotRunDateTimeEventHandler = true;
                Constants.DoNotRuncmbxSiteIDEventHandler = true;
                int Index = cmbxSiteID.SelectedIndex;
                // SelectedIndex is -1 when nothing is chosen, and an index past the shown lists
                // would throw on the lookups. Both cases skip the rebuild and only lower the flags
                // and update the time intervals.
                if ((Index < SiteIDListToBeShown.Count & Index > -1))
                {
                    this.cmbxSiteID.Text = SiteIDListToBeShown[Index];
                    this.cmbxSiteName.Text = SiteNameListToBeShown[Index];
                    // Picking a site always resets the range to the 24 hours before now, whatever
                    // range was set before.
                    this.dateTimePickerFrom.Value = DateTime.Now.AddDays(-1);
                    this.dateTimePickerTo.Value = DateTime.Now;
                    AutomaticUpdateSensorList(0);
                    ClearAllVisualItemForRefresh();
                    // The visuals are cleared and a fresh empty SensorList replaces the global one
                    // before the authorization test. A refused site therefore leaves an empty
                    // sensor list behind.
                    AllClasses.DemoSensorList = new AllClasses.SensorList();
                    // Authorization is checked only for the server source. When it fails, a
                    // message is shown only if no wrapper message box is already open, and the
                    // Admin account gets a different text from other users.
                    if (rbServer.Checked&&!CheckUserAuthorizationForASiteID(cmbxSiteID.Text))
                    {

                        if(MessageBoxWrapper.IsNotOpen)
                        {
                            if(Constants.Account.USERNAME.Equals("Admin", StringComparison.OrdinalIgnoreCase))
                               MessageBoxWrapper.Show("This Site does not exist!");
                            else
                                MessageBoxWrapper.Show("You are not authorized to view this Site!");
                        }                        
                        // The flags are cleared before this early return, as the steps after the
                        // if do, so both boxes answer the next choice.
                        Constants.DoNotRuncmbxSiteIDEventHandler = false;
                        Constants.DoNotRunDateTimeEventHandler = false;
                        lDoingcmbxSiteID = false;
                        return;
                    }
                    // The sensor info is loaded into the new list first, then the filter is reset
                    // to All and the grid is filled from it. Changing this order would fill the
                    // grid from an empty list.
                    GetTheSensorInfoFromAGivenSourceForAGivenSite(cmbxSiteID.Text);
                    cmbxFilter.Text = "All";
                    PopulateTheFilterComboBox();
                    PopulateThedgvSensorList(cmbxFilter.Text);
                    txtDeviceNumAll.Text = AllClasses.DemoSensorList.Sensor.Count.ToString();
                    // One row is left out of the grid count, just as the selection handler treats
                    // the last grid row as holding no sensor.
                    txtDeviceNumFiltered.Text = (this.dgSensorList.RowCount - 1).ToString();
                }
                Constants.DoNotRuncmbxSiteIDEventHandler = false;
                Constants.DoNotRunDateTimeEventHandler = false;
                // The time intervals are updated only after both suppression flags are lowered
                // again.
                UpdateTimeIntervals();
                lDoingcmbxSiteID = false;
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Opens a new, non-modal accounts window for the logged-in user on each click. Several
        /// windows can be open at once.
        /// </summary>
        private void signUPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                frmAccounts frmAccounts = new frmAccounts(
                       Constants.Account.USERNAME,
                       Constants.Account.PASSWORD);
                frmAccounts.Show();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Opens the same accounts window as the sign-up item, with the same current credentials.
        /// </summary>
        private void emailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                frmAccounts frmAccounts = new frmAccounts(
                    Constants.Account.USERNAME,
                    Constants.Account.PASSWORD);
                frmAccounts.Show();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Looks up the selected sensor, then recolors every sensor row in the grid with the color
        /// code of its sensor.
        /// </summary>
        private void calibrationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Column 1 of the sensor grid holds the hex device ID. With no selected cell,
                // SelectedCells[0] throws and the catch shows the message.
                string SensorHexID = this.dgSensorList[1, this.dgSensorList.SelectedCells[0].RowIndex].Value.ToString();
                long indx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(SensorHexID);

                if (indx < Constants.MaxSensorNum)
                {
                    string SensorID = AllClasses.DemoSensorList.Sensor[(int)indx].Info.SID_Hex;
                    bool lServer = this.rbServer.Checked;
                    bool Enabled = this.rbServer.Enabled;

                }
                // The recolor pass covers the whole sensor list, not just the selected sensor.
                // Sensors that the current filter keeps out of the grid return -1 and are skipped.
                for (int i = 0; i < AllClasses.DemoSensorList.GetSizeofTheList(); i++)
                {
                    int rindx = FindTheRowNumberInSensorListDataGridView(AllClasses.DemoSensorList.Sensor[i].Info.DID_Hex);//find the row in the sensor list dataGridView
                    if(rindx!=-1)
                      UpdatedgSensorListRowColor(dgSensorList.Rows[rindx], (AllClasses.DemoSensorList.Sensor[i].Info.ColorCode)); //color the row
                }
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Estimates packet loss from the counter values in column 2 of the general table. Each
        /// jump between two different consecutive values counts the skipped values as lost. The
        /// result is lost divided by lost plus the number of distinct runs of received values.
        /// </summary>
        private double FindPacketLossRatio()
        {
            List<int> DropList = new List<int>();
            List<int> D = new List<int>();
            int TotalDrops = 0;
            // RowCount - 1 leaves the last grid row out of the scan.
            for (int i = 0; i < (this.dgvGeneralTable.RowCount - 1); i++)
            {
                // A value equal to the previous recorded one is ignored, so repeated rows of the
                // same counter add neither drops nor received packets. The first row only seeds
                // the list.
                if ((DropList.Count > 0))
                {
                    if ((System.Convert.ToInt16(this.dgvGeneralTable.Rows[i].Cells[2].Value) !=
                        DropList[DropList.Count - 1]))
                    {
                        DropList.Add(System.Convert.ToInt16(this.dgvGeneralTable.Rows[i].Cells[2].Value));
                        // A rising counter counts the values in between. For 5 followed by 9, (9 -
                        // 5 - 1) % 128 gives 3 lost. The % 128 folds large gaps: 10 followed by
                        // 150 counts (139 % 128) = 11.
                        if ((DropList[DropList.Count - 1] - DropList[DropList.Count - 2] > 0))
                        {
                            D.Add((DropList[DropList.Count - 1] -
                            DropList[DropList.Count - 2] - 1) % 128);
                        }
                        else
                        {
                            // A falling counter is treated as a wrap past 255. For 250 followed by
                            // 2, (256 + 2 - 250 - 1) % 128 gives 7 lost.
                            D.Add((256 + DropList[DropList.Count - 1] -
                                DropList[DropList.Count - 2] - 1) % 128);
                        }
                        TotalDrops += D[D.Count - 1];
                    }
                }
                else
                {
                    DropList.Add(System.Convert.ToInt16(this.dgvGeneralTable.Rows[i].Cells[2].Value));
                }
            }
            // For counters 5, 5, 9 the list holds [5, 9] with 3 drops, so the ratio is 3 / (3 + 2)
            // = 0.6. An empty table gives 0 / 0, which as a double is NaN, not an exception.
            int all = (TotalDrops + DropList.Count);
            return (double)TotalDrops / all;
        }

        /// <summary>
        /// Any choice in the calculation box shows the packet-loss ratio of the current table; the
        /// chosen item itself is not read.
        /// </summary>
        private void cmbxCalculation_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.lblCalculationResult.Text = FindPacketLossRatio().ToString();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Keeps the properties menu item, the device-type cell and the quantity grid in line with
        /// the sensor row that is selected.
        /// </summary>
        private void dgSensorList_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                if ((dgSensorList.SelectedCells.Count < 1))
                {
                    return;
                }
                // The properties item is enabled only when exactly one cell is selected.
                if ((dgSensorList.SelectedCells.Count == 1))
                {
                    propertiesToolStripMenuItem1.Enabled = true;
                }
                else
                {
                    propertiesToolStripMenuItem1.Enabled = false;
                }
                // A selection on the last grid row, which holds no sensor, empties the quantity
                // grid and stops.
                if ((dgSensorList.SelectedCells[0].RowIndex > dgSensorList.RowCount - 2))
                {
                    dgQuantity.Rows.Clear();
                    return;
                }
                string SensorHexID;
                SensorHexID = dgSensorList[1, dgSensorList.SelectedCells[0].RowIndex].Value.ToString();
                long indx;
                indx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(SensorHexID);
                // An index equal to the list's Count is the "not found" result from the hex-ID
                // lookup. The handler stops before the index is used.
                if ((indx == AllClasses.DemoSensorList.Sensor.Count))
                {
                    return;
                }
                // The device type is recomputed from the sensor's Info on every selection and
                // written into column 2 of the selected row, so the grid shows the current value.
                AllClasses.DemoSensorList.Sensor[(int)indx].Info.DeviceType = AllClasses.GenerateTheSensorType(
                    AllClasses.DemoSensorList.Sensor[(int)indx].Info);
                dgSensorList[2, dgSensorList.SelectedCells[0].RowIndex].Value =
                    AllClasses.DemoSensorList.Sensor[(int)indx].Info.DeviceType;
                // For the local and live sources the sensor list is refreshed on each selection.
                // The server source skips this step.
                if ((rblocal.Checked || rbUSBSink.Checked))
                {
                    AutomaticUpdateSensorList(0);
                }
                // The quantity list and grid are cleared before they are refilled, so quantities
                // of the previously selected sensor never remain.
                QuantityListToBeShown.Clear();
                dgQuantity.Rows.Clear();
                if ((indx < AllClasses.DemoSensorList.Sensor.Count))
                {
                    UpdateQuanitityListBox(AllClasses.DemoSensorList.Sensor[(int)indx].Info.DID);
                }
                dgQuantityAutoSelect();
                // frmAirUpdate_IsOpen is set by the air update menu item. From then on, each new
                // sensor selection refills the air update arguments for that sensor.
                if (frmAirUpdate_IsOpen)
                {
                    ShowAirUpdateForm(sender);
                }
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// When there are at least two series across both axes, this selects the sensor of the
        /// series that comes before the current sensor's series with the same data format on the
        /// last chart.
        /// </summary>
        private void dgSensorListAutoSelect()
        {
            if ((GetDataGridSensorID().Length == 11 && this.dgQuantity.RowCount > 1 &&
                DemoSeriesList.GetTotNumOfSeries("Left") + DemoSeriesList.GetTotNumOfSeries("Right") > 1))
            {
                string SensorHexID;
                SensorHexID = this.dgSensorList[1, this.dgSensorList.SelectedCells[0].RowIndex].Value.ToString();
                long indx;
                indx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(SensorHexID);
                uint DID;
                DID = AllClasses.DemoSensorList.Sensor[(int)indx].Info.DID;
                uint DataFormat = 0;
                // The data format comes from the checked axis. When neither axis button is checked
                // it stays 0 and is searched for as is.
                if ((rbLeftAxis.Checked))
                {
                    DataFormat = DemoSeriesList.LeftAxisQuantityInfo.DataFormat;
                }
                if ((rbRightAxis.Checked))
                {
                    DataFormat = DemoSeriesList.RightAxisQuantityInfo.DataFormat;
                }
                int i;
                int Indx;
                // The search starts at the current sensor's series and walks backwards to the
                // nearest earlier slot with the same data format. For example, with the current
                // series at slot 3 and a matching format at slot 1, slot 1 is picked. With no
                // earlier match the loop ends at -1 and nothing changes.
                i = DemoSeriesList.FindTheIndx(DID, DataFormat, this.main_charts[this.main_charts.Count - 1].Name);
                if ((i == -1))
                {
                    return;
                }
                Indx = -1;
                for (Indx = i - 1; (Indx > -1); Indx--)
                {
                    if ((DemoSeriesList.Series[Indx].DataFormat == DataFormat))
                    {
                        break;
                    }
                }
                if ((Indx == -1))
                {
                    return;
                }
                long PrevSensorIndx;
                PrevSensorIndx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DemoSeriesList.Series[Indx].SensorDID);
                // A previous series whose device is no longer in the sensor list leaves the
                // selection alone.
                if ((PrevSensorIndx == AllClasses.DemoSensorList.Sensor.Count))
                {
                    return;
                }
                SensorHexID = AllClasses.DemoSensorList.Sensor[(int)PrevSensorIndx].Info.DID_Hex;
                int Row;
                // The grid rows are compared to the hex ID without regard to case. If no row
                // matches, Row ends equal to RowCount and the selection is kept.
                for (Row = 0; (Row < this.dgSensorList.RowCount); Row++)
                {
                    if (dgSensorList[1, Row].Value.ToString().Equals(SensorHexID, StringComparison.OrdinalIgnoreCase))
                    {
                        break;
                    }
                }
                if ((Row < this.dgSensorList.RowCount))
                {
                    this.dgSensorList.ClearSelection();
                    this.dgSensorList.Rows[Row].Selected = true;
                }
            }
        }

        /// <summary>
        /// Selects the quantity row whose name matches the quantity of the checked axis, so the
        /// grid follows the axis choice.
        /// </summary>
        private void dgQuantityAutoSelect()
        {
            if ((GetDataGridSensorID().Length == 11 && this.dgQuantity.RowCount > 1))
            {
                // When neither axis button is checked, i stays 0 and the first quantity row is
                // selected.
                int i = 0;
                if ((rbRightAxis.Checked))
                {
                    for (i = 0; (i < this.dgQuantity.RowCount); i++)
                    {
                        if ((dgQuantity[0, i].Value.ToString().Equals(DemoSeriesList.RightAxisQuantityInfo.Name,
                            StringComparison.OrdinalIgnoreCase)))
                        {
                            break;
                        }
                    }
                }
                if ((rbLeftAxis.Checked))
                {
                    for (i = 0; (i < this.dgQuantity.RowCount); i++)
                    {
                        if ((dgQuantity[0, i].Value.ToString().Equals(DemoSeriesList.LeftAxisQuantityInfo.Name,
                            StringComparison.OrdinalIgnoreCase)))
                        {
                            break;
                        }
                    }
                }
                // i equal to RowCount means no name matched, and the current selection is kept.
                if ((i == dgQuantity.RowCount))
                {
                    return;
                }
                dgQuantity.CurrentRow.Selected = false;
                dgQuantity.Rows[i].Selected = true;
            }
        }

        /// <summary>
        /// A button caption of Close, with or without the &amp; mnemonic marker, is taken to mean
        /// the port is open. ProcessOpenClosePort is called to toggle it before the local source is
        /// applied.
        /// </summary>
        private void rblocal_MouseClick_old(object sender, MouseEventArgs e)
        {
            try
            {
                if ((btnOpenClosePort.Text == "&Close" | btnOpenClosePort.Text == "Close"))
                { ProcessOpenClosePort(sender); }
                rblocalSelected(true);
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Puts the form into live mode. Lists, grids and curves are cleared, a new sensor list
        /// that adds sensors automatically is created, serial-port controls replace site selection,
        /// and the source is set to LIVE_DATA_SOURCE.
        /// </summary>
        private void rbUSBSinkSelected()
        {
            gbDisplayFilter.Enabled = false;
            SensorListToBeShown.Clear();
            QuantityListToBeShown.Clear();
            this.dgSensorList.Rows.Clear();
            this.dgQuantity.Rows.Clear();

            RemoveAllCurves("Left");
            RemoveAllCurves("Right");

            AllClasses.DemoSensorList = new AllClasses.SensorList();
            this.gbSiteSelection.Visible = false;
            this.gbSerialPort.Visible = true;
            // With automatic add switched on, the new empty list fills itself from what arrives
            // instead of from a site query, and the sensor ID column is made read-only.
            AllClasses.DemoSensorList.AutomaticSensorAddToList = true;
            this.dgSensorList.Columns["SensorID"].ReadOnly = true;
            AutomaticUpdateSensorList(0);
            gbTimeRange.Enabled = true;
            Variables.SelectedDataSource = Constants.LIVE_DATA_SOURCE;
            airUpdateToolStripMenuItem.Enabled = true;
            remoteConfigurationToolStripMenuItem.Enabled = false;
            this.registerationToolStripMenuItem.Enabled = false;
            this.alertGenerationToolStripMenuItem.Enabled = false;
            this.cmbxDownSampleRate.Enabled = false;
            // The down-sample box is locked to its first item. A box with no items would throw
            // here and leave the rest of the switch undone.
            this.cmbxDownSampleRate.Text = this.cmbxDownSampleRate.Items[0].ToString();
            chkbxLiveSpectrum.Checked = false;
            chkbxLiveSpectrum.Enabled = false;
            //Disable some other features - bound to the site ID, other features are working for the live mode
            foreach (Control control in tabPageStatus.Controls)
            {
                control.Enabled  = false;
            }
            foreach (Control control in tabStatistics.Controls)
            {
                control.Enabled = false;
            }
            foreach (Control control in tabQuery.Controls)
            {
               control.Enabled = false;
            }
            foreach (Control control in tabPageReportGenerator.Controls)
            {
           control.Enabled = false;
            }
            // A copy: removing pages from the live TabPages collection while enumerating it skips pages.
            foreach (TabPage tabPage in new System.Collections.ArrayList(this.tcMainPanel.TabPages))
            {
                this.tcMainPanel.TabPages.Remove(tabPage);
            }
            // The inserts at 0, 1 and 2 work only because every page was removed above. They leave
            // exactly the graph, serial port and table tabs, in that order.
            this.tcMainPanel.TabPages.Insert(0, this.tabGraph);
            this.tcMainPanel.TabPages.Insert(1, this.tabSerialPort);
            this.tcMainPanel.TabPages.Insert(2, this.tabTable);
            this.Text = "BrimeDex -Live Mode";
        }

        /// <summary>
        /// A caption of Open, with or without the &amp; marker, is taken to mean the port is
        /// closed. It is toggled open before live mode is applied, the reverse of the local and
        /// server handlers.
        /// </summary>
        private void rbUSBSink_MouseClick_old(object sender, MouseEventArgs e)
        {
            try
            {
                if ((btnOpenClosePort.Text == "&Open" | btnOpenClosePort.Text == "Open"))
                { ProcessOpenClosePort(sender); }
                rbUSBSinkSelected();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Closes an open port in the same way as the local handler, then switches to the server
        /// source.
        /// </summary>
        private void rbServer_MouseClick_old(object sender, MouseEventArgs e)
        {
            try
            {
                if ((btnOpenClosePort.Text == "&Close" | btnOpenClosePort.Text == "Close"))
                {
                    ProcessOpenClosePort(sender);
                }
                rbServerSelected();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// A right click opens the sensor context menu at the click point. The point is already in
        /// the grid's own coordinates, which is what Show with the grid as owner expects.
        /// </summary>
        private void dgSensorList_MouseClick(object sender, MouseEventArgs e)
        {
            try
            {
                if ((e.Button == MouseButtons.Right))
                {
                    System.Windows.Forms.DataGridView.HitTestInfo currenthit;
                    currenthit = this.dgSensorList.HitTest(e.X, e.Y);
                    int currentmouseoverrow;
                    currentmouseoverrow = currenthit.RowIndex;
                    cmsSensorProperties.Show(dgSensorList, new Point(e.X, e.Y));
                }
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Opening either picker's drop-down checks the Custom range button. Because CheckedChanged
        /// also fires on the button that loses its check, a checked week or month button runs its
        /// handler once more.
        /// </summary>
        private void dateTimePickerFrom_DropDown(object sender, EventArgs e)
        {
            try
            {
                rbTimeRangeCustom.Checked = true;
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        private void dateTimePickerTo_DropDown(object sender, EventArgs e)
        {
            try
            {
                rbTimeRangeCustom.Checked = true;
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Sets a seven-day window that ends at the current series end time, moves the From picker
        /// seven days before the To picker, and navigates to the latest data.
        /// </summary>
        private void rbTimeRangeWeek_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                if ((rbTimeRangeWeek.Checked))
                {
                    // The series window is computed from DemoSeriesList.EndTime, but the picker is
                    // moved relative to the To picker, so the two can differ when those times
                    // disagree. Seven days is 604800 seconds, and udWindowSize must accept that
                    // value or the assignment throws.
                    DemoSeriesList.BeginTime = DemoSeriesList.EndTime.AddDays(-7);
                    DemoSeriesList.WindowLenInSec = (uint)(DemoSeriesList.EndTime - DemoSeriesList.BeginTime).TotalSeconds;
                    udWindowSize.Value = DemoSeriesList.WindowLenInSec;
                    this.dateTimePickerFrom.Value = this.dateTimePickerTo.Value.AddDays(-7);
                }
                // This step also runs when the button is being unchecked. The times are then left
                // as they were and only the navigation repeats.
                if ((rbServer.Checked || rblocal.Checked))
                {
                    FA_NaviGoToLastLocalOrServer();
                }
                else
                {
                    FA_NaviGoToLastLiveData();
                }
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Works like the week handler, with one calendar month. AddMonths clamps the day to the
        /// end of a shorter month, so the window is 2,592,000 seconds after a 30-day month and
        /// 2,678,400 after a 31-day month.
        /// </summary>
        private void rbTimeRangeMonth_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                if ((rbTimeRangeMonth.Checked))
                {
                    DemoSeriesList.BeginTime = DemoSeriesList.EndTime.AddMonths(-1);
                    DemoSeriesList.WindowLenInSec = (uint)(DemoSeriesList.EndTime - DemoSeriesList.BeginTime).TotalSeconds;
                    udWindowSize.Value = DemoSeriesList.WindowLenInSec;
                    this.dateTimePickerFrom.Value = this.dateTimePickerTo.Value.AddMonths(-1);
                }
                if ((rbServer.Checked || rblocal.Checked))
                {
                    FA_NaviGoToLastLocalOrServer();
                }
                else
                {
                    FA_NaviGoToLastLiveData();
                }
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        private void rbTimeRangeCustom_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Process.Start opens the file with the application registered for it. The relative path
        /// is resolved against the process's current directory, and a missing file or viewer throws
        /// into the status strip.
        /// </summary>
        private void brimeDexManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("resources\\\\Manual.pdf");
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        private void quickStartToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("resources\\\\quickstart.pdf");
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                frmAbout frmAbout = new frmAbout();
                frmAbout.Show();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Copies the whole data table to the clipboard as tab-separated text with no header row.
        /// </summary>
        private void btnCopyToClipborad_Click(object sender, EventArgs e)
        {
            try
            {
                this.dgvMyTabCtrl1DataTable.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
                // GetClipboardContent copies only selected cells, so everything is selected first.
                // As a side effect, the user's own selection in the table is replaced.
                this.dgvMyTabCtrl1DataTable.SelectAll();
                DataObject dataObj = this.dgvMyTabCtrl1DataTable.GetClipboardContent();
                // Passing true keeps the data on the clipboard after the application exits.
                Clipboard.SetDataObject(dataObj, true);
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// On each tick, reports a serial port that has disappeared. Outside live mode, once more
        /// sensors are heard than the profile's demo limit, it hides the second tray icon, enables
        /// the form and raises the display limit to 1000.
        /// </summary>
        private void LicenseTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // & and | bind tighter than &&, so this reads as: (live or local) and a Close
                // caption and an empty port name on the terminal.
                if (rbUSBSink.Checked | rblocal.Checked && (btnOpenClosePort.Text == "&Close" | btnOpenClosePort.Text == "Close") && new_frmTerminal.SelectedSerialPort.Length == 0)
                {
                    tsslStatus.Text = "The serial port is no longer available!";
                }
                if (rbUSBSink.Checked)
                    return;
                // The count used is of all sensors heard, not only those in the list. Up to and
                // including the demo limit, the tick changes nothing.
                if (AllClasses.DemoSensorList.NumOfAllSensorsInTheAirNotNecessarilyInTheList <= SoftwareProfile.Constants.MaxSensorNumToBeShownInDemoVersion)
                    return;
                notifyIcon2.Visible = false;
                this.Enabled = true;
                Constants.MaxSensorNumToBeShownDemoDisplay = 1000;
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// A double-click on the tray icon shows the form again and restores it from the minimized
        /// state.
        /// </summary>
        private void MynotifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            try
            {
                this.Show();
                this.WindowState = FormWindowState.Normal;
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        private void frmDemoDisplay_Resize(object sender, EventArgs e)
        {
        }

        private void frmDemoDisplay_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // The tray icons are disposed while the form closes, so they are removed from the
                // notification area at once instead of lingering until the pointer passes over
                // them.
                notifyIcon1.Dispose();
                notifyIcon2.Dispose();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            } 
        }

        private void txtMyTabControl2_Quantity_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the same About window as the help menu, a new instance per click.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            try
            {
                frmAbout frmAbout = new frmAbout();
                frmAbout.Show();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        private void btnCopyToClipborad2_Click(object sender, EventArgs e)
        {
        }

        private void fileToolStripMenuItem1_Click(object sender, EventArgs e)
        {
        }

        private void registerationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                // The registration window receives the current account object from Constants. The
                // cursor updates run around the opening.
                frmRegistration frmRegistration = new frmRegistration(Constants.Account);
                frmRegistration.Show();
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Opens the air update window. For live and local sources an open terminal port is
        /// required first; for the remote source the window opens without that check.
        /// </summary>
        private void airUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CursorStatusUpdate();
                if (Variables.SelectedDataSource == Constants.LIVE_DATA_SOURCE || Variables.SelectedDataSource == Constants.LOCAL_DATA_SOURCE)
                {
                    if (frmTerminal.comport.IsOpen)
                    {
                        // The flag is set only on this path. It makes later sensor selections
                        // refill the window, which the remote path does not enable.
                        frmAirUpdate_IsOpen = true;
                        ShowAirUpdateForm(sender);
                    }
                    else
                        toolTip_NoOpenComPortForAirUpdate.Show("Please Open A Serial Port First", this.gbSerialPort, 0, -20, 5000);
                }
                if (Variables.SelectedDataSource == Constants.REMOTE_DATA_SOURCE)
                {
                    ShowAirUpdateForm(sender);
                }
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        private void RunOldAirUpdate()
        {
            // Unless the data source is LIVE_DATA_SOURCE, the method returns at once.
            if (Variables.SelectedDataSource != Constants.LIVE_DATA_SOURCE || Variables.SelectedDataSource == Constants.LOCAL_DATA_SOURCE)
                return;
            try
            {
                // Starts the external updater and blocks the UI thread until that process exits.
                // The form does not respond while it runs, and a failure to start is ignored
                // without any message.
                using (Process process = Process.Start(@"C:\Telnoza\BrimeDex\AirUpdate.exe"))
                {
                    process.WaitForExit();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills the shared air update arguments from the selected sensor. Gateway devices fill the
        /// SylaTra fields; all other devices fill the SenSpot fields together with their radio
        /// addresses.
        /// </summary>
        private void RunNewAirUpdate()
        {
            // Arguments are filled only for an 11-character sensor ID; otherwise the window is
            // shown with its previous arguments.
            if (GetDataGridSensorID().Length==11)
            {
                long indx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(GetDataGridSensorID());
                // DeviceType is read only for an index inside the list; an unknown ID fills no
                // arguments and the form is still shown.
                if (indx < AllClasses.DemoSensorList.Sensor.Count && AllClasses.DemoSensorList.Sensor[(int)indx].Info.DeviceType == null)
                    return;
                if (indx < AllClasses.DemoSensorList.Sensor.Count)
                {
                    Arg.Diagnostic_DeviceID = AllClasses.DemoSensorList.Sensor[(int)indx].Info.DID_Hex;
                    if (AllClasses.DemoSensorList.Sensor[(int)indx].Info.DeviceType.Equals("Gateway -- SylaTra",StringComparison.OrdinalIgnoreCase))
                    {
                        Arg.SylaTra_DeviceID = AllClasses.DemoSensorList.Sensor[(int)indx].Info.DID_Hex;
                        Arg.SylaTra_SiteID = AllClasses.DemoSensorList.Sensor[(int)indx].Info.SID_Hex;
                    }
                    else
                    {
                        Arg.SenSpot_DeviceID = AllClasses.DemoSensorList.Sensor[(int)indx].Info.DID_Hex;
                        Arg.SenSpot_SiteID = AllClasses.DemoSensorList.Sensor[(int)indx].Info.SID_Hex;
                        Arg.SenSpot_LocalAddr = AllClasses.DemoSensorList.Sensor[(int)indx].Info.SrcLocalAddr.ToString();
                        Arg.SenSpot_RepeaterAddr = AllClasses.DemoSensorList.Sensor[(int)indx].Info.NextHopLocalAddr.ToString();
                        // When the relaying address equals the device's own address, IsRepeated is
                        // false and the repeater field keeps NextHopLocalAddr. Otherwise
                        // IsRepeated is true and that field is overwritten with
                        // OriginalNextHopLocalAddr.
                        if (AllClasses.DemoSensorList.Sensor[(int)indx].Info.RelayedByLocalAddr == AllClasses.DemoSensorList.Sensor[(int)indx].Info.SrcLocalAddr)
                            Arg.IsRepeated = false;
                        else
                        {
                            Arg.IsRepeated = true;
                            Arg.SenSpot_RepeaterAddr = AllClasses.DemoSensorList.Sensor[(int)indx].Info.OriginalNextHopLocalAddr.ToString();
                        }

                    }
                    
                    // The filled Arg is pushed into the existing window instance, which is then
                    // focused. The window is shared, not created per call.
                    new_frmAirUpdate.RefreshArgs(Arg);
                    new_frmAirUpdate.Focus();
                }
            }
            // Every entry of the shared argument list has InDongle cleared on each call, whether
            // or not a sensor was found.
            for(int i=0;i<frmAirUpdate.SenSpot_ARG_List.Count;i++)
            {
                frmAirUpdate.SenSpot_ARG_List[i].InDongle = false;
            }
             // The window is shown on every path except the early return for a sensor whose
             // DeviceType is null.
             new_frmAirUpdate.Show();
        }
        /// <summary>
        /// Live, local and remote sources all lead to RunNewAirUpdate. Any other SelectedDataSource
        /// value shows nothing, and only the cursor updates run.
        /// </summary>
        private void ShowAirUpdateForm(object sender)
        {
            try
            {
                CursorStatusUpdate();
                if (Variables.SelectedDataSource == Constants.LIVE_DATA_SOURCE || Variables.SelectedDataSource == Constants.LOCAL_DATA_SOURCE)
                {
                    RunNewAirUpdate();
                }

                if (Variables.SelectedDataSource == Constants.REMOTE_DATA_SOURCE)
                {
                    RunNewAirUpdate();
                }
                CursorStatusUpdate();
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Each tick shows and refreshes the air update window again. Nothing here stops the timer,
        /// so this repeats for as long as the timer runs.
        /// </summary>
        private void AirUpdateDelay_timer_Tick(object sender, EventArgs e)
        {
            try
            {
                ShowAirUpdateForm(sender);
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }
        /// <summary>
        /// Opens the bridge map document in the same way as the manual, with the same relative-path
        /// rule.
        /// </summary>
        private void bridgeMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("resources\\\\BridgeMap.pdf");
            }
            catch (Exception ex)
            {
                this.tsslStatus.Text = ex.Message;
            }
        }
    }
}
