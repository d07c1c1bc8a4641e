/*
 * Exposes the login and client-configuration services to COM clients through one class whose
 * methods mostly forward to static managers. Every session property reads shared static state, so
 * all instances see the same session, and each returns a fixed default instead of throwing when
 * LoginManager.LoginStatus is null. Init must run before Login and the data calls, because it sets
 * the software ID, server location, session length and client configuration and subscribes to the
 * logout notice; End undoes these steps. Logout notices from LoginManager reach COM clients as the
 * LoginOut event through m_notify.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Licensing;
using PrinoVio.Service;
using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;
using PrinoVio.APISdk.Utils;
using PrinoVio.Enumeration;

namespace PrinoVio
{
    [ClassInterface(ClassInterfaceType.None),
    Guid("21208D46-A736-45F9-ACA0-099308F47A66"),
    ComSourceInterfaces(typeof(IRWXComClassEvent)),
    ProgId("RENSATRAComClass")]
    public class RENSATRAComClass : IRWXComClass
    {
        #region IRWXComClass 成员
        /// <summary>
        /// Raised through m_notify when LoginManager reports a logout, carrying the cause.
        /// </summary>
        public event LoginOutHandle LoginOut;

        /// <summary>
        /// 当前登录用户的账户名
        /// </summary>
        public string UserName
        {
            get
            {
                return LoginManager.LoginStatus != null ? LoginManager.LoginStatus.UserName : "";
            }
        }

        /// <summary>
        /// 当前登录用户的账户密码
        /// </summary>
        public string Password
        {
            get
            {
                return LoginManager.LoginStatus != null ? LoginManager.LoginStatus.Password : "";
            }
        }

        /// <summary>
        /// 当前登录用户的代理编号
        /// </summary>
        public string AgentID
        {
            get
            {
                return LoginManager.LoginStatus != null ? LoginManager.LoginStatus.AgentId : "";
            }
        }
       
        /// <summary>
        /// 当前登录用户的订阅状态
        /// </summary>
        public string SubscribeStatus
        {
            get
            {
                // Defaults to "-1", not "", when nobody is logged in.
                return LoginManager.LoginStatus != null ? LoginManager.LoginStatus.SubscribeStatus : "-1";
            }
        }

        /// <summary>
        /// 当前登录用户的登录实例标识
        /// </summary>
        public string LoginUID
        {
            get
            {
                return LoginManager.LoginStatus != null ? LoginManager.LoginStatus.LoginUid : "";
            }
        }

        /// <summary>
        /// 当前被挤兑(被挤兑的是用户下线)的备注
        /// </summary>
        public string SqueezedByOtherRemark
        {
            get
            {
                return LoginManager.LoginStatus != null ? LoginManager.LoginStatus.SqueezedRemark : "";
            }
        }

        /// <summary>
        /// 当前登录用户的短信验证码
        /// </summary>
        public string VerifyCode
        {
            get
            {
                return LoginManager.LoginStatus != null ? LoginManager.LoginStatus.VerifyCode : "";
            }
        }

        /// <summary>
        /// 当前登录用户的UCenter Key
        /// </summary>
        public string TokenKey
        {
            get
            {
                return LoginManager.LoginStatus != null ? LoginManager.LoginStatus.TokenKey : "";
            }
        }

        /// <summary>
        /// 当前登录用户的注册编号
        /// </summary>
        public string SeriesInnerID
        {
            get
            {
                return LoginManager.LoginStatus != null ? LoginManager.LoginStatus.SeriesInnerId : "";
            }
        }

        /// <summary>
        /// 当前登录用户的上次登录IP
        /// </summary>
        public string LastLoginIP
        {
            get
            {
                return LoginManager.LoginStatus != null ? LoginManager.LoginStatus.LastLoginIp : "";
            }
        }

        /// <summary>
        /// 当前登录用户的上次登录时间
        /// </summary>
        public string LastLoginTime
        {
            get
            {
                return LoginManager.LoginStatus != null ? LoginManager.LoginStatus.LastLoginTime : "";
            }
        }

        /// <summary>
        /// 当前登录用户的售前链接信息
        /// </summary>
        public string PreSaleLinkInfo
        {
            get
            {
                return LoginManager.LoginStatus != null ? LoginManager.LoginStatus.PreSaleLink : "";
            }
        }

        /// <summary>
        /// 当前登录用户的客服链接信息
        /// </summary>
        public string CustomServiceLinkInfo
        {
            get
            {
                return LoginManager.LoginStatus != null ? LoginManager.LoginStatus.CustomServiceLink : "";
            }
        }

        /// <summary>
        /// 当前登录用户类型
        /// </summary>
        public EnumerationUserType UserType
        {
            get
            {
                // Falls back to the Test user type when there is no session.
                return LoginManager.LoginStatus != null ? LoginManager.LoginStatus.UserType : EnumerationUserType.Test;
            }
        }

        /// <summary>
        /// 当前登录用户的到期时间
        /// </summary>
        public DateTime ExpTime
        {
            get
            {
                // Without a session the expiry is fixed at 1970-01-01 08:00, so callers see a
                // long-past date.
                return LoginManager.LoginStatus != null ? LoginManager.LoginStatus.ExpireTime : new DateTime(1970, 1, 1, 8, 0, 0);
            }
        }       
        /// <summary>
        /// 当前数据请求服务器位置
        /// </summary>
        public EnumerationServerLoc ServiceLoc
        {
            get
            {
                // Reports Remote when nobody is logged in, even if ServerSettings holds another
                // location.
                return LoginManager.LoginStatus != null ? ServerSettings.CurrentLocation : EnumerationServerLoc.Remote;
            }
        }
        /// <summary>
        /// 当前客户端的弹窗公告列表
        /// </summary>
        public List<AnnounceItem> Announce_Pop
        {
            get
            {
                return AppConfigManager.PopAnnouncements;
            }
        }
        /// <summary>
        /// 当前客户端的非弹窗公告列表
        /// </summary>
        public List<AnnounceItem> Announces_NoPop
        {
            get
            {
                return AppConfigManager.Announcements;
            }
        }
        
        /// <summary>
        /// 当前客户端的广告信息列表
        /// </summary>
        public List<AdInfo> AdInfoList
        {
            get
            {
                return AppConfigManager.AdItems;
            }
        }
        
        /// <summary>
        /// 当前客户端是否支持微信远程加速
        /// </summary>
        public bool EnableWeixinYXDXSpread
        {
            get
            {
                return AppConfigManager.EnableWeiXinSpread;
            }
        }

        #endregion

        #region API SDK 入口
        /// <summary>
        /// API 构造函数
        /// </summary>
        public RENSATRAComClass()
        {
        }

        /// <summary>
        /// 创建一个实例
        /// </summary>
        public void Init(string[] StartArgs, int SoftID, string sSoftKey, string OEMVersionKey, int TestSeconds)
        {
            // Steps run in a fixed order: software ID, server location from the start arguments
            // and test seconds, session length, logout subscription, then client configuration
            // startup.
            LogTools.SaveLog(string.Format("已启动PrinoVio V{0}", "20170727v1版-doubledomain"));
            //全局目录-设置软件ID
            UserDataService.SoftID = SoftID;
            // TestSeconds goes to both ServerSettings and LoginManager, so one value governs both.
            ServerSettings.ResetServerLocation(StartArgs, TestSeconds);  
            //用户管理-创建实例  
            LoginManager.SetSessionSeconds(TestSeconds);
            //挂载用户掉线事件
            LoginManager.LoginOut += m_notify;
            //客户端管理-客户端启动
            AppConfigManager.Initialize(SoftID, sSoftKey, OEMVersionKey);
        }
        /// <summary>
        /// Variant for callers that pass the start arguments as one string. The string is split on
        /// spaces with empty pieces dropped, and null or empty passes null arguments on to Init.
        /// Example: "a  b" gives {"a", "b"}.
        /// </summary>
        public void Init_VB(string StartArgStr, int SoftID, string sSoftKey, string OEMVersionKey, int TestSeconds)
        {
            UserDataService.SoftID = SoftID;
            if (string.IsNullOrEmpty(StartArgStr))
            {
                Init(null, SoftID, sSoftKey, OEMVersionKey, TestSeconds);
                return;
            }

            string[] StartArgs = StartArgStr.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            Init(StartArgs, SoftID, sSoftKey, OEMVersionKey, TestSeconds);
        }

        /// <summary>
        /// 销毁一个实例
        /// </summary>       
        public void End()
        {
            //客户端管理-客户端结束
            AppConfigManager.Reset();
            //用户管理-卸载用户掉线事件

            LoginManager.LoginOut -= m_notify;
            //用户管理-销毁实例
            LoginManager.StopThreads();
            //销毁进程退出控制
            ServerSettings.Initialize();
        }

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="Password">密码</param>
        /// <param name="iSoftID">软件ID</param>
        /// <param name="sVersionID">软件版本</param>
        /// <returns></returns>
        public Enum_ExcuteCode Login(string UserName, string Password, int iSoftID, string sVersionID)
        {
            //用户管理-正式登录
            return LoginManager.Login(UserName, Password, iSoftID, sVersionID);
        }

        /// <summary>
        /// 用户验证
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="Password">密码</param>
        /// <param name="iSoftID">软件ID</param>
        /// <param name="sLoginUID">登录实例标识</param>
        /// <returns></returns>
        public Enum_ExcuteCode Check(string UserName, string Password, int iSoftID, string sLoginUID)
        {
            // Passes straight through to LoginManager and returns its result code unchanged.
            return LoginManager.Check(UserName, Password, iSoftID, sLoginUID);
        }

        /// <summary>
        /// 检查用户登录状态
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="Password">密码</param>
        /// <param name="iSoftID">软件ID</param>
        /// <returns></returns>
        public Enum_ExcuteCode CheckUserOnline(string UserName, string Password, int iSoftID)
        {
            // Forwards to LoginManager without any login instance identifier.
            return LoginManager.CheckUserOnLine(UserName, Password, iSoftID);
        }

        /// <summary>
        /// 用户退出登录
        /// </summary>
        /// <param name="UserName">用户名</param>
        /// <param name="Password">密码</param>
        /// <param name="iSoftID">软件ID</param>
        /// <param name="sLoginUID">登录实例标识</param>
        /// <returns></returns>
        public bool Out(string UserName, string Password, int iSoftID, string sLoginUID)
        {
            // Forwards the logout and returns LoginManager's result as it is.
            return LoginManager.Out(UserName, Password, iSoftID, sLoginUID);
        }
        

        /// <summary>
        /// 根据型号获取OEM信息
        /// </summary>
        /// <param name="Name">为NULL时,使用捆绑的OEM信息</param>
        /// <returns></returns>
        public string GetOEM(string Name)
        {
            // The lookup, including the null case described above, is done entirely by
            // AppConfigManager.
            return AppConfigManager.GetOEM(Name);
        }


        /// <summary>
        /// Forwards the cause to COM subscribers and does nothing when no one is subscribed. Each
        /// Init attaches this handler once more and each End removes one, so Init and End must be
        /// paired or events repeat.
        /// </summary>
        private void m_notify(EnumerationOutCauses e)
        {
            if (LoginOut != null)
                LoginOut(e);
        }

        /// <summary>
        /// 保存用户数据参数RequestData
        /// </summary>
        /// <param name="sSceneName"></param>
        /// <returns></returns>
        public OutputForSetUserData SaveUserData(string sSceneName, Dictionary<string, string> dictSoftUserData)
        {
            // The user name and login UID come from the current session, so they are empty strings
            // when nobody is logged in.
            return UserDataService.SaveUserData(UserDataService.SoftID, this.UserName, sSceneName, this.LoginUID, dictSoftUserData);
        }

        /// <summary>
        /// 获取用户数据
        /// </summary>
        /// <param name="sSceneName"></param>
        /// <returns></returns>
        public OutputForGetUserData GetUserData(string sSceneName)
        {
            // Uses the same session values as SaveUserData, but the argument order differs: user
            // name first and software ID third.
            return UserDataService.GetUserData(this.UserName
                                        , sSceneName
                                        , UserDataService.SoftID
                                        , this.LoginUID
                                    );
        }

        /// <summary>
        /// 获取软件属性信息
        /// </summary>
        /// <returns></returns>
        public OutputForGetSoftData GetSoftData()
        {
            // Turns the service's attribute list into a key/value dictionary with a result code.
            OutputForSoftBaseInfo outputForSoftBaseInfo = UserDataService.GetSoftData(this.UserName, this.LoginUID, UserDataService.SoftID);
            OutputForGetSoftData outputForGetSoftData = new OutputForGetSoftData();
            // Null means no reply was produced, which is reported as an internal exception.
            if (outputForSoftBaseInfo == null)
            {
                outputForGetSoftData.ExcuteCode = Enum_ExcuteCode.Fail_Inner_Exception;
                return outputForGetSoftData;
            }
            // A failure code from the service is passed through unchanged and no data is copied.
            if (outputForSoftBaseInfo.ExcuteCode != Enum_ExcuteCode.Success)
            {
                outputForGetSoftData.ExcuteCode = outputForSoftBaseInfo.ExcuteCode;
                return outputForGetSoftData;
            }
            if (outputForSoftBaseInfo.listSoftAttr != null &&
                 outputForSoftBaseInfo.listSoftAttr.Count > 0)
            {
                for (int i = 0; i < outputForSoftBaseInfo.listSoftAttr.Count; i++)
                {
                    // Written through the indexer, so a repeated key keeps its last value.
                    outputForGetSoftData.SoftData[outputForSoftBaseInfo.listSoftAttr[i].dKey] = outputForSoftBaseInfo.listSoftAttr[i].dValue;
                }
                outputForGetSoftData.ExcuteCode = Enum_ExcuteCode.Success;
                return outputForGetSoftData;
            }
            // A success with a null or empty list is reported as data not found.
            outputForGetSoftData.ExcuteCode = Enum_ExcuteCode.Fail_Business_DataIsNotFound;
            return outputForGetSoftData;
        }
        #endregion
    }
}
