/*
 * Polls one bank's yes key on a background thread every 200 ms through FX3GetYesKeyStatus. A
 * status of 1 ends the scan, clears the key and raises OnYesKeyClick with the bank number. With
 * enableLoop false it polls once, sleeps once and exits. setLEDStatus drives the bank's system
 * LED.
 */
using System;
using Ipe300DriverLibrary;
using System.Threading;
using DorreVex;

namespace DraviTia
{
    class YesKeyConnection
    {
        internal event Action<int> OnYesKeyClick;

        private int _bankNumber;
        private DriverLibrary _driverLibrary;
        private Thread _threadYesKey;
        /// <summary>
        /// Volatile so that a stop() from another thread is seen by the scan loop.
        /// </summary>
        private volatile bool _stopScan;
        private readonly int _scanInterval = 200;

        internal int BankNumber
        {
            get
            {
                return _bankNumber;
            }
            set
            { _bankNumber = value; }
        }
        internal DriverLibrary DriverLibrary
        {
            get { return _driverLibrary; }
            set { _driverLibrary = value; }
        }

        internal YesKeyConnection()
        {

        }

        internal void startScan( bool enableLoop)
        {
            _stopScan = false;

            _threadYesKey = new Thread(new ParameterizedThreadStart(scanClick));
            _threadYesKey.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
            _threadYesKey.Name = String.Format("Bank# {0} scan YesKey trigger" ,_bankNumber );
            _threadYesKey.IsBackground = true;
            _threadYesKey.Start(enableLoop);
        }

        private void scanClick(object arg)
        {

            // The thread argument is the enableLoop flag passed to Start.
            bool enableLoop = (bool)arg;
            do
            {
                byte value;
                _driverLibrary.FX3GetYesKeyStatus(out value);

                if (value == 1)
                {
                    // A press ends the scan even in loop mode; startScan must be called again to
                    // watch for the next press.
                    _stopScan = true;
                    _driverLibrary.ClearYesKey();
                    if (OnYesKeyClick != null)
                        OnYesKeyClick(_bankNumber);
                }

                // A stop() made during the sleep takes effect after one more poll, which can still
                // report a press.
                if (_stopScan)
                    return;

                Procedure.Sleep(_scanInterval);
            } while (enableLoop);
        }

        internal void stop()
        {
            _stopScan = true;
        }


        internal void setLEDStatus( YesKeyLEDStatus status ,bool fliker )
        {
            byte value = (byte)status;
            if ( fliker )
            {                                
                // Flicker puts the status in the high nibble and then inverts every bit; for
                // example, a status value of 1 gives 0x10 and then 0xEF after the cast keeps the
                // low 8 bits.
                value = (byte) ~(value << 4);    
            }

            _driverLibrary.ControlSystemLED(value);
        }
    }
}
