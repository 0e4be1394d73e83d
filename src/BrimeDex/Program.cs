using System;
using System.Windows.Forms;
using NSDemoDisplay;

namespace BrimeDex
{
    static class Program
    {
        /// <summary>
        /// Entry point: opens the main window with the default input argument (an empty
        /// account, DemoDisplay_local_MODE) and runs the message loop until it closes.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmDemoDisplay(new frmDemoDisplay.DemoDisplayInputArg()));
        }
    }
}
