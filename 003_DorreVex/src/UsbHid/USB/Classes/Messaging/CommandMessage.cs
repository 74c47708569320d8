/*
 * Builds a HID output report: Parameters holds the payload, and MessageData packs it behind a
 * leading zero report byte into a buffer sized to DeviceDiscovery.OutputReportByteLength.
 */
using System;

namespace UsbHid.USB.Classes.Messaging
{
    /// <summary>
    /// Message code sent over USB.
    /// </summary>
    public class CommandMessage : UsbHid.USB.Classes.Messaging.IMesage
    {
        #region Methods
        /// <summary>
        /// Creates the message code.
        /// </summary>
        /// <returns>Report ID and report code.</returns>
        private byte[] GetMessageData()
        {
            Byte[] message;
            message = new System.Byte[DeviceDiscovery.OutputReportByteLength];
            // Byte 0 stays zero as the report ID, and the payload starts at index 1. Unused
            // trailing bytes remain zero, so without parameters the whole report is zeros.
            message[0] = 0;

            if (_parameters != null)
            {
                Array.Copy(_parameters, 0, message, 1, _parameters.Length);
            }

            return message;
        }
        #endregion 

        #region Properties

        private byte[] _parameters;

        /// <summary>
        /// Message code sent over USB.
        /// </summary>
        public byte[] Parameters
        {
            get { return _parameters; }
            set
            {
                // These bounds keep the payload between 1 byte and one less than the report
                // length, which leaves room for the report ID; with a report length of 9, at most
                // 8 bytes fit.
                if (value.Length < 1) throw new ArgumentOutOfRangeException("value", "Paramater needs to be at least 1 byte long");
                if (value.Length > UsbHid.USB.Classes.Messaging.DeviceDiscovery.OutputReportByteLength - 1) throw new ArgumentOutOfRangeException("value", "Paramater canot be longer than Output Length");
                _parameters = value;
            }
        }

        public byte[] MessageData
        {
            get { return GetMessageData();}
        }
        #endregion

        #region Constructors 

        #region Constructor: CommandMessage()
        public CommandMessage()            
        {
        }
        #endregion

        #region Constructor: CommandMessage(Byte[] parameters)
        public CommandMessage(Byte[] parameters) : this()
        {
            Parameters = parameters;
        }
        #endregion 

        #endregion 

    }
}
