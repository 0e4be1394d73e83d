using System.Windows.Forms;

namespace NSDemoDisplay
{
    /// <summary>
    /// Tab control of the analysis panels (stcAnalysis, superTabSpectrumAnalysys); the code uses
    /// only the TabControl members, and result tabs are added and cleared at run time.
    /// </summary>
    public class SuperTabControl : TabControl
    {
    }
}
