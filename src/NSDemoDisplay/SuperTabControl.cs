using System;
using System.Windows.Forms;

namespace NSDemoDisplay
{
    /// <summary>
    /// Tab control of the analysis panels (stcAnalysis, superTabSpectrumAnalysys); the code uses
    /// only the TabControl members, and result tabs are added and cleared at run time.
    /// </summary>
    public class SuperTabControl : TabControl
    {
        /// <summary>
        /// A page added gets its window at once, on the thread that adds it. The analysis
        /// workers reach the UI thread through the last page's InvokeRequired, which Mono
        /// answers from the thread that created the page's window (false while it has none, and
        /// the plot would then be built on the worker thread).
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (IsHandleCreated && !e.Control.IsHandleCreated)
            {
                IntPtr handle = e.Control.Handle;
            }
        }
    }
}
