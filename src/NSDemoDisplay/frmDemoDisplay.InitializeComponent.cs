// SHELL: declarations only, to be replaced by the real code.
namespace NSDemoDisplay
{
    public partial class frmDemoDisplay
    {
    }
}
