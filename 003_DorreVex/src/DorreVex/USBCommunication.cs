/*
 * Drives one CyUSB device through two bulk endpoint pairs: writes go out on 0x01 or 0x02, and
 * replies come back on 0x81 or 0x82. SetCyUsbDevice must run first; it resets the device and
 * endpoints, records the bus speed and sets the shared _connected flag. Every transfer sets
 * _connected to its own success. One failed or throwing transfer therefore makes all later
 * transfers return false at once, until SetCyUsbDevice or a successful ForceHardReset sets the
 * flag again. Data read on an IN endpoint is kept in _register and exposed as Register.
 */
using CyUSB;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace DorreVex
{
    public class USBCommunication : BankCommunication
    {
        private CyUSBDevice _cyUSBDevice;
        private Byte[] _register;
        private UsbSpeed _usbSpeed;
        private Boolean _connected;
        public UsbSpeed UsbSpeed
        {
            get { return _usbSpeed; }
        }
        public Byte[] Register
        {
            get { return _register; }
        }
        private CyBulkEndPoint inEndpoint81 = null;//endpointid = 0x81
        private CyBulkEndPoint outEndpoint01 = null;//endpointid = 0x01

        private CyBulkEndPoint inEndpoint82 = null;//endpointid = 0x82
        private CyBulkEndPoint outEndpoint02 = null;//endpointid = 0x02


        public USBCommunication()
        {
            _connected = false;
        }

        public void SetCyUsbDevice(CyUSBDevice cyUSBDevice)
        {
            _cyUSBDevice = cyUSBDevice;
            _cyUSBDevice.Reset();

            // BcdUSB holds the USB version in BCD, and the mask keeps the major digit: 0x0210
            // becomes 0x200, which maps to USB2.
            switch (cyUSBDevice.BcdUSB & 0xF00)
            {
                case 0x100:
                    _usbSpeed = UsbSpeed.USB1;
                    break;
                case 0x200:
                    _usbSpeed = UsbSpeed.USB2;
                    break;
                case 0x300:
                    _usbSpeed = UsbSpeed.USB3;
                    break;
                default:
                    _usbSpeed = UsbSpeed.Undefine;
                    break;
            }
            // All four addresses must exist as bulk endpoints. Otherwise the as cast yields null
            // and the Reset calls below throw before _connected is set.
            outEndpoint01 = _cyUSBDevice.EndPointOf(0x01) as CyBulkEndPoint;
            inEndpoint81 = _cyUSBDevice.EndPointOf(0x81) as CyBulkEndPoint;

            outEndpoint02 = _cyUSBDevice.EndPointOf(0x02) as CyBulkEndPoint;
            inEndpoint82 = _cyUSBDevice.EndPointOf(0x82) as CyBulkEndPoint;

            outEndpoint01.Reset();
            outEndpoint02.Reset();
            inEndpoint81.Reset();
            inEndpoint82.Reset();
            _connected = true;
        }

        public void DisConnect()
        {
            outEndpoint01 = null;
            inEndpoint81 = null;
            outEndpoint02 = null;
            inEndpoint82 = null;

            // After this the endpoints are null and _connected is false. The transfer methods then
            // return false without touching the device until SetCyUsbDevice runs again.
            _cyUSBDevice.Dispose();

            _connected = false;
        }

        public bool ForceHardReset(byte[] buff, uint timeout)
        {
            bool res = false;
            try
            {
                // The non-short-circuit & runs all five resets even when an earlier one fails, and
                // the result is true only if each reset succeeded.
                res =
                _cyUSBDevice.Reset() &
                outEndpoint01.Reset() &
                outEndpoint02.Reset() &
                inEndpoint81.Reset() &
                inEndpoint82.Reset();
                if (res)
                {
                    int len = buff.Length;
                    // timeout is given in seconds and the endpoint takes milliseconds, so 3
                    // becomes 3000.
                    outEndpoint02.TimeOut = (uint)(timeout * 1000);
                    res = outEndpoint02.XferData(ref buff, ref len);
                    if (res)
                    {
                        // The reply is read into a fresh array the size of buff and kept in
                        // _register, rather than copied back to the caller.
                        _register = new Byte[buff.Length];
                        inEndpoint82.TimeOut = (uint)(timeout * 1000);
                        res = inEndpoint82.XferData(ref _register, ref len);
                        if (res)
                        {
                            // Success also needs the first byte of buff to be 0x01, and only then
                            // is _connected set. A false result leaves an earlier flag value as it
                            // was, unless an exception clears it.
                            res = buff[0] == 0x01;
                            if (res)
                            {
                                _connected = true;
                            }
                        }
                        else
                        {
                            Debug.WriteLineIf(!res, string.Format("inEndpoint81.XferData : {0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}",
                                buff[0].ToString("X2"), buff[1].ToString("X2"), buff[2].ToString("X2"),
                                buff[3].ToString("X2"), buff[4].ToString("X2"), buff[5].ToString("X2"),
                                buff[6].ToString("X2"), buff[7].ToString("X2")));
                        }
                    }
                    else
                    {
                        Debug.WriteLineIf(!res, string.Format("outEndpoint01.XferData : {0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}",
                            buff[0].ToString("X2"), buff[1].ToString("X2"), buff[2].ToString("X2"),
                            buff[3].ToString("X2"), buff[4].ToString("X2"), buff[5].ToString("X2"),
                            buff[6].ToString("X2"), buff[7].ToString("X2")));
                    }
                }
            }
            catch
            {
                _connected = false;
            }
            return res;
        }

        public bool WriteEndpoint01(byte[] buff, uint timeout)
        {
            int len = buff.Length;
            try
            {
                // Once _connected is false the call does nothing and returns false.
                if (_connected)
                {
                    outEndpoint01.TimeOut = (uint)(timeout * 1000);
                    _connected = outEndpoint01.XferData(ref buff, ref len);
                    // Debug.WriteLineIf is compiled only in debug builds, and there its message is
                    // formatted before the condition is tested. In those builds buff must hold at
                    // least eight bytes. A shorter buffer throws, the catch clears _connected, and
                    // the call returns false even after a good transfer.
                    Debug.WriteLineIf(!_connected, string.Format("outEndpoint01.XferData : {0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}",
                        buff[0].ToString("X2"), buff[1].ToString("X2"), buff[2].ToString("X2"),
                        buff[3].ToString("X2"), buff[4].ToString("X2"), buff[5].ToString("X2"),
                        buff[6].ToString("X2"), buff[7].ToString("X2")));
                }
            }
            catch
            {
                _connected = false;
            }

            return _connected;
        }

        public bool ReadEndpoint81(ref byte[] buff, uint timeout)
        {
            int len = buff.Length;
            try
            {
                if (_connected)
                {
                    // Reads into a new array of buff's length and copies it to buff only on
                    // success. The array stays in _register, so Register shows the last data read
                    // on either IN endpoint.
                    _register = new Byte[buff.Length];
                    inEndpoint81.TimeOut = (uint)(timeout * 1000);
                    _connected = inEndpoint81.XferData(ref _register, ref len);
                    if (_connected)
                        _register.CopyTo(buff, 0);
                    Debug.WriteLineIf(!_connected, string.Format("inEndpoint81.XferData : {0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}",
                        buff[0].ToString("X2"), buff[1].ToString("X2"), buff[2].ToString("X2"),
                        buff[3].ToString("X2"), buff[4].ToString("X2"), buff[5].ToString("X2"),
                        buff[6].ToString("X2"), buff[7].ToString("X2")));
                }
            }
            catch
            {
                _connected = false;
            }

            return _connected;
        }

        public bool WriteEndpoint02(byte[] buff, uint timeout)
        {
            int len = buff.Length;
            try
            {
                if (_connected)
                {
                    outEndpoint02.TimeOut = (uint)(timeout * 1000);
                    _connected = outEndpoint02.XferData(ref buff, ref len);
                    Debug.WriteLineIf(!_connected, string.Format("outEndpoint02.XferData : {0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}",
                        buff[0].ToString("X2"), buff[1].ToString("X2"), buff[2].ToString("X2"),
                        buff[3].ToString("X2"), buff[4].ToString("X2"), buff[5].ToString("X2"),
                        buff[6].ToString("X2"), buff[7].ToString("X2")));
                }
            }
            catch
            {
                _connected = false;
            }

            return _connected;
        }

        /// <summary>
        /// Same steps as ReadEndpoint81 on endpoint 0x82. Because _connected is shared, a failure
        /// here also stops transfers on the other endpoint pair.
        /// </summary>
        public bool ReadEndpoint82(ref byte[] buff, uint timeout)
        {
            int len = buff.Length;
            try
            {
                if (_connected)
                {
                    _register = new Byte[buff.Length];
                    inEndpoint82.TimeOut = (uint)(timeout * 1000);
                    _connected = inEndpoint82.XferData(ref _register, ref len);
                    if (_connected)
                        _register.CopyTo(buff, 0);
                    Debug.WriteLineIf(!_connected, string.Format("inEndpoint82.XferData : {0}-{1}-{2}-{3}-{4}-{5}-{6}-{7}",
                        buff[0].ToString("X2"), buff[1].ToString("X2"), buff[2].ToString("X2"),
                        buff[3].ToString("X2"), buff[4].ToString("X2"), buff[5].ToString("X2"),
                        buff[6].ToString("X2"), buff[7].ToString("X2")));
                }
            }
            catch
            {
                _connected = false;
            }
            return _connected;
        }

        private void setTimeOut(CyBulkEndPoint cyBulkEndPoint, int value)
        {
            cyBulkEndPoint.TimeOut = (uint)(value * 1000);
        }

        /// <summary>
        /// Reports the flag last set by SetCyUsbDevice, DisConnect, ForceHardReset or a transfer.
        /// </summary>
        public override Boolean IsConnected()
        { return _connected; }
    }

}
