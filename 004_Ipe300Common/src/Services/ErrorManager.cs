using System;
using System.IO;

namespace Ipe300Common
{
    /// <summary>
    /// One title and one message for ErrorManager.info.
    /// </summary>
    public class LogInfo
    {
        private string _title;
        private string _message;

        public LogInfo(string title, string message)
        {
            _title = title;
            _message = message;
        }

        public string Title { get { return _title; } }
        public string Message { get { return _message; } }
    }

    /// <summary>
    /// The error log of a program: connect names the file (ErrorLog\name.log beside the exe), and
    /// every write appends one time-stamped line. Before connect, writes go to the debug output
    /// only. assert and fail only log, they never stop the program.
    /// </summary>
    public static class ErrorManager
    {
        private static readonly object _lock = new object();
        private static string _filePath = null;

        public static void connect(string name)
        {
            string folder = Path.Combine(IpeInfo.ExePath, "ErrorLog");
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            _filePath = Path.Combine(folder, name + ".log");
            write("----- {0} connected -----", name);
        }

        public static void write(string message)
        {
            string line = string.Format("{0}\t{1}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"), message);
            System.Diagnostics.Debug.WriteLine(line);
            if (_filePath == null) return;
            lock (_lock)
            {
                try { File.AppendAllText(_filePath, line + Environment.NewLine); }
                catch (IOException) { }
            }
        }

        public static void write(string format, params string[] args)
        {
            write(string.Format(format, args));
        }

        public static void write(object sender, string message)
        {
            write(string.Format("[{0}] {1}", sender, message));
        }

        public static void write(Exception exception)
        {
            write(exception.ToString());
        }

        public static void assert(bool condition, string message)
        {
            if (!condition)
                write("ASSERT : " + message + Environment.NewLine + Environment.StackTrace);
        }

        public static void assert(bool condition, string format, params object[] args)
        {
            if (!condition)
                assert(false, string.Format(format, args));
        }

        public static void fail(string message)
        {
            write("FAIL : " + message);
        }

        public static void info(LogInfo info)
        {
            write(string.Format("INFO : [{0}] {1}", info.Title, info.Message));
        }
    }
}
