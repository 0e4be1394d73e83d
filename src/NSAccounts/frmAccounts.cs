// SHELL: declarations only, to be replaced by the real code.
using System.Windows.Forms;
namespace NSAccounts
{
    public class frmAccounts : Form
    {
        public class Account_C { }
    }
}
