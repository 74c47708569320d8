/*
 * Holds the settings for rebuilding a NAND image from separate image files: the source files, the
 * partition layout, the ECC frame layout, a spare-area flag, an empty-block flag, the ECC builder
 * and the byte-swap type. The constructor gives every list an empty instance and every enum the
 * None value, so a new object can be logged or serialized at once. getLogMessage is the only
 * behaviour here. It reads all of this state and turns it into tab-indented text lines for a log.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;

namespace DorreVex
{
    /// <summary>
    /// With [Serializable], every field below is part of the serialized state. For a binary
    /// round-trip, the list element types and the enums they hold must be serializable as well.
    /// </summary>
    [Serializable]
    public class NANDReassembleInfo
    {
        #region Member & Property

        /// <summary>
        /// BindingList raises ListChanged when items are added or removed, so a control bound to
        /// this list sees edits without being refreshed by hand.
        /// </summary>
        private BindingList<NANDImageFileInfo> _ImageFileInfoList;
        public BindingList<NANDImageFileInfo> ImageFileInfoList
        {
            get { return _ImageFileInfoList; }
            set { _ImageFileInfoList = value; }
        }

        private BindingList<PartitionSetting> _partitionSettingList;
        public BindingList<PartitionSetting> PartitionSettingList
        {
            get { return _partitionSettingList; }
            set { _partitionSettingList = value; }
        }

        /// <summary>
        /// This list is only read by getLogMessage when EccBuilder is not None, so frames stored
        /// under a None builder never reach the log.
        /// </summary>
        private List<NANDEccFrameItem> _eccFrameItemList;
        public List<NANDEccFrameItem> EccFrameItemList
        {
            get { return _eccFrameItemList; }
            set { _eccFrameItemList = value; }
        }

        private bool _includeSpareArea;
        public bool IncludeSpareArea
        {
            get { return _includeSpareArea; }
            set { _includeSpareArea = value; }
        }

        private bool _skipLastEmptyBlock;
        public bool SkipLastEmptyBlock
        {
            get { return _skipLastEmptyBlock; }
            set { _skipLastEmptyBlock = value; }
        }

        private NANDEccBuilder _eccBuilder;
        public NANDEccBuilder EccBuilder
        {
            get { return _eccBuilder; }
            set { _eccBuilder = value; }
        }

        private NANDSwapType _swapType;
        public NANDSwapType SwapType
        {
            get { return _swapType; }
            set { _swapType = value; }
        }

        #endregion

        /// <summary>
        /// The lists start empty rather than null, so the Count and foreach calls in getLogMessage
        /// work on a fresh instance.
        /// </summary>
        public NANDReassembleInfo()
        {
            _ImageFileInfoList = new BindingList<NANDImageFileInfo>();
            _partitionSettingList = new BindingList<PartitionSetting>();
            _eccFrameItemList = new List<NANDEccFrameItem>();
            _includeSpareArea = false;
            _skipLastEmptyBlock = false;
            _eccBuilder = NANDEccBuilder.None;
            _swapType = NANDSwapType.None;
        }

        /// <summary>
        /// Builds the lines in a fixed order. First come the file count, then two detail lines for
        /// each file. Next come the partition count and one line for each partition. Then the
        /// spare-area and ECC builder lines, and last the ECC table if a builder is set. The number
        /// of leading tabs shows how deep each line sits under the line before it.
        /// </summary>
        public List<String> getLogMessage()
        {
            List<String> messageList = new List<string>();

            messageList.Add(String.Format("		File Count: {0}", _ImageFileInfoList.Count));
            for (int idx = 0; idx < _ImageFileInfoList.Count; idx++)
            {
                NANDImageFileInfo info = _ImageFileInfoList[idx];
                messageList.Add(String.Format("			[{0}]: {1}", idx, info.FullPath));
                // Each number appears in decimal and then in hex. "X2" pads the hex to at least
                // two digits, so 10 gives "0A" and 300 gives "12C".
                messageList.Add(String.Format("				Length: {0}(0x{1}),		Block Offset: {2}(0x{3}),		Block Size: {4}(0x{5})",
                    info.Length.ToString(),
                    info.Length.ToString("X2"),
                    info.StartBlock.ToString(),
                    info.StartBlock.ToString("X2"),
                    info.UsedBlock.ToString(),
                    info.UsedBlock.ToString("X2")));
                messageList.Add(String.Format("				Checksum: {0},		CRC16/CRC32: {1},		MD5: {2},		SHA256: {3}",
                    info.Checksum.ToString(),
                    info.CRC16_32.ToString(),
                    info.MD5.ToString(),
                    info.SHA256.ToString()));
            }

            messageList.Add(String.Format("		Partition Count: {0}", _partitionSettingList.Count));
            for (int idx = 0; idx < _partitionSettingList.Count; idx++)
            {
                PartitionSetting part = _partitionSettingList[idx];
                messageList.Add(String.Format("			[{0}]: Start block: {1}(0x{2})" + "End block: {3}(0x{4})" + "Used Block: {5}(0x{6})" + "Request Good Blocks: {7}(0x{8})", 
                    part.Number,
                    part.StartBlock.ToString(),
                    part.StartBlock.ToString("X2"),
                    part.EndBlock.ToString(),
                    part.EndBlock.ToString("X2"),
                    part.UsedBlock.ToString(),
                    part.UsedBlock.ToString("X2"),
                    part.GoodBlock.ToString(),
                    part.GoodBlock.ToString("X2")));
            }

            messageList.Add(String.Format("		Spare Area  : {0}", _includeSpareArea ? "Yes" : "No"));
            messageList.Add(String.Format("		ECC Builder : {0}", _eccBuilder));

            if (_eccBuilder != NANDEccBuilder.None)
            {
                //    	ECC Setting :	ECC[0]	ECC[1]	ECC[2]
                //		Frame [0]	1024    333333	555555
                messageList.Add("		ECC Setting :	ECC[0]	ECC[1]	ECC[2]");
                // idx counts every frame in the list, including frames of types that print
                // nothing. The printed Frame[n] is therefore the item's position in
                // EccFrameItemList, and the printed numbers can have gaps.
                int idx = 0;
                foreach (NANDEccFrameItem frame in _eccFrameItemList)
                {
                    // Only these two frame types add a line. Any other NANDEccFrameItem subtype is
                    // passed over in silence.
                    if (frame is HammingLinuxMdtEccFrameItem)
                    {
                        HammingLinuxMdtEccFrameItem item = frame as HammingLinuxMdtEccFrameItem;
                        // PadRight(8) left-aligns each offset in an 8-character column, so 1024
                        // becomes "1024" plus four spaces. This keeps the three offsets lined up
                        // under the ECC[0..2] header.
                        messageList.Add(String.Format("			Frame[{0}]	{1}{2}{3}", 
                            idx,
                            item.EccOffset0.ToString().PadRight(8),
                            item.EccOffset1.ToString().PadRight(8),
                            item.EccOffset2.ToString().PadRight(8)));
                    }
                    else if (frame is HammingSamsungEccFrameItem)
                    {
                        HammingSamsungEccFrameItem item = frame as HammingSamsungEccFrameItem;
                        messageList.Add(String.Format("			Frame[{0}]	{1}{2}{3}",
                            idx,
                            item.EccOffset0.ToString().PadRight(8),
                            item.EccOffset1.ToString().PadRight(8),
                            item.EccOffset2.ToString().PadRight(8)));
                    }
                    idx++;
                }
            }
            return messageList;
        }
    }
}
