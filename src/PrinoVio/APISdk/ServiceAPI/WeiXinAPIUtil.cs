/*
 * Asks the host service whether a device or a user follows the WeChat official account, and turns
 * the HTTP result into an OutputForWeiXinSubcribeStatu. The public device call reads the local
 * device code from HardDeviceUtils and passes it to the private overload. The user call builds its
 * own URL from the escaped user name. Both run the same stages in order: reject empty input, send
 * a GET through HttpRequestTools, map an empty body to a client error by HTTP status, refuse
 * bodies without '{', then deserialize with JsonConvertUtil.
 */
using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Utils;
using System;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using PrinoVio.APISdk.Model.UCenterOutput;
using System.Windows.Forms;
using PrinoVio.Service;

namespace PrinoVio.APISdk.ServiceAPI
{
    /// <summary>
    /// Stateless helper. JSON parse exceptions inside it are caught and reported through ExcuteCode
    /// instead of being rethrown.
    /// </summary>
    public class WeiXinAPIUtil
    {
        /// <summary>
        /// 获取当前硬件的微信公众号关注状态
        /// </summary>
        public static OutputForWeiXinSubcribeStatu GetDeviceWeiXinSubscribeStatus()
        {
            // Reads this machine's device code and delegates. An empty code from HardDeviceUtils
            // ends as Fail_Params_ParamsIsError without any request.
            return WeiXinAPIUtil.GetDeviceWeiXinSubscribeStatus(HardDeviceUtils.GetDeviceCode());
        }
        /// <summary>
        /// 获取指定硬件的微信公众号关注状态
        /// </summary>
        private static OutputForWeiXinSubcribeStatu GetDeviceWeiXinSubscribeStatus(string sHardDeviceCode)
        {
            // Failure template: every early return sends back this object with only ExcuteCode
            // changed, so a caller sees SubScribeStatus -1 and an empty VeryfyCode on any failure.
            OutputForWeiXinSubcribeStatu outputEntity = new OutputForWeiXinSubcribeStatu { ExcuteCode = Enum_ExcuteCode.Default, SubScribeStatus = -1, VeryfyCode = "" };
            // Checked before any network call, so a null or "" device code never reaches the
            // endpoint.
            if (string.IsNullOrEmpty(sHardDeviceCode))
            {
                outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsIsError;
                return outputEntity;
            }
            string sUrlApi = string.Format("{0}/extends/GetDeviceWeiXinSubscribeStatus.ashx?devicecode={1}", PublicConst.GetHostDomainUrl(), sHardDeviceCode);
            // Only the body text and the HTTP status of this result are examined below.
            ResponseResult rResult = HttpRequestTools.SendRequestByGet(sUrlApi, 15, true);
            #region 检测数据是否为空
            // An empty body is classified by status alone. 302, 404, 503 and 408 each get their
            // own client code, and anything else falls to Fail_Client_RequestAPIException. For
            // example, an empty 500 response yields the generic exception code, since only 503
            // maps to the server-error code.
            if (string.IsNullOrEmpty(rResult.ResponseData))
            {
                //检测等于302的情况
                if (rResult.CurrHttpStatuCode == HttpStatusCode.Found)
                {
                    outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIRedirect;
                    return outputEntity;
                }
                //检测等于404的情况
                else if (rResult.CurrHttpStatuCode == HttpStatusCode.NotFound)
                {
                    outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPINotFound;
                    return outputEntity;
                }
                else if (rResult.CurrHttpStatuCode == HttpStatusCode.ServiceUnavailable)
                {
                    outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError;
                    return outputEntity;
                }
                else if (rResult.CurrHttpStatuCode == HttpStatusCode.RequestTimeout)
                {
                    outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPITimeOut;
                    return outputEntity;
                }
                else
                {
                    outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIException;
                    return outputEntity;
                }
            }
            #endregion

            #region 判断是否能进入json序列化阶段
            // A body with no '{' cannot be a JSON object, so parsing is skipped. For example, a
            // plain-text error page returns Fail_Inner_DeSerializeError directly.
            if (rResult.ResponseData.IndexOf("{") < 0)
            {
                outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return outputEntity;
            }
            #endregion

            OutputForWeiXinSubcribeStatu deResult = null;
            try
            {
                // On success the parsed object replaces the template entirely, so its ExcuteCode
                // and status come from the server's JSON.
                deResult = JsonConvertUtil.DeserializeObject<OutputForWeiXinSubcribeStatu>(rResult.ResponseData);
            }
            catch (Exception)
            {
                //检验对象是的返回的结果是空对象的情况，空对象表示异常
                if (rResult.ResponseData.IndexOf(Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData.GetHashCode().ToString()) > -1)
                {
                    // The preceding check looks for this enum member's integer value (GetHashCode
                    // on an enum gives its underlying value) as digits anywhere in the body. A
                    // body that fails to parse but contains those digits is therefore reported as
                    // not-found data rather than as a parse error.
                    outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData;
                }
                else
                {
                    outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                }
                // Both catch outcomes log the raw body so the failing response can be inspected.
                LogTools.SaveLog(string.Format("对接口返回结果【{0}】反序列化失败", rResult.ResponseData));
            }
            // The template's code is still Default unless the catch ran, so this test means the
            // parse threw.
            if (outputEntity.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError || outputEntity.ExcuteCode == Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData)
            {
                return outputEntity;
            }
            
            // Covers a deserializer that returned null without throwing.
            if (deResult == null)
            {
                outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return outputEntity;
            }
            // ExcuteCode is not forced to Success here; callers must read the code the server
            // sent.
            return deResult;
        }

        /// <summary>
        /// 获取指定用户的微信公众号关注状态
        /// </summary>
        public static OutputForWeiXinSubcribeStatu GetUserWeiXinSubscribeStatus(string sUserName)
        {
            // Same flow as the device lookup, keyed by user name, which is escaped for the query
            // string.
            OutputForWeiXinSubcribeStatu outputEntity = new OutputForWeiXinSubcribeStatu { ExcuteCode = Enum_ExcuteCode.Default, SubScribeStatus = -1, VeryfyCode = "" };
            // Same input guard as the device lookup: no request is sent for a null or empty name.
            if (string.IsNullOrEmpty(sUserName))
            {
                outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsIsError;
                return outputEntity;
            }
            // EscapeDataString keeps reserved characters from breaking the query. For example, "a
            // b&c" becomes a%20b%26c, so the & is not read as the start of a new parameter.
            string sUrlApi = string.Format("{0}/extends/GetUserWeiXinSubscribeStatus.ashx?username={1}", PublicConst.GetHostDomainUrl(), Uri.EscapeDataString(sUserName));
            ResponseResult rResult = HttpRequestTools.SendRequestByGet(sUrlApi, 15, true);
            #region 检测数据是否为空
            // Status mapping matches the device lookup; keep the two in step when adding a case.
            if (string.IsNullOrEmpty(rResult.ResponseData))
            {
                //检测等于302的情况
                if (rResult.CurrHttpStatuCode == HttpStatusCode.Found)
                {
                    outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIRedirect;
                    return outputEntity;
                }
                //检测等于404的情况
                else if (rResult.CurrHttpStatuCode == HttpStatusCode.NotFound)
                {
                    outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPINotFound;
                    return outputEntity;
                }
                else if (rResult.CurrHttpStatuCode == HttpStatusCode.ServiceUnavailable)
                {
                    outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError;
                    return outputEntity;
                }
                else if (rResult.CurrHttpStatuCode == HttpStatusCode.RequestTimeout)
                {
                    outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPITimeOut;
                    return outputEntity;
                }
                else
                {
                    outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIException;
                    return outputEntity;
                }
            }
            #endregion

            #region 判断是否能进入json序列化阶段
            if (rResult.ResponseData.IndexOf("{") < 0)
            {
                outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return outputEntity;
            }
            #endregion

            OutputForWeiXinSubcribeStatu deResult = null;
            try
            {
                deResult = JsonConvertUtil.DeserializeObject<OutputForWeiXinSubcribeStatu>(rResult.ResponseData);
            }
            catch (Exception)
            {
                //检验对象是的返回的结果是空对象的情况，空对象表示异常
                if (rResult.ResponseData.IndexOf(Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData.GetHashCode().ToString()) > -1)
                {
                    // Same digit search as in the device lookup's catch.
                    outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData;
                }
                else
                {
                    outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                }
                LogTools.SaveLog(string.Format("对接口返回结果【{0}】反序列化失败", rResult.ResponseData));
            }
            if (outputEntity.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError || outputEntity.ExcuteCode == Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData)
            {
                return outputEntity;
            }

            if (deResult == null)
            {
                outputEntity.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return outputEntity;
            }
            // As with the device lookup, the server's own ExcuteCode is returned unchanged.
            return deResult;
        }
    }
}
