/*
 * Converts text to and from Base64, using UTF-8 unless another encoding is given. Both directions
 * return the input unchanged when conversion fails. DecodeBase64 on text that isn't valid Base64
 * therefore returns that text as it is, and callers can't tell decoded output from undecoded
 * output.
 */
using System;
using System.Text;

namespace PrinoVio.APISdk.Utils{
    /// <summary>
    ///     Base64加密解密的工具
    /// </summary>
    public class Base64Tool{
        /// <summary>
        ///     将字符串加密成为Base64编码
        /// </summary>
        /// <param name="encode">字符的编码类型</param>
        /// <param name="source">字符串</param>
        /// <returns>加密后的字符串</returns>
        public static string EncodeBase64(Encoding encode, string source){
            // GetBytes runs outside the try, so a null source throws instead of falling back to
            // the input.
            byte[] bytes = encode.GetBytes(source);
            string result = "";
            try{
                result = Convert.ToBase64String(bytes);
            }
            catch{
                result = source;
            }
            return result;
        }

        /// <summary>
        ///     将字符串加密成为Base64编码
        /// </summary>
        /// <param name="source">字符串</param>
        /// <returns>加密后的字符串</returns>
        public static string EncodeBase64(string source){
            return EncodeBase64(Encoding.UTF8, source);
        }

        /// <summary>
        ///     字符串Base64解码
        /// </summary>
        /// <param name="encode">字符的编码类型</param>
        /// <param name="result">字符串</param>
        /// <returns>解密之后的字符串</returns>
        public static string DecodeBase64(Encoding encode, string result){
            string decode = "";
            try{
                // Invalid Base64 throws a FormatException here, and the catch returns the input.
                // For example, "abc" has a length that is not a multiple of four, so it comes back
                // as "abc".
                byte[] bytes = Convert.FromBase64String(result);
                decode = encode.GetString(bytes);
            }
            catch{
                decode = result;
            }
            return decode;
        }

        /// <summary>
        ///     字符串Base64解码
        /// </summary>
        /// <param name="result">字符串</param>
        /// <returns>解密之后的字符串</returns>
        public static string DecodeBase64(string result){
            return DecodeBase64(Encoding.UTF8, result);
        }
    }
}
