// SHELL: declarations only, to be replaced by the real code.
namespace NSAirUpdate
{
    public partial class frmAirUpdate
    {
        public class AirUpdateInputArg { }
        public static class Constants { }
    }
}
