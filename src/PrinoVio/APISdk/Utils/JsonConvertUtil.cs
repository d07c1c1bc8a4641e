/*
 * Turns JSON text into objects and objects into JSON, choosing the parser by a cached
 * configuration flag. On a server, DataContractJsonSerializer is used directly and its errors
 * propagate to the caller. Elsewhere the text goes through up to three attempts: Json.NET on the
 * raw text, Json.NET on text rewritten by JsonConvertUtil2.ConvertRuntimeSerialization2NewtonJson,
 * then DataContractJsonSerializer. On that path failures are swallowed and the default value is
 * returned. Serialization always uses DataContractJsonSerializer, whose UTF-8 bytes are decoded
 * into a string.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Text;
using System.IO;

namespace PrinoVio.APISdk.Utils
{
    /// <summary>
    /// JSON工具
    /// 功能：对数据的JSON序列化和反序列化操作[这个用于服务端,序列化出老的json,反序列化出老的json调用程序的json结构]
    /// </summary>
    [Obsolete("在客户端下没有办法判断返回的数据是否正确，编码格式也无法根据json判断，建议使用Shared.Common.Common.APIUtils工具类")]
    public class JsonConvertUtil
    {
        /// <summary>
        /// Empty means the setting has not been read yet. Once filled it is never read again,
        /// because a missing setting is stored as "false".
        /// </summary>
        private static string mIsRunAtServer = "";
        /// <summary>
        /// 是否运行在服务器端(原因是根据托管程度不同,对Json的反序列化方式不一样)
        /// </summary>
        public static bool IsRunAtServer
        {
            get
            {
                if (string.IsNullOrEmpty(mIsRunAtServer))
                {
                    mIsRunAtServer = GlobalConfig.GetAppSetting("IsRunAtServer");
                    if(string.IsNullOrEmpty(mIsRunAtServer))
                    {
                        LogTools.SaveLog(string.Format("没有读取到：{0}的配置", "IsRunAtServer"));
                        mIsRunAtServer = "false";
                    }
                    else
                    {
                        LogTools.SaveLog(string.Format("读取到：{0}的配置值={1}", "IsRunAtServer", mIsRunAtServer));
                    }
                }
                // Only the exact lowercase "true" selects the server path; "True" or "1" select
                // the client path.
                return mIsRunAtServer == "true";
            }
        }
        /// <summary>
        /// 反序列化成对象,可以将老版本的JSON反序列化成对象
        /// </summary>
        /// <param name="sJsonString">JSON数据</param>
        /// <returns></returns>
        public static T DeserializeObject<T>(string sJsonString,bool bConvertRuntimeSerialization2NewtonJson)
        {
            return DeserializeObject<T>(sJsonString, bConvertRuntimeSerialization2NewtonJson, Encoding.UTF8);
        }
        /// <summary>
        /// 反序列化成对象,可以将老版本的JSON反序列化成对象
        /// </summary>
        /// <param name="sJsonString">JSON数据</param>
        /// <param name="bConvertRuntimeSerialization2NewtonJson">是否转换Runtime.Serialization序列化为JSON后的数据转换为Newtonsoft.Json的Json </param>
        /// <param name="eCodeding">JSON的编码格式</param>
        /// <returns></returns>
        public static T DeserializeObject<T>(string sJsonString, bool bConvertRuntimeSerialization2NewtonJson, Encoding eCodeding)
        {
            // Null or empty JSON returns default(T), which is null for reference types, without
            // trying any parser.
            if (string.IsNullOrEmpty(sJsonString) == true)
            {
                return default(T);
            }
            else
            {
               
                Boolean IsDesrializeSuccess = true;
                T entity = default(T);
                try
                {
                    //优先使用Json.Net[Newtonsoft.Json.dll]进行序列化
                    entity = JsonConvertUtil2.DeserializeObject<T>(sJsonString);
                    // A null result, as Json.NET gives for the literal null, counts as a failure,
                    // and the next attempt runs.
                    if (entity != null)
                    {
                        return entity;
                    }
                    else
                    {
                        IsDesrializeSuccess = false;
                    }

                }
                catch (System.Exception)
                {
                    // This first failure is not logged.
                    IsDesrializeSuccess = false;
                } 
                
                //如果转换失败,通常是2个速度对象的"addStockListIndex":null"造成导致失败.
                //此时,需要将该数据段去掉,上面的正常反序列化,将数据段去掉,下面再反序列化一遍
                //序列化会很慢,如果要延时的话,也会导致请求响应慢
                if(bConvertRuntimeSerialization2NewtonJson )
                {
                    try
                    {
                        entity = JsonConvertUtil2.DeserializeObject<T>(JsonConvertUtil2.ConvertRuntimeSerialization2NewtonJson(sJsonString));
                        if (entity != null)
                        {
                            return entity;
                        }
                        else
                        {
                            IsDesrializeSuccess = false;
                        }

                    }
                    catch (System.Exception ex)
                    {
                        IsDesrializeSuccess = false;
                        LogTools.SaveLog(string.Format("Newtonsoft(2)反序列化失败:【{0}】,调试信息：【{1}】", ex.Message, ex.StackTrace));
                    }
                }

                //如果Newtonsoft的转换也失败,才使用DataContractJsonSerializer的方式进行序列化
                if (!IsDesrializeSuccess)
                {
                    try
                    {
                        DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
                        Stream ms = null;
                        if (eCodeding != null)
                        {
                            // The string is re-encoded with the given encoding, then handed to the
                            // serializer as UTF-8, the form it reads.
                            ms = new MemoryStream(Encoding.Convert(eCodeding, Encoding.UTF8, eCodeding.GetBytes(sJsonString)));
                        }
                        else
                        {
                            ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(sJsonString));
                        }
                        entity = (T)serializer.ReadObject(ms);  //  这一步生成对象
                        if (entity != null)
                        {
                            return entity;
                        }
                        else
                        {
                            IsDesrializeSuccess = false;
                        }
                    }
                    catch (System.Exception ex)
                    {
                        IsDesrializeSuccess = false;
                        LogTools.SaveLog(string.Format("DataContractJsonSerializer反序列化失败:【{0}】,调试信息：【{1}】", ex.Message, ex.StackTrace));
                    }

                }
                // If all attempts fail, the last value assigned is returned, usually default(T),
                // and no exception reaches the caller.
                return entity;
            }
        }

        /// <summary>
        /// 反序列化成对象,可以将老版本的JSON反序列化成对象
        /// 在服务器下直接用这个办法进行序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sJsonString"></param>
        /// <returns></returns>
        public static T DeserializeObjectForServer<T>(string sJsonString)
        {
            if (string.IsNullOrEmpty(sJsonString)==true)
            {
                return default(T);
            }
            else
            {
                // There is no try here, so malformed JSON throws to the caller. The text is always
                // read as UTF-8.
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
                Stream ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(sJsonString));
                return (T)serializer.ReadObject(ms);  //  这一步生成对象
            }
        }

        /// <summary>
        /// 反序列化对象(对象,可以新旧JSON任选)
        /// </summary>
        /// <param name="sJsonString"></param>
        /// <returns></returns>
        public static T DeserializeObject<T>(string sJsonString)
        {
            // On the server path, JSON is parsed only with DataContractJsonSerializer. On the
            // client path it goes through all three attempts, with the rewrite enabled and UTF-8
            // encoding.
            if (IsRunAtServer)
            {
                return DeserializeObjectForServer<T>(sJsonString);
            }
            else
            {
                return DeserializeObject<T>(sJsonString, true);//JSON数据转为易懂的JSON，然后才进行反序列化
            }
        }

        /// <summary>
        /// 反序列化对象(对象,可以新旧JSON任选)
        /// </summary>
        /// <param name="sJsonString"></param>
        /// <param name="eCoding"></param>
        /// <returns></returns>
        public static T DeserializeObject<T>(string sJsonString,Encoding eCoding)
        {
            // Same choice as above, but the given encoding is not used on the server path.
            if (IsRunAtServer)
            {
                return DeserializeObjectForServer<T>(sJsonString);
            }
            else
            {
                return DeserializeObject<T>(sJsonString, true, eCoding);//JSON数据转为易懂的JSON，然后才进行反序列化
            }
        }

        /// <summary>
        /// 序列化成JSON,用于数据提交
        /// </summary>
        /// <param name="eData"></param>
        /// <returns></returns>
        public static String SerializeObject<T>(T eData)
        {
            // The serializer writes UTF-8 bytes into the memory stream. They are copied out from
            // position 0 and decoded as UTF-8.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            Stream ms = new MemoryStream();
            serializer.WriteObject(ms, eData);
            byte[] data = new byte[ms.Length];
            ms.Position = 0;
            ms.Read(data, 0, (int)ms.Length);
            return System.Text.Encoding.UTF8.GetString(data);
        }
        /// <summary>
        /// 序列化成JSON,用于数据提交
        /// </summary>
        /// <param name="eData"></param>
        /// <param name="eEncoding"></param>
        /// <returns></returns>
        public static String SerializeObject<T>(T eData, Encoding eEncoding)
        {
            // Serializes the same way as the overload above; only the final decoding differs.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(T));
            Stream ms = new MemoryStream();
            serializer.WriteObject(ms, eData);
            byte[] data = new byte[ms.Length];
            ms.Position = 0;
            ms.Read(data, 0, (int)ms.Length);
            String sResult = "";
            // A null encoding falls back to UTF-8. Otherwise the serializer's UTF-8 bytes are
            // converted to the given encoding before they are decoded with it.
            if (eEncoding != null)
            {
                // Characters the target encoding cannot hold are replaced by its fallback during
                // conversion, so the result can differ from the UTF-8 text.
                sResult = eEncoding.GetString(Encoding.Convert(Encoding.UTF8, eEncoding, data));
            }
            else
            {
                sResult = System.Text.Encoding.UTF8.GetString(data);
            }
            return sResult;
        }

    }
}
