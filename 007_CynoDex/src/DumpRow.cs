/*
 * Builds one display row from an absolute address and its bytes, precomputing a 16-digit uppercase
 * hex address and an ASCII column.
 */
using System.Text;

namespace CynoDex
{
    class DumpRow
    {
        private string _addressHex;
        private long _address = 0;
        private byte[] _data;
        private string _ascii;

        public string Ascii
        {
            get
            {
                return this._ascii;
            }


        }

        public string AddressHex
        {
            get
            {
                return _addressHex;
            }
        }

        public long Address
        {
            get
            {
                return this._address;
            }
            set
            {
                this._address = value;
            }
        }

        /// <summary>
        /// Setting Data or Address later does not refresh AddressHex or Ascii, which the
        /// constructor computed once.
        /// </summary>
        public byte[] Data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
            }
        }


        public DumpRow(long address, byte[] data)
        {
            this._address = address;
            this._data = data;
            this._addressHex = address.ToString("X16");
            char[] tmp = new char[data.Length];

            for (int i = 0; i < data.Length; i++)
            {
                // Only 0x21 to 0x7E show as characters. Every other byte, including the space
                // 0x20, shows as a dot, so the column keeps one character per byte.
                if (data[i] < 0x21 || data[i] > 0x7E)
                    tmp[i] = '.';
                else
                    tmp[i] = (char)data[i];
                
                
            }
            _ascii = new string(tmp);
        }
    }
}
