/*
 * Pairs one NANDEccBuilder value with a readable name, which is the text
 * EnumDescriptionTypeConverter gives for that value.
 */
using System;

namespace DorreVex
{
    public class ECCinfo
    {
        private NANDEccBuilder _ecc;
        private string _eccName;

        public ECCinfo()
        {
        }

        public ECCinfo(NANDEccBuilder ecc)
        {
            _ecc = ecc;
        }

        public NANDEccBuilder ECC
        {
            get
            {
                return _ecc;
            }

            set
            {
                _ecc = value;
            }
        }

        public String ECCName
        {
            get
            {
                // Worked out from _ecc on every get, so it follows changes made through ECC and
                // has no setter of its own.
                return EnumDescriptionTypeConverter<NANDEccBuilder>.GetDescription(_ecc);
            }
        }
    }
}
