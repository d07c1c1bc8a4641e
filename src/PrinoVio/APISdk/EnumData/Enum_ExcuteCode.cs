/*
 * Result codes that Login and Check in IRWXComClass return. Success is 1, and the failures are
 * grouped by range: 1001 to 1203 for parameter, account and business errors, 2101 to 2204 for
 * inner errors, 3101 to 3500 for client-side request errors and 5101 to 5901 for outer request
 * errors. 9997 to 9999 cover the default and unexpected cases.
 */
namespace PrinoVio.APISdk.EnumData
{
    public enum Enum_ExcuteCode
    {
        /// <summary>
        /// Success is 1 rather than 0, so an unset value (0) matches no member and cannot read as
        /// success.
        /// </summary>
        Success = 1,
        Fail_Params_SomeParamsIsNotFound = 1001,
        Fail_Params_ParamsIsError = 1002,
        Fail_Params_ParamsObjectIsNull = 1003,
        Fail_Params_ParamsValueIsInValid = 1004,
        Fail_Account_NotFound = 1101,
        Fail_Account_ValideAccountOrPwdFailure = 1102,
        Fail_Account_LoginRepeater = 1103,
        Fail_Account_AccountIsDisabled = 1104,
        Fail_Account_OverMaxCountOfRegisterDevice = 1105,
        Fail_Account_OverMaxCountOfRegisterDeviceForDay = 1106,
        Fail_Account_VipIsOutofDate = 1107,
        Fail_Account_IsNotLogined = 1108,
        Fail_Account_SqueezedByOtherUser = 1109,
        Fail_Account_CrossVersionID = 1110,
        Fail_Business_DataIsNotFound = 1201,
        Fail_Business_DataCountIsOutOfRange = 1202,
        Fail_Business_DataItemIsNotDefine = 1203,
        Fail_Inner_Exception = 2101,
        Fail_Inner_ConnectDBFailure = 2102,
        Fail_Inner_ConnectDBTimeOut = 2103,
        Fail_Inner_DeSerializeError = 2201,
        Fail_Inner_NotFoundExpectedDataItemInResultData = 2202,
        Fail_Inner_SerializeError = 2203,
        Fail_Inner_SaveDBDataFailure = 2204,
        Fail_Client_RequestAPIException = 3101,
        Fail_Client_RequestAPITimeOut = 3102,
        Fail_Client_APIResultItemParseError = 3103,
        Fail_Client_APIPermValidateFailure = 3104,
        /// <summary>
        /// In 3301, 3401 and 3500 the hundreds digit follows the HTTP status class: 3 for redirect,
        /// 4 for not found and 5 for server error. The outer codes 5301, 5401 and 5500 follow the
        /// same pattern.
        /// </summary>
        Fail_Client_RequestAPIRedirect = 3301,
        Fail_Client_RequestAPINotFound = 3401,
        Fail_Client_RequestAPIIsServerError = 3500,
        Fail_Outer_RequestAPIException = 5101,
        Fail_Outer_RequestAPITimeOut = 5102,
        Fail_Outer_APIPermValidateFailure = 5103,
        Fail_Outer_RequestAPIRedirect = 5301,
        Fail_Outer_RequestAPINotFound = 5401,
        Fail_Outer_RequestAPIIsServerError = 5500,
        Fail_Outer_RequestAPIReturnNotFoundThisData = 5901,
        Default = 9997,
        Fail_Other_UnExpectException = 9998,
        Fail_Other_UnExpectError = 9999
    }
}
