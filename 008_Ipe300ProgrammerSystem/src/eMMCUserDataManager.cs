using System;
using DorreVex;

namespace Ipe300ProgrammerSystem
{
    /// <summary>
    /// User data of one bank for a eMMC project; the buffers are those of its eMMCBufferSetting.
    /// </summary>
    public class eMMCUserDataManager : UserDataManager
    {
        private eMMCBufferSetting _bufferSetting;
        public eMMCBufferSetting BufferSetting { get { return _bufferSetting; } }

        public eMMCUserDataManager(int bankNumber, BufferSetting bufferSetting,
            ResourceBufferSetting resourceBufferSetting, string projectFolderPath)
            : base(bankNumber, bufferSetting, resourceBufferSetting, projectFolderPath)
        {
            if (!(bufferSetting is eMMCBufferSetting))
                throw new Exception("Cannot convert bufferSetting to eMMCUserDataManager");

            _bufferSetting = (eMMCBufferSetting)bufferSetting;
        }
    }
}
