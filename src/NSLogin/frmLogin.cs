// SHELL: declarations only, to be replaced by the real code.
using System.Windows.Forms;
namespace NSLogin
{
    public class frmLogin : Form
    {
        public static class Variables { }
    }
}
