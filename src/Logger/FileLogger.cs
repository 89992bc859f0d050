/*
 * Appends lines to a log file in a log folder under OutputPath, writing only between OpenLog and
 * CloseLog; messages logged while closed are dropped.
 */
using System.IO;
using EasyTest;

namespace EasyTest.Logger
{
    public class FileLogger : ILogger
    {
        private StreamWriter sw;
        /// <summary>
        /// Only OpenLog reads this, so a change takes effect at the next open and not on a file
        /// already open.
        /// </summary>
        public string OutputPath = Directory.GetCurrentDirectory();

        public void OpenLog()
        {
            string path = string.Format("{0}\\log", OutputPath);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            string filename = string.Format(@"{0}\filelogger.log", path);

            sw = new StreamWriter(filename, true);
            sw.AutoFlush = true;
        }

        public void CloseLog()
        {
            if (sw != null)
            {
                sw.Close();
                sw.Dispose();
                sw = null;
            }
        }

        public void Log(string message)
        {
            if (sw != null)
                sw.WriteLine(message);
        }
    }
}
