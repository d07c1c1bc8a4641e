/*
 * Asks the update system for an agent identifier with one HTTP GET, using the same empty-body
 * status mapping, brace check and deserialization as the other helpers. Unlike them, it returns
 * the parsed object only when the server reports Success; for any other server code it returns a
 * fresh output carrying just that code. EncodeQueryValue escapes the string parameters.
 */
using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;
using PrinoVio.APISdk.Utils;
using System;
using System.Net;

namespace PrinoVio.APISdk.ServiceAPI
{
    /// <summary>
    /// 代理配置接口
    /// </summary>
    public class GetAgentIdUtil
    {
        /// <summary>
        /// 获取代理标识
        /// </summary>
        /// <param name="iSoftId"></param>
        /// <param name="sUserName"></param>
        /// <param name="sVersionId"></param>
        /// <returns></returns>
        public static OutputForGetAgentId GetAgentId(Int32 iSoftId, string sUserName, string sVersionId)
        {
            // Returned on every failure path, including a server code other than Success.
            OutputForGetAgentId oOutput = new OutputForGetAgentId();
            // No argument is checked: a null username or version goes out as an empty parameter,
            // and any soft ID is sent.
            ResponseResult oResult = HttpRequestTools.SendRequestByGet(String.Format(@"{0}/UpdateSystem/getagentid.ashx?username={1}&softid={2}&versionid={3}", PublicConst.GetHostDomainUrl(), EncodeQueryValue(sUserName), iSoftId, EncodeQueryValue(sVersionId)));
            // Empty body: 302, 404, 503 and 408 each get their own code, and other statuses get
            // the generic exception code.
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
                // No brace in the body, so parsing is skipped.
                oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return oOutput;
            }
            OutputForGetAgentId oOutputDeSerializeObject = null;
            try { oOutputDeSerializeObject = JsonConvertUtil.DeserializeObject<OutputForGetAgentId>(oResult.ResponseData); }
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
            // The parsed object is returned only when its code is Success. Otherwise just the
            // server's code is copied onto a fresh output, so any other fields in the reply are
            // dropped.
            if (oOutputDeSerializeObject.ExcuteCode == Enum_ExcuteCode.Success)
            {
                return oOutputDeSerializeObject;
            }
            else
            {
                oOutput.ExcuteCode = oOutputDeSerializeObject.ExcuteCode;
                return oOutput;
            }
        }

        /// <summary>
        /// Null or empty becomes an empty string; anything else is percent-encoded with
        /// Uri.EscapeDataString.
        /// </summary>
        private static string EncodeQueryValue(string sValue)
        {
            return String.IsNullOrEmpty(sValue) ? String.Empty : Uri.EscapeDataString(sValue);
        }
    }
}
