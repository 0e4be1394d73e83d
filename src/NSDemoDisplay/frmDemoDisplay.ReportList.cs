/*
 * Builds and edits the report list grid, where each row pairs two sensor sides (name, hex ID and
 * quantity) with interval, filter and graph-type choices, and starts a report from it. Rows come
 * from addRowToExportDataGridView, which finds a sensor by hex ID in the shared
 * AllClasses.DemoSensorList and fills the row's combo boxes from it and from the date pickers. The
 * dirty-state handler commits each edit at once, so the value-changed handler runs as soon as a
 * combo box choice changes. That handler refills the name and quantity list when an ID changes,
 * and asks for unit choices when a quantity changes. The start button turns the chosen down-sample
 * index and date range into excel_export_info, then calls export_report_charts.
 */
using NSAllClasses;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using static NSAllClasses.AllClasses;

namespace NSDemoDisplay
{
    public partial class frmDemoDisplay : Form
    {
        /// <summary>
        /// Returns 0 after adding one row for the first sensor whose DID_Hex equals DeviceID, or -1
        /// with the grid unchanged when none matches. DeviceID must not be null, since Equals is
        /// called on it. Every later step works on the last row, which is the one just added.
        /// </summary>
        private int addRowToExportDataGridView(string DeviceID)
        {
            for (int i = 0; i < AllClasses.DemoSensorList.Sensor.Count; i++)
            {
                if (DeviceID.Equals(AllClasses.DemoSensorList.Sensor[i].Info.DID_Hex))
                {
                    // The true goes into the row's first cell, and the other cells are filled
                    // below by column name.
                    dataGridViewReportList.Rows.Add(true);
                    // Both quantity lists get the names of this sensor's own data formats, in
                    // their order, so Items[0] below is the name of its first format.
                    for (int j = 0; j < AllClasses.DemoSensorList.Sensor[i].Info.Sync_DataFormat.Count; j++)
                    {
                        ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["Quantity1"]).Items.Add(AllClasses.QuantityBank.GetQuantityNameFromDataFormat(AllClasses.DemoSensorList.Sensor[i].Info.Sync_DataFormat[j]));
                        ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["Quantity2"]).Items.Add(AllClasses.QuantityBank.GetQuantityNameFromDataFormat(AllClasses.DemoSensorList.Sensor[i].Info.Sync_DataFormat[j]));
                    }
                    // Unlike the quantity lists, the ID lists offer every sensor in the list, so
                    // either side can later be switched to another sensor through the
                    // value-changed handler.
                    for (int j = 0; j < AllClasses.DemoSensorList.Sensor.Count; j++)
                    {
                        ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["ID1"]).Items.Add(AllClasses.DemoSensorList.Sensor[j].Info.DID_Hex);
                        ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["ID2"]).Items.Add(AllClasses.DemoSensorList.Sensor[j].Info.DID_Hex);
                    }
                    ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["Quantity1"]).Value = ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["Quantity1"]).Items[0];
                    // The second side starts on the second quantity, or on the first when the
                    // sensor has only one.
                    ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["Quantity2"]).Value = ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["Quantity2"]).Items[Math.Min(1, ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["Quantity2"]).Items.Count - 1)];
                    // Both sides start on the matched sensor, with the same name and ID, and
                    // differ only in their starting quantity.
                    dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["Name1"].Value = AllClasses.DemoSensorList.Sensor[i].Info.CustomizedDeviceName;
                    dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["Name2"].Value = AllClasses.DemoSensorList.Sensor[i].Info.CustomizedDeviceName;
                    ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["ID1"]).Value = AllClasses.DemoSensorList.Sensor[i].Info.DID_Hex;
                    ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["ID2"]).Value = AllClasses.DemoSensorList.Sensor[i].Info.DID_Hex;
                    ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["Interval"]).Value = ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["Interval"]).Items[0];
                    ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["Filter1"]).Value = ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["Filter1"]).Items[0];
                    ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["Filter2"]).Value = ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["Filter2"]).Items[0];
                    ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["GraphType"]).Value = ((DataGridViewComboBoxCell)dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["GraphType"]).Items[0];
                    // From and To hold the pickers' current values as text, in DateTime.ToString's
                    // default format for the current culture.
                    dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["From"].Value = dateTimePickerFrom.Value.ToString();
                    dataGridViewReportList.Rows[dataGridViewReportList.Rows.Count - 1].Cells["To"].Value = dateTimePickerTo.Value.ToString();
                    return 0;
                }
            }
            return -1;
        }
        /// <summary>
        /// Keeps a row's cells in step after an edit. The code takes the ID columns at indexes 2
        /// and 5 and the quantity columns at 3 and 6, with each ID's name cell just to its left and
        /// its quantity cell just to its right, so reordering the columns would break these
        /// offsets.
        /// </summary>
        private void dataGridViewReportList_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A negative row index means the header row, which has no cells to sync.
            if (e.RowIndex < 0)
                return;
            if (e.ColumnIndex == 2 || e.ColumnIndex == 5)
            {
                DataGridViewComboBoxCell comboBoxIndex = (DataGridViewComboBoxCell)dataGridViewReportList.Rows[e.RowIndex].Cells[e.ColumnIndex];
                DataGridViewComboBoxCell comboBoxQuantity = (DataGridViewComboBoxCell)dataGridViewReportList.Rows[e.RowIndex].Cells[e.ColumnIndex + 1];
                if (comboBoxIndex.Value != null)
                {
                    int tempIndx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(comboBoxIndex.Value.ToString());
                    // An ID with no matching sensor leaves the name and the quantity list as they
                    // were.
                    if (tempIndx < 0)
                        return;
                    dataGridViewReportList.Rows[e.RowIndex].Cells[e.ColumnIndex - 1].Value = AllClasses.DemoSensorList.Sensor[tempIndx].Info.CustomizedDeviceName;
                    comboBoxQuantity.ValueType = typeof(string);
                    // The old quantity items are dropped and replaced with the new sensor's format
                    // names; the cell's current value is not reset here.
                    comboBoxQuantity.Items.Clear();
                    for (int i = 0; i < AllClasses.DemoSensorList.Sensor[tempIndx].Info.Sync_DataFormat.Count; i++)
                        comboBoxQuantity.Items.Add(AllClasses.QuantityBank.GetQuantityNameFromDataFormat(AllClasses.DemoSensorList.Sensor[tempIndx].Info.Sync_DataFormat[i]));
                    // Refresh and Invalidate redraw the grid so the new name and list show at
                    // once.
                    dataGridViewReportList.Refresh();
                    dataGridViewReportList.Invalidate();
                }
            }
            if (3 == e.ColumnIndex || 6 == e.ColumnIndex)
            {
                DataGridViewComboBoxCell comboBoxQuantity = (DataGridViewComboBoxCell)dataGridViewReportList.Rows[e.RowIndex].Cells[e.ColumnIndex];
                generateUnitSelectionList(comboBoxQuantity.Value.ToString());
            }
        }
        /// <summary>
        /// Commits a combo box choice as soon as it is made. Without this, CellValueChanged would
        /// wait until the cell loses focus, and the name and quantity cells would lag behind the
        /// chosen ID.
        /// </summary>
        private void dataGridViewReportList_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dataGridViewReportList.IsCurrentCellDirty)
            {
                dataGridViewReportList.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
        private void dataGridViewReportList_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // The context must equal the Formatting and PreferredSize flags together; a context
            // with only one of them, or any other, fails this equality test and is left as it is.
            if (e.Context == (DataGridViewDataErrorContexts.Formatting | DataGridViewDataErrorContexts.PreferredSize))
            {
                e.ThrowException = false;
            }
        }
        /// <summary>
        /// Removes every row that has at least one selected cell, not only rows that are fully
        /// selected.
        /// </summary>
        private void buttonRemoveReportList_Click(object sender, EventArgs e)
        {
            // The rows of the selected cells are collected first, each once, and then removed, so
            // the selection does not change while it is read.
            foreach (DataGridViewRow oneRow in dataGridViewReportList.SelectedCells.Cast<DataGridViewCell>().Select(c => c.OwningRow).Distinct().ToList())
            {
                dataGridViewReportList.Rows.Remove(oneRow);
            }
        }
        /// <summary>
        /// Fills excel_export_info from the form's controls and then calls export_report_charts, so
        /// every field is set before that call.
        /// </summary>
        private void buttonStartReport_Click(object sender, EventArgs e)
        {
            // The selected index is stored in the shared Constants.DownSampleRate before the
            // switch reads it; with nothing selected it is -1, which the switch sends to the
            // default.
            frmDemoDisplay.Constants.DownSampleRate = cmbxDownSampleRate.SelectedIndex;
            excel_export_info.Clear();
            // Drops the start time's millisecond part, for example 10:00:05.730 minus 730 ms gives
            // 10:00:05.000, while the end time keeps its milliseconds.
            excel_export_info.SYNC_time_start = dateTimePickerFrom.Value.AddMilliseconds(-dateTimePickerFrom.Value.Millisecond);
            excel_export_info.SYNC_time_end = dateTimePickerTo.Value;
            // Maps the index to a sample interval, from 15 seconds up to 365 days. Three-argument
            // TimeSpans are hours, minutes and seconds, so (0, 6, 0) is 6 minutes and (1, 0, 0) is
            // one hour; four-argument ones start with days, so (7, 0, 0, 0) is a week.
            switch (frmDemoDisplay.Constants.DownSampleRate)
            {
                case 0: excel_export_info.SYNC_time_interval = new TimeSpan(0, 0, 15); break;
                case 1: excel_export_info.SYNC_time_interval = new TimeSpan(0, 1, 0); break;
                case 2: excel_export_info.SYNC_time_interval = new TimeSpan(0, 6, 0); break;
                case 3: excel_export_info.SYNC_time_interval = new TimeSpan(0, 15, 0); break;
                case 4: excel_export_info.SYNC_time_interval = new TimeSpan(0, 30, 0); break;
                case 5: excel_export_info.SYNC_time_interval = new TimeSpan(1, 0, 0); break;
                case 6: excel_export_info.SYNC_time_interval = new TimeSpan(4, 0, 0); break;
                case 7: excel_export_info.SYNC_time_interval = new TimeSpan(6, 0, 0); break;
                case 8: excel_export_info.SYNC_time_interval = new TimeSpan(12, 0, 0); break;
                case 9: excel_export_info.SYNC_time_interval = new TimeSpan(1, 0, 0, 0); break;
                case 10: excel_export_info.SYNC_time_interval = new TimeSpan(7, 0, 0, 0); break;
                case 11: excel_export_info.SYNC_time_interval = new TimeSpan(14, 0, 0, 0); break;
                case 12: excel_export_info.SYNC_time_interval = new TimeSpan(30, 0, 0, 0); break;
                case 13: excel_export_info.SYNC_time_interval = new TimeSpan(90, 0, 0, 0); break;
                case 14: excel_export_info.SYNC_time_interval = new TimeSpan(180, 0, 0, 0); break;
                case 15: excel_export_info.SYNC_time_interval = new TimeSpan(365, 0, 0, 0); break;
                // Any index outside 0 to 15 falls back to the same 15 seconds as index 0.
                default: excel_export_info.SYNC_time_interval = new TimeSpan(0, 0, 15); break;
            }
            export_report_charts();
        }
    }
}
