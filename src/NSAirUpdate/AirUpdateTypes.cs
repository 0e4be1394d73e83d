// SHELL: declarations only, to be replaced by the real code.
namespace NSAirUpdate
{
    public class AirUpdateDiagnostic { }
    public class AirUpdateSenSpot { }
    public class AirUpdateSylaTra { }
    public class EnhancedDeviceTestArg { }
    public class HighPerfVibMKKArg { }
    public enum LogMsgType { }
    public class MyrtfString { }
}
