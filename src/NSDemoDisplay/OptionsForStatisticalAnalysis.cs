/*
 * The dialog copies the four shared Analysis settings into its controls when it is built and
 * writes them back only when OK is pressed. Cancel, Esc or closing the window leaves Analysis
 * unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrimeDex;

namespace NSDemoDisplay
{
    /// <summary>
    /// Options of the Statistics tab, kept in BrimeDex.Analysis: outlier removal before the
    /// analysis, reuse of the streams already synchronized by a previous run, and the two output
    /// kinds of the dynamic comparative analysis (primary and secondary axis).
    /// </summary>
    public class OptionsForStatisticalAnalysis : Form
    {
        /// <summary>Output kinds of the dynamic comparative analysis run from 0 to 13.</summary>
        private const int MaxDynamicOutputKind = 13;

        private CheckBox chkbxRemoveOutliers;
        private CheckBox chkbxUseExistingSynchronizedStreams;
        private Label lblOutput1;
        private NumericUpDown udOutput1;
        private Label lblOutput2;
        private NumericUpDown udOutput2;
        private Button btnOK;
        private Button btnCancel;

        public OptionsForStatisticalAnalysis()
        {
            InitializeComponent();
            chkbxRemoveOutliers.Checked = Analysis.remove_outliers_before_analysys;
            chkbxUseExistingSynchronizedStreams.Checked = Analysis.use_existing_synchronized_streams_for_analysys;
            // Stored kinds are clamped to 0..13, the range of the up-down controls, because
            // NumericUpDown throws when Value falls outside Minimum..Maximum; a stored 20 shows as
            // 13, and -1 shows as 0.
            udOutput1.Value = Math.Max(0, Math.Min(MaxDynamicOutputKind, Analysis.timeseries_output_result1));
            udOutput2.Value = Math.Max(0, Math.Min(MaxDynamicOutputKind, Analysis.timeseries_output_result2));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Analysis.remove_outliers_before_analysys = chkbxRemoveOutliers.Checked;
            Analysis.use_existing_synchronized_streams_for_analysys = chkbxUseExistingSynchronizedStreams.Checked;
            // The shown value is saved, so a kind that was clamped on opening, such as 20, is
            // stored as 13 after OK.
            Analysis.timeseries_output_result1 = (int)udOutput1.Value;
            Analysis.timeseries_output_result2 = (int)udOutput2.Value;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// The Maximum set here on both up-down controls is the bound that the constructor's
        /// clamping relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkbxRemoveOutliers = new CheckBox();
            this.chkbxUseExistingSynchronizedStreams = new CheckBox();
            this.lblOutput1 = new Label();
            this.udOutput1 = new NumericUpDown();
            this.lblOutput2 = new Label();
            this.udOutput2 = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.udOutput1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udOutput2)).BeginInit();
            this.SuspendLayout();
            // 
            // chkbxRemoveOutliers
            // 
            this.chkbxRemoveOutliers.AutoSize = true;
            this.chkbxRemoveOutliers.Location = new Point(12, 12);
            this.chkbxRemoveOutliers.Name = "chkbxRemoveOutliers";
            this.chkbxRemoveOutliers.TabIndex = 0;
            this.chkbxRemoveOutliers.Text = "Remove outliers before analysis";
            // 
            // chkbxUseExistingSynchronizedStreams
            // 
            this.chkbxUseExistingSynchronizedStreams.AutoSize = true;
            this.chkbxUseExistingSynchronizedStreams.Location = new Point(12, 38);
            this.chkbxUseExistingSynchronizedStreams.Name = "chkbxUseExistingSynchronizedStreams";
            this.chkbxUseExistingSynchronizedStreams.TabIndex = 1;
            this.chkbxUseExistingSynchronizedStreams.Text = "Use the existing synchronized streams";
            // 
            // lblOutput1
            // 
            this.lblOutput1.AutoSize = true;
            this.lblOutput1.Location = new Point(12, 72);
            this.lblOutput1.Name = "lblOutput1";
            this.lblOutput1.Text = "Dynamic analysis output 1";
            // 
            // udOutput1
            // 
            this.udOutput1.Location = new Point(212, 70);
            this.udOutput1.Maximum = new decimal(MaxDynamicOutputKind);
            this.udOutput1.Name = "udOutput1";
            this.udOutput1.Size = new Size(80, 20);
            this.udOutput1.TabIndex = 2;
            // 
            // lblOutput2
            // 
            this.lblOutput2.AutoSize = true;
            this.lblOutput2.Location = new Point(12, 102);
            this.lblOutput2.Name = "lblOutput2";
            this.lblOutput2.Text = "Dynamic analysis output 2";
            // 
            // udOutput2
            // 
            this.udOutput2.Location = new Point(212, 100);
            this.udOutput2.Maximum = new decimal(MaxDynamicOutputKind);
            this.udOutput2.Name = "udOutput2";
            this.udOutput2.Size = new Size(80, 20);
            this.udOutput2.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(136, 138);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(217, 138);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // OptionsForStatisticalAnalysis
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(304, 173);
            this.Controls.Add(this.chkbxRemoveOutliers);
            this.Controls.Add(this.chkbxUseExistingSynchronizedStreams);
            this.Controls.Add(this.lblOutput1);
            this.Controls.Add(this.udOutput1);
            this.Controls.Add(this.lblOutput2);
            this.Controls.Add(this.udOutput2);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsForStatisticalAnalysis";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Statistical Analysis Options";
            ((System.ComponentModel.ISupportInitialize)(this.udOutput1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udOutput2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
