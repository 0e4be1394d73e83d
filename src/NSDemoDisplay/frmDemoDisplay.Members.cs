using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using NSAllClasses;
using NSMotionDT;

namespace NSDemoDisplay
{
    public partial class frmDemoDisplay
    {
        public static partial class Constants
        {
            /// <summary>
            /// Values of DemoDisplayInputArg.OperationMode: the main station is the local mode
            /// (DemoDisplay_local_MODE, 0), the remote version is the online mode
            /// (DemoDisplay_Online_MODE, 1).
            /// </summary>
            public enum OPERATION_MODES
            {
                MAIN_STATION_MODE = DemoDisplay_local_MODE,
                REMOTE_MODE = DemoDisplay_Online_MODE
            }

            /// <summary>Megapascals in one ksi (rain-flow stress units).</summary>
            public const double MPaPerKsi = 6.894757;
        }

        /// <summary>
        /// Set while AutomaticUpdateSensorList adds rows, because adding a row can raise
        /// dgSensorList.SelectionChanged, whose handler calls AutomaticUpdateSensorList again.
        /// </summary>
        private bool lDoingSensorListUpdate = false;

        /// <summary>
        /// Parses a dashed hex ID ("AA-AA-AA-AA" or "AA-AA") into its decimal value.
        /// </summary>
        public static uint HexID2Dec(string hex)
        {
            return AllClasses.HexID2Dec(hex);
        }

        /// <summary>
        /// Returns the column-1 text (hex device ID) of the row holding the first selected cell,
        /// or "" when nothing is selected. Callers treat an 11-character result as a sensor.
        /// </summary>
        public string GetDataGridSensorID()
        {
            string sensorID = "";
            if (dgSensorList.Rows.Count >= 1 && dgSensorList.SelectedCells.Count > 0)
            {
                object value = dgSensorList[1, dgSensorList.SelectedCells[0].RowIndex].Value;
                if (value != null)
                {
                    sensorID = value.ToString();
                }
            }

            return sensorID;
        }

        /// <summary>
        /// Hex IDs of every row that has a selected cell, in row order, each row once.
        /// </summary>
        public List<string> GetDataGridSensorID_new()
        {
            List<string> list = new List<string>();
            List<int> rows = new List<int>();
            foreach (DataGridViewCell cell in dgSensorList.SelectedCells)
            {
                if (rows.IndexOf(cell.RowIndex) == -1)
                {
                    rows.Add(cell.RowIndex);
                }
            }
            rows.Sort();
            foreach (int row in rows)
            {
                object value = dgSensorList[1, row].Value;
                if (value != null && value.ToString().Length > 0)
                {
                    list.Add(value.ToString());
                }
            }

            return list;
        }

        /// <summary>
        /// Brings dgSensorList up to date with DemoSensorList. Sensors not yet shown
        /// (SensorListToBeShown) get a row: name, hex ID, type, coloured by ColorCode unless the
        /// alert is acknowledged. Mode 0 also refreshes the name and type of the rows already
        /// shown; mode 1 (the periodic call of PlotTimer) only adds new sensors and recolours.
        /// </summary>
        public void AutomaticUpdateSensorList(int mode = 0)
        {
            if (lDoingSensorListUpdate)
            {
                return;
            }
            try
            {
                lDoingSensorListUpdate = true;
                for (int i = 0; i < AllClasses.DemoSensorList.Sensor.Count; i++)
                {
                    AllClasses.InfoClass info = AllClasses.DemoSensorList.Sensor[i].Info;
                    if (string.IsNullOrEmpty(info.DID_Hex))
                    {
                        continue;
                    }
                    uint colorCode = info.AlertAcked ? 0u : info.ColorCode;
                    int rowIndx = FindTheRowNumberInSensorListDataGridView(info.DID_Hex);
                    // A sensor already listed keeps its row, or stays without one when a filter or a
                    // list being rebuilt left it out.
                    if (SensorListToBeShown.IndexOf(info.DID_Hex) == -1)
                    {
                        SensorListToBeShown.Add(info.DID_Hex);
                        if (rowIndx == -1)
                        {
                            // The row gets its values before it is added: Mono's Rows.Add(values)
                            // raises SelectionChanged for the new row while its cells are still empty.
                            DataGridViewRow row = new DataGridViewRow();
                            row.CreateCells(dgSensorList, info.CustomizedDeviceName, info.DID_Hex, info.DeviceType);
                            rowIndx = dgSensorList.Rows.Add(row);
                        }
                    }
                    else if (rowIndx == -1)
                    {
                        continue;
                    }
                    else if (mode == 0)
                    {
                        dgSensorList[0, rowIndx].Value = info.CustomizedDeviceName;
                        dgSensorList[2, rowIndx].Value = info.DeviceType;
                    }
                    UpdatedgSensorListRowColor(dgSensorList.Rows[rowIndx], colorCode);
                }
                txtDeviceNumAll.Text = AllClasses.DemoSensorList.Sensor.Count.ToString();
                // The grid's new-row placeholder is not a sensor.
                txtDeviceNumFiltered.Text = (dgSensorList.NewRowIndex >= 0 ? dgSensorList.RowCount - 1 : dgSensorList.RowCount).ToString();
            }
            finally
            {
                lDoingSensorListUpdate = false;
            }
        }

        /// <summary>
        /// Adds to dgQuantity the showable quantities of the device with this decimal ID that
        /// are not listed yet (QuantityListToBeShown holds the names listed).
        /// </summary>
        public void UpdateQuanitityListBox(uint DID)
        {
            int indx = AllClasses.DemoSensorList.GetSensorIndxFromDecID(DID);
            if (indx < 0 || indx >= AllClasses.DemoSensorList.Sensor.Count)
            {
                return;
            }
            List<uint> dataFormats = AllClasses.DemoSensorList.Sensor[indx].Info.Sync_DataFormat;
            for (int i = 0; i < dataFormats.Count; i++)
            {
                if (dataFormats[i] == 0 || !AllClasses.QuantityBank.Showable(dataFormats[i]))
                {
                    continue;
                }
                string name = AllClasses.QuantityBank.GetQuantityNameFromDataFormat(dataFormats[i]);
                if (string.IsNullOrEmpty(name) || QuantityListToBeShown.IndexOf(name) != -1)
                {
                    continue;
                }
                QuantityListToBeShown.Add(name);
                dgQuantity.Rows.Add(name);
            }
        }

        /// <summary>
        /// btnRSTMax (reset of the maximum) applies to data format 9101 only, so it is shown
        /// only while a sensor and that quantity are selected.
        /// </summary>
        public void ShowTheMaxRSTbottonIfNeeded()
        {
            bool show = false;
            string sensorHexID = GetDataGridSensorID();
            if (sensorHexID.Length == 11 && dgQuantity.Rows.Count > 0 && dgQuantity.SelectedCells.Count > 0)
            {
                object value = dgQuantity[0, dgQuantity.SelectedCells[0].RowIndex].Value;
                if (value != null && value.ToString().Length > 0)
                {
                    int sensorIndx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(sensorHexID);
                    uint dataFormat = AllClasses.QuantityBank.GetQuantityDataFormatFromName(value.ToString());
                    show = (dataFormat == 9101) && sensorIndx >= 0 && sensorIndx < AllClasses.DemoSensorList.Sensor.Count
                        && AllClasses.DemoSensorList.Sensor[sensorIndx].DoesThisQuantityExist(dataFormat);
                }
            }
            if (btnRSTMax.Visible != show)
            {
                btnRSTMax.Visible = show;
            }
        }

        /// <summary>
        /// Calibration coefficient of a quantity of a device: the one of its stream, or the
        /// quantity bank's value for the device firmware when the device has no such stream.
        /// </summary>
        public double GetCalibCoefOfAMeas(uint DataFormat, string DID_Hex)
        {
            int indx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(DID_Hex);
            if (indx < 0 || indx >= AllClasses.DemoSensorList.Sensor.Count)
            {
                return AllClasses.QuantityBank.GetQuantityCoefFromDataFormat(1, DataFormat);
            }
            AllClasses.DeviceClass device = AllClasses.DemoSensorList.Sensor[indx];
            if (device.GetMeasIndexFromDataFormatNum(DataFormat) == -1)
            {
                return AllClasses.QuantityBank.GetQuantityCoefFromDataFormat(device.Info.FirmwareVersion, DataFormat);
            }
            return device.Data.GetStream(DataFormat).Coef;
        }

        /// <summary>
        /// Calibration offset of a quantity of a device; see GetCalibCoefOfAMeas.
        /// </summary>
        public double GetCalibOffsetOfAMeas(uint DataFormat, string DID_Hex)
        {
            int indx = AllClasses.DemoSensorList.GetSensorIndxFromHexID(DID_Hex);
            if (indx < 0 || indx >= AllClasses.DemoSensorList.Sensor.Count)
            {
                return AllClasses.QuantityBank.GetQuantityOffsetFromDataFormat(1, DataFormat);
            }
            AllClasses.DeviceClass device = AllClasses.DemoSensorList.Sensor[indx];
            if (device.GetMeasIndexFromDataFormatNum(DataFormat) == -1)
            {
                return AllClasses.QuantityBank.GetQuantityOffsetFromDataFormat(device.Info.FirmwareVersion, DataFormat);
            }
            return device.Data.GetStream(DataFormat).Offset;
        }

        /// <summary>
        /// Plots samples StartIndx..EndIndx of a stream, calibrated as (raw - Offset) * Coef, as
        /// the chart series of the plot series (SeriesIndex) on its axis. Only samples inside the
        /// window DemoSeriesList.BeginTime..EndTime (UTC) are drawn; X is local time. The series
        /// legend is the series title and quantity; with auto-ranging, the axis range kept in
        /// DemoSeriesList grows to the data, otherwise the axis takes the range kept there.
        /// </summary>
        public static void Plot_Given_Indx_sample(Chart chart, PlotSeriesClass PlotSeries, AllClasses.QuantityDataStream Stream, int StartIndx, int EndIndx)
        {
            int chartSeriesIndx = (int)PlotSeries.SeriesIndex;
            if (chartSeriesIndx >= chart.Series.Count)
            {
                return;
            }
            Series series = chart.Series[chartSeriesIndx];
            ChartArea area = chart.ChartAreas[0];
            series.Points.Clear();
            series.XValueType = ChartValueType.DateTime;

            string quantityName = AllClasses.QuantityBank.GetQuantityNameFromDataFormat(PlotSeries.DataFormat);
            series.LegendText = PlotSeries.SeriesTitle + " " + quantityName;
            series.IsVisibleInLegend = true;

            Axis axis;
            if (PlotSeries.RightAxis)
            {
                series.YAxisType = AxisType.Secondary;
                axis = area.AxisY2;
            }
            else
            {
                series.YAxisType = AxisType.Primary;
                axis = area.AxisY;
            }
            axis.Enabled = AxisEnabled.True;
            axis.Title = quantityName + " (" + AllClasses.QuantityBank.GetQuantityUnitFromDataFormat(1, PlotSeries.DataFormat) + ")";

            if (StartIndx < 0)
            {
                StartIndx = 0;
            }
            if (EndIndx > Stream.Time.Count - 1)
            {
                EndIndx = Stream.Time.Count - 1;
            }
            if (EndIndx > Stream.Value.Count - 1)
            {
                EndIndx = Stream.Value.Count - 1;
            }

            DateTime beginTime = DemoSeriesList.BeginTime.ToUniversalTime();
            DateTime endTime = DemoSeriesList.EndTime.ToUniversalTime();
            double max = double.NegativeInfinity;
            double min = double.PositiveInfinity;
            for (int i = StartIndx; i <= EndIndx; i++)
            {
                if (Stream.Time[i] < beginTime || Stream.Time[i] > endTime)
                {
                    continue;
                }
                double value = (Stream.Value[i] - Stream.Offset) * Stream.Coef;
                series.Points.AddXY(Stream.Time[i].ToLocalTime(), value);
                if (value > max) { max = value; }
                if (value < min) { min = value; }
            }

            if (DemoSeriesList.AxisAutoRanging)
            {
                if (series.Points.Count > 0)
                {
                    if (PlotSeries.RightAxis)
                    {
                        DemoSeriesList.RightAxisMax = Math.Max(DemoSeriesList.RightAxisMax, max);
                        DemoSeriesList.RightAxisMin = Math.Min(DemoSeriesList.RightAxisMin, min);
                    }
                    else
                    {
                        DemoSeriesList.LeftAxisMax = Math.Max(DemoSeriesList.LeftAxisMax, max);
                        DemoSeriesList.LeftAxisMin = Math.Min(DemoSeriesList.LeftAxisMin, min);
                    }
                }
                axis.Maximum = double.NaN;
                axis.Minimum = double.NaN;
                axis.Interval = double.NaN;
            }
            else
            {
                double axisMax = PlotSeries.RightAxis ? DemoSeriesList.RightAxisMax : DemoSeriesList.LeftAxisMax;
                double axisMin = PlotSeries.RightAxis ? DemoSeriesList.RightAxisMin : DemoSeriesList.LeftAxisMin;
                double axisTick = PlotSeries.RightAxis ? DemoSeriesList.RightAxisTick : DemoSeriesList.LeftAxisTick;
                if (axisMax > axisMin)
                {
                    axis.Maximum = axisMax;
                    axis.Minimum = axisMin;
                    axis.Interval = axisTick > 0 ? axisTick : double.NaN;
                }
            }
        }

        /// <summary>
        /// Names the quantity in the unit setting label and lists its unit in
        /// cmbxUnitSettingSelect.
        /// </summary>
        public void generateUnitSelectionList(string QuantityName)
        {
            cmbxUnitSettingSelect.Items.Clear();
            lblUnitSetting1.Text = "Unit Setting - " + QuantityName;
            uint dataFormat = AllClasses.QuantityBank.GetQuantityDataFormatFromName(QuantityName);
            string unit = AllClasses.QuantityBank.GetQuantityUnitFromDataFormat(1, dataFormat);
            if (!string.IsNullOrEmpty(unit))
            {
                cmbxUnitSettingSelect.Items.Add(unit);
                cmbxUnitSettingSelect.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Synchronized report export: the report charts' data go into one resampled workbook
        /// (option 7) instead of one workbook per chart (option 3).
        /// </summary>
        private void chbxReportGenSync_CheckedChanged(object sender, EventArgs e)
        {
            excel_export_option = chbxReportGenSync.Checked ? 7 : 3;
        }

        /// <summary>
        /// The rain-flow quantity buttons show the quantity they stand for: a click takes the
        /// quantity selected in dgQuantity, or puts "Add" back (no quantity) when none is selected.
        /// btn_Rainflow_start_Click reads the names back from the button texts.
        /// </summary>
        private void btn_RFC_addDF_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            string quantity = "";
            if (dgQuantity.Rows.Count > 0 && dgQuantity.SelectedCells.Count > 0)
            {
                object value = dgQuantity[0, dgQuantity.SelectedCells[0].RowIndex].Value;
                if (value != null)
                {
                    quantity = value.ToString();
                }
            }
            button.Text = quantity.Length > 0 ? quantity : "Add";
        }

        /// <summary>
        /// Metric or imperial stress units for the rain-flow counting: the unit labels of the
        /// modulus and the cut-off (MPa or ksi, which the histogram axis title reads) and the values
        /// typed in both, converted to the new unit.
        /// </summary>
        private void btn_RFC_Units_CheckedChanged(object sender, EventArgs e)
        {
            if (!((RadioButton)sender).Checked)
            {
                return;
            }
            string unit = btn_RFC_Imperial.Checked ? "ksi" : "MPa";
            if (label_RFC_YModUnit.Text == unit)
            {
                return;
            }
            double factor = btn_RFC_Imperial.Checked ? 1 / Constants.MPaPerKsi : Constants.MPaPerKsi;
            double modulus;
            if (double.TryParse(textBoxRainFlowYMod.Text, out modulus))
            {
                textBoxRainFlowYMod.Text = Math.Round(modulus * factor, 1).ToString();
            }
            numUD_RFC_CutOff.Value = Math.Min(numUD_RFC_CutOff.Maximum, (decimal)Math.Round((double)numUD_RFC_CutOff.Value * factor, 1));
            label_RFC_YModUnit.Text = unit;
            label_RFC_YModUnit2.Text = unit;
        }

        /// <summary>
        /// Saves the rain-flow histogram shown (the Bin and Counts table bound to the chart by
        /// btn_Rainflow_start_Click) as a CSV file the user names.
        /// </summary>
        private void btn_Rainflow_export_Click(object sender, EventArgs e)
        {
            System.Data.DataTable table = chartRainFlowCounting.DataSource as System.Data.DataTable;
            if (table == null)
            {
                return;
            }
            try
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "csv files (*.csv)|*.csv|All files (*.*)|*.*";
                sfd.DefaultExt = ".csv";
                sfd.FileName = "Rainflow-" + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss") + ".csv";
                sfd.RestoreDirectory = true;
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    List<string> lines = new List<string>();
                    lines.Add("Stress (" + label_RFC_YModUnit.Text + "),Count of cycles");
                    foreach (System.Data.DataRow row in table.Rows)
                    {
                        lines.Add(((double)row["Bin"]).ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + ((double)row["Counts"]).ToString(System.Globalization.CultureInfo.InvariantCulture));
                    }
                    System.IO.File.WriteAllLines(sfd.FileName, lines);
                    tsslStatus.Text = "Saved " + sfd.FileName;
                }
            }
            catch (Exception ex)
            {
                tsslStatus.Text = ex.Message;
            }
        }

        /// <summary>
        /// Takes the time window from the date pickers (local time) into DemoSeriesList (UTC)
        /// and shows its length in udWindowSize.
        /// </summary>
        public void UpdateTimeIntervals()
        {
            if (dateTimePickerTo.Value <= dateTimePickerFrom.Value)
            {
                return;
            }
            DemoSeriesList.EndTime = dateTimePickerTo.Value.ToUniversalTime();
            DemoSeriesList.BeginTime = dateTimePickerFrom.Value.ToUniversalTime();
            UpdateGraphWindowSize();
        }

        /// <summary>
        /// Registers the Motion Detection tab's panels with MotionDTSiteList: per site, four sensor
        /// panels and one actuator panel, so the motion and actuation packets find a free panel.
        /// </summary>
        private void AssignMotionDTPanelsToSites()
        {
            MotionDTPnl[,] SensorPanels =
            {
                { MD_SensorPnl0_Site0, MD_SensorPnl1_Site0, MD_SensorPnl2_Site0, MD_SensorPnl3_Site0 },
                { MD_SensorPnl0_Site1, MD_SensorPnl1_Site1, MD_SensorPnl2_Site1, MD_SensorPnl3_Site1 },
                { MD_SensorPnl0_Site2, MD_SensorPnl1_Site2, MD_SensorPnl2_Site2, MD_SensorPnl3_Site2 },
                { MD_SensorPnl0_Site3, MD_SensorPnl1_Site3, MD_SensorPnl2_Site3, MD_SensorPnl3_Site3 }
            };
            MotionDTPnl[] ActuatorPanels = { MD_ActuatorPnl0_Site0, MD_ActuatorPnl0_Site1, MD_ActuatorPnl0_Site2, MD_ActuatorPnl0_Site3 };
            for (int i = 0; i < Constants.MaxNumMotionDTSites; i++)
            {
                for (int j = 0; j < Constants.MaxNumMotionDTSensorInOneSite; j++)
                    MotionDTSiteList.Site[i].AssignSensorPanelToSite(SensorPanels[i, j], j);
                MotionDTSiteList.Site[i].AssignActuatorPanelToSite(ActuatorPanels[i], 0);
            }
        }
    }
}
