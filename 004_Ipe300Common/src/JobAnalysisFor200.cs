/*
 * Reads a whole binary file into memory and cuts fixed byte ranges out of it to fill read-only
 * string properties: an executable name, a version, a manufacturer, a part number and a source
 * text. The constructor stores the path and runs the parse at once, so every property is set by
 * the time construction returns.
 */
using System;
using System.Text;
using System.IO;

namespace Ipe300Common
{
    public class JobAnalysisFor200
    {
        private string _exe = "";
        private string _version = "";
        private string _source = "";
        private string _mfr;
        private string _partNumber;
        private string _filePath="";
        public string Exe
        {
            get
            {
                return _exe;
            }
        }
        public string Version
        {
            get
            {
                return _version;
            }
        }
        public string Source
        {
            get
            {
                return _source;
            }
        }
        public string FilePath
        {
            get
            {
                return _filePath;
            }
        }
        public string Mfr
        {
            get
            {
                return _mfr;
            }
        }
        public string PartNumber
        {
            get
            {
                return _partNumber;
            }
        }
        public JobAnalysisFor200(string filePath)
        {
            _filePath = filePath;
            analysis();
        }
        private bool analysis()
        {
            FileStream infile = new FileStream(_filePath, FileMode.OpenOrCreate, FileAccess.Read);
            byte[] temp = new byte[infile.Length];
            infile.Read(temp, 0, Convert.ToInt32(infile.Length));
            // For an empty file this returns early, so _mfr and _partNumber stay null while the
            // other fields stay empty. The constructor ignores the return value.
            if (temp.Length == 0)
            {
                infile.Close();
                return false;
            }
            char t;
            int i;
            // Each byte maps to one char. A non-empty file shorter than 568 bytes (418 + 150)
            // makes a later index go out of range and throw.
            for (i = 0; i < 32; i++)
            {
                t = Convert.ToChar(temp[0 + i]);
                _exe += t;
            }
            for (i = 0; i < 10; i++)
            {
                t = Convert.ToChar(temp[396+i]);
                _version += t;
            }
            for (i = 0; i < 32; i++)
            {
                t = Convert.ToChar(temp[324+i]);
                _mfr += t;
            }
            for (i = 0; i < 32; i++)
            {
                t = Convert.ToChar(temp[356 + i]);
                _partNumber += t;
            }
            // tempsrc starts zeroed, so += copies bytes 418–567 unchanged. They are then decoded
            // with Encoding.Default instead of one char per byte.
            byte[] tempsrc = new byte[150];
            int j = 0;
            for (i = 0; i < 150; i++)
            {
                t = Convert.ToChar(temp[418 + i]);
                tempsrc[j] += temp[418 + i];
                j++;
            }
            _source = Encoding.Default.GetString(tempsrc, 0, 150);
            // Trim strips '\0' padding only, at both ends; spaces are kept.
            _exe = _exe.Trim(new char[] { '\0' });
            _version = _version.Trim(new char[] { '\0' });
            _source = _source.Trim(new char[] { '\0' });
            _mfr = _mfr.Trim(new char[] { '\0' });
            _partNumber = _partNumber.Trim(new char[] { '\0' });
            infile.Close();
            return true;
        }
    }
}
