/*
 * Appends timestamped exception records to a per-day log file under Error_Log. The constructor
 * sets the shared static paths in Variables that logging reads, so construct an instance first;
 * each construction overwrites them for all callers.
 */
using System;
using System.IO;

namespace BrimeDex
{
    public class MyErrorLog
    {
        public MyErrorLog()
        {
            Variables.CurrentDirPath = Directory.GetCurrentDirectory() + "\\Error_Log";
            // The date is taken once here, so later entries stay in this day's file.
            Variables.log_name = "Log_" + DateTime.Now.ToString("MM-dd-yyyy");
            Variables.file_name = Variables.CurrentDirPath + "\\" + Variables.log_name;
        }

        public void log_error_to_local_file(Exception er, string log_from_where = "")
        {
            if (!Directory.Exists(Variables.CurrentDirPath))
            {
                Directory.CreateDirectory(Variables.CurrentDirPath);
            }
            try
            {
                // AppendText creates the file if it is missing; any exception while writing is
                // swallowed by the empty catch.
                using (StreamWriter w = File.AppendText(Variables.file_name))
                {
                    w.WriteLine(DateTime.Now.ToString("MM-dd-yyyy HH:mm:ss") + " | " + log_from_where + " | " + er.ToString());
                }
            }
            catch
            {
            }
        }

        public static class Variables
        {
            public static string CurrentDirPath;
            public static string log_name;
            public static string file_name;
        }
    }
}
