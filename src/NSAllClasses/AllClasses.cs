// SHELL: declarations only, to be replaced by the real code.
using System;
namespace NSAllClasses
{
    public class AllClasses
    {
        public static class Constants { }
        public class DeviceClass { }
        public class DeviceDataClass { }
        public class DeviceStausSummary { }
        public class InfoClass { }
        public class InfoListClass { }
        public static class QuantityBank { }
        public class QuantityDataStream { }
        public class QuantityInfo { }
        public class SensorList { }
        public class SyncDataExportInfo { }
        public class ValidatedDateTime { }
    }
}
