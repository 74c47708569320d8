/*
 * Keeps the list of ModuleBufferInfo buffers plus a few flags, and saves or loads the whole object
 * as UTF-8 XML at the _filePath inherited from BufferSetting. Callers manage the list by buffer
 * name: addBuffer refuses a name already present, while editBuffer, getBufferInfo and
 * containsBuffer find names by a linear scan and take the first match. save and load report
 * failure by returning false and writing the exception message to the debug output, rather than
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;

namespace DorreVex
{
    [Serializable()]
    public class ModuleBufferSetting : BufferSetting
    {
        /// <summary>
        /// A BindingList raises change notifications for bound views; XmlSerializer writes it
        /// through the public BufferInfoList property.
        /// </summary>
        private BindingList<ModuleBufferInfo> _bufferInfoList = new BindingList<ModuleBufferInfo>();

        private bool _combineFromMultipleFiles = true;

        // User Data fill to buffer
        private bool _userDataFillBufferSize = true;

        // Copy Master Buffer CS to targets , Default value is true
        private bool _copyMasterCalculateChecksum = true;

        public BindingList<ModuleBufferInfo> BufferInfoList
        {
            get { return _bufferInfoList; }
            set { _bufferInfoList = value; }
        }

        public bool CombineFromMultipleFiles
        {
            get { return _combineFromMultipleFiles; }
            set { _combineFromMultipleFiles = value; }
        }

        public bool UserDataFillBufferSize
        {
            get { return _userDataFillBufferSize; }
            set { _userDataFillBufferSize = value; }
        }

        public override bool CopyMasterCalculateChecksum
        {
            get { return _copyMasterCalculateChecksum; }
            set { _copyMasterCalculateChecksum = value; }
        }

        /// <summary>
        /// XmlSerializer writes every public read/write property of this object, so the flags and
        /// BufferInfoList all go to disk; FileMode.Create truncates an existing file before
        /// writing.
        /// </summary>
        public override bool save()
        {
            try
            {
                System.Diagnostics.Debug.WriteLine(String.Format("Begin save ModuleBufferSetting : {0}", _filePath));

                XmlSerializer mySerializer = new XmlSerializer(typeof(ModuleBufferSetting));

                FileStream myFileStream = new FileStream(_filePath, FileMode.Create, FileAccess.Write);

                StreamWriter myStreamWriter = new StreamWriter(myFileStream, Encoding.UTF8);

                mySerializer.Serialize(myStreamWriter, this);

                myFileStream.Flush(true);

                myStreamWriter.Flush();
                myStreamWriter.Close();
                myFileStream.Close();

                System.Diagnostics.Debug.WriteLine("End save ModuleBufferSetting");

                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return false;
            }
        } // save()

        /// <summary>
        /// A missing file is not an error: nothing changes and true is returned. From the loaded
        /// object only CombineFromMultipleFiles and the buffer list are copied;
        /// UserDataFillBufferSize and CopyMasterCalculateChecksum keep their current values.
        /// </summary>
        public override bool load()
        {
            try
            {
                System.Diagnostics.Debug.WriteLine(String.Format("Begin load ModuleBufferSetting : {0}", _filePath));

                if (File.Exists(_filePath))
                {
                    XmlSerializer mySerializer = new XmlSerializer(typeof(ModuleBufferSetting));

                    Stream myFileStream = new FileStream(_filePath, FileMode.Open, FileAccess.Read);

                    StreamReader myStreamReader = new StreamReader(myFileStream, Encoding.UTF8);

                    ModuleBufferSetting qv = (ModuleBufferSetting)mySerializer.Deserialize(myStreamReader);

                    myStreamReader.Close();

                    myFileStream.Close();

                    _combineFromMultipleFiles = qv.CombineFromMultipleFiles;
                    // Replaces the list object itself, so references held to the old BindingList
                    // no longer see this setting's buffers.
                    _bufferInfoList = qv.BufferInfoList;
                }

                System.Diagnostics.Debug.WriteLine("End load ModuleBufferSetting");

                return true;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Debug.WriteLine(ex.Message);
                return false;
            }
        } // load()


        /// <summary>
        /// Gives a header line, then each buffer's own lines in list order.
        /// </summary>
        public override List<String> getLogMessage()
        {
            List<String> messageList = new List<string>();
            messageList.Add("ModuleBufferSetting");

            foreach (ModuleBufferInfo bi in _bufferInfoList)
                messageList.AddRange(bi.getLogMessage());
            
            return messageList;
        }

        public override List<String> getBufferNameList()
        {
            List<String> nameList = new List<string>();
            foreach (ModuleBufferInfo mbi in _bufferInfoList)
                nameList.Add(mbi.Name);

            return nameList;
        }

        /// <summary>
        /// Returns the first buffer whose name is exactly equal (case-sensitive ==), or null when
        /// none matches.
        /// </summary>
        public override BufferInfo getBufferInfo(String bufferName)
        {
            foreach (ModuleBufferInfo mbi in _bufferInfoList)
            { if (mbi.Name == bufferName) return mbi; }
            return null;
        }

        public bool containsBuffer(String bufferName)
        {
            foreach (ModuleBufferInfo mbi in _bufferInfoList)
            { if (mbi.Name == bufferName) return true; }
            return false;
        }

        /// <summary>
        /// Throws before adding when the name is already present, so names added here stay unique.
        /// </summary>
        public void addBuffer(String bufferName, int density, DensityUnit unit)
        {
            foreach (ModuleBufferInfo bi in _bufferInfoList)
            { if (bi.Name == bufferName) throw new Exception("Buffer name already existed !"); }

            ModuleBufferInfo newBufferInfo = new ModuleBufferInfo(bufferName, density, unit);

            _bufferInfoList.Add(newBufferInfo);
        }

        /// <summary>
        /// Changes only the density and unit of the first buffer with this name; a name not in the
        /// list throws.
        /// </summary>
        public void editBuffer(String bufferName, int density, DensityUnit unit)
        {
            foreach (ModuleBufferInfo bi in _bufferInfoList)
            {
                if (bi.Name == bufferName)
                {
                    bi.Density = density;
                    bi.Unit = unit;
                    return;
                }               
            }

            throw new Exception("Buffer name not exist !");
        }

        /// <summary>
        /// Only the upper bound is checked here; a negative index reaches RemoveAt, which throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void removeBuffer(int bufferIndex)
        {
            if (bufferIndex >= _bufferInfoList.Count) throw new Exception("Buffer index out of range !");

            _bufferInfoList.RemoveAt(bufferIndex);
        }

        /// <summary>
        /// Removes the buffer with this name; nothing happens if no name matches.
        /// </summary>
        public void removeBuffer(string bufferName)
        {
            for (int i = 0; i < _bufferInfoList.Count; i++)
            {
                ModuleBufferInfo bi = _bufferInfoList[i];
                if (bi.Name == bufferName)
                {
                    _bufferInfoList.Remove(bi);
                }
            }
        }
    }
}
