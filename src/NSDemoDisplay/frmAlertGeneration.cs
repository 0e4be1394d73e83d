// SHELL: declarations only, to be replaced by the real code.
using System.Windows.Forms;
namespace NSDemoDisplay
{
    public class frmAlertGeneration : Form
    {
        public class AlertGenerationParameters { }
    }
}
