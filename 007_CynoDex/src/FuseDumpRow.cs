/*
 * Holds a fuse row's absolute address, its data and its address preformatted as 16 uppercase hex
 * digits; unlike DumpRow it builds no ASCII text.
 */
namespace CynoDex
{
    class FuseDumpRow
    {
        private string _addressHex;
        private long _address = 0;
        private byte[] _data;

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


        public FuseDumpRow(long address, byte[] data)
        {
            this._address = address;
            this._data = data;
            // Changing Address later leaves AddressHex as computed here.
            this._addressHex = address.ToString("X16");
        }
    }
}
