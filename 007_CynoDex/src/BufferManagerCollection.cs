/*
 * Defines the common base for groups of named buffer managers. A static factory picks the concrete
 * collection for a BufferGroup, and subclasses supply the name-to-manager table and every
 * per-buffer import, check and checksum operation. The controllers and project manager are plain
 * settable properties with no checks. TotalChecksum adds one value per manager in the table,
 * choosing between the computed checksum and the source-file total according to a runtime flag.
 */
using System;
using System.Collections.Generic;
using DorreVex;
using Ipe300Common;
using Ipe300ProgrammerSystem;
using System.Windows.Forms;

namespace CynoDex
{
    public abstract class BufferManagerCollection {
        private ProductionController _productionController;
        private ProgrammerController _programmerController;
        /// <summary>
        /// Maps a string key to a flag; it starts empty, and the setter can replace it wholesale,
        /// including with null.
        /// </summary>
        private Dictionary<string, bool> _userDataProcessTable = new Dictionary<string, bool>();
        private ProjectManager _projectManager;
        /// <summary>
        /// Supplied by each subclass; TotalChecksum walks it and reads each value's CheckCode.
        /// </summary>
        public abstract Dictionary<string, BufferManager> BufferManagerTable { get; }

        public virtual ProductionController ProductionController
        {
            get { return _productionController; }
            set { _productionController = value; }
        }

        public virtual ProgrammerController ProgrammerController
        {
            get { return _programmerController; }
            set { _programmerController = value; }
        }

        public virtual ProjectManager ProjectManager
        {
            get { return _projectManager; }
            set { _projectManager = value; }
        }

        public virtual Dictionary<string, bool> UserDataProcessTable
        {
            get { return _userDataProcessTable; }
            set { _userDataProcessTable = value; }
        }

        public ulong TotalChecksum
        {
            get
            {
                ulong checksum = 0;
                foreach (KeyValuePair<string, BufferManager> keyvaluepair in this.BufferManagerTable)
                {
                    // When the flag asks for source-file sums, NAND managers still use their
                    // computed Checksum, while the others parse SourceFile_TotalSum as
                    // hexadecimal, so 1A and FF add 26 + 255 = 281. A non-hex string throws
                    // FormatException.
                    if (RunTimeInfo.CONDITION_FLAGS.ChecksumOnlySourceFile)
                    {
                        if (keyvaluepair.Value is NANDBufferManager)
                            checksum += keyvaluepair.Value.CheckCode.Checksum;
                        else
                            checksum += Convert.ToUInt64(keyvaluepair.Value.CheckCode.SourceFile_TotalSum, 16);
                    }
                    else
                        checksum += keyvaluepair.Value.CheckCode.Checksum;
                }
                return checksum;
            }
        }

        /// <summary>
        /// Returns a new collection, not yet initialized, on every call, with one concrete type per
        /// supported group; any other group value throws.
        /// </summary>
        public static BufferManagerCollection getBufferManagerCollection(BufferGroup bufferGroup)
        {
            BufferManagerCollection bufferManagerCollection = null;
            switch (bufferGroup)
            {
                case BufferGroup.General:
                    bufferManagerCollection = new BinaryBufferManagerCollection();
                    break;
                case BufferGroup.eMMC:
                    bufferManagerCollection = new eMMCBufferManagerCollection();
                    break;
                case BufferGroup.GenericNAND:
                    bufferManagerCollection = new GenericNANDBufferManagerCollection();
                    break;
                case BufferGroup.NANDFLASH:
                    bufferManagerCollection = new NANDBufferManagerCollection();
                    break;
                case BufferGroup.Module:
                    bufferManagerCollection = new ModuleBufferManagerCollection();
                    break;
                case BufferGroup.MultiSubBuffer:
                    bufferManagerCollection = new MultiSubBufferManagerCollection();
                    break;
                case BufferGroup.PLD:
                    bufferManagerCollection = new PLDBufferManagerCollection();
                    break;
                default:
                    throw new Exception("Device group not supported");
            }
            return bufferManagerCollection;
        }

        public abstract void initialize(ProductionController productionController, ProgrammerController programmerController);

        public abstract bool downloadUserData(string bufferName, string userDataFilePath);
        public abstract void deleteUserData(string bufferName);
        public abstract void setUserData(string bufferName, string userDataFilePath, bool enableCalculateChecksum);
        public abstract void setUserData(string bufferName, string userDataFilePath, bool enableCalculateChecksum, bool doSwap);
        public abstract void setUserDataOriginPath(string bufferName, string userDataFileSource);
        public abstract void setSourceFile_TotalSum(string bufferName, string sourcefile_totalsum);
        public abstract void setSourceFile_CRC16(string bufferName, string sourcefile_crc16);
        public abstract void setSourceFile_CRC32(string bufferName, string sourcefile_crc32);
        public abstract void setSourceFile_CRC16_32(string bufferName, string sourcefile_crc16_32);
        public abstract void setSourceFile_MD5(string bufferName, string sourcefile_md5);
        public abstract void setSourceFile_SHA256(string bufferName, string sourcefile_sha256);
        public abstract void cancelImportUserData(string bufferName);

        public abstract bool checkUserDataSize(string bufferName, string filePath);
        public abstract bool checkUserDataExist();
        public abstract bool checkBufferSetting();

        public abstract string[] getUserDataPath();
        public abstract BufferManager getBufferManager(string bufferName);

        public abstract void setcustomCheckCode(string bufferName, CustomCheckCode customCheckCode, CalculateCheckCodeResult result);
    }
}
