/*
 * Helpers that convert between byte arrays and hex, binary and integer forms, plus single-byte XOR
 * and padding. PayloadCipher writes its length fields with Hex2Bytes, MakeupString and BytesXor
 * and reads them back with Bytes2Int, so the big-endian order here must match on both sides.
 */
using System;
using System.Linq;
using System.Text;

namespace PrinoVio.Util
{
    public static class BinHex
    {
        /// <summary>
        /// 字节数组转化为字符串
        /// 636465666768696A6B6C6D6E 转化成 636465666768696A6B6C6D6E
        /// </summary>
        /// <param name="Bin">字节数组</param>
        /// <returns>输出数据</returns>
        public static string Bytes2Hex(byte[] Bin)
        {
            if (Bin == null)
            {
                return "";
            }

            StringBuilder str = new StringBuilder();
            foreach (byte bin in Bin)
            {
                // Each byte becomes exactly two hex digits, and the final ToUpper gives, for
                // example, {10, 255} → "0AFF".
                str.Append(BinHex.MakeupString(System.Convert.ToString(bin, 16), 2, '0'));
            }

            return str.ToString().ToUpper();
        }

        /// <summary>
        /// 字节数组>二进制字符串
        /// 二进制内容，转化为二进制拼接串
        /// </summary>
        /// <param name="MapBin"></param>
        /// <returns></returns>
        public static string Bytes2Bin(byte[] MapBin)
        {
            if (MapBin == null)
            {
                return "";
            }
            if (MapBin.Length < 1)
            {
                return "";
            }

            StringBuilder sb = new StringBuilder();
            foreach (byte by in MapBin)
            {
                // Eight binary digits per byte: {5} → "00000101".
                sb.Append(BinHex.MakeupString(System.Convert.ToString(by, 2), 8, '0'));
            }

            return sb.ToString();
        }

        /// <summary>
        /// 从字节数组转化成整型数值
        /// 二进制数据转换成整数
        /// </summary>
        /// <param name="Bin">二进制数据</param>
        /// <returns>输出整数</returns>
        public static int Bytes2Int(byte[] Bin)
        {
            if (Bin == null)
            {
                return 0;
            }

            if (Bin.Length < 1)
            {
                return 0;
            }

            // Reads up to four bytes big-endian, with the last byte lowest. Example: {0x00, 0x64}
            // → 100. Longer arrays stop at the first index, which is already 4 or more, and return
            // 0; a four-byte value with its top bit set comes out negative.
            int Value = 0;
            for (int i = Bin.Length - 1; i > -1; i--)
            {
                if (i >= 4) //最大支持4字节
                {
                    break;
                }

                if (i == Bin.Length - 1) //倒数第一
                {
                    Value |= Bin[i];
                }
                else if (i == Bin.Length - 2) //倒数第二
                {
                    Value |= Bin[i] << 8;
                }
                else if (i == Bin.Length - 3) //倒数第三
                {
                    Value |= Bin[i] << 16;
                }
                else if (i == Bin.Length - 4) //倒数第四
                {
                    Value |= Bin[i] << 24;
                }
                else
                {
                    //不支持五个字节的int32数值转换
                    break;
                }
            }

            return Value;
        }

        /// <summary>
        /// 字符串转化为字节数组
        /// 636465666768696A6B6C6D6E 转化成 636465666768696A6B6C6D6E
        /// </summary>
        /// <param name="Hex"></param>
        /// <returns></returns>
        public static byte[] Hex2Bytes(string Hex)
        {
            // Odd-length input drops its last character, so "0A1" → {0x0A}; each pair must be
            // valid hex or Convert.ToByte throws.
            int BinLen = (int)System.Math.Floor(((float)Hex.Length) / 2);
            byte[] Bin = new byte[BinLen];
            for (int i = 0; i < BinLen; i++)
            {
                string sTmpByte = Hex.Substring(i * 2, 2);
                Bin[i] = System.Convert.ToByte(sTmpByte, 16);
            }

            return Bin;
        }

        /// <summary>
        /// 数组的每个字节与密钥进行异或操作
        ///数组每个字节与密钥异或操作
        /// </summary>
        /// <param name="Key">异或密钥， 1-255</param>
        /// <param name="Bin">被加密的数组</param>
        /// <returns></returns>
        public static byte[] BytesXor(byte Key, byte[] Bin)
        {
            if (Bin == null)
            {
                return null;
            }
            if (Bin.Length < 1)
            {
                return Bin;
            }

            for (int i = 0; i < Bin.Length; i++)
            {
                // Modifies the caller's array in place and also returns it; the XOR of two bytes
                // stays within 0..255, so the conversion cannot overflow, and applying the same
                // key twice restores the original.
                Bin[i] = System.Convert.ToByte(Bin[i] ^ Key);
            }

            return Bin;
        }

        /// <summary>
        /// 左侧补指定长度字符串
        /// </summary>
        /// <param name="Str">原始字符串</param>
        /// <param name="Len">拼接后长度</param>
        /// <param name="c">拼接字符</param>
        /// <returns>拼接后字符串</returns>
        public static string MakeupString(string Str, int Len, char c)
        {
            return BinHex.MakeupString(Str, Len, true, c);
        }

        /// <summary>
        /// 左侧补指定长度字符串
        /// </summary>
        /// <param name="Str">原始字符串</param>
        /// <param name="Len">拼接后长度</param>
        /// <param name="Left">左还是右拼接</param>
        /// <param name="c">拼接字符</param>
        /// <returns>拼接后字符串</returns>
        public static string MakeupString(string Str, int Len, bool Left, char c)
        {
            // Null or empty input yields Len copies of c.
            if (String.IsNullOrEmpty(Str))
            {
                return new String(c, Len);
            }

            // Only pads and never truncates, so a string already Len or longer comes back
            // unchanged. Example: ("a", 4, left, '0') → "000a".
            while (Str.Length < Len)
            {
                if (Left)
                {
                    Str = c.ToString() + Str;
                }
                else
                {
                    Str = Str + c.ToString();
                }
            }

            return Str;
        }

    }
}
