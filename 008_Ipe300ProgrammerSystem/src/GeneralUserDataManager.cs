using System;
using DorreVex;

namespace Ipe300ProgrammerSystem
{
    /// <summary>
    /// User data of one bank for a general (single or multiple binary buffer) project.
    /// </summary>
    public class GeneralUserDataManager : UserDataManager
    {
        private BufferSetting _bufferSetting;
        public BufferSetting BufferSetting { get { return _bufferSetting; } }

        public GeneralUserDataManager(int bankNumber, BufferSetting bufferSetting,
            ResourceBufferSetting resourceBufferSetting, string projectFolderPath)
            : base(bankNumber, bufferSetting, resourceBufferSetting, projectFolderPath)
        {
            _bufferSetting = bufferSetting;
        }
    }
}
