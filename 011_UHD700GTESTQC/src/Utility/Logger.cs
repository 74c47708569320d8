/*
 * Appends timestamped messages to one log file per calendar day, kept in a Log folder under the
 * current directory, and echoes each message to debug output. A single private static instance
 * exists only so its constructor runs once. That constructor creates the folder and the lock
 * object before any Write call can use them. Write picks the day's file name, then appends one
 * line under the lock.
 */
using System;
using System.Linq;
using System.IO;
using System.Diagnostics;

namespace Utility
{
    /// <summary>
    /// 轻量级日志记录工具类
    /// </summary>
    public sealed class Logger
    {
        /// <summary>  
        /// Logger constructor
        /// </summary>  
        Logger()
        {           
            // Without the folder, the FileStream opened in Write would fail on the first message.
            if (!Directory.Exists(_dirLog))
            {
                Directory.CreateDirectory(_dirLog);
            }

            _thisLock = new Object();
        }

        /// <summary>
        /// 日志对象
        /// </summary>
        public class Log
        {
            /// <summary>
            /// 日志信息
            /// </summary>
            public string Message { get; set; }
            /// <summary>
            /// 日志记录时间
            /// </summary>
            public string LogTime { get; set; }

            /// <summary>
            /// 日志记录
            /// </summary>
            /// <param name="message">日志信息</param>
            public Log(string message)
            {
                Message = message;
                // This is a 12-hour clock with an AM/PM marker, e.g. 02:05:09.123 PM. It holds no
                // date because the file name carries the date.
                LogTime = DateTime.Now.ToString("hh:mm:ss.fff tt");
            }
        }
        
        static string _dirLog = Environment.CurrentDirectory + @"\Log\";
        static string _fileName;
        static DateTime _logDateTime;
        static Object _thisLock;
        /// <summary>
        /// Static fields initialize in textual order, so _dirLog is already set when this
        /// constructor runs, and _thisLock exists before any Write.
        /// </summary>
        static readonly Logger _instance = new Logger();

        /// <summary>
        /// 轻量级日志记录
        /// </summary>
        /// <param name="message">日志信息</param>
        public static void Write(string message)
        {
            Log log = new Log(message);

            // 日期不同则重新保存至新文件
            if (DateTime.Now.Date != _logDateTime.Date)
            {
                _logDateTime = DateTime.Now;
                _fileName = _dirLog + "_" + _logDateTime.ToString("yyyy-MM-dd") + ".log";
            }

            lock (_thisLock)
            {
                // FileMode.Append creates a missing file and writes at its end. Disposing the
                // stream closes the file after each message.
                using (FileStream fs = new FileStream(_fileName, FileMode.Append, FileAccess.Write, FileShare.Write))
                {
                    StreamWriter swToSaveData = new StreamWriter(fs);
                    swToSaveData.AutoFlush = true;
                    swToSaveData.WriteLine("{0} : {1}", log.LogTime, log.Message);
                }
            }

            Debug.WriteLine(log.Message);
        }
    }

}
