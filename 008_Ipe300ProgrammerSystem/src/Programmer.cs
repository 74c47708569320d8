/*
 * Drives the consumable heads of one bank through DriverLibrary and runs the check that decides
 * which selected heads may be used. The heads are powered, checked against an expected ID,
 * challenged with random encryption rounds and checked on their use counters, and the counters of
 * accepted heads are incremented. Each stage narrows a head bit mask. Results come back as 1-based
 * per-head pass/fail dictionaries, with a failure code per head in _errorCodeTable. Every hardware
 * exchange starts with a handshake, and all of them share the per-slot HeadInfo cache in
 * _headInfoList. RevertCheckCode separately recomputes a checksum and CRCs over a file, using a
 * progress table of 1 MiB blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Ipe300DriverLibrary;
using DorreVex;
using Ipe300Common;

namespace Ipe300ProgrammerSystem
{
    /// <summary>
    /// Class of head manager<br />Deal with BP3295
    /// </summary>
    internal class HeadManager
    {
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="driverLibrary">DriverLibrary class</param>
        /// <param name="currentDriver">CurrentDriverSetting class</param>
        public HeadManager(DriverLibrary driverLibrary, CurrentDriverSetting currentDriver)
        {
            _driverLibrary = driverLibrary;

            // A bank with four DUTs gets four head slots, and any other count, 16 included, gets
            // eight. _headInfoList is keyed 1 to that number, and every per-head loop below relies
            // on that when it indexes with i + 1.
            if (_driverLibrary.BankDutCount == 4)
                _maxHeadCountPerBank = 4;
            else
                _maxHeadCountPerBank = 8;

            for (int i = 1; i <= _maxHeadCountPerBank; i++)
                _headInfoList.Add(i, new HeadInfo());

            // The lower count limit comes from the run-time table for this part's head type when
            // an entry exists. The field is static, so the value is shared by every HeadManager
            // instance.
            if (RunTimeInfo.HeadLimits.ContainsKey(currentDriver.PartNumberInfo.Head))
            {
                _countLowerLimit = RunTimeInfo.HeadLimits[currentDriver.PartNumberInfo.Head];
            }

            // A customer maximum of zero leaves _Custom_MaxCount at 0, which turns off the
            // customer-limit branch in checkHeadID.
            if (RunTimeInfo.Customer_HeadMaxCount != 0)
                _Custom_MaxCount = RunTimeInfo.Customer_HeadMaxCount;
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// database of heads 
        /// </summary>
        public Dictionary<int, HeadInfo> headInfoList { get { return _headInfoList; } }

        /// <summary>
        /// Error code table
        /// </summary>
		public Dictionary<int, int> errorCodeTable { get { return _errorCodeTable; } }
		
		/// MaxHeadCountPerBank
		public int MaxHeadCountPerBank { get { return _maxHeadCountPerBank; } }
        #endregion Properties
        /// <summary>
        /// Bit mask of existing heads
        /// </summary>
        public ushort getExistHeads()
        {
            // The mask is built from the cached Exist flags, which only handshakeProtocol sets.
            // Keys are walked in reverse, so head 1 is shifted last and lands in the lowest bits.
            // In a 16-DUT bank each head takes two bits with value 3, so heads 1 and 3 present
            // give 0x33. Otherwise each head takes one bit, and the same heads give 0x05.
            ushort ExistHeads = 0;
            int shiftbit=1;
            int existBit = 1;
            if (_driverLibrary.BankDutCount == 16)
            {
                shiftbit = 2;
                existBit = 3;
            }
            else
            {
                shiftbit = 1;
                existBit = 1;
            }
            foreach (int headIndex in _headInfoList.Keys.Reverse())
            {
                ExistHeads <<= shiftbit;
                ExistHeads |= (ushort)(_headInfoList[headIndex].Exist ? existBit : 0);
            }
            return (ExistHeads);
        }

        public Dictionary<int,bool> getExistHeadsDict()
        {
            // Copies the cached Exist flags as left by the last handshake; no hardware is accessed
            // here.
            Dictionary<int, bool> ExistHeads = new Dictionary<int, bool>();
            foreach (int headIndex in _headInfoList.Keys)
            {
                ExistHeads.Add(headIndex,_headInfoList[headIndex].Exist);
            }
            return (ExistHeads);
        }

        #region Constant
        /* BP3295 professional command define */
        /// <summary> 'A' </summary>
        private readonly byte CmdA = (byte)'A'; //0x41;
        /// <summary> 'T' </summary>
        private readonly byte CmdT = (byte)'T'; //0x54;
        /// <summary> 'O' </summary>
        private readonly byte CmdO = (byte)'O'; //0x4F;
        /// <summary> 'i' : Hardware ID </summary>
        private readonly byte CmdHardwareID = (byte)'i'; //0x69;
        /// <summary> 0x0A : Encryption </summary>
        private readonly byte CmdEncryption = 0x0A;
        /// <summary> 0x10 : LED </summary>
        private readonly byte CmdLed = 0x10;
        /// <summary> 0x0E : Read EEPROM </summary>
        private readonly byte CmdReadEEPROM = 0x0E;
        /// <summary> 0x0F : Write EEPROM </summary>
        private readonly byte CmdWriteEEPROM = 0x0F;
        /// <summary> 0x11 : Count </summary>
        private readonly byte CmdCount = 0x11;

        /// <summary> 0xC0 : Software ID : don't use per modify the current versoin. Software ID is 0x00 for default. </summary>
        private readonly byte SoftwareIDAddr = 0xC0;
        /// <summary> 0xC4 : SubID : don't use per modify the current versoin. SubID is 0x00 for default. </summary>
        private readonly byte SubIDAddr = 0xC4;
        /// <summary> LSB address of counter </summary>
        private readonly byte CountLsbAddr = 0x00;
        /// <summary> Middle address of counter </summary>
        private readonly byte CountMidAddr = 0x01;
        /// <summary> MSB address of counter </summary>
        private readonly byte CountMsbAddr = 0x02;
        /// <summary> LSB address of maximum counter </summary>
        private readonly byte MaxCountLsbAddr = 0x08;
        /// <summary> Middle address of maximum counter </summary>
        private readonly byte MaxCountMidAddr = 0x09;
        /// <summary> MSB address of maximum counter </summary>
        private readonly byte MaxCountMsbAddr = 0x0A;

        /// Time delay after power supply power on/off unit:ms
        private readonly int _powerDelayTime = 50;
        /// Time delay while between command unit:ms
        private readonly int _delayTime = 15;
        /// Time delay after  counter added unit:ms
        private readonly int _addCounterDelayTime = 50;
        /// ecryption count
        private readonly int _encryptionCount = 3;
        /// <summary> head MAX count limit. </summary>
        private readonly int _Max_Cut_limit = _Mid_Cut_limit + 5000;
        /// default MAX reference count used to valid expiration.
        private readonly uint _MaxHeadCount_default = 100000;
        /// <summary> Customer specifily configure the maximum head count </summary>
        private int _Custom_MaxCount = 0;
        /// <summary> consumable probabiligy value 90% </summary>
        private readonly int _probability90 = 90;
        /// <summary> consumable probabiligy value 70% </summary>
        private readonly int _probability70 = 70;
        /// <summary> consumable probabiligy value 30% </summary>
        private readonly int _probability30 = 30;
        /// minimal head count limitation
        private static int _countLowerLimit = 50000;
        /// middle head count limitation
        private static int _Mid_Cut_limit = 10000;
        #endregion Constant

        #region Member variable
        /// DriverLibrary class
        private DriverLibrary _driverLibrary;
        /// <summary> database of heads </summary>
        private Dictionary<int, HeadInfo> _headInfoList = new Dictionary<int, HeadInfo>();
        /// <summary> Error code of heads </summary>
        private Dictionary<int, int> _errorCodeTable = new Dictionary<int,int>();
        /// <summary> maximum head count per bank. </summary>
        private int _maxHeadCountPerBank;
       
        #endregion Member variable
		#region Head Manager
        /// <summary>
        /// Check hold heads ID
        /// </summary>
        /// <param name="selectHead">select head setting</param>
        /// <param name="compareID">compare ID</param>
        /// <param name="obj_cmp_subid">if equal null, sub check will be not execute</param>
        /// <returns>true : the ID of head is same as others</returns>
        public Dictionary<int,bool> checkHeadID(byte selectHead, byte compareID, object obj_cmp_subid=null)
        {
            // Bit i of selectHead stands for head key i + 1. Each stage below keeps only the heads
            // that passed in bitSelectHead, so a later stage never talks to a head that already
            // failed. A head drops out at its first failing stage, and its code there is what
            // stays in _errorCodeTable.
            byte bitSelectHead = selectHead;
            byte bitHeadPermit = 0;
			byte cmp_subid = 0; // 0x00;
			// A null argument skips the sub ID stage entirely, while passing 0 runs it and
			// compares against zero.
			if (obj_cmp_subid != null)
			{
				cmp_subid = (byte)obj_cmp_subid; //copy this var the originial maybe modified.
			}

            LogManager.write("- - - - - - - - - - - - Enter checkHeadID - - - - - - - - - - - - ");

			// Clear detail error log for checkHead fail message dialog
			_errorCodeTable.Clear();

            // Ground is enabled before the 3.3 V rail, with a power delay after each, so the heads
            // are powered before the first handshake. Only the 3.3 V rail is switched off again at
            // the end.
            _driverLibrary.ControlGND(_driverLibrary.GndEnable);
            Procedure.Sleep(_powerDelayTime);
            _driverLibrary.Control_3_3V(_driverLibrary._3_3_Enable);
            Procedure.Sleep(_powerDelayTime);
            _driverLibrary.ControlLED(0xFF, 0xFF, 0xFF, 0xFF);
            Procedure.Sleep(_delayTime);



            #region HardwareID
            bitHeadPermit = 0;
            // getHardwareID returns all zeros when no selected head answers the handshake, so
            // every selected head then fails here unless compareID is zero. Only the low byte of
            // each reply is compared.
            ushort[] HardwareIDArray = getHardwareID(bitSelectHead);
            for (int i = 0; i < _maxHeadCountPerBank; i++)
            {
                // A head whose ID does not match is left out of bitHeadPermit and gets code 28.
                // The add-or-overwrite pattern below records 31, 29, 30, 35 and 32 the same way.
                if ((bitSelectHead & (0x01 << i)) != 0)
                    if ((byte)HardwareIDArray[i] == compareID)
                        bitHeadPermit |= (byte)(selectHead & (0x01 << i));
                    else

						if (_errorCodeTable.ContainsKey(i + 1))
							_errorCodeTable[i + 1] = 28;
						else
							_errorCodeTable.Add(i + 1, 28);
            }
            // From here on, only heads that matched the hardware ID are selected.
            bitSelectHead = bitHeadPermit;
            #endregion HardLwareID
            #region SubID
            if (obj_cmp_subid != null)
            {
                bitHeadPermit = 0;
                // Only heads that passed the hardware ID stage are asked for their sub ID, and a
                // mismatch records code 31.
                ushort[] SubIDArray = getSubID(bitSelectHead);
                for (int i = 0; i < _maxHeadCountPerBank; i++)
                {
                    if ((bitSelectHead & (0x01 << i)) != 0)
                        if ((byte)SubIDArray[i] == (byte)cmp_subid)
                            bitHeadPermit |= (byte)(bitSelectHead & (0x01 << i));
                        else
						{
						
							if (_errorCodeTable.ContainsKey(i + 1))
								_errorCodeTable[i + 1] = 31;
							else
								_errorCodeTable.Add(i + 1, 31);
						}
                }
                bitSelectHead = bitHeadPermit;
            }
            #endregion SubID
            #region Encryption
            // Three challenge rounds run in a row. Each round challenges only the heads that
            // passed the previous one, so a head must answer all three correctly. One wrong answer
            // records code 29 and removes the head.
            for (int times = 0; times < _encryptionCount; times++)
            {
                // encryption returns a mask that holds only heads it challenged and that answered
                // correctly, so it can replace the selection directly.
                bitHeadPermit = encryption(bitSelectHead, compareID);
                for (int i = 0; i < _maxHeadCountPerBank; i++)
                {
                    if ((bitSelectHead & (0x01 << i)) != 0)
                        if ((bitHeadPermit & (0x01 << i)) == 0)
							
							if (_errorCodeTable.ContainsKey(i + 1))
								_errorCodeTable[i + 1] = 29;
							else
								_errorCodeTable.Add(i + 1, 29);
                }
                bitSelectHead = bitHeadPermit;
            }
            #endregion Encryption
            #region SoftwareID

            bitHeadPermit = 0;
            // The software ID is compared against the same compareID as the hardware ID, and a
            // mismatch records code 30.
            ushort[] SoftwareIDArray = getSoftwareID(bitSelectHead);
            for (int i = 0; i < _maxHeadCountPerBank; i++)
            {
                if ((bitSelectHead & (0x01 << i)) != 0)
                    if ((byte)SoftwareIDArray[i] == compareID)
                        bitHeadPermit |= (byte)(bitSelectHead & (0x01 << i));
                    else
					{	
						if (_errorCodeTable.ContainsKey(i + 1))
							_errorCodeTable[i + 1] = 30;
						else
							_errorCodeTable.Add(i + 1, 30);
					}
            }
            bitSelectHead = bitHeadPermit;
            #endregion SoftwareID
            #region Counter&MaxCounter
            // getHeadCount refreshes Count and MaxCount in _headInfoList for every slot, and the
            // loop below reads only those cached values.
            getHeadCount(bitSelectHead);
            bitHeadPermit = 0;
            for (int i = 0; i < _maxHeadCountPerBank; i++)
            {
                if ((bitSelectHead & (0x01 << i)) != 0)
                {
                    uint chkCnt = _headInfoList[i + 1].Count;
                    uint chkMaxCnt = _headInfoList[i + 1].MaxCount;
                    // The unsigned difference is cast to int, so a count below its maximum gives a
                    // negative value. A count 12000 over its maximum gives 12000.
                    int cutCnt = (int)(chkCnt - chkMaxCnt);

                    // The customer limit applies only when it is set and not above the head's
                    // stored maximum. A head over it gets code 35 and is skipped by continue, so
                    // it is neither permitted nor counted.
                    if (_Custom_MaxCount > 0 && _Custom_MaxCount <= chkMaxCnt)
                    {
                        if (chkCnt > _Custom_MaxCount)
						{

							if (_errorCodeTable.ContainsKey(i + 1))
								_errorCodeTable[i + 1] = 35;
							else
								_errorCodeTable.Add(i + 1, 35);
                            continue;
						}
                    }
                        
                    // A count at or below the stored maximum passes with no random draw.
                    if (cutCnt <= 0)   //head is valid
                    {
                        bitHeadPermit |= (byte)(bitSelectHead & (0x01 << i));
                    }
                    else
                    {
                        // The overrun sets the pass chance: 1 to 10000 over gives 90, 10001 to
                        // 15000 gives 70, and more gives 30. For example, count 112000 against
                        // maximum 100000 is 12000 over, so the chance is 70.
                        int probability = 100;
                        if ((cutCnt > 0) && (cutCnt <= _Mid_Cut_limit))
                            probability = _probability90;
                        else if ((cutCnt > _Mid_Cut_limit) && (cutCnt <= _Max_Cut_limit))
                            probability = _probability70;
                        else
                            probability = _probability30;

                        // A failed draw records code 32 but still keeps the head's bit, so
                        // addCount increments its counter before it is removed below.
                        if (getProbability(probability))
                            bitHeadPermit |= (byte)(bitSelectHead & (0x01 << i));
                        else
                        {							
							if (_errorCodeTable.ContainsKey(i + 1))
								_errorCodeTable[i + 1] = 32;
							else
								_errorCodeTable.Add(i + 1, 32);
							
                            bitHeadPermit |= (byte)(bitSelectHead & (0x01 << i));
                        }
                    }
                }
            }
            // bitSelectHead now holds the heads that passed, plus those that failed only the
            // random draw.
            bitSelectHead = bitHeadPermit;
            #endregion Counter&MaxCounter
            #region Count
            // addCount runs its own handshake and increments the counter of every head still in
            // the mask.
            addCount(bitSelectHead);

            // Heads holding code 32 are cleared from the mask with XOR. Their bit is always set at
            // this point because the failed draw kept it, so the XOR clears it and never sets it.
            foreach (KeyValuePair<int, int> item in _errorCodeTable)
            {
                if (item.Value == 32)
                    bitSelectHead ^= (byte)(1 << (item.Key-1));
            }
            #endregion Count

			// There is one entry per head in the original selectHead, keyed 1-based, and it is
			// true only if the head survived every stage. Unselected heads get no entry.
			Dictionary<int, bool> result = new Dictionary<int, bool>();
			for (int i = 0; i < _maxHeadCountPerBank; i++)
			{
				if ((selectHead & (byte)(0x01 << i)) != 0)
				{
					if ((bitSelectHead & (byte)(0x01 << i)) == 0)
						result.Add(i + 1, false);
					else
						result.Add(i + 1, true);
				}
			}

            // Only the 3.3 V rail is switched off, and ground stays enabled.
            _driverLibrary.Control_3_3V(_driverLibrary._3_3_Disable);
            Procedure.Sleep(_powerDelayTime);

			return result;
        }
		#endregion
		#region Head manager - Check ID for Top Status
		/// <summary>
		/// Check hold heads ID without checking or adding the counter
		/// </summary>
		
		public Dictionary<int,bool> check_HeadID_forTopStatus(byte selectHead, byte compareID, object obj_cmp_subid=null)
		{
			// The power-up and the ID, sub ID, encryption and software ID stages are the same as
			// in checkHeadID, but the method stops there. Counters are neither read nor
			// incremented, so codes 35 and 32 never come from this method.
			byte bitSelectHead = selectHead; 
            byte bitHeadPermit = 0;
			byte cmp_subid = 0; // 0x00;
			if (obj_cmp_subid != null)
			{
				cmp_subid = (byte)obj_cmp_subid; //copy this var the originial maybe modified.
			}

		 // Clear detail error log for checkHead fail message dialog
			_errorCodeTable.Clear();

            _driverLibrary.ControlGND(_driverLibrary.GndEnable);
            Procedure.Sleep(_powerDelayTime);
            _driverLibrary.Control_3_3V(_driverLibrary._3_3_Enable);
            Procedure.Sleep(_powerDelayTime);
            // Turn on All LEDs
            _driverLibrary.ControlLED(0xFF, 0xFF, 0xFF, 0xFF);
            Procedure.Sleep(_delayTime);
			
			#region HardwareID
            bitHeadPermit = 0;
            // As in checkHeadID, an all-zero reply from a failed handshake makes every selected
            // head fail with code 28 unless compareID is zero.
            ushort[] HardwareIDArray = getHardwareID(bitSelectHead);
            for (int i = 0; i < _maxHeadCountPerBank; i++)
            {
                if ((bitSelectHead & (0x01 << i)) != 0)
                    if ((byte)HardwareIDArray[i] == compareID)
                        bitHeadPermit |= (byte)(selectHead & (0x01 << i));
                    else

						if (_errorCodeTable.ContainsKey(i + 1))
							_errorCodeTable[i + 1] = 28;
						else
							_errorCodeTable.Add(i + 1, 28);
            }
            bitSelectHead = bitHeadPermit;
            #endregion HardLwareID
            #region SubID
            // The sub ID stage runs only when a value is passed, and a mismatch records code 31.
            if (obj_cmp_subid != null)
            {
                bitHeadPermit = 0;
                ushort[] SubIDArray = getSubID(bitSelectHead);
                for (int i = 0; i < _maxHeadCountPerBank; i++)
                {
                    if ((bitSelectHead & (0x01 << i)) != 0)
                        if ((byte)SubIDArray[i] == (byte)cmp_subid)
                            bitHeadPermit |= (byte)(bitSelectHead & (0x01 << i));
                        else
						{
						
							if (_errorCodeTable.ContainsKey(i + 1))
								_errorCodeTable[i + 1] = 31;
							else
								_errorCodeTable.Add(i + 1, 31);
						}
                }
                bitSelectHead = bitHeadPermit;
            }
            #endregion SubID
            #region Encryption
            // All three encryption rounds must pass here as well, and any failure records code 29.
            for (int times = 0; times < _encryptionCount; times++)
            {
                bitHeadPermit = encryption(bitSelectHead, compareID);
                for (int i = 0; i < _maxHeadCountPerBank; i++)
                {
                    if ((bitSelectHead & (0x01 << i)) != 0)
                        if ((bitHeadPermit & (0x01 << i)) == 0)
							
							if (_errorCodeTable.ContainsKey(i + 1))
								_errorCodeTable[i + 1] = 29;
							else
								_errorCodeTable.Add(i + 1, 29);
                }
                bitSelectHead = bitHeadPermit;
            }
            #endregion Encryption
            #region SoftwareID

            bitHeadPermit = 0;
            // A software ID mismatch records code 30, which is the last stage of this method.
            ushort[] SoftwareIDArray = getSoftwareID(bitSelectHead);
            for (int i = 0; i < _maxHeadCountPerBank; i++)
            {
                if ((bitSelectHead & (0x01 << i)) != 0)
                    if ((byte)SoftwareIDArray[i] == compareID)
                        bitHeadPermit |= (byte)(bitSelectHead & (0x01 << i));
                    else
					{	
						if (_errorCodeTable.ContainsKey(i + 1))
							_errorCodeTable[i + 1] = 30;
						else
							_errorCodeTable.Add(i + 1, 30);
					}
            }
            bitSelectHead = bitHeadPermit;
            #endregion SoftwareID

            // Selected heads map to true only if they survived all four stages; unselected heads
            // are absent from the result.
            Dictionary<int,bool> result = new Dictionary<int,bool>();
            for (int i = 0; i < _maxHeadCountPerBank; i++)
            {
                if ((selectHead & (byte)(0x01 << i)) != 0)
                {
                    if ((bitSelectHead & (byte)(0x01 << i)) == 0)
                        result.Add(i + 1, false);
                    else
					{
						result.Add(i + 1, true);
					}
                }
            }
            // The 3.3 V rail is switched off, and ground stays enabled as in checkHeadID.
            _driverLibrary.Control_3_3V(_driverLibrary._3_3_Disable);
            Procedure.Sleep(_powerDelayTime);

            return result;
		}
		#endregion
        #region Head manager - get Head Counter
        /// <summary>
        /// get all heads info
        /// </summary>
        public Dictionary<int,uint> getHeadCount(byte selectHead)
        {
            // The counter and the maximum are each stored as three EEPROM bytes, LSB, middle and
            // MSB, and are read one byte address at a time. For example, bytes 0x10, 0x27 and 0x00
            // give 0x002710, which is 10000.
            ushort[] tempArray = new ushort[_maxHeadCountPerBank];
            uint[] headCount = new uint[_maxHeadCountPerBank];
            uint[] maxHeadCount = new uint[_maxHeadCountPerBank];

            _driverLibrary.ControlGND(_driverLibrary.GndEnable);
            Procedure.Sleep(_powerDelayTime);
            _driverLibrary.Control_3_3V(_driverLibrary._3_3_Enable);
            Procedure.Sleep(_powerDelayTime);

            // Each readEEPROM call does its own handshake, so the Exist flags end up reflecting
            // the last of the six reads.
            tempArray = readEEPROM(selectHead, CountLsbAddr);
            for (int i = 0; i < tempArray.Length; i++) headCount[i] = (uint)(tempArray[i] & 0xFF);
            tempArray = readEEPROM(selectHead, CountMidAddr);
            for (int i = 0; i < tempArray.Length; i++) headCount[i] |= (uint)(tempArray[i] & 0xFF) << 8;
            tempArray = readEEPROM(selectHead, CountMsbAddr);
            for (int i = 0; i < tempArray.Length; i++) headCount[i] |= (uint)(tempArray[i] & 0xFF) << 16;

            // Count is written for every slot, selected or not, while only selected heads enter
            // the returned dictionary.
            for (int i = 0; i < _maxHeadCountPerBank; i++) _headInfoList[i + 1].Count = headCount[i];

            Dictionary<int, uint> result;
                result = new Dictionary<int, uint>();
            for (int i = 0; i < _maxHeadCountPerBank; i++)
            {
                if ((selectHead & (byte)(0x01 << i)) != 0)
                    result.Add(i + 1, headCount[i]);
            }

            // The returned dictionary holds counts only, and the maximums go only to
            // _headInfoList.
            tempArray = readEEPROM(selectHead, MaxCountLsbAddr);
            for (int i = 0; i < tempArray.Length; i++) maxHeadCount[i] = (uint)(tempArray[i] & 0xFF);
            tempArray = readEEPROM(selectHead, MaxCountMidAddr);
            for (int i = 0; i < tempArray.Length; i++) maxHeadCount[i] |= (UInt32)((tempArray[i] & 0xFF) << 8);
            tempArray = readEEPROM(selectHead, MaxCountMsbAddr);
            for (int i = 0; i < tempArray.Length; i++) maxHeadCount[i] |= (UInt32)((tempArray[i] & 0xFF) << 16);
            for (int i = 0; i < _maxHeadCountPerBank; i++)
            {
                // A stored maximum of 0 is replaced with the default 100000, so MaxCount is never
                // zero after this call.
                _headInfoList[i + 1].MaxCount = maxHeadCount[i] == 0 ? _MaxHeadCount_default : maxHeadCount[i];
            }
            return (result);
        }
        #endregion Head Interface

        #region Inner function

        /// HardwareID of head
        private ushort[] getHardwareID(byte selectHead)
        {
            // The handshake and the command run inside the driver's queue lock, so other code
            // locking the same object cannot send in between. The reply is read after two command
            // delays.
            ushort[] Data = new ushort[_maxHeadCountPerBank];
            byte headPermit = 0;

            lock (_driverLibrary.QueueLock)
            {
                headPermit = handshakeProtocol(selectHead);
                // When no head answers, the all-zero array is returned and the cached HardwareID
                // values are left unchanged.
                if (headPermit == 0) return (Data); //no head exists

                picAction(CmdHardwareID, headPermit);
                Procedure.Sleep(_delayTime);
                Procedure.Sleep(_delayTime);
                Data = getUARTData();
            }

            // Only the low byte of each slot's reply is cached.
            for (int i = 0; i < _maxHeadCountPerBank; i++) _headInfoList[i + 1].HardwareID = (byte)Data[i];

            return (Data);
        }

        /// Software ID of head
        private ushort[] getSoftwareID(byte selectHead)
        {
            // The read-command, address and reply sequence is the same as in readEEPROM, aimed at
            // SoftwareIDAddr, and the low byte of each reply is cached per slot.
            ushort[] Data = new ushort[_maxHeadCountPerBank];
            byte headPermit = 0;

            lock (_driverLibrary.QueueLock)
            {
                headPermit = handshakeProtocol(selectHead);
                // When no head answers, zeros are returned and the cached SoftwareID values are
                // left unchanged.
                if (headPermit == 0) return (Data); //no head exists

                picAction(CmdReadEEPROM, headPermit);
                Procedure.Sleep(_delayTime);
                picAction(SoftwareIDAddr, headPermit);
                Procedure.Sleep(_delayTime);
                Procedure.Sleep(_delayTime);
                Data = getUARTData();
            }

            for (int i = 0; i < _maxHeadCountPerBank; i++) _headInfoList[i + 1].SoftwareID = (byte)Data[i];

            return (Data);
        }

        /// SubID of head
        private ushort[] getSubID(byte selectHead)
        {
            // The sequence is the same as for the software ID, aimed at SubIDAddr.
            ushort[] Data = new ushort[_maxHeadCountPerBank];
            byte headPermit = 0;

            lock (_driverLibrary.QueueLock)
            {
                // get Existed Head
                headPermit = handshakeProtocol( selectHead);
                if (headPermit == 0) return (Data); //no head exists

                picAction( CmdReadEEPROM, headPermit);
                Procedure.Sleep(_delayTime);
                picAction( SubIDAddr, headPermit);
                Procedure.Sleep(_delayTime);
                Procedure.Sleep(_delayTime);
                Data = getUARTData();
            }

            // The cache is updated only when at least one head answered the handshake.
            for (int i = 0; i < _maxHeadCountPerBank; i++) _headInfoList[i + 1].SubID = (byte)Data[i];

            return (Data);
        }

        /// Add counter of head
        private void addCount(byte selectHead)
        {
            // The count command goes only to heads that answered the handshake. The longer
            // add-counter delay runs while the lock is still held, and no reply is read.
            byte headPermit = 0;

            lock (_driverLibrary.QueueLock)
            {
                // get Existed Head
                headPermit = handshakeProtocol(selectHead);
                if (headPermit == 0) return; //no head exists

                picAction(CmdCount, headPermit);
                Procedure.Sleep(_addCounterDelayTime);
            }
        }

        /// Read EEPROM of head
        private ushort[] readEEPROM(byte selectHead, byte address)
        {
            // The command and then the address byte are sent to every answering head at once. The
            // result holds one ushort per slot whose low byte is the EEPROM value, or all zeros if
            // no head answers.
            byte headPermit = 0;
            ushort[] Data = new ushort[_maxHeadCountPerBank];

            lock (_driverLibrary.QueueLock)
            {
                // get Existed Head
                headPermit = handshakeProtocol( selectHead);
                if (headPermit == 0) return (Data); //no head exists

                picAction(CmdReadEEPROM, headPermit);
                Procedure.Sleep(_delayTime);
                picAction(address, headPermit);
                Procedure.Sleep(_delayTime);
                Procedure.Sleep(_delayTime);
                Data = getUARTData();
            }

            return (Data);
        }

        /// Encryption
        private byte encryption(byte selectHead,byte compareID)
        {
            // After the handshake, one of three challenge types is picked at random and the
            // command, the type byte and the random bytes are sent. Each head's reply is compared
            // with a value computed here from the same bytes and compareID. The returned mask has
            // a bit only for answering heads whose reply matched.
            byte encryptionResult = 0x00;
            byte headPermit = 0;

            int PCWrite;
            lock (_driverLibrary.QueueLock)
            {
                // get Existed Head
                headPermit = handshakeProtocol( selectHead);
                if (headPermit == 0) return (encryptionResult); //no head exists
                ushort[] Read = new ushort[_maxHeadCountPerBank];
                // Seeding from the hash of a new GUID gives a fresh seed on each call.
                System.Random r = new System.Random(Guid.NewGuid().GetHashCode());
                int typeOfEncrypted = r.Next(3);
                switch (typeOfEncrypted)
                {
                    case 0:

                        // Five random bytes are used, and A to E are each cut to a byte, so 250 +
                        // 16 gives A = 10. The expected reply is their plain int sum, compared
                        // against the whole reply with no mask.
                        int subNum = 5;
                        int[] subArray = new int[subNum];
                        for (int i = 0; i < subArray.Length; i++) subArray[i] = r.Next(256);
                        byte A, B, C, D, E;
                        A = (byte)(subArray[0] + compareID);
                        B = (byte)(subArray[1] | 0x55);
                        C = (byte)(subArray[2] & 0xAA);
                        D = (byte)(subArray[3]);
                        E = (byte)(subArray[4]);
                        CycleShift.shift(ref D, 3, false);
                        CycleShift.shift(ref E, 5, true);
                        PCWrite = (A + B + C + D + E);
                        // The send order is the same in all three cases: command, type byte, then
                        // each random byte with a delay after each, and one extra delay before
                        // reading.
                        picAction( CmdEncryption, headPermit);
                        Procedure.Sleep(_delayTime);
                        picAction((byte)typeOfEncrypted, headPermit);
                        Procedure.Sleep(_delayTime);
                        for (int i = 0; i < subArray.Length; i++)
                        {
                            picAction((byte)subArray[i], headPermit);
                            Procedure.Sleep(_delayTime);
                        }
                        Procedure.Sleep(_delayTime);
                        Read = getUARTData();
                        encryptionResult = (byte)0x00;
                        for (int i = 0; i < _maxHeadCountPerBank; i++)
                            if ((headPermit & (0x01 << i)) != 0)
                                if (Read[i] == PCWrite)
                                    encryptionResult |= (byte)(headPermit & (0x01 << i));
                        break;
                    case 1:

                        // Six random bytes are paired into three 16-bit words, the first three as
                        // high bytes and the last three as low. For example, a = 0x12 and d = 0x34
                        // give g = 0x1234.
                        subNum = 6;
                        subArray = new int[subNum];
                        for (int i = 0; i < subArray.Length; i++) subArray[i] = r.Next(256);
                        short a, b, c, d, e, f, g, h, w, x, y1, z;
                        a = (byte)(subArray[0]);
                        b = (byte)subArray[1];
                        c = (byte)subArray[2];
                        d = (byte)subArray[3];
                        e = (byte)subArray[4];
                        f = (byte)subArray[5];
                        g = (short)((a) << 8 | (d));
                        h = (short)((b) << 8 | (e));
                        w = (short)((c) << 8 | (f));
                        x = (short)((g & 0xFFFF) & (0xA16D));
                        y1 = (short)((h & 0xFFFF) | (0x92E4));
                        z = (short)((w & 0xFFFF) + compareID);
                        // PCWrite is an int that can fall outside 0 to 0xFFFF, so the comparison
                        // below uses only its low 16 bits.
                        PCWrite = (x + y1 - z);
                        picAction( CmdEncryption, headPermit);
                        Procedure.Sleep(_delayTime);
                        picAction((byte)typeOfEncrypted, headPermit);
                        Procedure.Sleep(_delayTime);
                        for (int i = 0; i < subArray.Length; i++)
                        {
                            picAction((byte)subArray[i], headPermit);
                            Procedure.Sleep(_delayTime);
                        }
                        Procedure.Sleep(_delayTime);
                        Read = getUARTData();
                        encryptionResult = (byte)0x00;
                        for (int i = 0; i < _maxHeadCountPerBank; i++)
                            if ((headPermit & (0x01 << i)) != 0)
                                if (Read[i] == (PCWrite & 0xFFFF))
                                    encryptionResult |= (byte)(headPermit & (0x01 << i));
                        break;
                    case 2:

                        // Nine random bytes are used. Eight of them build four 16-bit words that
                        // are summed in pairs, passed through CycleShift, and in one case offset
                        // by compareID. The ninth is added as it is.
                        subNum = 9;
                        subArray = new int[(subNum)];
                        for (int i = 0; i < subArray.Length; i++) subArray[i] = r.Next(256);
                        short V1, V2, V3, f1, f2, f3, g1, g2, h1, h2, h3, w1, y, z5;
                        V1 = (short)(subArray[0]);
                        V2 = (short)(subArray[1]);
                        V3 = (short)(subArray[2]);
                        f1 = (short)(subArray[3]);
                        f2 = (short)(subArray[4]);
                        f3 = (short)(subArray[5]);
                        g1 = (short)(subArray[6]);
                        g2 = (short)(subArray[7]);
                        h1 = (short)((V1 << 8) | g2);
                        h2 = (short)((V2 << 8) | g1);
                        h3 = (short)((f3 << 8) | V3);
                        w1 = (short)((f1 << 8) | f2);
                        y = (short)(h1 + h2);
                        CycleShift.shift(ref y, 3, false);
                        y += compareID;
                        z5 = (short)(h3 + w1);
                        CycleShift.shift(ref z5, 7, true);
                        PCWrite = (y + z5 + subArray[8]);
                        picAction( CmdEncryption, headPermit);
                        Procedure.Sleep(_delayTime);
                        picAction((byte)typeOfEncrypted, headPermit);
                        Procedure.Sleep(_delayTime);
                        for (int i = 0; i < subArray.Length; i++)
                        {
                            picAction((byte)subArray[i], headPermit);
                            Procedure.Sleep(_delayTime);
                        }
                        Procedure.Sleep(_delayTime);
                        Read = getUARTData();
                        encryptionResult = (byte)0x00;
                        // As in case 1, only the low 16 bits of the expected value are compared.
                        for (int i = 0; i < _maxHeadCountPerBank; i++)
                            if ((headPermit & (0x01 << i)) != 0)
                                if (Read[i] == (PCWrite & 0xFFFF))
                                    encryptionResult |= (byte)(headPermit & (0x01 << i));
                        break;

                }
            }
            // The result is zero when no head answers the handshake.
            return (encryptionResult);
        }

        /// Hand Shake Protocol
        private byte handshakeProtocol(byte selectHead)
        {
            // 'A' and then 'T' are sent to the selected heads, and a head whose reply has 'O' in
            // its low byte counts as present.
            ushort[] Set_AT = new ushort[_maxHeadCountPerBank];
            byte headPermit = 0;
            picAction(CmdA, selectHead);
            Procedure.Sleep(_delayTime);
            picAction(CmdT, selectHead);
            Procedure.Sleep(_delayTime);
            Procedure.Sleep(_delayTime);
            Set_AT = getUARTData();
            headPermit = 0x00;
            for (int i = 0; i < _maxHeadCountPerBank; i++)
            {
                if ((selectHead & (0x01 << i)) != 0)
                    if ((byte)Set_AT[i] == CmdO)
                        headPermit |= (byte)(selectHead & (0x01 << i));
            }
            // Every slot's Exist flag is rewritten from this handshake, so a slot outside
            // selectHead is marked absent even if it answered before.
            for (int i = 0; i < _maxHeadCountPerBank; i++)
            {
                if ((headPermit & (byte)(0x01 << i)) != 0)
                    _headInfoList[i + 1].Exist = true;
                else
                    _headInfoList[i + 1].Exist = false;
            }

            return (headPermit);
        }

        /// DriverLibrary.PICAction extent function when bank support 16 heads
        private void picAction(byte command, byte selectHead)
        {
            // In a four-DUT bank, head bit i is moved to bit 2i before sending, so heads 1 and 3
            // (0x05) become 0x11. Other banks pass the mask unchanged.
            byte tmpSelectHead = selectHead;
            if (_driverLibrary.BankDutCount == 4)
            {
                tmpSelectHead = 0x00;
                for (int i = 0; i < 4; i++)
                {
                    if ((selectHead & (0x01 << i)) != 0)
                        tmpSelectHead |= (byte)(0x01 << (i * 2));
                }
            }
            _driverLibrary.PICAction(command, tmpSelectHead, 0x00);
        }

        /// <summary>
        /// Get Head data by UART
        /// </summary>
        private ushort[] getUARTData()
        {
            // Each UART call returns a pair of slot values. In a four-DUT bank only the first
            // value of each pair is kept, and head i reads from pair i.
            ushort[] data = new ushort[_maxHeadCountPerBank];
            if (_driverLibrary.BankDutCount == 4)
            {
                ushort unused;
                _driverLibrary.GetUART01Data(out data[0], out unused);
                _driverLibrary.GetUART23Data(out data[1], out unused);
                _driverLibrary.GetUART45Data(out data[2], out unused);
                _driverLibrary.GetUART67Data(out data[3], out unused);
            }
            else
            {
                // In an eight-slot bank, each pair fills two consecutive slots.
                _driverLibrary.GetUART01Data(out data[0], out data[1]);
                _driverLibrary.GetUART23Data(out data[2], out data[3]);
                _driverLibrary.GetUART45Data(out data[4], out data[5]);
                _driverLibrary.GetUART67Data(out data[6], out data[7]);
            }

            return (data);
        }

        /// consumables used determined by probability calculator
        private bool getProbability(int probability)
        {
            // Next(1, 100) yields 1 to 99, so a probability of 90 passes on 90 of the 99 values,
            // about 91 percent, and 100 would always pass.
            Random r = new Random(Guid.NewGuid().GetHashCode());
            int probabilityValue = r.Next(1, 100); //generate 1 to 99 value for used check
            if (probabilityValue <= probability) return (true);
            return (false);
        }

        #endregion Private function
    }
    /// <summary>
    /// Class of head information
    /// </summary>
    public class HeadInfo
    {
        #region Properties
        /// <summary> Hold head exist(true) </summary>
        public bool Exist
        {
            // handshakeProtocol sets this on every call, so it reflects the last handshake's
            // selection.
            get { return (_exist); }
            set { _exist = value; }
        }

        /// <summary> Hardware ID of head </summary>
        public byte HardwareID
        {
            get { return (_hardwardID); }
            set { _hardwardID = value; }
        }

        /// <summary> Software ID of head </summary>
        public byte SoftwareID
        {
            get { return (_softwareID); }
            set { _softwareID = value; }
        }

        /// <summary> SubID of head </summary>
        public byte SubID
        {
            get { return (_subID); }
            set { _subID = value; }
        }

        /// <summary> Counter of head </summary>
        public uint Count
        {
            // getHeadCount fills this from three EEPROM bytes, so the value stays within 24 bits.
            get { return (_count); }
            set { _count = value; }
        }

        /// <summary> MaxCounter of head </summary>
        public uint MaxCount
        {
            // After getHeadCount this is never 0, because a stored zero is replaced by the
            // default.
            get { return (_maxCount); }
            set { _maxCount = value; }
        }
        #endregion Properties

        #region Member variable
        /// <summary> Hold has been exist(true) </summary>
        private bool _exist = false;

        /// <summary> Hardware ID of head </summary>
        private byte _hardwardID;

        /// <summary> Software ID of head </summary>
        private byte _softwareID;

        /// <summary> SubID of head </summary>
        private byte _subID;

        /// <summary> Counter of head </summary>
        private uint _count;

        /// <summary> MaxCounter of head </summary>
        private uint _maxCount;
        #endregion Member variable
    }

    /// <summary>
    /// Revert Checksum and CRC code
    /// </summary>
    public class RevertCheckCode
    {
        /// <summary> Function to revert the checksum and the crc for eMMC using progress check column </summary>
        /// <param name="filePath">Full path to the file</param>
        /// <param name="skipData">Byte that skipped</param>
        /// <param name="scanTable">Progress check table of the file</param>
        /// <param name="originalFileLength">File length in byte</param>
        public void eMMCRevertCheckCode(String filePath, byte skipData, List<byte> scanTable, long originalFileLength)
        {
            // The checksum and CRC are recomputed over a layout of 1 MiB blocks, where bit k of
            // scanTable byte n marks block 8n + k. A marked block consumes the next bytes of the
            // file. An unmarked one contributes a full 1 MiB of skipData and leaves the file
            // position unchanged.
            FileStream fileStream;
            byte[] readTemp = new byte[1048576];
            byte[] skippedData = new byte[1048576];
            int totalFileBlock;
            for (int i = 0; i < skippedData.Length; i++)
                skippedData[i] = skipData;

            // Both calculators are reset first so repeated calls do not accumulate, and the
            // properties report the last call's result.
            _checksumCalculator.reset();
            _crcCalculator.reset();

            // The block count rounds up, so a 2.5 MiB length gives 2 full blocks plus 1, which is
            // 3.
            totalFileBlock = (int)(originalFileLength / (1024 * 1024));
            if ((int)(originalFileLength % (1024 * 1024)) != 0)
                totalFileBlock += 1;

            fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            for (int fileBlockCount = 0; fileBlockCount < totalFileBlock; )
            {
                // Blocks are taken in groups of eight so that i matches the bit position inside
                // scanTable[fileBlockCount / 8], and the last group may be shorter.
                int readLimit = 8;
                if ((totalFileBlock - fileBlockCount) < 8)
                    readLimit = totalFileBlock - fileBlockCount;

                for (int i = 0; i < readLimit; i++, fileBlockCount++)
                {
                    // For example, with three blocks and scanTable[0] = 0x05, blocks 0 and 2 are
                    // read from the file back to back and block 1 is the fill buffer.
                    if ((scanTable[fileBlockCount / 8] & (1 << i)) != 0)
                    {
                        // The buffer is shrunk when fewer bytes than its length remain in the
                        // file, so a short final block is hashed at its real size.
                        long remainSize = fileStream.Length - fileStream.Position;
                        if (remainSize < readTemp.Length)
                            readTemp = new byte[remainSize];
                        fileStream.Read(readTemp, 0, readTemp.Length);
                        _checksumCalculator.calculateChecksum(readTemp);
                        _crcCalculator.calculateCRC(readTemp);
                    }
                    else
                    {
                        _checksumCalculator.calculateChecksum(skippedData);
                        _crcCalculator.calculateCRC(skippedData);
                    }
                }
            }
            fileStream.Close();
        }

        #region Members
        /// Checksum
        ChecksumCalculator _checksumCalculator = new ChecksumCalculator();
        /// CRC
        CRCCalculator _crcCalculator = new CRCCalculator();
        #endregion Members

        #region Properties
        /// Checksum
        public UInt64 Checksum { get { return (_checksumCalculator.Checksum); } }
        /// CRC
        public UInt32 CRC16 { get { return (_crcCalculator.CRC16); } }
        /// CRC
        public UInt32 CRC32 { get { return (_crcCalculator.CRC32); } }
        #endregion Properties
    }

    
}
