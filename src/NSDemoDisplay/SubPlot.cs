using System.Drawing;
using System.Windows.Forms;

namespace NSDemoDisplay
{
    /// <summary>
    /// MDI container window that holds the charts popped out of the main window with the
    /// Subplot button; each chart lives in its own child window.
    /// </summary>
    public class SubPlot : Form
    {
        public SubPlot()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SubPlot
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1000, 700);
            this.IsMdiContainer = true;
            this.Name = "SubPlot";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Sub Plots";
            this.ResumeLayout(false);
        }
    }
}
