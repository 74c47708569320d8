using System;

namespace Ipe300Common
{
    /// <summary>
    /// One write row of a TI Fusion CSV file: the command name, then one "0x" hex field holding the
    /// device address, the PMBus command code and the data bytes in the order they are sent, e.g.
    /// "I2CWrite,0x6A21C4" writes C4 to command 21h of device 6Ah.
    /// </summary>
    public class TI_CSV_line
    {
        public string Command { get; private set; }
        public byte DeviceAddress { get; private set; }
        public byte CommandCode { get; private set; }
        public byte[] Data { get; private set; }

        /// <summary>
        /// The row read from lineData, or null when it has no command and "0x" hex field of at
        /// least device address and command code.
        /// </summary>
        public static TI_CSV_line parse(string lineData)
        {
            string[] fields = lineData.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (fields.Length < 2)
                return null;
            string hex = fields[1].Trim();
            if (!hex.StartsWith("0x") && !hex.StartsWith("0X"))
                return null;
            hex = hex.Substring(2);
            if (hex.Length < 4 || hex.Length % 2 != 0 || !StraightLine.isHexText(hex))
                return null;

            byte[] bytes = hex.HexStringToByteArray();
            TI_CSV_line line = new TI_CSV_line();
            line.Command = fields[0].Trim().ToUpper();
            line.DeviceAddress = bytes[0];
            line.CommandCode = bytes[1];
            line.Data = new byte[bytes.Length - 2];
            Array.Copy(bytes, 2, line.Data, 0, line.Data.Length);
            return line;
        }
    }
}
