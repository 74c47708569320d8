/*
 * Base class for user data processors. It holds the controller, the controller's buffer manager
 * collection and that collection's per-buffer processed table, plus a cancel flag that subclasses
 * read. getUserDataProcessor picks the concrete processor from the current project's buffer group.
 * checkUserDataProcess tells whether any buffer with a data file is still unprocessed.
 */
using System;
using System.Collections.Generic;
using Ipe300Communication;
using CynoDex;
using DorreVex;

namespace DraviTia
{
    abstract class UserDataProcessor
    {
        private bool _cancelProcess = false;
        private TorvoNiaProductionController _controller;
        private BufferManagerCollection _bufferManagerCollectyion;
        /// <summary>
        /// This is the same dictionary instance as the collection's UserDataProcessTable, so
        /// entries set elsewhere are seen here. Assigning a new BufferManagerCollection later does
        /// not replace it.
        /// </summary>
        Dictionary<string, bool> _userDataProcessTable;

        public abstract event Action<string> OnProcessStart;
        public abstract event Action<string, int> OnProcessProgressChanged;
        public abstract event Action<UserDataProcessResult> OnProcessEnd;
        public abstract void startProcess(BufferSetting bufferSetting);

        public TorvoNiaProductionController Controller { get { return _controller; } }
        public BufferManagerCollection BufferManagerCollection
        {
            get
            {
                return _bufferManagerCollectyion;
            }
            set
            {
                _bufferManagerCollectyion = value;
            }
        }
        public Dictionary<string, bool> UserDataProcessTable { get { return _userDataProcessTable; } }
        /// <summary>
        /// Also set through cancelProcess. GeneralUserDataProcessor clears it when a run starts,
        /// and its threads read it between steps.
        /// </summary>
        public bool CancelProcess { get { return _cancelProcess; } set { _cancelProcess = value; } }

        /// <summary>
        /// controller.BufferManagerCollection must be non-null, since its table is read here.
        /// </summary>
        public UserDataProcessor(TorvoNiaProductionController controller)
        {
            _controller = controller;
            _bufferManagerCollectyion = controller.BufferManagerCollection;
            _userDataProcessTable = controller.BufferManagerCollection.UserDataProcessTable;
        }

        /// <summary>
        /// UserData가 할당되어있으며, task가 체크되지 않은 버퍼가 존재하는지 확인
        /// </summary>
        public virtual bool checkUserDataProcess()
        {
            bool exist = false;
            foreach (BufferManager bufferMgr in _bufferManagerCollectyion.BufferManagerTable.Values)
            {
                string bufferName = bufferMgr.BufferInfo.Name;
                // Buffers with a null or empty data path are ignored. If a buffer's name is
                // missing from the table, the indexer throws KeyNotFoundException.
                if (!String.IsNullOrEmpty(bufferMgr.UserDataFilePath))
                {
                    if (!_userDataProcessTable[bufferName])
                    {
                        exist = true;
                        // Stops at the first unprocessed buffer; an empty collection returns
                        // false.
                        break;
                    }
                }
            }

            return exist;
        }

        public virtual void cancelProcess()
        {
            _cancelProcess = true;
        }

        public static UserDataProcessor getUserDataProcessor(TorvoNiaProductionController controller)
        {
            UserDataProcessor userDataProcessor = null;

            // General and MultiSubBuffer share one processor, and any other unlisted group throws.
            switch (controller.ProjectManager.CurrentProject.ProjectTable.BufferGroup)
            {
                case Ipe300Common.BufferGroup.General:
                case Ipe300Common.BufferGroup.MultiSubBuffer:
                    userDataProcessor = new GeneralUserDataProcessor(controller);
                    break;
                case Ipe300Common.BufferGroup.NANDFLASH:
                case Ipe300Common.BufferGroup.GenericNAND:
                    userDataProcessor = new NANDUserDataProcessor(controller);
                    break;
                case Ipe300Common.BufferGroup.eMMC:
                    userDataProcessor = new eMMCUserDataProcessor(controller);
                    break;
                default:
                    throw new Exception("Buffer group not supported");
            }

            return userDataProcessor;
        }
    }
}
