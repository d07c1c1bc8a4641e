/*
 * Asks the UpdateSystem endpoint for the new OEM key that replaces an old one for a given soft ID,
 * returning it in an OutputForNewOem. The reply goes through the same empty-body status mapping
 * and "{" check as the other API helpers. A fixed default key string is filled in on two paths.
 */
using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;
using PrinoVio.APISdk.Utils;

namespace PrinoVio.APISdk.ServiceAPI
{
    public static class getNewOem
    {
        public static OutputForNewOem GetNewOem(string oldoem, int iSoftID)
        {
            OutputForNewOem outPutResult = new OutputForNewOem();
            // No parameter validation is done. A null or empty old key is passed through unescaped
            // and becomes an empty oldkey value.
            ResponseResult objResult = HttpRequestTools.SendRequestByGet(string.Format("{0}/UpdateSystem/GetNewOemKey.ashx?oldkey={1}&softid={2}", PublicConst.GetHostDomainUrl(),string.IsNullOrEmpty(oldoem) ? oldoem : System.Uri.EscapeDataString(oldoem),iSoftID), 15, true);
            if (string.IsNullOrEmpty(objResult.ResponseData))
            {
                if (objResult.CurrHttpStatuCode == System.Net.HttpStatusCode.Found)
                {
                    outPutResult.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIRedirect;
                    return outPutResult;
                }
                else if (objResult.CurrHttpStatuCode == System.Net.HttpStatusCode.NotFound)
                {

                    outPutResult.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPINotFound;
                    return outPutResult;
                }
                else if (objResult.CurrHttpStatuCode == System.Net.HttpStatusCode.ServiceUnavailable)
                {
                    outPutResult.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError;
                    return outPutResult;
                }
                else if (objResult.CurrHttpStatuCode == System.Net.HttpStatusCode.RequestTimeout)
                {
                    outPutResult.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPITimeOut;
                    return outPutResult;
                }
                else
                {
                    // Only this unknown-status path gets the default key. The redirect, not-found,
                    // server-error and timeout paths return with NewOem left as constructed.
                    outPutResult.ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIException;
                    if (string.IsNullOrEmpty(outPutResult.NewOem))
                    {
                        outPutResult.NewOem = "DEFAULT_OEM_KEY_PLACEHOLDER";
                    }
                    return outPutResult;
                }
            }
            else
            {
                //反序列化
                if (objResult.ResponseData.IndexOf("{") < 0)
                {
                    outPutResult.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    return outPutResult;
                }
                OutputForNewOem jsonOutput = null;
                try
                {
                    jsonOutput = JsonConvertUtil.DeserializeObject<OutputForNewOem>(objResult.ResponseData);
                }
                catch (System.Exception objException)
                {
                    outPutResult.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    LogTools.SaveLog(string.Format("对接口返回结果【{0}】反序列化失败", objResult.ResponseData));
                }
                // The deserialize error is set only in the catch above, so this separates a thrown
                // parse from a null result.
                if (outPutResult.ExcuteCode == Enum_ExcuteCode.Fail_Inner_DeSerializeError)
                {
                    //反序列化失败时 
                    return outPutResult;
                }
                else if (jsonOutput == null)
                {
                    outPutResult.ExcuteCode = Enum_ExcuteCode.Fail_Inner_DeSerializeError;
                    return outPutResult;
                }
                else if (jsonOutput.ExcuteCode == Enum_ExcuteCode.Success)
                {
                    // A successful reply with no key gets the same fixed default, so on Success
                    // NewOem is never empty.
                    if (string.IsNullOrEmpty(jsonOutput.NewOem))
                    {
                        jsonOutput.NewOem = "DEFAULT_OEM_KEY_PLACEHOLDER";
                    }
                    return jsonOutput;
                }
                else
                {
                    // On a server-reported failure only the code is copied onto the fresh result,
                    // and any other fields of the reply are dropped.
                    outPutResult.ExcuteCode = jsonOutput.ExcuteCode;
                    return outPutResult;
                }
            }
        }
    }
}
