// SHELL: declarations only, to be replaced by the real code.
using System.Windows.Forms;
namespace NSRegistration
{
    public class frmRegistration : Form { }
}
