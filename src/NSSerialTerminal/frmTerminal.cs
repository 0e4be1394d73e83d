// SHELL: declarations only, to be replaced by the real code.
using System.Windows.Forms;
namespace NSSerialTerminal
{
    public class frmTerminal : Form
    {
        public static class Constants { }
        public class LocalDB { }
        public class SerialTerminalInputArg { }
    }
}
