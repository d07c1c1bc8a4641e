/*
 * COM dispatch interface for an account and licensing client. Init or Init_VB takes the caller's
 * start arguments, a software ID, a key, an OEM version key and a test limit in seconds. Login,
 * Check and Out work on the account session, and End exits. User data is saved and read by scene
 * name, and soft data and OEM values are fetched. The read-only properties expose the account's
 * name, password, type, expiry time and server location.
 */
namespace PrinoVio
{
    using APISdk.EnumData;
    using APISdk.Model.UCenterOutput;
    using Enumeration;
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    ///  RENSATRA 接口
    /// </summary>
    [Guid("46075078-1518-40CE-A99C-81000C7FD97E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRWXComClass
    {
        string UserName { get; }

        string Password { get; }

        EnumerationUserType UserType { get; }

        DateTime ExpTime { get; }

        EnumerationServerLoc ServiceLoc { get; }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="TestSeconds">为0时无限制</param>
        void Init(string[] StartArgs, int SoftID, string sSoftKey, string OEMVersionKey, int TestSeconds);

        /// <summary>
        /// Takes the start arguments as a single string instead of an array; as in Init, a
        /// TestSeconds of 0 means no limit.
        /// </summary>
        void Init_VB(string StartArgStr, int SoftID, string sSoftKey, string OEMVersionKey, int TestSeconds);

        /// <summary>
        /// 退出
        /// </summary>
        void End();

        /// <summary>
        /// 获取一对内容
        /// </summary>
        string GetOEM(string Name);

        /// <summary>
        /// Stores the given key/value pairs under a scene name; GetUserData takes the same scene
        /// name.
        /// </summary>
        OutputForSetUserData SaveUserData(string sSceneName, Dictionary<string, string> dictSoftUserData);

        OutputForGetUserData GetUserData(string sSceneName);

        OutputForGetSoftData GetSoftData();

        /// <summary>
        /// 登录函数
        /// </summary>
        Enum_ExcuteCode Login(string UserName, string Password, int iSoftID, string sVersionID);

        /// <summary>
        /// 登录用户验证
        /// </summary>
        Enum_ExcuteCode Check(string UserName, string Password, int iSoftID, string sLoginUID);

        /// <summary>
        /// 退出函数
        /// </summary>
        bool Out(string UserName, string Password, int iSoftID, string sLoginUID);
    }
}
