/*
 * Builds the blank output image that the Intel HEX records are written over, picking the fill byte
 * for each address range of a multi sub-buffer layout. The override returns early when a matching
 * existing image can be kept, and otherwise hands the work to the base class unless a usable
 * per-sub-buffer blank list is given. The image is walked from address 0 in runs, and each run
 * ends at a sub-buffer border or the image end. Each run is written in chunks of at most 1 MiB
 * with a single fill value. Setting `_cancelConverter` stops the loop and makes the method return
 * false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using DorreVex;
using Ipe300Common.Properties;

namespace Ipe300Common
{
    /// <summary>
    /// Intel HEX onto a multi sub-buffer image, like Binary_NCF: with DontCare blanks an existing
    /// image of the buffer length is kept and only the records are written over it; a new image
    /// takes each sub-buffer's own blank value when every sub-buffer has one in
    /// CustomBlankValueList, 0xFF between sub-buffers, and UnusedByteValue otherwise.
    /// </summary>
    public class Intel_Hex_NCF : IntelHex
    {
        public Intel_Hex_NCF(UserDataConvertInfo convertInfo)
            : base(convertInfo)
        {
        }

        protected override bool createDefautBinFile()
        {
            // The existing file is kept untouched only when its size equals the buffer length
            // exactly; a file of any other size is recreated below.
            if (_convertInfo.UnusedByte == FileUnusedByte.DontCare && File.Exists(_convertInfo.DestinationPath)
                && (ulong)new FileInfo(_convertInfo.DestinationPath).Length == _convertInfo.BufferInfo.LengthInByte)
                return true;

            List<KeyValuePair<string, byte>> customBlankValueList = _convertInfo.CustomBlankValueList;
            MultiSubBufferInfo multiBufferInfo = _convertInfo.BufferInfo as MultiSubBufferInfo;
            // Only counts are compared, not names, so a sub-buffer whose name is missing from the
            // list still gets `UnusedByteValue` at the fallback below.
            if (multiBufferInfo == null || customBlankValueList == null || customBlankValueList.Count == 0
                || customBlankValueList.Count != multiBufferInfo.SubBufferInfoList.Count
                || _convertInfo.UnusedByte != FileUnusedByte.DontCare)
                return base.createDefautBinFile();

            // Names must be unique, since `ToDictionary` throws on a repeated key; this runs
            // before the try block, so such an exception reaches the caller.
            Dictionary<string, byte> unusedByteDic = customBlankValueList.ToDictionary(x => x.Key, x => x.Value);
            // Sorting by start lets the `FirstOrDefault` in the gap branch find the nearest
            // sub-buffer after a gap.
            List<SubBufferInfo> subBufferInfoList = multiBufferInfo.SubBufferInfoList.OrderBy(x => x.BufferStart).ToList();
            long length = (long)_convertInfo.BufferInfo.LengthInByte;
            bool retVal = false;
            // `FileMode.Create` truncates any existing file; the open happens outside the try, so
            // an open failure is not reported through `showMessage`.
            FileStream fileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
            try
            {
                byte[] buffer = new byte[1024 * 1024];
                long address = 0;
                while (address < length && !_cancelConverter)
                {
                    // The run ends at the next sub-buffer border, the chunk size or the image end.
                    byte value = 0xFF;
                    long runEnd = length;
                    // `BufferEnd` is inclusive, which is why the run ends at `BufferEnd + 1`.
                    SubBufferInfo subBufferInfo = subBufferInfoList.FirstOrDefault(x => address >= x.BufferStart && address <= x.BufferEnd);
                    if (subBufferInfo != null)
                    {
                        if (!unusedByteDic.TryGetValue(subBufferInfo.Name, out value))
                            value = _convertInfo.UnusedByteValue;
                        runEnd = subBufferInfo.BufferEnd + 1;
                    }
                    else
                    {
                        SubBufferInfo next = subBufferInfoList.FirstOrDefault(x => x.BufferStart > address);
                        if (next != null)
                            runEnd = next.BufferStart;
                    }
                    // Example: length 0x3000, sub-buffer A at 0x0000–0x0FFF with blank 0x00 and B
                    // at 0x2000–0x2FFF: the runs are 0x1000 bytes of 0x00, then 0x1000 bytes of
                    // 0xFF for the gap, then B's value; a run over 1 MiB is split and the next
                    // pass finds the same sub-buffer again.
                    int count = (int)Math.Min(Math.Min(runEnd, length) - address, buffer.Length);
                    for (int i = 0; i < count; i++)
                        buffer[i] = value;
                    fileStream.Write(buffer, 0, count);
                    address += count;
                }
                // After a cancel the partly written file stays on disk but false is returned.
                if (!_cancelConverter)
                    retVal = true;
            }
            catch (Exception ex)
            {
                showMessage(Resources.ConvertFileError + ex.ToString());
                Debug.Write(ex.ToString());
            }
            finally
            {
                fileStream.Close();
            }
            return retVal;
        }
    }
}
