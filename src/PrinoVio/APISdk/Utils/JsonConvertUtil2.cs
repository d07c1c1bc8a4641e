/*
 * Wraps Json.NET for reading and writing JSON. It also rewrites dictionary-style JSON written by
 * DataContractJsonSerializer into plain objects so Json.NET can read it.
 */
using System;

namespace PrinoVio.APISdk.Utils
{
    /// <summary>
    /// JSON工具
    /// 功能：对数据的JSON序列化和反序列化操作(这个用于客户端,可以解析新旧的JSON;
    /// 而JsonConvertUtil.cs用于服务端可以序列化和反序列化旧的传统的JSON结构的字符串.)
    /// </summary>
    public class JsonConvertUtil2
    {
        /// <summary>
        /// 反序列化JSON
        /// </summary>
        /// <param name="sJsonString"></param>
        /// <returns></returns>
        public static T DeserializeObject<T>(string sJsonString)
        {
            if (string.IsNullOrEmpty(sJsonString) == true)
            {
                return default(T);
            }
            else
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(sJsonString);
            }
        }

        /// <summary>
        /// 序列化成JSON
        /// </summary>
        /// <param name="eData"></param>
        /// <returns></returns>
        public static string SerializeObject<T>(T eData)
        {
           return Newtonsoft.Json.JsonConvert.SerializeObject(eData);
        }
        /// <summary>
        /// 将Runtime.Serialization序列化为JSON后的数据转换为Newtonsoft.Json的Json
        /// </summary>
        /// <param name="sJsonData"></param>
        /// <returns></returns>
        public static string ConvertRuntimeSerialization2NewtonJson(string sJsonData)
        {
            if (string.IsNullOrEmpty(sJsonData))
            {
                return string.Empty;
            }
            // Text containing "AnnounceList" anywhere keeps its arrays; only the Key and Value
            // labels and the line breaks are removed.
            Boolean bIsArray = false;
            if (sJsonData.IndexOf("AnnounceList") > -1)//公告的JSON的数据
            {
                bIsArray = true;
            }
            //先从数组转换为对象
            if (!bIsArray)
            {
           
                sJsonData = sJsonData.Replace("[{", "{");
                sJsonData = sJsonData.Replace("}]", "}");
            }
            
            // Example for the non-array case: [{"Key":"a","Value":1},{"Key":"b","Value":2}] first
            // loses its outer brackets. Removing the labels then gives {"a":1},{"b":2}, and the
            // next step joins these into {"a":1,"b":2}. Every replacement acts on the whole text,
            // including string contents.
            sJsonData = sJsonData.Replace("\"Key\":", "").Replace(",\"Value\"", "");
            if (!bIsArray)
            {
                sJsonData = sJsonData.Replace("},{", ",");//如果是多项数据,那么必须得将}]之间和{数组内数据},{之间的对象符合串行化
            }
            sJsonData = sJsonData.Replace("\r\n", "").Replace("\r", "").Replace("\n", "");
            return sJsonData;

           
        }

    }
}
