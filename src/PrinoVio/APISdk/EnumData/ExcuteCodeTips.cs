/*
 * Maps each Enum_ExcuteCode result code to a Chinese message for display. The codes fall into
 * parameter, account, business, inner, client, outer and other failures. The static constructor
 * fills one shared dictionary before the class is first used. GetExcuteTips only reads that
 * dictionary and falls back to a fixed English text for codes that were never added.
 */
using System.Collections.Generic;

namespace PrinoVio.APISdk.EnumData
{
    /// <summary>
    /// Used only through its static members; no instance state is involved.
    /// </summary>
    public class ExcuteCodeTips
    {
        /// <summary>
        /// Shared by all callers and written only in the static constructor. Entries are set
        /// through the indexer, so assigning the same code twice keeps the later message instead of
        /// throwing.
        /// </summary>
        private static Dictionary<Enum_ExcuteCode, string> dictTips = new Dictionary<Enum_ExcuteCode, string>();

        /// <summary>
        /// Runs once, before the first GetExcuteTips call, so lookups never see a partly filled
        /// table. A new enum member needs a line here, or it falls through to the fallback text.
        /// </summary>
        static ExcuteCodeTips()
        {
            dictTips[Enum_ExcuteCode.Success] = "操作成功";

            dictTips[Enum_ExcuteCode.Fail_Params_SomeParamsIsNotFound] = "缺少部分参数";

            dictTips[Enum_ExcuteCode.Fail_Params_ParamsIsError] = "参数格式错误";

            dictTips[Enum_ExcuteCode.Fail_Params_ParamsObjectIsNull] = "参数对象为空";

            dictTips[Enum_ExcuteCode.Fail_Account_NotFound] = "账号不存在";

            dictTips[Enum_ExcuteCode.Fail_Account_ValideAccountOrPwdFailure] = "账号或密码错误";

            dictTips[Enum_ExcuteCode.Fail_Account_LoginRepeater] = "重复登录";

            dictTips[Enum_ExcuteCode.Fail_Account_AccountIsDisabled] = "账号已被禁用";

            dictTips[Enum_ExcuteCode.Fail_Account_OverMaxCountOfRegisterDevice] = "账号登录的设备太多";
            dictTips[Enum_ExcuteCode.Fail_Account_OverMaxCountOfRegisterDeviceForDay] = "单日账号登录的设备太多";
            
            dictTips[Enum_ExcuteCode.Fail_Account_VipIsOutofDate] = "未开通付费版本或试用版已到期,请联系客服开通付费版或者延长试用";

            dictTips[Enum_ExcuteCode.Fail_Account_IsNotLogined] = "检测到一个未登录的业务请求";

            dictTips[Enum_ExcuteCode.Fail_Account_SqueezedByOtherUser] = "未在线或被其他用户挤下线";


            dictTips[Enum_ExcuteCode.Fail_Business_DataIsNotFound] = "业务数据不存在";

            dictTips[Enum_ExcuteCode.Fail_Business_DataCountIsOutOfRange] = "数据记录数超出范围";

            dictTips[Enum_ExcuteCode.Fail_Business_DataItemIsNotDefine] = "数据项没有定义";


            dictTips[Enum_ExcuteCode.Fail_Inner_Exception] = "内部异常";

            dictTips[Enum_ExcuteCode.Fail_Inner_ConnectDBFailure] = "连接数据库失败";

            dictTips[Enum_ExcuteCode.Fail_Inner_ConnectDBTimeOut] = "连接数据库超时";

            dictTips[Enum_ExcuteCode.Fail_Inner_DeSerializeError] = "返回对象反序列化失败";

            dictTips[Enum_ExcuteCode.Fail_Inner_NotFoundExpectedDataItemInResultData] = "返回的结果数据中没有发现预期的数据项";


            dictTips[Enum_ExcuteCode.Fail_Client_RequestAPIException] = "客户端请求接口异常,请检查网络";

            dictTips[Enum_ExcuteCode.Fail_Client_RequestAPITimeOut] = "客户端请求接口超时";

            dictTips[Enum_ExcuteCode.Fail_Client_APIResultItemParseError] = "结果数据项转换错误";

            dictTips[Enum_ExcuteCode.Fail_Client_APIPermValidateFailure] = "客户端接口访问权限校验失败";

            dictTips[Enum_ExcuteCode.Fail_Client_RequestAPIRedirect] = "客户端请求的接口，重定向错误";

            dictTips[Enum_ExcuteCode.Fail_Client_RequestAPINotFound] = "客户端请求接口，接口401错误";
            dictTips[Enum_ExcuteCode.Fail_Client_RequestAPIIsServerError] = "客户端请求接口,服务器内部错误";


            dictTips[Enum_ExcuteCode.Fail_Outer_RequestAPIException] = "请求外部接口异常";

            dictTips[Enum_ExcuteCode.Fail_Outer_RequestAPITimeOut] = "请求外部接口超时";

            dictTips[Enum_ExcuteCode.Fail_Outer_APIPermValidateFailure] = "外部接口访问权限校验失败";

            dictTips[Enum_ExcuteCode.Fail_Outer_RequestAPIRedirect] = "外部接口被重定向";

            dictTips[Enum_ExcuteCode.Fail_Outer_RequestAPINotFound] = "外部接口401错误";
            dictTips[Enum_ExcuteCode.Fail_Outer_RequestAPIIsServerError] = "外部接口内部错误";
            dictTips[Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData] = "用户不存在或者老用户未绑定";

            // Default is the code every OutputBase starts with, so a response whose code was never
            // set shows this not-handled message.
            dictTips[Enum_ExcuteCode.Default] = "未处理";
            dictTips[Enum_ExcuteCode.Fail_Other_UnExpectException] = "其它异常";
            dictTips[Enum_ExcuteCode.Fail_Other_UnExpectError] = "其它未知问题";

        }

        /// <summary>
        /// 根据操作结果代码，获取提示信息
        /// </summary>
        public static string GetExcuteTips(Enum_ExcuteCode eCode)
        {
            // ContainsKey guards the indexer, which would throw KeyNotFoundException for an absent
            // key. For example, an enum value cast from an unlisted integer gets the fallback text
            // instead of an exception.
            if (dictTips.ContainsKey(eCode))
            {
                return dictTips[eCode];
            }
            // The fallback is English while every registered message is Chinese, so a caller
            // displaying it shows mixed languages.
            return "Not Register Error";
        }
    }
}
