// Stand-in for the maker's helper library HZQR.Common (no registry serves it): a text log. Each line
// goes to LOGDIR/NAME.log, LOGDIR the setting "LogPath" or the folder Log under the application's
// base directory, NAME the file name the caller gives or the day (yyyyMMdd).
using System;
using System.Configuration;
using System.IO;
using System.Text;

namespace HZQR.Common
{
    public class LogUtil
    {
        private static readonly object Gate = new object();

        public static string LogDirectory
        {
            get
            {
                string path = ConfigurationManager.AppSettings["LogPath"];
                return string.IsNullOrWhiteSpace(path) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log") : path;
            }
        }

        public static void WriteLog(string message)
        {
            WriteLog(null, message, "");
        }

        /// <summary>Writes the message, and the exception with its stack when there is one, to the log file fileName (the day's file when empty).</summary>
        public static void WriteLog(Exception ex, string message = "", string fileName = "")
        {
            var text = new StringBuilder();
            text.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")).Append(' ');
            if (!string.IsNullOrEmpty(message)) text.Append(message);
            if (ex != null) text.Append(string.IsNullOrEmpty(message) ? "" : Environment.NewLine).Append(ex);
            string name = string.IsNullOrWhiteSpace(fileName) ? DateTime.Now.ToString("yyyyMMdd") : fileName.Trim();
            foreach (char c in Path.GetInvalidFileNameChars()) name = name.Replace(c, '_');
            try
            {
                lock (Gate)
                {
                    Directory.CreateDirectory(LogDirectory);
                    File.AppendAllText(Path.Combine(LogDirectory, name + ".log"), text.Append(Environment.NewLine).ToString(), Encoding.UTF8);
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
        }
    }
}
