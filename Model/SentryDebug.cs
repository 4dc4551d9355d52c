using System;
using System.IO;

namespace Model
{
    /// <summary>
    /// The program's debug lines. Each line goes to standard error, to the debug log file once
    /// EnableLogFile has been called, and to every LineWritten listener (the Debug tab).
    /// </summary>
    public static class SentryDebug
    {
        private static readonly object Lock = new object();
        private static string _logFile;

        public static event Action<string> LineWritten;

        public static string LogFilePath
        {
            get { return _logFile; }
        }

        public static void EnableLogFile()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ValsaVex");
            Directory.CreateDirectory(folder);
            _logFile = Path.Combine(folder, "Debug.log");
        }

        public static void WriteLine(string text)
        {
            string line = DateTime.Now.ToString("HH:mm:ss.fff") + " " + text;
            lock (Lock)
            {
                Console.Error.WriteLine(line);
                if (_logFile != null)
                {
                    File.AppendAllText(_logFile, line + Environment.NewLine);
                }
            }
            var handler = LineWritten;
            if (handler != null)
            {
                handler(line);
            }
        }

        public static void WriteException(Exception e)
        {
            WriteLine("Exception: " + e);
        }
    }
}
