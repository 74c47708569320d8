using System;
using System.Collections.Generic;
using System.IO;
using DorreVex;

namespace Ipe300Common
{
    /// <summary>
    /// The run log of the programmer system (Log\ beside the exe). connectFile picks the file; every
    /// write appends lines. The header sections given to setHeader are written at the top of each
    /// new file. With the registry log setting (HKCU RegisterPath: Count, Length in MByte, Index)
    /// the log turns over Count files of Length MByte each; the INI switch LOG_FILENAME_DATE_TIME
    /// names the file by the date and time of connect instead. Before connectFile, lines go to the
    /// debug output only.
    /// </summary>
    public static class LogManager
    {
        private static readonly object _lock = new object();
        private static string _logFileName = null;
        private static string _name;
        private static bool _rotate;
        private static int _fileCount = 10;
        private static long _fileLength = 10L * 1024 * 1024;
        private static int _fileIndex = 0;
        private static SortedDictionary<HeaderType, List<string>> _headers = new SortedDictionary<HeaderType, List<string>>();

        public static string LogFileName
        {
            get { return _logFileName; }
        }

        public static string LogFolderPath
        {
            get { return Path.Combine(IpeInfo.ExePath, "Log"); }
        }

        private static int registryValue(string key, int defaultValue)
        {
            int value;
            object obj = RegistryManager.getCurrentUserValue(IpeInfo.RegisterPath, key);
            return int.TryParse(Convert.ToString(obj), out value) && value > 0 ? value : defaultValue;
        }

        private static bool dateTimeFileName()
        {
            Dictionary<int, bool> table = GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_ON_OFF;
            int key = (int)GConstants.PROGRAMMER_GENERAL_SETTINGS_INI_Function_ON_OFF_Arr.LOG_FILENAME_DATE_TIME;
            return table != null && table.ContainsKey(key) && table[key];
        }

        /// <param name="useRegistrySetting">false: one file per name, never turned over</param>
        public static void connectFile(string name, bool useRegistrySetting = true)
        {
            lock (_lock)
            {
                _name = name;
                if (!Directory.Exists(LogFolderPath)) Directory.CreateDirectory(LogFolderPath);

                _rotate = false;
                if (dateTimeFileName())
                    _logFileName = Path.Combine(LogFolderPath, string.Format("{0}_{1}.log", name, DateTime.Now.ToString("yyyyMMdd_HHmmss")));
                else if (useRegistrySetting)
                {
                    _rotate = true;
                    _fileCount = registryValue(RegistryManager.LogFileCount, 10);
                    _fileLength = registryValue(RegistryManager.LogFileLengthInMByte, 10) * 1024L * 1024L;
                    _fileIndex = registryValue(RegistryManager.LogFileIndex, 0) % _fileCount;
                    _logFileName = indexedFileName();
                }
                else
                    _logFileName = Path.Combine(LogFolderPath, name + ".log");
            }
        }

        private static string indexedFileName()
        {
            return Path.Combine(LogFolderPath, string.Format("{0}_{1}.log", _name, _fileIndex));
        }

        /// <summary>
        /// Moves to the next file of the ring when the current one is full; the new file starts
        /// empty with the headers.
        /// </summary>
        private static void turnOver()
        {
            if (!_rotate || !File.Exists(_logFileName) || new FileInfo(_logFileName).Length < _fileLength) return;

            _fileIndex = (_fileIndex + 1) % _fileCount;
            _logFileName = indexedFileName();
            File.Delete(_logFileName);
            if (RegistryManager.getCurrentUserValue(IpeInfo.RegisterPath, RegistryManager.LogFileIndex) is int)
                RegistryManager.setCurrentUserValue(IpeInfo.RegisterPath, RegistryManager.LogFileIndex, _fileIndex);
        }

        private static void append(IEnumerable<string> lines)
        {
            lock (_lock)
            {
                if (_logFileName == null)
                {
                    foreach (string line in lines) System.Diagnostics.Debug.WriteLine(line);
                    return;
                }
                try
                {
                    turnOver();
                    List<string> content = new List<string>();
                    if (!File.Exists(_logFileName) || new FileInfo(_logFileName).Length == 0)
                        foreach (List<string> header in _headers.Values) content.AddRange(header);
                    content.AddRange(lines);
                    File.AppendAllLines(_logFileName, content);
                }
                catch (IOException ex)
                {
                    ErrorManager.write(ex);
                }
            }
        }

        public static void write(string message)
        {
            append(new string[] { message });
        }

        public static void write(IEnumerable<string> messages)
        {
            append(new List<string>(messages));
        }

        public static void write(object message)
        {
            write(Convert.ToString(message));
        }

        /// <summary>
        /// Keeps the lines of one header section (replacing earlier lines of that section); they
        /// head every new log file, in HeaderType order.
        /// </summary>
        public static void setHeader(HeaderType type, List<string> content)
        {
            lock (_lock)
            {
                _headers[type] = new List<string>(content);
            }
        }

        private static string now()
        {
            return DateTime.Now.ToString("HH:mm:ss");
        }

        public static void sendCmdLog(string command)
        {
            write(string.Format("{0}\tSend Command : {1}", now(), command));
        }

        public static void receivedCmdLog(string command)
        {
            write(string.Format("{0}\tReceived Command : {1}", now(), command));
        }

        public static void functionLog(string functionName, int bankNumber)
        {
            write(string.Format("{0}\tM{1} {2} Start", now(), bankNumber, functionName));
        }

        private static List<string> resultLines(int bankNumber, string functionName, Dictionary<int, ProgramResult> results)
        {
            List<string> lines = new List<string>();
            lines.Add(string.Format("{0}\tM{1} {2} Result", now(), bankNumber, functionName));
            foreach (ProgramResult result in results.Values)
                lines.Add(string.Format("\t\tDUT{0} : {1}{2}", result.Dut, result.Result ? "PASS" : "FAIL",
                    result.SWBin == 0 ? "" : string.Format(" (Bin {0})", result.SWBin)));
            return lines;
        }

        public static void resultLog(int bankNumber, string functionName, Dictionary<int, ProgramResult> results, ProjectManager projectManager)
        {
            write(resultLines(bankNumber, functionName, results));
        }

        /// <summary>
        /// The end-of-function block: per-DUT results with their error codes, the pass and fail
        /// totals, the time spent, the enabled items (bit mask and names), the temperature, and the
        /// head counts with the heads whose count limit is watched.
        /// </summary>
        public static void totalResultLog(int bankNumber, string functionName, Dictionary<int, ProgramResult> results,
            Dictionary<int, int> errorCodeTable, ProjectManager projectManager, int totalPassCount, int totalFailCount,
            Dictionary<int, uint> headCount, ref TimeSpan elapsedTime, string enableItem, List<int> headCountLimitTable,
            double temperature, List<string> functionItemList)
        {
            List<string> lines = resultLines(bankNumber, functionName, results);
            foreach (KeyValuePair<int, int> error in errorCodeTable)
                lines.Add(string.Format("\t\tDUT{0} Error Code : {1}", error.Key, error.Value));
            lines.Add(string.Format("\t\tTotal Pass : {0}, Total Fail : {1}", totalPassCount, totalFailCount));
            lines.Add(string.Format("\t\tElapsed Time : {0}", elapsedTime));
            lines.Add(string.Format("\t\tEnable Item : 0x{0} ({1})", enableItem, string.Join(", ", functionItemList)));
            lines.Add(string.Format("\t\tTemperature : {0}", temperature));
            if (headCount != null)
                foreach (KeyValuePair<int, uint> count in headCount)
                    lines.Add(string.Format("\t\tHEAD{0} Count : {1}{2}", count.Key, count.Value,
                        headCountLimitTable.Contains(count.Key) ? " (limit)" : ""));
            write(lines);
        }

        public static void headCountLog(int bankNumber, string functionName, Dictionary<int, uint> headCount)
        {
            List<string> lines = new List<string>();
            lines.Add(string.Format("{0}\tM{1} {2} Head Count", now(), bankNumber, functionName));
            if (headCount != null)
                foreach (KeyValuePair<int, uint> count in headCount)
                    lines.Add(string.Format("\t\tHEAD{0} Count : {1}", count.Key, count.Value));
            write(lines);
        }

        public static void checkLcuIDResultLog(int bankNumber, string itemName, Dictionary<int, bool> result, Dictionary<int, int> errorCodeTable)
        {
            List<string> lines = new List<string>();
            lines.Add(string.Format("{0}\tM{1} {2} Check LCU ID", now(), bankNumber, itemName));
            foreach (KeyValuePair<int, bool> head in result)
                lines.Add(string.Format("\t\tHEAD{0} : {1}{2}", head.Key, head.Value ? "PASS" : "FAIL",
                    errorCodeTable.ContainsKey(head.Key) ? string.Format(" (Error Code {0})", errorCodeTable[head.Key]) : ""));
            write(lines);
        }

        public static void systemErrorLog(string message)
        {
            write(string.Format("{0}\tSystem Error : {1}", now(), message));
        }

        public static void systemErrorLog(string message, List<string> data)
        {
            List<string> lines = new List<string>();
            lines.Add(string.Format("{0}\tSystem Error : {1}", now(), message));
            foreach (string line in data) lines.Add("\t\t" + line);
            write(lines);
        }
    }
}
