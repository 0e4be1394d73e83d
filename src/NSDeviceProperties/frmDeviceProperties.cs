// SHELL: declarations only, to be replaced by the real code.
using System.Windows.Forms;
namespace NSDeviceProperties
{
    public class frmDeviceProperties : Form
    {
        public class DevicePropertiesInputArg { }
    }
}
