/*
 * Wraps a byte payload in a self-describing package. The data is AES-encrypted (128-bit CBC,
 * ISO10126 padding) with a fresh random key and IV, and the 32 IV-and-key bytes are scattered at
 * random positions among the ciphertext. A compact ASCII map records those positions, and the
 * whole result is XORed with a random one-byte key stored at the front. Decrypt reads the same
 * layout back: XOR key, 2-byte map length, 4-byte original length, map, then mixed bytes. Both
 * methods catch every exception and return an empty array instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using PrinoVio.Util;

namespace Encryption
{
    internal static class PayloadCipher
    {
        /// <summary>
        /// Layout written: [xor key][map length, 2 bytes big-endian][data length, 4 bytes
        /// big-endian][map][mixed bytes], with every byte after the first XORed with the key.
        /// </summary>
        public static byte[] Encrypt(byte[] data)
        {
            byte[] result;
            
            try
            {
                // Null is treated as empty, so the output still carries one padded ciphertext
                // block.
                if (data == null)
                    data = new byte[0];

                // Seeding from a new Guid's hash gives each call its own random sequence for the
                // interleaving, the map letters and the XOR key.
                Random r = new Random(Guid.NewGuid().GetHashCode());

                Rijndael aes = Rijndael.Create();
                aes.BlockSize = 128;
                aes.FeedbackSize = 128;
                aes.KeySize = 128;
                aes.Mode = System.Security.Cryptography.CipherMode.CBC;
                aes.Padding = System.Security.Cryptography.PaddingMode.ISO10126;
                aes.GenerateKey();
                aes.GenerateIV();
                // IV comes first, then the key; Decrypt splits the 32 bytes in this order, so
                // swapping them breaks every round trip.
                byte[] keyArray = new List<byte>() { }
                    .Concat(aes.IV)
                    .Concat(aes.Key)
                    .ToArray();
                byte[] encryArray = null;
                using (MemoryStream ms = new MemoryStream())
                {
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(data, 0, data.Length);
                    }
                    encryArray = ms.ToArray();
                }
                List<byte> ciphertextBytes = new List<byte>();

                StringBuilder flagStr = new StringBuilder();

                int _encryArrayLen = encryArray.Length;
                int _keyArrayLen = keyArray.Length;
                int keyArrayCount = 0;
                int encryArrayCount = 0;
                // The chance of taking a key byte at each step equals the key's share of all
                // bytes. Example: 10 data bytes pad to 16 ciphertext bytes, so _chg = 32 / 48 ≈
                // 0.667.
                double _chg = _keyArrayLen * 1.0 / ((_encryArrayLen + _keyArrayLen) * 1.0);
                // Each step emits one byte from either source and records '0' for ciphertext or
                // '1' for key; the loop stops as soon as either source runs out.
                while (encryArrayCount < _encryArrayLen)
                {
                    if (keyArrayCount >= _keyArrayLen) break;
                    if (r.NextDouble() > _chg)
                    {
                        ciphertextBytes.Add(encryArray[encryArrayCount++]);
                        flagStr.Append('0');
                    }
                    else
                    {
                        ciphertextBytes.Add(keyArray[keyArrayCount++]);
                        flagStr.Append('1');
                    }
                }
                // Whatever remains of the unexhausted source is appended in order, so the flag
                // string has exactly one character per mixed byte.
                if (encryArrayCount < _encryArrayLen)
                {
                    byte[] chg = new byte[_encryArrayLen - encryArrayCount];
                    Array.Copy(encryArray, encryArrayCount, chg, 0, chg.Length);
                    ciphertextBytes.AddRange(chg);
                    flagStr.Append(new string('0', _encryArrayLen - encryArrayCount));
                }
                if (keyArrayCount < _keyArrayLen)
                {
                    byte[] chg = new byte[_keyArrayLen - keyArrayCount];
                    Array.Copy(keyArray, keyArrayCount, chg, 0, chg.Length);
                    ciphertextBytes.AddRange(chg);
                    flagStr.Append(new string('1', _keyArrayLen - keyArrayCount));
                }
                byte[] ciphertextBytesArray = ciphertextBytes.ToArray();

                #region 构造标识字符串
                string _flagStr = flagStr.ToString();

                // Only key positions are encoded. Each '1' becomes the decimal count of '0's since
                // the previous '1', followed by one random letter as a terminator. Example: flags
                // 0010011 give "2X2Y0Z" with X, Y and Z random letters; trailing '0's are not
                // written.
                StringBuilder flag2Str = new StringBuilder();
                int LastEatByte = 0;
                foreach (var item in _flagStr)
                {
                    if (item == '1')
                    {
                        // r.Next(10, 16) is 10..15, which base-16 Convert.ToString renders as one
                        // letter a–f (uppercased here), so a terminator is never mistaken for a
                        // digit.
                        flag2Str.Append(LastEatByte.ToString() + Convert.ToString(r.Next(10, 16), 16).ToUpper());
                        LastEatByte = 0;
                    }
                    else
                    {
                        LastEatByte += 1;
                    }
                }

                byte[] flagArray = Encoding.ASCII.GetBytes(flag2Str.ToString());
                #endregion

                // The range is 1..255, so the XOR key is never zero.
                byte byte_XorKey = Convert.ToByte(r.Next(1, 256));
                List<byte> xorOutPut = new List<byte>();
                xorOutPut.Add(byte_XorKey);
                // Lengths are written as zero-padded hex and then turned into bytes. Example: a
                // 100-character map becomes "0064", which is bytes 0x00 0x64.
                xorOutPut.AddRange(BinHex.BytesXor(byte_XorKey, BinHex.Hex2Bytes(BinHex.MakeupString(Convert.ToString(flagArray.Length, 16), 4, '0'))));
                // The original plaintext length, not the ciphertext length, is stored so Decrypt
                // can cut the decrypted buffer back to size.
                xorOutPut.AddRange(BinHex.BytesXor(byte_XorKey, BinHex.Hex2Bytes(BinHex.MakeupString(Convert.ToString(data.Length, 16), 8, '0'))));

                xorOutPut.AddRange(BinHex.BytesXor(byte_XorKey, flagArray));
                xorOutPut.AddRange(BinHex.BytesXor(byte_XorKey, ciphertextBytesArray));
       
                result = xorOutPut.ToArray();
            }
            catch
            {
                result = new byte[0];
            }

            return result;
        }

        /// <summary>
        /// Reverses Encrypt. It returns an empty array for null or empty input, a map that does not
        /// fit the mixed-byte count, a key section that is not exactly 32 bytes, or any exception.
        /// </summary>
        public static byte[] Decrypt(byte[] data)
        {
            byte[] result;
            try
            {
                if (data == null || data.Length < 1)
                {
                    result = new byte[] { };
                }
                else
                {
                    using (MemoryStream memoryStream = new MemoryStream(data))
                    {
                        memoryStream.Seek(0L, SeekOrigin.Begin);
                        // BytesXor changes each buffer in place and returns it, so each field is
                        // decoded right after it is read.
                        byte byte_XorKey = (byte)memoryStream.ReadByte();
                        byte[] byte_FlagLen = new byte[2];
                        memoryStream.Read(byte_FlagLen, 0, 2);
                        byte_FlagLen = BinHex.BytesXor(byte_XorKey, byte_FlagLen);
                        int flagLen = BinHex.Bytes2Int(byte_FlagLen);

                        byte[] byte_DataLen = new byte[4];
                        memoryStream.Read(byte_DataLen, 0, byte_DataLen.Length);

                        byte_DataLen = BinHex.BytesXor(byte_XorKey, byte_DataLen);
                        int dataLen = BinHex.Bytes2Int(byte_DataLen);

                        byte[] byte_flagTemp = new byte[flagLen];
                        memoryStream.Read(byte_flagTemp, 0, byte_flagTemp.Length);
                        byte_flagTemp = BinHex.BytesXor(byte_XorKey, byte_flagTemp);
                        string flagtmp = Encoding.ASCII.GetString(byte_flagTemp);

                        // Everything after the 7 header bytes and the map is the mixed section.
                        byte[] byte_DataTemp = new byte[data.Length - 1 - 2 - 4 - flagLen];
                        memoryStream.Read(byte_DataTemp, 0, byte_DataTemp.Length);
                        byte_DataTemp = BinHex.BytesXor(byte_XorKey, byte_DataTemp);

                        #region 解析标识字符串
                        StringBuilder sb_bin = new StringBuilder();
                        StringBuilder sb_lastEat = new StringBuilder();
                        // Digits build up a run length, and any other character closes the run by
                        // writing that many '0's followed by one '1'. Example: "2C0A" becomes
                        // 0011.
                        foreach (var item in flagtmp)
                        {
                            if (item >= '0' && item <= '9')
                            {
                                sb_lastEat.Append(item);
                            }
                            else
                            {
                                string sm_lastEat_int = sb_lastEat.ToString();
                                try
                                {
                                    var lastEatInt = Convert.ToInt32(sm_lastEat_int);
                                    if (lastEatInt > 0)
                                        sb_bin.Append(new string('0', lastEatInt));
                                    sb_bin.Append('1');
                                }
                                catch
                                {
                                }
                                sb_lastEat = new StringBuilder();
                            }
                        }
                        // Trailing ciphertext bytes have no map entry, so the flag string is
                        // padded with '0's up to the mixed length.
                        if (sb_bin.Length < byte_DataTemp.Length)
                        {
                            sb_bin.Append(new string('0', byte_DataTemp.Length - sb_bin.Length));
                        }
                        string bin = sb_bin.ToString();
                        #endregion

                        // A map that expands longer than the mixed section means the package is
                        // malformed.
                        if (byte_DataTemp.Length != bin.Length)
                        {
                            result = new byte[0];
                        }
                        else
                        {
                            List<byte> byteIV = new List<byte>();
                            List<byte> byteCipher = new List<byte>();
                            for (int i = 0; i < bin.Length; i++)
                            {
                                if (bin[i] == '1')
                                    byteIV.Add(byte_DataTemp[i]);
                                else
                                    byteCipher.Add(byte_DataTemp[i]);
                            }
                            byte[] keyArray = byteIV.ToArray();
                            byte[] newArray = byteCipher.ToArray();

                            // Exactly 16 IV bytes plus 16 key bytes must have been marked.
                            if (keyArray == null || keyArray.Length != 32)
                            {
                                result = new byte[0];
                            }
                            else
                            {
                                byte[] _IV = new byte[16];
                                byte[] _Key = new byte[16];
                                Array.Copy(keyArray, 0, _IV, 0, 16);
                                Array.Copy(keyArray, 16, _Key, 0, 16);

                                Rijndael aes = Rijndael.Create();
                                aes.BlockSize = 128;
                                aes.FeedbackSize = 128;
                                aes.KeySize = 128;
                                aes.Mode = System.Security.Cryptography.CipherMode.CBC;
                                aes.Padding = System.Security.Cryptography.PaddingMode.ISO10126;
                                aes.IV = _IV;
                                aes.Key = _Key;
                                // The buffer is ciphertext-sized, which is at least the plaintext
                                // size because padding only adds bytes.
                                byte[] newArrayDecry = new byte[newArray.Length];
                                using (MemoryStream ms = new MemoryStream(newArray))
                                {
                                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Read))
                                    {
                                        cs.Read(newArrayDecry, 0, newArrayDecry.Length);
                                    }
                                }

                                // Cuts the buffer to the stored length. Example: a 10-byte
                                // plaintext has a 16-byte ciphertext, so the buffer of 16 is
                                // trimmed to 10.
                                if (newArrayDecry.Length > dataLen)
                                {
                                    byte[] trimmed = new byte[dataLen];
                                    Array.Copy(newArrayDecry, 0, trimmed, 0, dataLen);
                                    newArrayDecry = trimmed;
                                }
                                result = newArrayDecry;
                            }
                        }
                    }
                }
            }
            catch
            {
                result = new byte[] { };
            }

            return result;
        }
    }
}
