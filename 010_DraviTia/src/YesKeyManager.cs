/*
 * Holds one YesKeyConnection per detected bank, keyed by bank number. initial() rebuilds the table
 * from HardwareManager.DriverLibraryTable, and each connection's click is passed on as
 * OnYeskeyClick. Start and stop act only while Enable is true, and their per-bank forms assert
 * that the bank exists first. The LED setters assert the bank but ignore Enable, mapping each
 * programmer state to a colour and steady or flicker mode.
 */
using System;
using System.Collections.Generic;
using Ipe300DriverLibrary;
using DorreVex;
using Ipe300Common;

namespace DraviTia
{
    class YesKeyManager
    {
        public event Action<int> OnYeskeyClick;
        
        /// <summary>
        /// Keyed by each driver's BankNumber; Dictionary.Add throws if two drivers report the same
        /// bank number.
        /// </summary>
        private Dictionary<int, YesKeyConnection> _yeskeyTable = new Dictionary<int, YesKeyConnection>();

        private TorvoNiaProgrammerController _controller;       
        private bool _enable = false;

        public bool Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }
        internal YesKeyManager(TorvoNiaProgrammerController controller)
        {
            _controller = controller;
                        
        }

        internal void initial()
        {
            // Removes the previous connections from the table before rebuilding it.
            _yeskeyTable.Clear();

            Dictionary<int, DriverLibrary> driverTable = _controller.HardwareManager.DriverLibraryTable;
            foreach (DriverLibrary driver in driverTable.Values)
            {
                YesKeyConnection yesKeyConnection = new YesKeyConnection();
                yesKeyConnection.BankNumber = driver.BankNumber;
                yesKeyConnection.DriverLibrary = driver;
                yesKeyConnection.OnYesKeyClick += new Action<int>(yesKeyConnection_OnYesKeyClick);
                _yeskeyTable.Add(driver.BankNumber, yesKeyConnection);
            }

            // initial() turns scanning on; disableYesKey() on the controller turns it off.
            _enable = true;
        }


        internal void start(bool enableLoop)
        {
            // When disabled, the call returns without starting anything and without an error.
            if( !_enable )
                return;

            foreach (YesKeyConnection connection in _yeskeyTable.Values)                
                connection.startScan(enableLoop);
        }

        internal void start(int bankNumber, bool enableLoop)
        {
            // The bank check comes before the Enable check, so an unknown bank is reported even
            // when scanning is disabled.
            ErrorManager.assert(_yeskeyTable.ContainsKey(bankNumber), @"Bank number error when start scan Yeskey");

            if( _enable)
                _yeskeyTable[bankNumber].startScan(enableLoop);
        }

        /// <summary>
        /// Same body as start(bool): each connection polls through FX3GetYesKeyStatus.
        /// </summary>
        internal void startByFX3(bool enableLoop)
        {
            if (!_enable)
                return;

            foreach (YesKeyConnection connection in _yeskeyTable.Values)
                connection.startScan(enableLoop);
        } 

        internal void startByFX3(int bankNumber, bool enableLoop)
        {
            ErrorManager.assert(_yeskeyTable.ContainsKey(bankNumber), @"Bank number error when start scan Yeskey");           
            if( _enable )
                _yeskeyTable[bankNumber].startScan(enableLoop);
        } 

        internal void stop()
        {
            // Does nothing when disabled, so scans must be stopped before Enable is cleared.
            if( !_enable)
                return;

            foreach (YesKeyConnection connection in _yeskeyTable.Values)
            {
                connection.stop();
            }
        }

        internal void stop(int bankNumber)
        {
            ErrorManager.assert(_yeskeyTable.ContainsKey(bankNumber), @"Bank number error when stop scan Yeskey");
            if( _enable)
                _yeskeyTable[bankNumber].stop();
        }       


        private void yesKeyConnection_OnYesKeyClick(int bankNumber)
        {
            // Runs on the connection's background scan thread, so subscribers that touch UI must
            // marshal to their own thread.
            if (OnYeskeyClick != null)
                OnYeskeyClick(bankNumber);
        }
        

        internal void setLEDStatus( int bankNumber, YesKeyLEDStatus status, bool flicker )
        {
            // Unlike start and stop, the LED setters work whether or not Enable is set.
            ErrorManager.assert(_yeskeyTable.ContainsKey(bankNumber), @"Bank number error when set Yeskey LED status");
            _yeskeyTable[bankNumber].setLEDStatus( status, flicker);
        }

        internal void setLEDInitializing( int bankNumber )
        {
            ErrorManager.assert(_yeskeyTable.ContainsKey(bankNumber), @"Bank number error when set Yeskey LED Initializing");
            // Initializing is shown as flickering green, and Idle below as steady green.
            _yeskeyTable[bankNumber].setLEDStatus(YesKeyLEDStatus.GreenLight, true);
        }

        internal void setLEDIdle(int bankNumber)
        {
            ErrorManager.assert(_yeskeyTable.ContainsKey(bankNumber), @"Bank number error when set Yeskey LED Idle");
            _yeskeyTable[bankNumber].setLEDStatus(YesKeyLEDStatus.GreenLight, false);
        }

        internal void setLEDFail(int bankNumber)
        {
            ErrorManager.assert(_yeskeyTable.ContainsKey(bankNumber), @"Bank number error when set Yeskey LED Fail");
            // Fail is shown as steady red, and Programming below as steady RedYellowLight.
            _yeskeyTable[bankNumber].setLEDStatus(YesKeyLEDStatus.RedLight, false);
        }

        internal void setLEDProgramming(int bankNumber)
        {
            ErrorManager.assert(_yeskeyTable.ContainsKey(bankNumber), @"Bank number error when set Yeskey LED Programming");
            _yeskeyTable[bankNumber].setLEDStatus(YesKeyLEDStatus.RedYellowLight, false);
        }


 
    }
}
