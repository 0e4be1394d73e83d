namespace NSSoftwareProfile
{
    /// <summary>
    /// The build profile: which data sources are locked, whether the build is the
    /// motion-detection-only edition, and the sensor count of the demo edition.
    /// </summary>
    public static class SoftwareProfile
    {
        public static class Constants
        {
            /// <summary>
            /// The full build: all views, not only the motion-detection board.
            /// </summary>
            public const bool OnlyMotionDetection = false;

            /// <summary>
            /// No data source is locked in the full build.
            /// </summary>
            public const bool LockDataSourceLive = false;
            public const bool LockDataSourceRemote = false;
            public const bool LockDataSourceLocal = false;

            /// <summary>
            /// Number of sensors heard up to which the demo cap stays in force; the same as the
            /// demo display cap (frmDemoDisplay.Constants.MaxSensorNumToBeShownDemoDisplay).
            /// </summary>
            public const uint MaxSensorNumToBeShownInDemoVersion = 150;
        }
    }
}
