using System;
using DorreVex;

namespace Ipe300ProgrammerSystem
{
    /// <summary>
    /// User data of one bank for a NAND FLASH project; the buffers are those of its NANDBufferSetting.
    /// </summary>
    public class NANDUserDataManager : UserDataManager
    {
        private NANDBufferSetting _bufferSetting;
        public NANDBufferSetting BufferSetting { get { return _bufferSetting; } }

        public NANDUserDataManager(int bankNumber, BufferSetting bufferSetting,
            ResourceBufferSetting resourceBufferSetting, string projectFolderPath)
            : base(bankNumber, bufferSetting, resourceBufferSetting, projectFolderPath)
        {
            if (!(bufferSetting is NANDBufferSetting))
                throw new Exception("Cannot convert bufferSetting to NANDUserDataManager");

            _bufferSetting = (NANDBufferSetting)bufferSetting;
        }
    }
}
