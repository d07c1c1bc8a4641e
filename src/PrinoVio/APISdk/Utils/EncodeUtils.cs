/*
 * Maps an encoding name from configuration to a .NET Encoding, with UTF-8 as the default.
 */
using System;
using System.Text;

namespace PrinoVio.APISdk.Utils{
    public class EncodeUtils{
        /// <summary>
        ///     可以改变的编码类型
        /// </summary>
        public static string[] listChangeEncoding = { "default", "gb2312", "gbk", "unicode" };

        /// <summary>
        ///     获得对应的编码类型
        /// </summary>
        /// <param name="sEncoding"></param>
        /// <returns></returns>
        public static Encoding GetCurrEncoding(String sEncoding){
            var result = Encoding.UTF8;
            if (String.IsNullOrEmpty(sEncoding)){
                return result;
            }
            // Matching is exact and case-sensitive, so "GBK" falls to the default and gives UTF-8.
            // Null, empty and unknown names all give UTF-8 as well.
            switch (sEncoding){
                case "default":
                    result = Encoding.Default;
                    break;
                case "gb2312":
                    result = Encoding.GetEncoding("gb2312");
                    break;
                case "gbk":
                    result = Encoding.GetEncoding("gbk");
                    break;
                case "unicode":
                    result = Encoding.Unicode;
                    break;
                default:
                    result = Encoding.UTF8;
                    break;
            }
            return result;
        }
    }
}
