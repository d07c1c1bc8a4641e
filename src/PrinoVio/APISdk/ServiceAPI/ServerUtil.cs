/*
 * Fetches the server's current time from the CommonAPI Time endpoint and returns the raw body as a
 * string inside an OutpuForTime. GetServerDateTime is an instance method, unlike the static
 * helpers alongside it, so callers need a ServerUtil object.
 */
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
    /// 服务器时间
    /// </summary>
    public class ServerUtil
    {
        /// <summary>
        /// 获取服务器时间
        /// </summary>
        /// <returns>OutpuForTime</returns>
        public OutpuForTime GetServerDateTime()
        {
            OutpuForTime typRet = new OutpuForTime();
                //构造请求API地址
            ResponseResult objResult = HttpRequestTools.SendRequestByGet(string.Format("{0}/CommonAPI/Time.ashx", PublicConst.GetHostDomainUrl()), 15, true);
            // An empty body is classified by HTTP status, with the same codes as the other API
            // helpers.
            if (string.IsNullOrEmpty(objResult.ResponseData))
            {
                #region 远程接口响应为空
                if (objResult.CurrHttpStatuCode == System.Net.HttpStatusCode.Found)
                {
                    //响应重定向(域名指向,维护单)
                    typRet.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIRedirect;
                    return typRet;
                }
                else if (objResult.CurrHttpStatuCode == System.Net.HttpStatusCode.NotFound)
                {
                    //404目录未找到
                    typRet.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPINotFound;
                    return typRet;
                }
                else if (objResult.CurrHttpStatuCode == System.Net.HttpStatusCode.ServiceUnavailable)
                {
                    //服务器处理请求时出现异常
                    typRet.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError;
                    return typRet;
                }
                else if (objResult.CurrHttpStatuCode == System.Net.HttpStatusCode.RequestTimeout)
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
                // The body is stored unparsed and without any JSON or format check, so any
                // non-empty reply is reported as Success. Callers must parse and validate the time
                // text themselves.
                typRet.ServerDateTime = objResult.ResponseData;
                typRet.ExcuteCode = Enum_ExcuteCode.Success;
                return typRet;
            }
        }
    }
}
