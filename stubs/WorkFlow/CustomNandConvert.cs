// Stand-in for the NAND converter that the maker builds into the workflow assembly (<Project>.dll)
// of a device whose buffer uses the Custom Reassemble format. 007 reaches it by reflection:
// NANDReassemble.getFormatManager creates type Ipe300WorkFlow.CustomNandConvert (a
// NANDBinaryReassemble) from the driver assembly, and NANDSetupFilesForm calls its readIniFile (an
// image list) or readDataBin (a .bin data file) to fill the setup form's image and partition lists.
// The reassembly itself is the inherited one: the listed images go into the NAND image at their
// start blocks, page by page, with filler between them. The maker's own list formats are not known;
// the stand-in's image list is a plain INI file, one section per image, in block order:
//   [Image1]
//   File=boot.bin      (beside the INI file, or a full path)
//   StartBlock=0
//   EndBlock=3
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using CynoDex;
using DorreVex;
using Ipe300Common;

namespace Ipe300WorkFlow
{
    public class CustomNandConvert : NANDBinaryReassemble
    {
        public CustomNandConvert()
        {
            Name = "CustomNandConvert";
        }

        /// <summary>
        /// Lists the images of the INI file in the form's image list, with one partition per image
        /// from its start block to its end block. Returns true: the lists and grids are filled. An
        /// image that is not there is reported, nothing of the list is taken and false is returned.
        /// </summary>
        public bool readIniFile(string filePath, long blockLength, NANDBufferSetting bufferSetting,
            BindingList<NANDImageFileInfo> imageFileInfoList, BindingList<PartitionSetting> partitionSettingList,
            DataGridView dgvImageFileList, DataGridView dgvPartitionSetting, NumericUpDown nbxPartitionCount)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(filePath));
            List<string> images = new List<string>();
            for (int number = 1; ; number++)
            {
                string file = IniFileHandler.read("Image" + number, "File", filePath);
                if (file.Length == 0)
                    break;
                string image = Path.Combine(folder, file);
                if (!File.Exists(image))
                {
                    MessageBox.Show(string.Format(Ipe300Common.Properties.Resources.NotFound, image), Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                images.Add(image);
            }
            imageFileInfoList.Clear();
            partitionSettingList.Clear();
            for (int index = 0; index < images.Count; index++)
            {
                string section = "Image" + (index + 1);
                addImage(images[index], uint.Parse(IniFileHandler.read(section, "StartBlock", filePath)),
                    uint.Parse(IniFileHandler.read(section, "EndBlock", filePath)), blockLength, imageFileInfoList, partitionSettingList);
            }
            showLists(dgvImageFileList, dgvPartitionSetting, nbxPartitionCount, partitionSettingList);
            return true;
        }

        /// <summary>
        /// Takes the .bin file as the one image of the device, from block 0 to its last block.
        /// Returns true: the lists and grids are filled.
        /// </summary>
        public bool readDataBin(string filePath, long blockLength, NANDBufferSetting bufferSetting,
            BindingList<NANDImageFileInfo> imageFileInfoList, BindingList<PartitionSetting> partitionSettingList,
            DataGridView dgvImageFileList, DataGridView dgvPartitionSetting, NumericUpDown nbxPartitionCount)
        {
            imageFileInfoList.Clear();
            partitionSettingList.Clear();
            addImage(Path.GetFullPath(filePath), 0, (uint)(bufferSetting.SettingInfo.DeviceBlocks - 1), blockLength, imageFileInfoList, partitionSettingList);
            showLists(dgvImageFileList, dgvPartitionSetting, nbxPartitionCount, partitionSettingList);
            return true;
        }

        private static void addImage(string fullPath, uint startBlock, uint endBlock, long blockLength,
            BindingList<NANDImageFileInfo> imageFileInfoList, BindingList<PartitionSetting> partitionSettingList)
        {
            FileInfo fileInfo = new FileInfo(fullPath);
            long usedBlock = fileInfo.Length / blockLength;
            if (fileInfo.Length % blockLength != 0)
                usedBlock++;

            NANDImageFileInfo image = new NANDImageFileInfo();
            image.Number = imageFileInfoList.Count + 1;
            image.StartBlock = startBlock;
            image.EndBlock = endBlock;
            image.UsedBlock = (uint)usedBlock;
            image.FileName = fileInfo.Name;
            image.Path = fileInfo.DirectoryName;
            image.Length = fileInfo.Length;
            image.Format = NANDFileFormat.CustomNand;
            imageFileInfoList.Add(image);

            PartitionSetting partition = new PartitionSetting();
            partition.Number = image.Number;
            partition.StartBlock = startBlock;
            partition.EndBlock = endBlock;
            partition.UsedBlock = image.UsedBlock;
            // As the setup form's own partition table: only a partition at block 0 needs a good block.
            partition.GoodBlock = startBlock == 0 ? 1u : 0u;
            partitionSettingList.Add(partition);
        }

        private static void showLists(DataGridView dgvImageFileList, DataGridView dgvPartitionSetting, NumericUpDown nbxPartitionCount,
            BindingList<PartitionSetting> partitionSettingList)
        {
            nbxPartitionCount.Value = partitionSettingList.Count;
            dgvImageFileList.Refresh();
            dgvPartitionSetting.Refresh();
        }
    }
}
