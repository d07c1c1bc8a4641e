/*
 * Fetches OEM information for one product version from the CommonAPI OEM endpoint and turns the
 * reply into an OutputForOem. GetOemInfo builds a GET URL from the host given by PublicConst and
 * from GlobalConfig flags, then sends it. The body then passes through optional base64 decoding, a
 * platform-error check, a leading-brace check and JSON deserialization with a configurable
 * encoding. Failures are reported through ExcuteCode on a new OutputForOem. On success the
 * deserialized server object is returned as is.
 */
using System;
using System.Text;
using System.Net;
using System.Management;
using Newtonsoft;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PrinoVio.APISdk.Utils;
using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;
namespace PrinoVio.APISdk.ServiceAPI
{
    /// <summary>
    /// 服务器端 OEM处理的相关工具
    /// </summary>
    public class OemUtil
    {
        /// <summary>
        /// 获取当前订阅产品的影子OEM信息
        /// </summary>
        /// <param name="sVersionID">当前订阅产品的版本号</param>
        /// <param name="iSoftID">订阅软件的总ID(例如:简单精灵的SoftID=2)</param>
        /// <returns></returns>
        public static OutputForOem GetOemInfo(string sVersionID, int iSoftID)
        {
            string sRequestUrl = "";
            string sPageEncode = "";
            string sDeserialEncode = "";
            OutputForOem typRet = new OutputForOem();
            // An empty version ID or a negative soft ID skips the request and falls through to
            // Fail_Params_ParamsIsError at the end. A soft ID of 0 is accepted.
            if (!string.IsNullOrEmpty(sVersionID) && iSoftID >= 0)
            {


                //构造请求API地址
                sRequestUrl = string.Format("{0}/CommonAPI/OEM.ashx?vid={1}&softid={2}", PublicConst.GetHostDomainUrl()
                    , Uri.EscapeDataString(sVersionID), iSoftID);
                // Both settings are read once here. The page encoding is sent to the server as a
                // query flag, while the deserialization encoding is used only when parsing the
                // reply.
                sPageEncode = GlobalConfig.GetPageEncode();
                sDeserialEncode = GlobalConfig.GetDeserialEncode();
                // The reply is decoded later only when this same IsBase64 setting is true, so this
                // request flag and that decode step must change together.
                if (GlobalConfig.IsBase64())
                {
                    sRequestUrl = string.Format("{0}&request_encode=base64", sRequestUrl);
                }
                if (!string.IsNullOrEmpty(sPageEncode))
                {
                    sRequestUrl = string.Format("{0}&request_pageencode={1}", sRequestUrl, sPageEncode);
                }
                // Only ResponseData and CurrHttpStatuCode of the result are read below. An empty
                // body leads to the status mapping instead of parsing.
                ResponseResult PageResult = HttpRequestTools.SendRequestByGetForClient(sRequestUrl, 10, System.Text.Encoding.UTF8, true, "{");
                if (string.IsNullOrEmpty(PageResult.ResponseData))
                {
                    #region 远程接口响应为空
                    // For an empty body: 302 maps to the redirect code, 404 to not found, 503 to
                    // server error and 408 to timeout. Anything else, including a 200 with no
                    // body, maps to the generic request-exception code.
                    if (PageResult.CurrHttpStatuCode == System.Net.HttpStatusCode.Found)
                    {
                        //响应重定向(域名指向,维护单)
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIRedirect;
                        return typRet;
                    }
                    else if (PageResult.CurrHttpStatuCode == System.Net.HttpStatusCode.NotFound)
                    {
                        //404目录未找到
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPINotFound;
                        return typRet;
                    }
                    else if (PageResult.CurrHttpStatuCode == System.Net.HttpStatusCode.ServiceUnavailable)
                    {
                        //服务器处理请求时出现异常
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError;
                        return typRet;
                    }
                    else if (PageResult.CurrHttpStatuCode == System.Net.HttpStatusCode.RequestTimeout)
                    {
                        //服务器处理请求超时
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPITimeOut;
                        return typRet;
                    }
                    else
                    {
                        //其他未知异常
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIException;
                        return typRet;
                    }
                    #endregion
                }
                else
                {
                    //解码base64
                    if (GlobalConfig.IsBase64())
                    {
                        // A body that fails to decode is logged and kept as received, so the
                        // checks below then run on the undecoded text.
                        try
                        {
                            //解码base64
                            PageResult.ResponseData = Base64Tool.DecodeBase64(PageResult.ResponseData);
                        }
                        catch (System.Exception objBase64Exception)
                        {
                            LogTools.SaveLog(string.Format("接口返回值【{0}】,base64格式错误，无法解码", PageResult.ResponseData));
                        }
                    }


                    // Runs after decoding so the check sees plain text. A match ends the call with
                    // the generic request-exception code.
                    if (PublicConst.IsOtherPlatformError(PageResult.ResponseData))
                    {
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIException;
                        LogTools.SaveLog("请求远程接口时遇到百度云加速错误");
                        return typRet;
                    }
                   
                    //反序列化
                    if (!PageResult.ResponseData.Trim().StartsWith("{"))
                    {
                        LogTools.SaveLog(string.Format("接口返回值【{0}】,格式错误，无法反序列化", PageResult.ResponseData));
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                        return typRet;
                    }
                    OutputForOem jsonOutput = null;
                    try
                    {
                        // The comparison is exact and case-sensitive. An empty setting or "utf-8"
                        // takes the default branch, while "UTF-8" or "gbk" goes through
                        // EncodeUtils.GetCurrEncoding.
                        if (!string.IsNullOrEmpty(sDeserialEncode) && sDeserialEncode != "utf-8")
                        {
                            //调用为GBK编码格式下的反序列化方法
                            Encoding objEncoding = EncodeUtils.GetCurrEncoding(sDeserialEncode);
                            jsonOutput = JsonConvertUtil.DeserializeObject<OutputForOem>(PageResult.ResponseData, objEncoding);
                        }
                        else
                        {
                            //默认为UTF-8编码
                            jsonOutput = JsonConvertUtil.DeserializeObject<OutputForOem>(PageResult.ResponseData);
                        }

                    }
                    catch (System.Exception objException)
                    {
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                        LogTools.SaveLog(string.Format("对接口返回结果【{0}】反序列化失败,错误消息:【{1}】,调试信息：【{2}】", PageResult.ResponseData, objException.Message,objException.StackTrace));
                    }
                    // typRet gets the deserialize error only in the catch above. This separates a
                    // thrown exception from a parse that returned null without throwing.
                    if (typRet.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError)
                    {
                        //反序列化失败时 
                        LogTools.SaveLog("接口返回值不为空，但反序列化失败(1)");
                        return typRet;
                    }
                    else if (jsonOutput == null)
                    {
                        LogTools.SaveLog("接口返回值不为空，但反序列化失败(2)");
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                        return typRet;
                    }
                    else
                    {
                        // The server's object is returned with whatever ExcuteCode it carries,
                        // since success is not checked here. Callers must inspect that code
                        // themselves.
                        return jsonOutput;
                    }
                }
            }
            // Reached only when the parameter check fails, because every path inside the request
            // block returns.
            typRet.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsIsError;
            return typRet;
        }
    }
}
