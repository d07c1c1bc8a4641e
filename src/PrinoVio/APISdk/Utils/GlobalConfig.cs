/*
 * Reads string values from the application's appSettings and offers three request settings built
 * on that. GetAppSetting returns an empty string for a null or empty key, for a missing key, or
 * after a read error, which it logs. IsBase64 is true only when request_encode is exactly
 * "base64".
 */
using System;
using System.Configuration;

namespace PrinoVio.APISdk.Utils{
    public class GlobalConfig{
        /// <summary>
        ///     获得配置文件上的内容
        /// </summary>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public static string GetAppSetting(string sKey){
            if (String.IsNullOrEmpty(sKey)){
                return String.Empty;
            }
            // Checking for null before the read keeps a missing key at String.Empty instead of
            // null.
            if (ConfigurationManager.AppSettings[sKey] == null){
                return string.Empty;
            }
            string result = String.Empty;
            try{
                result = ConfigurationManager.AppSettings[sKey];
            }
            catch (Exception accError){
                LogTools.SaveLog(String.Format("读取配置[{0}]失败:【{1}】",sKey,accError.Message));
            }
            return result;
        }
        /// <summary>
        ///     是否要使用Base64编码
        /// </summary>
        /// <returns></returns>
        public static bool IsBase64(){
            if (GetAppSetting("request_encode") == "base64"){
                return true;
            }
            return false;
        }
        /// <summary>
        ///     获得网站的编码
        /// </summary>
        /// <returns></returns>
        public static String GetPageEncode(){
            // An unset key gives an empty string, which EncodeUtils.GetCurrEncoding maps to UTF-8.
            return GetAppSetting("request_pageencode");
        }
        /// <summary>
        ///     获得解码的编码
        /// </summary>
        /// <returns></returns>
        public static String GetDeserialEncode(){
            return GetAppSetting("request_deserializecode");
        }
    }
}
