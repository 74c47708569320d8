using System;
using DorreVex;

namespace Ipe300ProgrammerSystem
{
    /// <summary>
    /// User data of one bank for a module project; the buffers are those of its ModuleBufferSetting.
    /// </summary>
    public class ModuleUserDataManager : UserDataManager
    {
        private ModuleBufferSetting _bufferSetting;
        public ModuleBufferSetting BufferSetting { get { return _bufferSetting; } }

        public ModuleUserDataManager(int bankNumber, BufferSetting bufferSetting,
            ResourceBufferSetting resourceBufferSetting, string projectFolderPath)
            : base(bankNumber, bufferSetting, resourceBufferSetting, projectFolderPath)
        {
            if (!(bufferSetting is ModuleBufferSetting))
                throw new Exception("Cannot convert bufferSetting to ModuleUserDataManager");

            _bufferSetting = (ModuleBufferSetting)bufferSetting;
        }
    }
}
