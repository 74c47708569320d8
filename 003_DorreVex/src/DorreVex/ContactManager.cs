/*
 * Writes per-pin contact-check results for one bank as fixed-width text tables under
 * <root>\Contact\M<bank>\. The caller runs initialize once to create the folders and clear earlier
 * pass logs. It then sets ProgramDutList, the DUT numbers whose failures get logged, and passes
 * ContactResult objects to one of the logResult overloads. Both overloads append to a file chosen
 * by pass or fail, and write a header only when that file is new. Both turn raw ADC counts into
 * volts through transferADCtoVoltage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DorreVex
{
    public class ContactManager
    {
        private int _bankNumber;
        private int _maxDutCount;
        private string _contactFolderPath;

        /// <summary>
        /// Built on each read from the root and the bank number: a root of "base" and bank 2 give
        /// "base\Contact\M2\". The path always ends in a backslash, so a file name can be appended
        /// straight to it.
        /// </summary>
        public string BankFolderPath { get { return string.Format(@"{0}M{1}\", _contactFolderPath, _bankNumber); }  }

        private List<bool[]> _ioList;
        public List<bool[]> IOList { get { return _ioList; } set { _ioList = value; } }

        private List<int[]> _dutNumberList;
        public List<int[]> DutNumberList { get { return _dutNumberList; } set { _dutNumberList = value; } }

        /// <summary>
        /// Starts empty, so until the setter is called neither overload logs any failure; only the
        /// setter is public.
        /// </summary>
        private List<int> _programDutList = new List<int>();
        public List<int> ProgramDutList { set { _programDutList = value; } }

        public ContactManager(int bankNumber,int maxDutCount,string contactFolderPath)
        {
            _bankNumber = bankNumber;
            _maxDutCount = maxDutCount;
            // The root keeps a trailing backslash so BankFolderPath can place "M<bank>" straight
            // after it.
            _contactFolderPath = contactFolderPath + @"\Contact\";
        }

        public void initialize()
        {
            // Creates the contact root before the bank folder that sits below it.
            if(!Directory.Exists(_contactFolderPath))
                Directory.CreateDirectory(_contactFolderPath);

            if (!Directory.Exists(BankFolderPath))
            { Directory.CreateDirectory(BankFolderPath); }
            else
            {
                string[] stringArray = Directory.GetFiles(BankFolderPath);
                // Removes files left from an earlier run, except those whose path contains
                // "Error". Dated error logs therefore build up across runs, while pass logs start
                // again from empty.
                foreach (string file in stringArray)
                { if (!file.Contains("Error"))File.Delete(file); }
            }
        }

        public void logResult(ContactResult result)
        {
            string fileName;
            // A passing result goes to Dut<n>.txt for any DUT. A failing one goes to a per-day
            // Dut<n>Error<yyyy-MM-dd>.txt only when the DUT is in _programDutList, and is dropped
            // otherwise.
            if (result.Result)
                fileName = string.Format(@"{0}Dut{1}.txt", BankFolderPath, result.DutNumber);
            else if (!result.Result && _programDutList.Contains(result.DutNumber))
                fileName = string.Format(@"{0}Dut{1}Error{2}.txt", BankFolderPath, result.DutNumber,DateTime.Now.ToString("yyyy-MM-dd"));
            else
                return;

            // Checked before the StreamWriter opens, because opening in append mode creates the
            // file and would hide that it is new.
            bool firstTime = !File.Exists(fileName);
            StreamWriter sw = new StreamWriter(fileName, true);
            if (firstTime)
            {
                // Header cells, like the data cells, are padded to 20 characters so the columns
                // line up.
                sw.Write("Pin".PadRight(20));
                sw.Write("Standard value ".PadRight(20));
                sw.Write("Compare value".PadRight(20));
                sw.Write("Low limit".PadRight(20));
                sw.Write("High limit".PadRight(20));
                sw.Write("Measure value".PadRight(20));
                sw.Write("Result".PadRight(20));
                sw.Write("Description".PadRight(20));
                sw.WriteLine();
            }
            string logContent = string.Empty;
            // Pin 7 is written as "007". Each ADC count becomes volts with at most three decimals,
            // so a count of 2048 gives "2.5".
            logContent += result.PinNumber.ToString("D3").PadRight(20);
            logContent += transferADCtoVoltage(result.StandardValue).ToString("0.###").PadRight(20);
            logContent += transferADCtoVoltage(result.CompareValue).ToString("0.###").PadRight(20);
            logContent += transferADCtoVoltage(result.LowLimitValue).ToString("0.###").PadRight(20);
            logContent += transferADCtoVoltage(result.HighLimitValue).ToString("0.###").PadRight(20);
            logContent += transferADCtoVoltage(result.MeasureValue).ToString("0.###").PadRight(20);
            logContent += result.Result.ToString().PadRight(20);
            // For error files the timestamp is appended to the caller's ContactResult.Description
            // itself, not only to the written line.
            if(fileName.Contains("Error")) result.Description += DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            logContent += result.Description;
            sw.WriteLine(logContent);
            sw.Flush();
            sw.Close();
        }

        public void logResult(List<ContactResult> result)
        {
            string fileName;
            // One failing DUT from _programDutList sends the whole batch to the dated AllDutError
            // file; otherwise the batch goes to AllDut.txt.
            if (result.Any(x => !x.Result && _programDutList.Contains(x.DutNumber)))
                fileName = string.Format(@"{0}AllDutError{1}.txt", BankFolderPath,DateTime.Now.ToString("yyyy-MM-dd"));
            else
                fileName = string.Format(@"{0}AllDut.txt", BankFolderPath);
            bool firstTime = !File.Exists(fileName);
            StreamWriter sw = new StreamWriter(fileName, true);
            if (firstTime)
            {
                sw.Write("Pin".PadRight(20));
                sw.Write("Standard value ".PadRight(20));
                sw.Write("Compare value".PadRight(20));
                sw.Write("Low limit".PadRight(20));
                sw.Write("High limit".PadRight(20));
                sw.Write("Measure value".PadRight(20));
                sw.Write("Result".PadRight(20));
                sw.Write("Description".PadRight(20));
                sw.WriteLine();
            }
            foreach (ContactResult contacyResult in result)
            {
                // Rows are written only for DUTs in _programDutList, passes included. With an
                // empty list the file receives at most the header.
                if (!_programDutList.Contains(contacyResult.DutNumber))
                    continue;
                string logContent = string.Empty;
                logContent += contacyResult.PinNumber.ToString("D3").PadRight(20);
                logContent += transferADCtoVoltage(contacyResult.StandardValue).ToString("0.###").PadRight(20);
                logContent += transferADCtoVoltage(contacyResult.CompareValue).ToString("0.###").PadRight(20);
                logContent += transferADCtoVoltage(contacyResult.LowLimitValue).ToString("0.###").PadRight(20);
                logContent += transferADCtoVoltage(contacyResult.HighLimitValue).ToString("0.###").PadRight(20);
                logContent += transferADCtoVoltage(contacyResult.MeasureValue).ToString("0.###").PadRight(20);
                logContent += contacyResult.Result.ToString().PadRight(20);
                // As in the single-result overload, the timestamp is added to each result object's
                // own Description.
                if (fileName.Contains("Error"))
                {
                    contacyResult.Description += DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                logContent += contacyResult.Description;
                sw.WriteLine(logContent);
            }
            sw.Flush();
            sw.Close();
        }

        /// <summary>
        /// Scales a count linearly as count × 5 / 4096, so 0 gives 0, 2048 gives 2.5 and 4095 gives
        /// about 4.999.
        /// </summary>
        public float transferADCtoVoltage(ushort adcValue)
        { return (float)((adcValue) * 5.0) / 4096f; }
    }
    /// <summary>
    /// Holds one pin's contact measurement for one DUT. The value fields carry raw counts, which
    /// ContactManager converts to volts only when logging.
    /// </summary>
    public class ContactResult
    {
        private int _dut;
        private int _pin;
        private ushort _standardValue;
        private ushort _compareValue;
        private ushort _lowlimitValue;
        private ushort _highLimitValue;
        private ushort _measureValue;
        private bool _result;

        private string _descriptoin;
        public int DutNumber { get { return _dut; } set { _dut = value; } }
        public int PinNumber { get { return _pin; } set { _pin = value; } }
        public ushort StandardValue { get { return _standardValue; } set { _standardValue = value; } }
        public ushort CompareValue { get { return _compareValue; } set { _compareValue = value; } }
        public ushort LowLimitValue { get { return _lowlimitValue; } set { _lowlimitValue = value; } }
        public ushort HighLimitValue { get { return _highLimitValue; } set { _highLimitValue = value; } }
        public ushort MeasureValue { get { return _measureValue; } set { _measureValue = value; } }
        public bool Result { get { return _result; } set { _result = value; } }
        public string Description { get { return _descriptoin; } set { _descriptoin = value; } }

        public ContactResult() { }
    }
}
