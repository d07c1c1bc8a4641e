/*
 * Sends login, logout and login-check requests for a user to the host from
 * PublicConst.GetHostDomainUrl, parsing each reply into an OutputForUpdateAPI. The three public
 * methods differ only in the URL template they pass to CallInnerUrl. CallInnerUrl fills in the
 * host and the escaped user name, password, soft ID and version ID, sends a GET and maps the
 * outcome to ExcuteCode. The two CheckLogin.ashx calls are told apart by the pattern query value.
 */
using System;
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
    /// 简单精灵登录的相关操作
    /// </summary>
    public static class SimpleLoginUtil
    {
        /// <summary>
        /// Null or empty values are returned unchanged, and string.Format renders null as nothing.
        /// For example, a null version ID yields "versionid=" instead of reaching
        /// Uri.EscapeDataString.
        /// </summary>
        private static string EscapeQueryValue(string sValue)
        {
            return string.IsNullOrEmpty(sValue) ? sValue : Uri.EscapeDataString(sValue);
        }
        /// <summary>
        /// sRequestUrl is a composite format string whose placeholders must keep this order: {0}
        /// host, {1} user name, {2} password, {3} soft ID, {4} version ID.
        /// </summary>
        private static OutputForUpdateAPI CallInnerUrl(string sRequestUrl,string sUserName, string sPWD,int iSoftID,string sVersionId) 
        {
            OutputForUpdateAPI outPutResult = new OutputForUpdateAPI();
            // The version ID is not validated. Only the user name, the password and a non-negative
            // soft ID are required; otherwise Fail_Params_ParamsIsError is returned without a
            // request.
            if (!string.IsNullOrEmpty(sUserName) && !string.IsNullOrEmpty(sPWD) && iSoftID >= 0)
            {

                //iSoftID!=0：Login方法中的Softid参数用来标示本次请求的软件标识，当前版本配置中为简单精灵的ID=2，传入0时表示向服务器取当前版本的默认Softid值

                ResponseResult objResult = HttpRequestTools.SendRequestByGet(string.Format(sRequestUrl, PublicConst.GetHostDomainUrl()
                    , EscapeQueryValue(sUserName), EscapeQueryValue(sPWD), iSoftID, EscapeQueryValue(sVersionId)), 15, true);
                // An empty body and a body without "{" both fall through to the status switch, so
                // a 200 reply with plain text ends up with the default code there.
                if (!string.IsNullOrEmpty(objResult.ResponseData) && objResult.ResponseData.IndexOf("{") >= 0)
                {
                    try
                    {
                        outPutResult = JsonConvertUtil.DeserializeObject<OutputForUpdateAPI>(objResult.ResponseData);
                    }
                    catch (System.Exception objException)
                    {
                        outPutResult.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                        LogTools.SaveLog(string.Format("异常:对接口返回结果【{0}】反序列化失败:【{1}】", objResult.ResponseData, objException.Message));
                    }
                    // This branch handles two cases: a thrown parse, where outPutResult is still
                    // the object created above, and a server reply that itself carries the
                    // deserialize error. Both are logged with the raw body.
                    if (outPutResult != null && outPutResult.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError)
                    {
                        LogTools.SaveLog(string.Format("错误:对接口返回结果【{0}】", objResult.ResponseData));
                        return outPutResult;
                    }
                    else if (outPutResult == null)
                    {
                        outPutResult = new OutputForUpdateAPI();
                        outPutResult.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                        return outPutResult;
                    }
                    else
                        return outPutResult;
                }
                else
                {
                    switch (objResult.CurrHttpStatuCode)
                    {
                        case System.Net.HttpStatusCode.NotFound:
                            //404目录未找到
                            outPutResult.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPINotFound;
                            break;
                        case System.Net.HttpStatusCode.Found:
                            //响应重定向(域名指向,维护单)
                            outPutResult.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIRedirect;
                            break;
                        case System.Net.HttpStatusCode.ServiceUnavailable:
                            //服务器处理请求时出现异常
                            outPutResult.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError;
                            break;
                        case System.Net.HttpStatusCode.RequestTimeout:
                            //服务器处理请求超时
                            outPutResult.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPITimeOut;
                            break;
                        // Unlike the other API helpers, unrecognised statuses here map to
                        // Fail_Inner_DeSerializeError instead of Fail_Client_RequestAPIException.
                        // This includes a 200 reply with a non-JSON body.
                        default:
                            outPutResult.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                            break;
                    }
                    return outPutResult;
                }
            }
            else
            {
                outPutResult.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsIsError;
                return outPutResult;
            }
        }
        /// <summary>
        /// 登录
        /// </summary>
        /// <param name="sUserName">用户账户</param>
        /// <param name="sPassWord">密码</param>
        /// <param name="iSoftID">软件ID</param>
        /// <param name="sVersionId">UCenter的简单精灵软件版本ID</param>
        /// <returns></returns>
        public static OutputForUpdateAPI Login(string sUserName, string sPassWord, int iSoftID, string sVersionId)
        {
            return CallInnerUrl("{0}/update.ashx?username={1}&password={2}&softid={3}&versionid={4}", sUserName, sPassWord, iSoftID, sVersionId);
        }
        /// <summary>
        /// 退出登录
        /// </summary>
        /// <param name="sUserName">用户账户</param>
        /// <param name="sPassWord">密码</param>
        /// <param name="iSoftID">软件ID</param>
        /// <param name="sVersionId">UCenter的简单精灵软件版本ID</param>
        /// <returns></returns>
        public static OutputForUpdateAPI LoginOut(string sUserName, string sPassWord, int iSoftID, string sVersionId)
        {
            // Same endpoint as CheckLogin, but with pattern=2 instead of 1.
            return CallInnerUrl("{0}/CheckLogin.ashx?username={1}&password={2}&softid={3}&pattern=2&versionid={4}", sUserName, sPassWord, iSoftID, sVersionId);
        }
        /// <summary>
        /// 如果已经登录则返回软件更新URL,如果没有登录则登录后返回软件更新URL
        /// </summary>
        /// <param name="sUserName">用户账户</param>
        /// <param name="sPassWord">密码</param>
        /// <param name="iSoftID">软件ID</param>
        /// <param name="sVersionId">UCenter的简单精灵软件版本ID</param>
        /// <returns></returns>
        public static OutputForUpdateAPI CheckLogin(string sUserName, string sPassWord, int iSoftID, string sVersionId)
        {
            // pattern=1 selects the check-or-login behaviour on the same endpoint that LoginOut
            // calls with pattern=2.
            return CallInnerUrl("{0}/CheckLogin.ashx?username={1}&password={2}&softid={3}&pattern=1&versionid={4}", sUserName, sPassWord, iSoftID, sVersionId);
        }
    }
}
