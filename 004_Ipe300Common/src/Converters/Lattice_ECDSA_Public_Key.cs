/*
 * Reads an ECDSA public key from PEM text, checks that its DER holds an uncompressed point, and
 * writes the raw coordinates into a blank image. `readPublicKey` and `readTag` do the parsing, and
 * are used both by the static `checkFormat` detection and by `convert`. `convert` reports through
 * the events and always ends with `OnConvertEnd`, and `cancelConvert` is checked only once, before
 * the image is built.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Ipe300Common.Properties;

namespace Ipe300Common
{
    /// <summary>
    /// ECDSA public key of Lattice parts as a PEM file ("-----BEGIN PUBLIC KEY-----", base64 DER
    /// SubjectPublicKeyInfo). The uncompressed point (04 || X || Y) is taken from its BIT STRING
    /// and X followed by Y is written at the start of the blank image.
    /// </summary>
    public class Lattice_ECDSA_Public_Key : IUserDataConverter
    {
        /// <summary>
        /// Both markers are found with `IndexOf`, so only the first key in the text is read.
        /// </summary>
        private const string PemBegin = "-----BEGIN PUBLIC KEY-----";
        private const string PemEnd = "-----END PUBLIC KEY-----";
        private UserDataConvertInfo _convertInfo;
        /// <summary>
        /// Volatile so that a cancel set from another thread is seen by `convert`.
        /// </summary>
        private volatile bool _cancelConverter = false;

        public event Action<int> OnConvertProgressChanged;
        public event Action<bool> OnConvertEnd;
        public event Action<string> OnMessageBoxShowed;
        public event Func<string, DialogResult> OnMessageBoxYesNoShowed;

        public Lattice_ECDSA_Public_Key(UserDataConvertInfo convertInfo)
        {
            _convertInfo = convertInfo;
        }

        /// <summary>
        /// Any exception, such as a missing file or invalid base64, is logged and yields false.
        /// </summary>
        public static bool checkFormat(string filePath)
        {
            try
            {
                return readPublicKey(File.ReadAllText(filePath)) != null;
            }
            catch (Exception ex)
            {
                ErrorManager.write(ex);
                return false;
            }
        }

        /// <summary>
        /// X || Y of the key in the PEM text, or null when the text holds no uncompressed EC key.
        /// </summary>
        private static byte[] readPublicKey(string text)
        {
            int begin = text.IndexOf(PemBegin);
            int end = text.IndexOf(PemEnd);
            // A missing end marker gives -1, which is less than `begin`, so it also returns null.
            if (begin < 0 || end < begin)
                return null;
            // The text between the markers is trimmed; `Convert.FromBase64String` ignores the
            // whitespace of line breaks inside and throws on invalid base64, which the callers
            // catch.
            byte[] der = Convert.FromBase64String(text.Substring(begin + PemBegin.Length, end - begin - PemBegin.Length).Trim());

            // SEQUENCE { SEQUENCE { algorithm, curve }, BIT STRING { unused bits, point } }
            int position = 0;
            int length;
            // The outer SEQUENCE length is not checked; `position` now points at its content.
            if (!readTag(der, ref position, 0x30, out length))
                return null;
            if (!readTag(der, ref position, 0x30, out length))
                return null;
            // The algorithm SEQUENCE is skipped by its length without reading the curve, so any
            // curve is accepted.
            position += length;
            // The bounds test keeps the copy below inside `der`.
            if (!readTag(der, ref position, 0x03, out length) || length < 4 || position + length > der.Length)
                return null;
            // The unused-bit count is 0 and the point is uncompressed (04).
            if (der[position] != 0 || der[position + 1] != 0x04 || (length - 2) % 2 != 0)
                return null;
            // Example: a P-256 key has a BIT STRING of length 66, holding 00, then 04, then 64
            // bytes, so `key` holds 32 bytes of X followed by 32 bytes of Y.
            byte[] key = new byte[length - 2];
            Array.Copy(der, position + 2, key, 0, key.Length);
            return key;
        }

        /// <summary>
        /// Reads a tag byte and a DER length and leaves `position` on the content; short form is
        /// one byte below 0x80, and long form uses 0x81–0x83 followed by 1–3 big-endian bytes, so
        /// 0x82 0x01 0x22 gives 290.
        /// </summary>
        private static bool readTag(byte[] der, ref int position, byte tag, out int length)
        {
            length = 0;
            // At least the tag and the first length byte must be present; a tag mismatch leaves
            // `position` unchanged.
            if (position + 2 > der.Length || der[position] != tag)
                return false;
            position++;
            int first = der[position++];
            if (first < 0x80)
            {
                length = first;
                return true;
            }
            int lengthBytes = first & 0x7F;
            // Allowing at most 3 length bytes keeps the result within an int.
            if (lengthBytes > 3 || position + lengthBytes > der.Length)
                return false;
            for (int i = 0; i < lengthBytes; i++)
                length = (length << 8) | der[position++];
            return true;
        }

        public void convert()
        {
            bool retVal = false;
            FileStream fileStream = null;
            try
            {
                byte[] key = readPublicKey(File.ReadAllText(_convertInfo.SourcePath));
                // A key longer than the buffer is reported as a format error and ends with
                // `OnConvertEnd(false)`, as does a missing key.
                if (key == null || (ulong)key.Length > _convertInfo.BufferInfo.LengthInByte)
                {
                    if (OnMessageBoxShowed != null)
                        OnMessageBoxShowed(Resources.FileFormatError);
                }
                else if (!_cancelConverter)
                {
                    // The whole image is built in memory and filled with `UnusedByteValue`, then
                    // the key is placed at offset 0.
                    byte[] image = new byte[_convertInfo.BufferInfo.LengthInByte];
                    for (int i = 0; i < image.Length; i++)
                        image[i] = _convertInfo.UnusedByteValue;
                    key.CopyTo(image, 0);
                    fileStream = new FileStream(_convertInfo.DestinationPath, FileMode.Create, FileAccess.Write);
                    fileStream.Write(image, 0, image.Length);
                    // On success the source path is redirected to the written image.
                    _convertInfo.SourcePath = _convertInfo.DestinationPath;
                    retVal = true;
                    if (OnConvertProgressChanged != null) OnConvertProgressChanged(100);
                }
            }
            catch (Exception ex)
            {
                if (OnMessageBoxShowed != null)
                    OnMessageBoxShowed(Resources.CreateFileError + ex.ToString());
                Debug.WriteLine(ex.ToString());
            }
            finally
            {
                if (fileStream != null) fileStream.Close();
            }
            // Raised after every outcome, including an exception or a cancel.
            if (OnConvertEnd != null) OnConvertEnd(retVal);
        }

        public void cancelConvert()
        {
            _cancelConverter = true;
        }
    }
}
