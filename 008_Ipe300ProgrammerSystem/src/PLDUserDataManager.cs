using System;
using DorreVex;

namespace Ipe300ProgrammerSystem
{
    /// <summary>
    /// User data of one bank for a PLD project; the buffers are those of its PLDBufferSetting.
    /// </summary>
    public class PLDUserDataManager : UserDataManager
    {
        private PLDBufferSetting _bufferSetting;
        public PLDBufferSetting BufferSetting { get { return _bufferSetting; } }

        public PLDUserDataManager(int bankNumber, BufferSetting bufferSetting,
            ResourceBufferSetting resourceBufferSetting, string projectFolderPath)
            : base(bankNumber, bufferSetting, resourceBufferSetting, projectFolderPath)
        {
            if (!(bufferSetting is PLDBufferSetting))
                throw new Exception("Cannot convert bufferSetting to PLDUserDataManager");

            _bufferSetting = (PLDBufferSetting)bufferSetting;
        }
    }
}
