/*
 * Edits the low-pass filter settings held in static fields of Analysis. The constructor copies the
 * current values into the controls. OK copies the controls back and closes with DialogResult.OK,
 * while Cancel closes without writing anything, so the fields change only on OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrimeDex;

namespace NSDemoDisplay
{
    /// <summary>
    /// Filter settings of the chart filters (tsbFilterOption): filter type (Butterworth or FIR),
    /// order, cut-off as a fraction of the Nyquist frequency and the outlier band in standard
    /// deviations. OK writes them to the option fields of BrimeDex.Analysis.
    /// </summary>
    public class filter_options : Form
    {
        private GroupBox gbFilterType;
        private RadioButton rbButterworth;
        private RadioButton rbFIR;
        private Label lblOrder;
        private NumericUpDown udOrder;
        private Label lblCutOff;
        private NumericUpDown udCutOff;
        private Label lblOutlierRange;
        private NumericUpDown udOutlierRange;
        private Button btnOK;
        private Button btnCancel;

        public filter_options()
        {
            InitializeComponent();
            // Both buttons are set from the one flag, so exactly one of them starts checked.
            rbButterworth.Checked = Analysis.using_butterworth_filter;
            rbFIR.Checked = !Analysis.using_butterworth_filter;
            // NumericUpDown throws when Value is set outside Minimum..Maximum, so each stored
            // value is clamped first; a filter_order of 25 shows as 20 and would be saved as 20 on
            // OK.
            udOrder.Value = Math.Max(udOrder.Minimum, Math.Min(udOrder.Maximum, Analysis.filter_order));
            udCutOff.Value = Math.Max(udCutOff.Minimum, Math.Min(udCutOff.Maximum, (decimal)Analysis.filter_cutting_freq_ratio));
            udOutlierRange.Value = Math.Max(udOutlierRange.Minimum, Math.Min(udOutlierRange.Maximum, (decimal)Analysis.outlier_range));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Analysis.using_butterworth_filter = rbButterworth.Checked;
            // The order box has no decimal places, so the cast keeps the whole number shown.
            Analysis.filter_order = (int)udOrder.Value;
            Analysis.filter_cutting_freq_ratio = (double)udCutOff.Value;
            Analysis.outlier_range = (double)udOutlierRange.Value;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.gbFilterType = new GroupBox();
            this.rbButterworth = new RadioButton();
            this.rbFIR = new RadioButton();
            this.lblOrder = new Label();
            this.udOrder = new NumericUpDown();
            this.lblCutOff = new Label();
            this.udCutOff = new NumericUpDown();
            this.lblOutlierRange = new Label();
            this.udOutlierRange = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.gbFilterType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udOrder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udCutOff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udOutlierRange)).BeginInit();
            this.SuspendLayout();
            // 
            // gbFilterType
            // 
            this.gbFilterType.Controls.Add(this.rbButterworth);
            this.gbFilterType.Controls.Add(this.rbFIR);
            this.gbFilterType.Location = new Point(12, 12);
            this.gbFilterType.Name = "gbFilterType";
            this.gbFilterType.Size = new Size(280, 70);
            this.gbFilterType.TabIndex = 0;
            this.gbFilterType.TabStop = false;
            this.gbFilterType.Text = "Low-pass filter";
            // 
            // rbButterworth
            // 
            this.rbButterworth.AutoSize = true;
            this.rbButterworth.Location = new Point(12, 20);
            this.rbButterworth.Name = "rbButterworth";
            this.rbButterworth.TabIndex = 0;
            this.rbButterworth.Text = "Butterworth";
            // 
            // rbFIR
            // 
            this.rbFIR.AutoSize = true;
            this.rbFIR.Location = new Point(12, 44);
            this.rbFIR.Name = "rbFIR";
            this.rbFIR.TabIndex = 1;
            this.rbFIR.Text = "FIR";
            // 
            // lblOrder
            // 
            this.lblOrder.AutoSize = true;
            this.lblOrder.Location = new Point(12, 96);
            this.lblOrder.Name = "lblOrder";
            this.lblOrder.Text = "Filter order";
            // 
            // udOrder
            // 
            this.udOrder.Location = new Point(192, 94);
            this.udOrder.Minimum = new decimal(1);
            this.udOrder.Maximum = new decimal(20);
            this.udOrder.Name = "udOrder";
            this.udOrder.Size = new Size(100, 20);
            this.udOrder.TabIndex = 1;
            // 
            // lblCutOff
            // 
            this.lblCutOff.AutoSize = true;
            this.lblCutOff.Location = new Point(12, 126);
            this.lblCutOff.Name = "lblCutOff";
            this.lblCutOff.Text = "Cut-off (fraction of Nyquist)";
            // 
            // udCutOff
            // 
            this.udCutOff.DecimalPlaces = 3;
            this.udCutOff.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.udCutOff.Location = new Point(192, 124);
            this.udCutOff.Minimum = new decimal(new int[] { 1, 0, 0, 196608 });
            this.udCutOff.Maximum = new decimal(1);
            this.udCutOff.Name = "udCutOff";
            this.udCutOff.Size = new Size(100, 20);
            this.udCutOff.TabIndex = 2;
            // 
            // lblOutlierRange
            // 
            this.lblOutlierRange.AutoSize = true;
            this.lblOutlierRange.Location = new Point(12, 156);
            this.lblOutlierRange.Name = "lblOutlierRange";
            this.lblOutlierRange.Text = "Outlier range (standard deviations)";
            // 
            // udOutlierRange
            // 
            this.udOutlierRange.DecimalPlaces = 1;
            this.udOutlierRange.Increment = new decimal(new int[] { 5, 0, 0, 65536 });
            this.udOutlierRange.Location = new Point(192, 154);
            this.udOutlierRange.Minimum = new decimal(new int[] { 1, 0, 0, 65536 });
            this.udOutlierRange.Maximum = new decimal(100);
            this.udOutlierRange.Name = "udOutlierRange";
            this.udOutlierRange.Size = new Size(100, 20);
            this.udOutlierRange.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(136, 192);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(217, 192);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // filter_options
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(304, 227);
            this.Controls.Add(this.gbFilterType);
            this.Controls.Add(this.lblOrder);
            this.Controls.Add(this.udOrder);
            this.Controls.Add(this.lblCutOff);
            this.Controls.Add(this.udCutOff);
            this.Controls.Add(this.lblOutlierRange);
            this.Controls.Add(this.udOutlierRange);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "filter_options";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Filter Options";
            this.gbFilterType.ResumeLayout(false);
            this.gbFilterType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udOrder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udCutOff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udOutlierRange)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
