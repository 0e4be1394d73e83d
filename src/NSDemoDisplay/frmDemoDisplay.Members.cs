// SHELL: declarations only, to be replaced by the real code.
namespace NSDemoDisplay
{
    public partial class frmDemoDisplay
    {
        public static partial class Constants
        {
            public enum OPERATION_MODES { REMOTE_MODE, MAIN_STATION_MODE }
        }
    }
}
