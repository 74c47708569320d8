using System.Collections.Generic;

namespace DorreVex
{
    /// <summary>
    /// Keeps each block grid of the project by name: the enable flag and start address of every
    /// sector (index i of both arrays is the same sector) and the state of its pre-check item.
    /// Drivers read the grids through DriverLibrary; the flags they change are exported back to the
    /// job setting.
    /// </summary>
    public class BlockGridManager
    {
        private Dictionary<string, bool[]> _enableFlagTable = new Dictionary<string, bool[]>();
        private Dictionary<string, ulong[]> _addressTable = new Dictionary<string, ulong[]>();
        private Dictionary<string, bool> _preCheckItemTable = new Dictionary<string, bool>();

        /// <summary>
        /// Importing a grid name again replaces it. Fails when the two arrays differ in length.
        /// </summary>
        public bool importBlockGrid(string name, bool[] enableFlags, ulong[] addresses, bool preCheckItemStatus)
        {
            if (enableFlags.Length != addresses.Length)
                return false;

            _enableFlagTable[name] = enableFlags;
            _addressTable[name] = addresses;
            _preCheckItemTable[name] = preCheckItemStatus;
            return true;
        }

        /// <summary>
        /// The stored array itself, so a driver's changes to it are kept.
        /// </summary>
        public bool[] getEnableFlags(string name)
        {
            return _enableFlagTable[name];
        }

        public ulong[] getAddress(string name)
        {
            return _addressTable[name];
        }

        public bool getPreCheckItemStatus(string name)
        {
            return _preCheckItemTable[name];
        }

        public bool[] exportBlockGridEnableFlags(string name)
        {
            return (bool[])_enableFlagTable[name].Clone();
        }
    }
}
