/*
 * Holds server connection and display settings, and builds the expected config.json path from the
 * current working directory when an instance is constructed.
 */
namespace BrimeDex
{
    public class BrimeDexConfiguration
    {
        public string ServerURI { get; set; }
        public string ServerPort { get; set; }
        public string ServerUsername { get; set; }
        public string ServerPassword { get; set; }
        public int TableType { get; set; }
        public int MaxPointsDisplayed { get; set; }
        public string configurationFileFullPath;
        public BrimeDexConfiguration()
        {
            // Resolved once at construction with Windows backslash separators, so later changes to
            // the working directory are not reflected here.
            configurationFileFullPath = System.IO.Directory.GetCurrentDirectory() + "\\Config\\config.json";
        }

        public static class Constants
        {
            public const string configurationFileName = "config.json";
        } 
    }
}
