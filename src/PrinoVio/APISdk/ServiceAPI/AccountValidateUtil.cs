/*
 * Static helpers that call the account service's HTTP handlers with GET requests to log in, check
 * online state, report a login or logout, and request a login SN. Every public method follows the
 * same path: check the arguments, escape the query values through EncodeQueryValue, send the
 * request, pick a failure code from the HTTP status when the body is empty, reject a body without
 * a brace, then deserialize into that method's output type. Failures found here are reported
 * through ExcuteCode on a freshly built output object. A successful parse returns the server's own
 * object, with the code the server put in it. The class has no fields, so calls share no state and
 * need no order.
 */
using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;
using PrinoVio.APISdk.Utils;
using System;
using System.Net;

namespace PrinoVio.APISdk.ServiceAPI
{
    /// <summary>
    /// 账号验证接口
    /// </summary>
    public class AccountValidateUtil
    {
        /// <summary>
        /// 检查当前账号是否可用(第一方验证)
        /// </summary>
        /// <param name="sUserName">账号</param>
        /// <param name="sPassWord">密码</param>
        /// <param name="iSoftID">系统分配给该平台的SoftID</param>
        /// <param name="sDeviceCode">当前设备码</param>
        /// <param name="sVersionID">平台当前版本号(这个需要在管理系统的授权码管理页面上右键"设置套餐"才显示的到)</param>
        /// <returns>OutputForUpdateAPI</returns>
        public static OutputForUpdateAPI Login(string sUserName, string sPassWord, Int32 iSoftID, String sDeviceCode,string sVersionID)
        {
            // Only this object carries the failure codes set below; it is returned only on
            // failure, because a successful parse returns the deserialized object instead.
            OutputForUpdateAPI oOutput = new OutputForUpdateAPI();
            // Username and password must be non-empty, and the soft ID may be zero or more. Device
            // code and version are not checked, so a null or empty value goes out as an empty
            // parameter, e.g. "versionid=" with nothing after it.
            if (!String.IsNullOrEmpty(sUserName) && !String.IsNullOrEmpty(sPassWord) && iSoftID >= 0)
            {
                // Unlike the other methods, this one hands only the path to GetHostDomainUrlArray
                // rather than prefixing GetHostDomainUrl. Every string value is escaped, and the
                // integer soft ID needs no escaping, so characters such as & or = inside a
                // password cannot split the query.
                ResponseResult oResult = HttpRequestTools.SendRequestByGet(PublicConst.GetHostDomainUrlArray(
                    String.Format(@"/update.ashx?username={0}&password={1}&softid={2}&devicecode={3}&versionid={4}",
                    EncodeQueryValue(sUserName), EncodeQueryValue(sPassWord), iSoftID, EncodeQueryValue(sDeviceCode), EncodeQueryValue(sVersionID))));
                // With an empty body there is nothing to parse, so the status code alone decides
                // the failure. A non-empty body is parsed whatever its status is.
                if (String.IsNullOrEmpty(oResult.ResponseData))
                {
                    // Status mapping: 302 gives Redirect, 404 gives NotFound, 503 gives
                    // ServerError and 408 gives TimeOut. Any other status falls to the generic
                    // exception code.
                    if (oResult.CurrHttpStatuCode == HttpStatusCode.Found)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIRedirect;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.NotFound)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPINotFound;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.ServiceUnavailable)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.RequestTimeout)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPITimeOut;
                        return oOutput;
                    }
                    else
                    {
                        // Catch-all for statuses not listed above, for example 500, or a 200 whose
                        // body came back empty.
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIException;
                        return oOutput;
                    }
                }
                //判断是否是JSON数据(如果返回的不是有效JSON数据，则无须反序列化)
                if (oResult.ResponseData.IndexOf("{") < 0)
                {
                    // This is reached when the body has no "{" anywhere, such as a plain-text
                    // reply. The test only looks for a brace, so text like "x{" still goes on to
                    // the deserializer and fails there.
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    return oOutput;
                }
                // Stays null if the deserializer throws or returns null; both cases are handled
                // below.
                OutputForUpdateAPI oOutputDeSerializeObject = null;
                try { oOutputDeSerializeObject = JsonConvertUtil.DeserializeObject<OutputForUpdateAPI>(oResult.ResponseData); }
                catch (Exception)
                {
                    // When parsing throws, the raw text is searched for two known failure codes.
                    // Each enum member's GetHashCode() is turned into a string for the search. A
                    // body holding the first number maps to the wrong-account-or-password code;
                    // that check runs before the data-not-found check.
                    if (oResult.ResponseData.IndexOf(Enum_ExcuteCode.Fail_Account_ValideAccountOrPwdFailure.GetHashCode().ToString()) > -1)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Account_ValideAccountOrPwdFailure;
                    }
                    else if (oResult.ResponseData.IndexOf(Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData.GetHashCode().ToString()) > -1)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData;
                    }
                    else
                    {
                        // Any other unparseable body is reported as a plain deserialization error.
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    }
                    // The raw response is logged on every catch path, after the code has been
                    // chosen.
                    LogTools.SaveLog(String.Format("对接口返回结果【{0}】反序列化失败", oResult.ResponseData));
                }
                // In this method only the catch block changes oOutput's code after construction,
                // so any code other than Default means the parse threw. This wider test also lets
                // the two recovered account codes return, whereas the other methods test for
                // DeSerializeError alone.
                if (oOutput.ExcuteCode != Enum_ExcuteCode.Default)
                {
                    return oOutput;
                }
                // A null result that came without an exception is also reported as a
                // deserialization error rather than returned.
                if (oOutputDeSerializeObject == null)
                {
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    return oOutput;
                }
                // Success path: the parsed object is returned as it is, so the caller must still
                // read its ExcuteCode to learn what the server decided.
                return oOutputDeSerializeObject;
            }
            else
            {
                // An empty username or password, or a negative soft ID, fails here before any
                // request is sent.
                oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsIsError;
                return oOutput;
            }
        }


        /// <summary>
        /// 检查当前账号是否可用(第一方验证)
        /// </summary>
        /// <param name="sUserName">账号</param>
        /// <param name="sPassWord">密码</param>
        /// <param name="iSoftID">系统分配给该平台的SoftID</param>
        /// <param name="sVerionID">平台当前版本号(这个需要在管理系统的授权码管理页面上右键"设置套餐"才显示的到)</param>
        /// <returns>OutputForUpdateAPI</returns>
        public static OutputForUpdateAPI Login(string sUserName, string sPassWord, Int32 iSoftID, String sVerionID)
        {
            // Reads the local device code and passes it to the five-argument overload, so
            // validation and response handling are identical.
            string sDeviceCode = HardDeviceUtils.GetDeviceCode();
            return Login(sUserName, sPassWord, iSoftID, sDeviceCode,sVerionID);
        }

        /// <summary>
        /// 检查当前账号是否可用(第一方验证)--包含了控件对象类型信息
        /// </summary>
        /// <param name="sUserName">账号</param>
        /// <param name="sPassWord">密码</param>
        /// <param name="iSoftID">系统分配给该平台的SoftID</param>
        /// <param name="sVersionID">平台当前版本号(这个需要在管理系统的授权码管理页面上右键"设置套餐"才显示的到)</param>
        /// <returns>OutputForUpdateAPIForBox</returns>
        public static OutputForUpdateAPIForBox LoginForBox(string sUserName, string sPassWord, Int32 iSoftID,  string sVersionID)
        {
            // Same flow as Login, but it calls updateforbox.ashx and parses into
            // OutputForUpdateAPIForBox. The device code is read only after the arguments pass
            // validation.
            OutputForUpdateAPIForBox oOutput = new OutputForUpdateAPIForBox();
            if (!String.IsNullOrEmpty(sUserName) && !String.IsNullOrEmpty(sPassWord) && iSoftID >= 0)
            {
                string sDeviceCode = HardDeviceUtils.GetDeviceCode();
                // Builds one absolute URL from GetHostDomainUrl. Username, password, version and
                // device code are escaped; the integer soft ID is inserted directly.
                ResponseResult oResult = HttpRequestTools.SendRequestByGet(String.Format(@"{0}/updateforbox.ashx?username={1}&password={2}&softid={3}&versionid={4}&devicecode={5}",
                    PublicConst.GetHostDomainUrl(), EncodeQueryValue(sUserName), EncodeQueryValue(sPassWord), iSoftID, EncodeQueryValue(sVersionID), EncodeQueryValue(sDeviceCode)));
                // Same empty-body status mapping as Login: 302, 404, 503 and 408 get their own
                // codes, and anything else gets the generic exception code.
                if (String.IsNullOrEmpty(oResult.ResponseData))
                {
                    if (oResult.CurrHttpStatuCode == HttpStatusCode.Found)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIRedirect;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.NotFound)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPINotFound;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.ServiceUnavailable)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.RequestTimeout)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPITimeOut;
                        return oOutput;
                    }
                    else
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIException;
                        return oOutput;
                    }
                }
                //判断是否是JSON数据(如果返回的不是有效JSON数据，则无须反序列化)
                if (oResult.ResponseData.IndexOf("{") < 0)
                {
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    return oOutput;
                }
                OutputForUpdateAPIForBox oOutputDeSerializeObject = null;
                // Unlike Login, a failed parse is not scanned for known codes; every exception
                // maps to DeSerializeError.
                try { oOutputDeSerializeObject = JsonConvertUtil.DeserializeObject<OutputForUpdateAPIForBox>(oResult.ResponseData); }
                catch (Exception)
                {
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    LogTools.SaveLog(String.Format("对接口返回结果【{0}】反序列化失败", oResult.ResponseData));
                }
                // The catch block is the only code that sets this value after construction, so
                // testing for it alone detects a parse that threw.
                if (oOutput.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError)
                {
                    return oOutput;
                }
                if (oOutputDeSerializeObject == null)
                {
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    return oOutput;
                }
                // Returns the server's object together with its own code.
                return oOutputDeSerializeObject;
            }
            else
            {
                // An empty username or password, or a negative soft ID, skips the request
                // entirely.
                oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsIsError;
                return oOutput;
            }
        }




        #region 检查某账号是否已经登录在线
        /// <summary>
        /// 检查某账号是否已经登录在线
        /// </summary>
        /// <param name="sUserName">账号</param>
        /// <param name="sPassWord">密码</param>
        /// <param name="iSoftID">系统分配给该平台的SoftID</param>
        /// <returns></returns>
        public static OutputForCheckOnLine CheckUserOnLine(string sUserName, string sPassWord, Int32 iSoftID)
        {
            // Asks CheckOnLine.ashx using only username, password and soft ID; no device code or
            // version is sent.
            OutputForCheckOnLine oOutput = new OutputForCheckOnLine();
            if (!String.IsNullOrEmpty(sUserName) && !String.IsNullOrEmpty(sPassWord) && iSoftID >= 0)
            {
                // The query carries three values; the soft ID goes in unescaped because it is an
                // integer.
                ResponseResult oResult = HttpRequestTools.SendRequestByGet(String.Format(@"{0}/CheckOnLine.ashx?username={1}&password={2}&softid={3}",
                    PublicConst.GetHostDomainUrl(), EncodeQueryValue(sUserName), EncodeQueryValue(sPassWord), iSoftID));
                // Empty body: the status picks the code, e.g. 503 becomes ServerError.
                if (String.IsNullOrEmpty(oResult.ResponseData))
                {
                    if (oResult.CurrHttpStatuCode == HttpStatusCode.Found)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIRedirect;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.NotFound)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPINotFound;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.ServiceUnavailable)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.RequestTimeout)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPITimeOut;
                        return oOutput;
                    }
                    else
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIException;
                        return oOutput;
                    }
                }
                //判断是否是JSON数据(如果返回的不是有效JSON数据，则无须反序列化)
                if (oResult.ResponseData.IndexOf("{") < 0)
                {
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    return oOutput;
                }
                OutputForCheckOnLine oOutputDeSerializeObject = null;
                // Any exception here is turned into DeSerializeError and logged, never rethrown.
                try { oOutputDeSerializeObject = JsonConvertUtil.DeserializeObject<OutputForCheckOnLine>(oResult.ResponseData); }
                catch (Exception)
                {
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    LogTools.SaveLog(String.Format("对接口返回结果【{0}】反序列化失败", oResult.ResponseData));
                }
                // Set only by the catch above, so it signals that the parse threw.
                if (oOutput.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError)
                {
                    return oOutput;
                }
                if (oOutputDeSerializeObject == null)
                {
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    return oOutput;
                }
                // Parsed result returned as is, including whatever code the server reported.
                return oOutputDeSerializeObject;
            }
            else
            {
                // Rejected before sending when the username or password is empty, or the soft ID
                // is negative.
                oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsIsError;
                return oOutput;
            }
        }
        #endregion

        #region  软件登录时，检查出是否与别人冲突登录
        #region  软件登录时，检查出是否与别人冲突登录
        /// <summary>
        /// 询问系统出是否冲突登录
        /// </summary>
        /// <param name="sUserName"></param>
        /// <param name="sPassWord"></param>
        /// <param name="iSoftID"></param>
        /// <param name="sLoginUID"></param>
        /// <returns></returns>
        public static OutputForCheckLogin CheckLogin(string sUserName, string sPassWord, Int32 iSoftID, string sLoginUID)
        {
            // Calls CheckLogin.ashx with pattern=1. LoginOut sends the same request with
            // pattern=2, so the two differ only in that value and in the output type they parse.
            OutputForCheckLogin oOutput = new OutputForCheckLogin();
            // sLoginUID is not checked; a null or empty value goes out as an empty loginuid.
            if (!String.IsNullOrEmpty(sUserName) && !String.IsNullOrEmpty(sPassWord) && iSoftID >= 0)
            {
                ResponseResult oResult = HttpRequestTools.SendRequestByGet(String.Format(@"{0}/CheckLogin.ashx?username={1}&password={2}&softid={3}&pattern=1&loginuid={4}",
                    PublicConst.GetHostDomainUrl(), EncodeQueryValue(sUserName), EncodeQueryValue(sPassWord), iSoftID, EncodeQueryValue(sLoginUID)));
                if (String.IsNullOrEmpty(oResult.ResponseData))
                {
                    if (oResult.CurrHttpStatuCode == HttpStatusCode.Found)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIRedirect;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.NotFound)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPINotFound;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.ServiceUnavailable)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.RequestTimeout)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPITimeOut;
                        return oOutput;
                    }
                    else
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIException;
                        return oOutput;
                    }
                }
                //判断是否是JSON数据(如果返回的不是有效JSON数据，则无须反序列化)
                if (oResult.ResponseData.IndexOf("{") < 0)
                {
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    return oOutput;
                }
                OutputForCheckLogin oOutputDeSerializeObject = null;
                // A throw becomes DeSerializeError below; a null result is caught by the null
                // check after it.
                try { oOutputDeSerializeObject = JsonConvertUtil.DeserializeObject<OutputForCheckLogin>(oResult.ResponseData); }
                catch (Exception)
                {
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    LogTools.SaveLog(String.Format("对接口返回结果【{0}】反序列化失败", oResult.ResponseData));
                }
                if (oOutput.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError)
                {
                    return oOutput;
                }
                if (oOutputDeSerializeObject == null)
                {
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    return oOutput;
                }
                // The server's object is returned with its own ExcuteCode.
                return oOutputDeSerializeObject;
            }
            else
            {
                oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsIsError;
                return oOutput;
            }
        }
        /// <summary>
        /// 当标识的登录或者下线成功时，发起通知中心的登录或者退出请求，返回一些特殊信息，比如提示信息，系统公告，特殊用途对话框，URL跳转等
        /// </summary>
        /// <param name="sUserName"></param>
        /// <param name="sPassWord"></param>
        /// <param name="iSoftID"></param>
        /// <param name="sLoginUID"></param>
        /// <returns></returns>
        public static OutputBase LoginOut(string sUserName, string sPassWord, Int32 iSoftID, string sLoginUID)
        {
            // Parses into OutputBase, so only the base fields are read from the response.
            OutputBase oOutput = new OutputBase();
            if (!String.IsNullOrEmpty(sUserName) && !String.IsNullOrEmpty(sPassWord) && iSoftID >= 0)
            {
                // Same URL as CheckLogin except pattern=2.
                ResponseResult oResult = HttpRequestTools.SendRequestByGet(String.Format(@"{0}/CheckLogin.ashx?username={1}&password={2}&softid={3}&pattern=2&loginuid={4}",
                     PublicConst.GetHostDomainUrl(), EncodeQueryValue(sUserName), EncodeQueryValue(sPassWord), iSoftID, EncodeQueryValue(sLoginUID)));
                if (String.IsNullOrEmpty(oResult.ResponseData))
                {
                    if (oResult.CurrHttpStatuCode == HttpStatusCode.Found)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIRedirect;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.NotFound)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPINotFound;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.ServiceUnavailable)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.RequestTimeout)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPITimeOut;
                        return oOutput;
                    }
                    else
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIException;
                        return oOutput;
                    }
                }
                //判断是否是JSON数据(如果返回的不是有效JSON数据，则无须反序列化)
                if (oResult.ResponseData.IndexOf("{") < 0)
                {
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    return oOutput;
                }
                OutputBase oOutputDeSerializeObject = null;
                // Deserialization failure is logged with the raw body and mapped to
                // DeSerializeError.
                try { oOutputDeSerializeObject = JsonConvertUtil.DeserializeObject<OutputBase>(oResult.ResponseData); }
                catch (Exception)
                {
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    LogTools.SaveLog(String.Format("对接口返回结果【{0}】反序列化失败", oResult.ResponseData));
                }
                if (oOutput.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError)
                {
                    return oOutput;
                }
                if (oOutputDeSerializeObject == null)
                {
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    return oOutput;
                }
                return oOutputDeSerializeObject;
            }
            else
            {
                oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsIsError;
                return oOutput;
            }
        }
        #endregion

        #endregion

        #region 登录用户发起获取登录SN码
        /// <summary>
        /// 用户发起获取登录SN码
        /// </summary>
        /// <param name="sUserName">账号</param>
        /// <param name="sPassword">密码</param>
        /// <returns></returns>
        public static OutputForGetLoginSN GetLoginSN(string sUserName, string sPassword)
        {
            // Takes no soft ID, and the pattern value is fixed, so only username and password vary
            // between calls.
            OutputForGetLoginSN oOutput = new OutputForGetLoginSN();
            // Only the two strings are checked; an empty username or password fails without a
            // request.
            if (!String.IsNullOrEmpty(sUserName) && !String.IsNullOrEmpty(sPassword))
            {
                // Both values are escaped before they go into the query.
                ResponseResult oResult = HttpRequestTools.SendRequestByGet(String.Format(@"{0}/getloginsn.ashx?username={1}&password={2}&pattern=resetsecsn",
                    PublicConst.GetHostDomainUrl(), EncodeQueryValue(sUserName), EncodeQueryValue(sPassword)));
                if (String.IsNullOrEmpty(oResult.ResponseData))
                {
                    if (oResult.CurrHttpStatuCode == HttpStatusCode.Found)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIRedirect;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.NotFound)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPINotFound;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.ServiceUnavailable)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError;
                        return oOutput;
                    }
                    else if (oResult.CurrHttpStatuCode == HttpStatusCode.RequestTimeout)
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPITimeOut;
                        return oOutput;
                    }
                    else
                    {
                        oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIException;
                        return oOutput;
                    }
                }
                //判断是否是JSON数据(如果返回的不是有效JSON数据，则无须反序列化)
                if (oResult.ResponseData.IndexOf("{") < 0)
                {
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    return oOutput;
                }
                OutputForGetLoginSN oOutputDeSerializeObject = null;
                try { oOutputDeSerializeObject = JsonConvertUtil.DeserializeObject<OutputForGetLoginSN>(oResult.ResponseData); }
                catch (Exception)
                {
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    LogTools.SaveLog(String.Format("对接口返回结果【{0}】反序列化失败", oResult.ResponseData));
                }
                if (oOutput.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError)
                {
                    return oOutput;
                }
                if (oOutputDeSerializeObject == null)
                {
                    oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    return oOutput;
                }
                // Success returns the parsed object unchanged.
                return oOutputDeSerializeObject;
            }
            else
            {
                oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsIsError;
                return oOutput;
            }
        }
        #endregion

        /// <summary>
        /// A null or empty value becomes an empty string, so the key is still sent with no value.
        /// Otherwise Uri.EscapeDataString percent-encodes reserved characters, e.g. "a&amp;b c"
        /// becomes "a%26b%20c", which keeps a value from breaking the query into extra parameters.
        /// </summary>
        private static string EncodeQueryValue(string sValue)
        {
            return String.IsNullOrEmpty(sValue) ? String.Empty : Uri.EscapeDataString(sValue);
        }

    }
}
