/*
 * Reads and writes per-user scene settings and reads software settings through three SoftAttr
 * endpoints, whose full addresses come from PublicConst.GetHostDomainUrlArray. SaveUserData
 * serializes a string dictionary to JSON, base64-encodes it and POSTs it as a form body.
 * GetUserData and GetSoftData send GET requests with their values in the query string. All three
 * follow the same sequence: validate inputs, send, map an empty body to an ExcuteCode from the
 * HTTP status, require a "{" somewhere in the body, then deserialize into the matching output
 * type. Deserialization exceptions are caught and reported through ExcuteCode, and the returned
 * object is never null.
 */
using System;
using System.Collections.Generic;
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
    /// 服务器端 服务器 处理的相关工具
    /// </summary>
    public class ServerDataUtil
    {
        /// <summary>
        /// 设置服务器用户(特定场景)配置信息
        /// </summary>
        /// <param name="iSoftSeriesID">软件系列ID</param>
        /// <param name="sUserName">用户账号</param>
        /// <param name="sSceneName">用户场景</param>
        /// <param name="dictSoftUserData">用户配置信息</param>
        /// <returns></returns>
        public static OutputForSetUserData SaveUserData(int iSoftSeriesID, string sUserName, string sSceneName, string sLoginUID,Dictionary<string, string> dictSoftUserData)
        {
            OutputForSetUserData typRet = new OutputForSetUserData();
            // Every string must be non-empty and the dictionary must hold at least one entry, so
            // an empty dictionary is rejected instead of being sent. A soft series ID of 0 passes,
            // while -1 fails with Fail_Params_ParamsValueIsInValid and no request is made.
            if (iSoftSeriesID >= 0 && !string.IsNullOrEmpty(sUserName) && !string.IsNullOrEmpty(sSceneName) && !string.IsNullOrEmpty(sLoginUID)
                && dictSoftUserData != null && dictSoftUserData.Count > 0)
            {
                //保存之前先把自定义值序列化为json字符串
                string sSavedataJsonStr = "";
                try
                {
                     // The settings are sent as base64 of their JSON text. GetUserData, in turn,
                     // base64-decodes its reply before parsing.
                     sSavedataJsonStr = JsonConvertUtil.SerializeObject(dictSoftUserData);
                   //base64编码
                     sSavedataJsonStr = Base64Tool.EncodeBase64(sSavedataJsonStr);
                }
                catch (Exception ex)
                {
                    // If serialization throws, sSavedataJsonStr stays empty. The check below then
                    // turns that into Fail_Inner_SerializeError and returns before any request.
                    LogTools.SaveLog(string.Format("序列化(username={0},SceneName={1},SoftID={2})的用户配置信息时失败,ErrorMsg={3}", sUserName, sSceneName, iSoftSeriesID,ex.Message));
                }
                if (string.IsNullOrEmpty(sSavedataJsonStr))
                {
                    typRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_SerializeError;
                    return typRet;
                }
                //一切正常才继续往下走
                string sPostData = string.Format("username={0}&scenename={1}&softid={2}&loginuid={3}&jsondata={4}"
                    , Uri.EscapeDataString(sUserName), Uri.EscapeDataString(sSceneName), iSoftSeriesID, Uri.EscapeDataString(sLoginUID),Uri.EscapeDataString(sSavedataJsonStr));
                // Each string value in the form body passes through Uri.EscapeDataString, so the
                // '+', '/' and '=' characters of base64, and any '&' in a name, are not misread as
                // form separators. The soft series ID is an int and needs no escaping. This POST
                // passes 30 to the helper, where the two GET methods pass 15.
                ResponseResult objResult = HttpRequestTools.SendRequestByPost(PublicConst.GetHostDomainUrlArray("/SoftAttr/SetSceneUserData.ashx"), 30, sPostData, false);
                if (string.IsNullOrEmpty(objResult.ResponseData))
                {
                    #region 远程接口响应为空
                    // Same mapping as the other helpers: 302 is a redirect, 404 not found, 503
                    // server error and 408 timeout. Any other status with an empty body gives the
                    // generic request-exception code.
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
                    //反序列化
                    if (objResult.ResponseData.IndexOf("{") < 0)
                    {
                        // Only the presence of "{" anywhere in the body is checked. A body such as
                        // "error {x}" passes here and is left to fail in the deserializer.
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                        return typRet;
                    }
                    try
                    {
                        // On success the server's object replaces typRet entirely, including its
                        // ExcuteCode. If the call throws, typRet is still the instance created at
                        // the top and receives the deserialize error.
                        typRet = JsonConvertUtil.DeserializeObject<OutputForSetUserData>(objResult.ResponseData);
                    }
                    catch (System.Exception objException)
                    {
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                        LogTools.SaveLog(string.Format("对接口返回结果【{0}】反序列化失败", objResult.ResponseData));
                    }
                    // Covers a deserializer that returns null without throwing, so the caller
                    // always gets an object with an ExcuteCode.
                    if (typRet == null)
                    {
                        typRet = new OutputForSetUserData();
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    }
                    return typRet;
                }
            }
            else
            {
                typRet.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsValueIsInValid;
                return typRet;
            }
        }
        /// <summary>
        /// 获取服务器用户特定场景用户配置
        /// </summary>
        /// <param name="sUserName">用户账号</param>
        /// <param name="sSceneName">用户场景</param>
        /// <param name="iSoftSeriesID">软件系列ID</param>
        /// <returns></returns>
        public static OutputForGetUserData GetUserData(string sUserName, string sSceneName, int iSoftSeriesID, string sLoginUID) 
        {
            OutputForGetUserData typRet = new OutputForGetUserData();
            // Same checks as SaveUserData minus the dictionary. Failing any of them returns
            // Fail_Params_ParamsValueIsInValid without a request.
            if (!string.IsNullOrEmpty(sUserName) && !string.IsNullOrEmpty(sSceneName) && iSoftSeriesID >= 0 && !string.IsNullOrEmpty(sLoginUID))
            {
                // Values are escaped into the query string here, and the whole path with its query
                // goes through GetHostDomainUrlArray.
                ResponseResult objResult = HttpRequestTools.SendRequestByGet(PublicConst.GetHostDomainUrlArray(string.Format("/SoftAttr/GetSceneUserData.ashx?username={0}&scenename={1}&softid={2}&loginuid={3}"
                    ,Uri.EscapeDataString(sUserName),Uri.EscapeDataString(sSceneName),iSoftSeriesID, Uri.EscapeDataString(sLoginUID))), 15, true);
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
                    //先base64解码
                    objResult.ResponseData = Base64Tool.DecodeBase64(objResult.ResponseData);
                    //反序列化
                    if (objResult.ResponseData.IndexOf("{") < 0)
                    {
                        // The brace check runs on the decoded text, and decoding here is
                        // unconditional. Unlike OemUtil, this does not depend on
                        // GlobalConfig.IsBase64.
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                        return typRet;
                    }
                    try
                    {
                        typRet = JsonConvertUtil.DeserializeObject<OutputForGetUserData>(objResult.ResponseData);
                        // A reply without UserData gets an empty dictionary, so callers can look
                        // up keys on success without a null check.
                        if (typRet != null && typRet.UserData == null)
                        {
                            typRet.UserData = new Dictionary<string, string>();
                        }
                    }
                    catch (System.Exception objException)
                    {
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                        LogTools.SaveLog(string.Format("对接口返回结果【{0}】反序列化失败", objResult.ResponseData));
                    }
                    // Same null guard as in SaveUserData: a null parse result becomes a
                    // deserialize error.
                    if (typRet == null)
                    {
                        typRet = new OutputForGetUserData();
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    }
                    return typRet;
                }
            }
            else
            {
                typRet.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsValueIsInValid;
                return typRet;
            }
        }

        /// <summary>
        /// 获取服务器端的软件配置
        /// </summary>
        /// <param name="sUserName">用户账号</param>
        /// <param name="iSoftSeriesID">软件ID</param>
        /// <returns></returns>
        public static OutputForSoftBaseInfo GetSoftData(string sUserName,  int iSoftSeriesID, string sLoginUID)
        {
            OutputForSoftBaseInfo typRet = new OutputForSoftBaseInfo();
            // Same validation pattern. The login UID is sent under the query name uid here, not
            // loginuid as in the two scene-data calls.
            if (!string.IsNullOrEmpty(sUserName) && iSoftSeriesID >= 0 && !string.IsNullOrEmpty(sLoginUID))
            {
                ResponseResult objResult = HttpRequestTools.SendRequestByGet(PublicConst.GetHostDomainUrlArray(string.Format("/SoftAttr/SoftData.ashx?username={0}&softid={1}&uid={2}", Uri.EscapeDataString(sUserName), iSoftSeriesID, Uri.EscapeDataString(sLoginUID))), 15, true);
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
                    //反序列化
                    if (objResult.ResponseData.IndexOf("{") < 0)
                    {
                        // No base64 decoding is done on this reply; the body is checked and parsed
                        // as received.
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                        return typRet;
                    }
                    try
                    {
                        typRet = JsonConvertUtil.DeserializeObject<OutputForSoftBaseInfo>(objResult.ResponseData);
                    }
                    catch (System.Exception objException)
                    {
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                        LogTools.SaveLog(string.Format("对接口返回结果【{0}】反序列化失败", objResult.ResponseData));
                    }
                    // A null parse result becomes a deserialize error, so the returned object is
                    // never null.
                    if (typRet == null)
                    {
                        typRet = new OutputForSoftBaseInfo();
                        typRet.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    }
                    return typRet;
                }
            }
            else
            {
                typRet.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsValueIsInValid;
                return typRet;
            }
        }
    }
}
