using DorreVex;

namespace CynoDex.Dump.NAND
{
    /// <summary>
    /// Dump of a NAND buffer file one block at a time; a block is main plus spare of all its
    /// pages.
    /// </summary>
    public class NANDDumpForm : DumpForm
    {
        public NANDDumpForm(string bufferName, string userDataFilePath, NANDBufferSetting bufferSetting, bool disableEdit)
        {
            NANDDumpManager dumpManager = new NANDDumpManager(userDataFilePath, (long)bufferSetting.SettingInfo.BlockLengthInByte, bufferSetting.getDeviceBlockTable(bufferName));
            initialize(bufferName, dumpManager, disableEdit, true);
        }

        internal override string PageName
        {
            get { return "Block"; }
        }
    }
}
