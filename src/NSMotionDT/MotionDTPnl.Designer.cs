namespace NSMotionDT
{
    partial class MotionDTPnl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pnlBackground = new System.Windows.Forms.Panel();
            this.txtDeviceName = new System.Windows.Forms.RichTextBox();
            this.txtLastDetectionOrActuationTime = new System.Windows.Forms.RichTextBox();
            this.txtVolt = new System.Windows.Forms.RichTextBox();
            this.txtTemp2 = new System.Windows.Forms.RichTextBox();
            this.txtTemp1 = new System.Windows.Forms.RichTextBox();
            this.txtDeviceID = new System.Windows.Forms.RichTextBox();
            this.txtDeviceType = new System.Windows.Forms.RichTextBox();
            this.pnlBackground.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBackground
            // 
            this.pnlBackground.BackColor = System.Drawing.Color.LightGray;
            this.pnlBackground.Controls.Add(this.txtDeviceType);
            this.pnlBackground.Controls.Add(this.txtDeviceName);
            this.pnlBackground.Controls.Add(this.txtLastDetectionOrActuationTime);
            this.pnlBackground.Controls.Add(this.txtVolt);
            this.pnlBackground.Controls.Add(this.txtTemp2);
            this.pnlBackground.Controls.Add(this.txtTemp1);
            this.pnlBackground.Controls.Add(this.txtDeviceID);
            this.pnlBackground.Location = new System.Drawing.Point(2, 1);
            this.pnlBackground.Name = "pnlBackground";
            this.pnlBackground.Size = new System.Drawing.Size(151, 150);
            this.pnlBackground.TabIndex = 3;
            this.pnlBackground.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pnlBackground_MouseDoubleClick);
            // 
            // txtDeviceName
            // 
            this.txtDeviceName.BackColor = System.Drawing.SystemColors.MenuBar;
            this.txtDeviceName.ForeColor = System.Drawing.SystemColors.ScrollBar;
            this.txtDeviceName.Location = new System.Drawing.Point(10, 34);
            this.txtDeviceName.Name = "txtDeviceName";
            this.txtDeviceName.Size = new System.Drawing.Size(132, 22);
            this.txtDeviceName.TabIndex = 16;
            this.txtDeviceName.Text = "Name";
            // 
            // txtLastDetectionOrActuationTime
            // 
            this.txtLastDetectionOrActuationTime.BackColor = System.Drawing.SystemColors.MenuBar;
            this.txtLastDetectionOrActuationTime.ForeColor = System.Drawing.SystemColors.ScrollBar;
            this.txtLastDetectionOrActuationTime.Location = new System.Drawing.Point(10, 120);
            this.txtLastDetectionOrActuationTime.Name = "txtLastDetectionOrActuationTime";
            this.txtLastDetectionOrActuationTime.Size = new System.Drawing.Size(132, 22);
            this.txtLastDetectionOrActuationTime.TabIndex = 15;
            this.txtLastDetectionOrActuationTime.Text = "Last Detection Time";
            // 
            // txtVolt
            // 
            this.txtVolt.BackColor = System.Drawing.SystemColors.MenuBar;
            this.txtVolt.ForeColor = System.Drawing.SystemColors.ScrollBar;
            this.txtVolt.Location = new System.Drawing.Point(102, 93);
            this.txtVolt.Name = "txtVolt";
            this.txtVolt.Size = new System.Drawing.Size(40, 22);
            this.txtVolt.TabIndex = 14;
            this.txtVolt.Text = "Volt";
            this.txtVolt.WordWrap = false;
            // 
            // txtTemp2
            // 
            this.txtTemp2.BackColor = System.Drawing.SystemColors.MenuBar;
            this.txtTemp2.ForeColor = System.Drawing.SystemColors.ScrollBar;
            this.txtTemp2.Location = new System.Drawing.Point(56, 93);
            this.txtTemp2.Name = "txtTemp2";
            this.txtTemp2.Size = new System.Drawing.Size(40, 22);
            this.txtTemp2.TabIndex = 13;
            this.txtTemp2.Text = "Temp2";
            this.txtTemp2.WordWrap = false;
            // 
            // txtTemp1
            // 
            this.txtTemp1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.txtTemp1.ForeColor = System.Drawing.SystemColors.ScrollBar;
            this.txtTemp1.Location = new System.Drawing.Point(10, 93);
            this.txtTemp1.Name = "txtTemp1";
            this.txtTemp1.ReadOnly = true;
            this.txtTemp1.Size = new System.Drawing.Size(40, 22);
            this.txtTemp1.TabIndex = 12;
            this.txtTemp1.Text = "Temp1";
            this.txtTemp1.WordWrap = false;
            // 
            // txtDeviceID
            // 
            this.txtDeviceID.BackColor = System.Drawing.SystemColors.MenuBar;
            this.txtDeviceID.ForeColor = System.Drawing.SystemColors.ScrollBar;
            this.txtDeviceID.Location = new System.Drawing.Point(10, 6);
            this.txtDeviceID.Name = "txtDeviceID";
            this.txtDeviceID.Size = new System.Drawing.Size(132, 22);
            this.txtDeviceID.TabIndex = 11;
            this.txtDeviceID.Text = "Device ID";
            // 
            // txtDeviceType
            // 
            this.txtDeviceType.BackColor = System.Drawing.SystemColors.MenuBar;
            this.txtDeviceType.ForeColor = System.Drawing.SystemColors.ScrollBar;
            this.txtDeviceType.Location = new System.Drawing.Point(9, 64);
            this.txtDeviceType.Name = "txtDeviceType";
            this.txtDeviceType.Size = new System.Drawing.Size(132, 22);
            this.txtDeviceType.TabIndex = 17;
            this.txtDeviceType.Text = "Type";
            // 
            // MotionDTPnl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlBackground);
            this.Name = "MotionDTPnl";
            this.Size = new System.Drawing.Size(157, 154);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.pnlBackground_MouseDoubleClick);
            this.pnlBackground.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlBackground;
        private System.Windows.Forms.RichTextBox txtDeviceID;
        private System.Windows.Forms.RichTextBox txtLastDetectionOrActuationTime;
        private System.Windows.Forms.RichTextBox txtVolt;
        private System.Windows.Forms.RichTextBox txtTemp2;
        private System.Windows.Forms.RichTextBox txtTemp1;
        private System.Windows.Forms.RichTextBox txtDeviceName;
        private System.Windows.Forms.RichTextBox txtDeviceType;
    }
}
