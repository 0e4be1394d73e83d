/*
 * Lets the user edit a WinForms chart while it is shown. The constructor collects the chart, then
 * its chart areas, series, titles and legends into a list, adding a label to the combo box in the
 * same order. Choosing a combo entry puts the element at that index into the property grid, and
 * each grid edit makes the chart repaint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using NSDemoDisplay;

namespace BrimeDex
{
    /// <summary>
    /// Properties editor of a chart (the report chart): pick the chart itself, one of its chart
    /// areas, series, titles or legends, and edit it in the property grid. Changes show on the
    /// chart at once. Series i of the chart is listed with the title of plot series i when that
    /// plot series is in use.
    /// </summary>
    public class GraphProperties : Form
    {
        private readonly Chart chart;
        /// <summary>
        /// Kept parallel to cmbxElement.Items, so entry i is the object for combo item i; fill both
        /// only through AddElement.
        /// </summary>
        private readonly List<object> elements = new List<object>();

        private Label lblElement;
        private ComboBox cmbxElement;
        private PropertyGrid propertyGrid;
        private Button btnClose;

        public GraphProperties(Chart chart, frmDemoDisplay.PlotSeriesClass[] series)
        {
            InitializeComponent();
            this.chart = chart;

            AddElement(chart, "Chart");
            foreach (ChartArea area in chart.ChartAreas)
            {
                AddElement(area, "Chart area: " + area.Name);
            }
            for (int i = 0; i < chart.Series.Count; i++)
            {
                string text = "Series: " + chart.Series[i].Name;
                // The plot title is added only when a plot series exists at that index, is active
                // and has a non-empty title. For example, with 3 chart series and a 2-entry array,
                // series 2 keeps its bare name.
                if (series != null && i < series.Length && series[i] != null && series[i].Active && !string.IsNullOrEmpty(series[i].SeriesTitle))
                {
                    text += " (" + series[i].SeriesTitle + ")";
                }
                AddElement(chart.Series[i], text);
            }
            foreach (Title title in chart.Titles)
            {
                AddElement(title, "Title: " + title.Name);
            }
            foreach (Legend legend in chart.Legends)
            {
                AddElement(legend, "Legend: " + legend.Name);
            }
            // The chart itself is entry 0, so this raises the selection handler and the grid opens
            // on the chart.
            cmbxElement.SelectedIndex = 0;
        }

        private void AddElement(object element, string text)
        {
            elements.Add(element);
            cmbxElement.Items.Add(text);
        }

        private void cmbxElement_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cmbxElement.SelectedIndex >= 0 && cmbxElement.SelectedIndex < elements.Count)
            {
                propertyGrid.SelectedObject = elements[cmbxElement.SelectedIndex];
            }
        }

        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Grid edits change the element directly; invalidating makes the chart redraw with
            // them.
            chart.Invalidate();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.lblElement = new Label();
            this.cmbxElement = new ComboBox();
            this.propertyGrid = new PropertyGrid();
            this.btnClose = new Button();
            this.SuspendLayout();
            // 
            // lblElement
            // 
            this.lblElement.AutoSize = true;
            this.lblElement.Location = new Point(12, 15);
            this.lblElement.Name = "lblElement";
            this.lblElement.Text = "Element";
            // 
            // cmbxElement
            // 
            this.cmbxElement.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmbxElement.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbxElement.Location = new Point(70, 12);
            this.cmbxElement.Name = "cmbxElement";
            this.cmbxElement.Size = new Size(302, 21);
            this.cmbxElement.TabIndex = 0;
            this.cmbxElement.SelectedIndexChanged += new EventHandler(this.cmbxElement_SelectedIndexChanged);
            // 
            // propertyGrid
            // 
            this.propertyGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.propertyGrid.Location = new Point(12, 42);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new Size(360, 470);
            this.propertyGrid.TabIndex = 1;
            this.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGrid_PropertyValueChanged);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.Location = new Point(297, 520);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // GraphProperties
            // 
            this.CancelButton = this.btnClose;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(384, 555);
            this.Controls.Add(this.lblElement);
            this.Controls.Add(this.cmbxElement);
            this.Controls.Add(this.propertyGrid);
            this.Controls.Add(this.btnClose);
            this.Name = "GraphProperties";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Graph Properties";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
