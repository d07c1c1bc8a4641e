/*
 * Fetches an announcement over HTTP GET and parses the reply into OutputForAnnounce. The URL
 * overload sends the request, maps an empty body to a failure code by status, rejects a body
 * without a brace, and deserializes. The agent/soft ID overload only validates the soft ID, builds
 * the URL and delegates to the URL overload.
 */
using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;
using PrinoVio.APISdk.Utils;
using System;
using System.Net;

namespace PrinoVio.APISdk.ServiceAPI
{
    /// <summary>
    /// 获取公告接口
    /// </summary>
    public class AnnounceUtil
    {
        /// <summary>
        /// 获取公告
        /// </summary>
        /// <param name="sUrl">获取公告的URL地址</param>
        /// <returns></returns>
        public static OutputForAnnounce GetAnnounce(string sUrl)
        {
            // Returned only on failure, carrying the code set below.
            OutputForAnnounce oOutput = new OutputForAnnounce();
            // sUrl is used as given, with no check or escaping.
            ResponseResult oResult = HttpRequestTools.SendRequestByGet(sUrl);
            // Empty body: the status alone picks the code, e.g. 408 becomes TimeOut, and an
            // unlisted status becomes the generic exception code.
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
                // The body has no brace anywhere, so it is not treated as JSON and is never
                // parsed.
                oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return oOutput;
            }
            OutputForAnnounce oOutputDeSerializeObject = null;
            try { oOutputDeSerializeObject = JsonConvertUtil.DeserializeObject<OutputForAnnounce>(oResult.ResponseData); }
            catch (Exception)
            {
                oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                LogTools.SaveLog(String.Format("对接口返回结果【{0}】反序列化失败", oResult.ResponseData));
            }
            // Only the catch block sets this code, so it means the parse threw.
            if (oOutput.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError)
            {
                return oOutput;
            }
            if (oOutputDeSerializeObject == null)
            {
                oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                return oOutput;
            }
            // The parsed object is returned together with the server's own code.
            return oOutputDeSerializeObject;
        }

        /// <summary>
        /// 获取公告
        /// </summary>
        /// <param name="iAgentID">代理ID</param>
        /// <param name="iSoftID">软件ID</param>
        /// <returns></returns>
        public static OutputForAnnounce GetAnnounce(Int32 iAgentID, Int32 iSoftID)
        {
            // Only a negative soft ID is rejected. The agent ID is sent as it is, including zero
            // or negative values, and both integers go into the URL without escaping.
            OutputForAnnounce oOutput = new OutputForAnnounce();
            if (iSoftID < 0) { oOutput.ExcuteCode = Enum_ExcuteCode.Fail_Params_ParamsIsError; return oOutput; }

            return GetAnnounce(
                String.Format(@"{0}/CommonAPI/Announce.ashx?agentid={1}&softid={2}", PublicConst.GetHostDomainUrl(), iAgentID, iSoftID));
        }

    }
}
