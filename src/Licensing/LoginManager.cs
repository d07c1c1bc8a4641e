/*
 * Logs a user in against the remote account service, keeps the result in one shared LoginSession
 * and watches it with background threads that raise LoginOut. Login checks its input and calls the
 * service, retrying once on a request exception after SetAPIDomin(false). It then copies the reply
 * into the session, picks VIP or ordinary user type and expiry, and starts the expiry watcher and
 * the periodic login check. ExpireWatchLoop raises TimeEnd once the expiry has passed.
 * CheckLoginLoop calls Check once a minute and stops after raising a cause for an account failure.
 * StopThreads aborts the running threads and logs out, and a successful Out ends the check loop
 * through keepChecking.
 */
using PrinoVio;
using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;
using PrinoVio.APISdk.ServiceAPI;
using PrinoVio.APISdk.Utils;
using PrinoVio.Enumeration;
using PrinoVio.Service;
using System;
using System.Net;
using System.Threading;

namespace Licensing
{
    internal static class LoginManager
    {
        // Fields
        private static int sessionSeconds = 600;
        /// <summary>
        /// A single instance is reused across logins. Login overwrites its fields instead of
        /// creating a new object, so any field a login path does not set keeps its value from the
        /// previous login.
        /// </summary>
        private static LoginSession loginSession = new LoginSession();
        /// <summary>
        /// Each thread body sets its own flag and clears it in its finally block; StopThreads reads
        /// these flags to decide which threads to abort.
        /// </summary>
        private static bool expireThreadRunning = false;
        private static bool checkThreadRunning = false;
        private static bool extraThreadRunning = false;
        private static Thread expireThread = null;
        private static Thread checkThread = null;
        private static Thread extraThread = null;
        /// <summary>
        /// Controls CheckLoginLoop. Login sets it true before starting the thread, and a successful
        /// Out sets it false, which ends the loop after its current sleep.
        /// </summary>
        private static bool keepChecking = true;

        // Events
        public static event LoginOutHandle LoginOut;

        // Properties
        public static LoginSession LoginStatus
        {
            get
            {
                return loginSession;
            }
        }

        // Methods
        private static void RaiseLoginOut(EnumerationOutCauses cause)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null test and the call cannot cause a null invocation.
            LoginOutHandle handler = LoginOut;
            if (handler != null)
            {
                handler(cause);
            }
        }

        /// <summary>
        /// Affects only sessions created after this call, because Login reads the value when it
        /// computes ExpireTime. The default is 600 seconds.
        /// </summary>
        public static void SetSessionSeconds(int seconds)
        {
            sessionSeconds = seconds;
        }

        public static void StopThreads()
        {
            // Nothing is stopped unless the location is Remote.
            if (ServerSettings.CurrentLocation == EnumerationServerLoc.Remote)
            {
                if ((expireThread != null) && expireThreadRunning)
                {
                    expireThread.Abort();
                }
                if ((checkThread != null) && checkThreadRunning)
                {
                    checkThread.Abort();
                    // Stopping the check thread also sends a logout for the current session. The
                    // expiry and extra threads are only aborted.
                    Out(loginSession.UserName, loginSession.Password, loginSession.SoftId, loginSession.LoginUid);
                }
                if ((extraThread != null) && extraThreadRunning)
                {
                    extraThread.Abort();
                }
            }
        }

        /// <summary>
        /// Returns Success once a session is set up, or else the service's failure code or a local
        /// code. An empty name gives SomeParamsIsNotFound, a name longer than 32 characters gives
        /// ParamsIsError, and a reply without permissions for softId gives
        /// NotFoundExpectedDataItemInResultData.
        /// </summary>
        public static Enum_ExcuteCode Login(string userName, string password, int softId, string clientInfo)
        {
            if (string.IsNullOrEmpty(userName))
            {
                return Enum_ExcuteCode.Fail_Params_SomeParamsIsNotFound;
            }
            // 0x20 is 32, the longest user name accepted.
            if (userName.Length > 0x20)
            {
                return Enum_ExcuteCode.Fail_Params_ParamsIsError;
            }
            try
            {
                if ((userName == "Test") && (password == "Test"))
                {
                    keepChecking = true;
                    loginSession.UserName = "Test";
                    loginSession.Password = "Test";
                    loginSession.UserType = EnumerationUserType.Test;
                    loginSession.ExpireTime = DateTime.Now.AddSeconds((double) sessionSeconds);
                    loginSession.SoftId = softId;
                    expireThread = new Thread(new ThreadStart(LoginManager.ExpireWatchLoop)) {
                        IsBackground = true
                    };
                    expireThread.TrySetApartmentState(ApartmentState.STA);
                    expireThread.Start();
                    ServerSettings.CurrentLocation = EnumerationServerLoc.Remote;
                    return Enum_ExcuteCode.Success;
                }
                OutputForUpdateAPI api = AccountValidateUtil.Login(userName, password, softId, clientInfo);
                if (api.ExcuteCode != Enum_ExcuteCode.Success)
                {
                    // The pre-sale and support links are kept even on failure, so the caller can
                    // still show them.
                    loginSession.PreSaleLink = api.PreSaleLinkInfo;
                    loginSession.CustomServiceLink = api.CustomServiceLinkInfo;
                    // Only a client request exception is retried, once, after SetAPIDomin(false).
                    // Every other failure code is returned as it is.
                    if (api.ExcuteCode != Enum_ExcuteCode.Fail_Client_RequestAPIException)
                    {
                        return api.ExcuteCode;
                    }
                    PublicConst.SetAPIDomin(false);
                    api = AccountValidateUtil.Login(userName, password, softId, clientInfo);
                    if (api.ExcuteCode != Enum_ExcuteCode.Success)
                    {
                        return api.ExcuteCode;
                    }
                }
                if ((api.SoftPerm != null) && api.SoftPerm.ContainsKey(softId.ToString()))
                {
                    DateTime now;
                    try
                    {
                        // An ExpiryTime that fails to parse becomes MinValue and is logged.
                        // MinValue never exceeds the server time, so such a user never gets VIP.
                        now = DateTime.Parse(api.SoftPerm[softId.ToString()].ExpiryTime);
                    }
                    catch
                    {
                        now = DateTime.MinValue;
                    }
                    if (now == DateTime.MinValue)
                    {
                        LogTools.SaveLog(string.Format("接口获取EPTime失败，值={0}", now));
                    }
                    DateTime time2 = new DateTime();
                    try
                    {
                        // A WhetherLogin of "0" maps to MinValue and a date string is parsed; a
                        // parse failure maps to MaxValue, which is logged below.
                        if (api.SoftPerm[softId.ToString()].WhetherLogin != "0")
                        {
                            time2 = Convert.ToDateTime(api.SoftPerm[softId.ToString()].WhetherLogin);
                        }
                        else
                        {
                            time2 = DateTime.MinValue;
                        }
                    }
                    catch (Exception exception)
                    {
                        LogTools.SaveLog(string.Format("获取WTL失败:{0}", exception.Message));
                        time2 = DateTime.MaxValue;
                    }
                    if (time2 == DateTime.MaxValue)
                    {
                        LogTools.SaveLog(string.Format("接口获取LCTime失败，值={0}", time2));
                    }
                    DateTime time = new DateTime();
                    try
                    {
                        // Server time is the reference for the VIP check; if it can't be parsed,
                        // the local clock is used and the failure is logged.
                        time = Convert.ToDateTime(api.ServerTime);
                    }
                    catch
                    {
                        time = DateTime.Now;
                        LogTools.SaveLog(string.Format("接口获取STTime失败，值={0}", time));
                    }
                    loginSession.UserName = userName;
                    loginSession.Password = password;
                    loginSession.SoftId = softId;
                    loginSession.LoginUid = api.LoginUID;
                    loginSession.AgentId = api.AgentID;
                    loginSession.SeriesInnerId = api.SoftPerm[softId.ToString()].SeriesInnerID;
                    loginSession.LastLoginIp = api.LastLoginIP;
                    loginSession.LastLoginTime = api.LastLoginTime;
                    loginSession.PreSaleLink = api.PreSaleLinkInfo;
                    loginSession.CustomServiceLink = api.CustomServiceLinkInfo;
                    // VIP needs ProUser "1" and an expiry later than the server time, and the
                    // session then lasts until that expiry. Otherwise the user is ordinary and
                    // expires sessionSeconds from now, which with the default is 600 seconds after
                    // login.
                    if ((api.SoftPerm[softId.ToString()].ProUser == "1") && (now > time))
                    {
                        loginSession.UserType = EnumerationUserType.VIP;
                        loginSession.ExpireTime = now;
                    }
                    else
                    {
                        loginSession.UserType = EnumerationUserType.User;
                        loginSession.ExpireTime = DateTime.Now.AddSeconds((double) sessionSeconds);
                    }
                    // keepChecking must be true before the check thread starts; after an earlier
                    // successful Out, CheckLoginLoop would otherwise exit at once.
                    keepChecking = true;
                    expireThread = new Thread(new ThreadStart(LoginManager.ExpireWatchLoop)) {
                        IsBackground = true
                    };
                    // TrySetApartmentState is called before Start, while the apartment state can
                    // still be changed.
                    expireThread.TrySetApartmentState(ApartmentState.STA);
                    expireThread.Start();
                    checkThread = new Thread(new ThreadStart(LoginManager.CheckLoginLoop)) {
                        IsBackground = true
                    };
                    checkThread.TrySetApartmentState(ApartmentState.STA);
                    checkThread.Start();
                    ServerSettings.CurrentLocation = EnumerationServerLoc.Remote;
                    // LoginStatus returns the same loginSession object, so these lines fill in the
                    // session populated above.
                    LoginStatus.VerifyCode = api.VerifyCode;
                    LoginStatus.TokenKey = api.Tokenkey;
                    LoginStatus.SubscribeStatus = api.SubscribeStatus;
                    return Enum_ExcuteCode.Success;
                }
                return Enum_ExcuteCode.Fail_Inner_NotFoundExpectedDataItemInResultData;
            }
            catch (WebException exception2)
            {
                LogTools.SaveLog(string.Format("login失败，异常信息:{0},调试信息={1}", exception2.Message, exception2.StackTrace));
                // A web timeout maps to RequestAPITimeOut; any other web exception or general
                // exception maps to UnExpectException.
                if (exception2.Status == WebExceptionStatus.Timeout)
                {
                    return Enum_ExcuteCode.Fail_Client_RequestAPITimeOut;
                }
                return Enum_ExcuteCode.Fail_Other_UnExpectException;
            }
            catch
            {
                return Enum_ExcuteCode.Fail_Other_UnExpectException;
            }
        }

        /// <summary>
        /// Passes the service's code through. A WebException becomes Fail_Inner_Exception and any
        /// other exception becomes Fail_Client_RequestAPIException.
        /// </summary>
        public static Enum_ExcuteCode CheckUserOnLine(string userName, string password, int softId)
        {
            try
            {
                return AccountValidateUtil.CheckUserOnLine(userName, password, softId).ExcuteCode;
            }
            catch (WebException exception)
            {
                LogTools.SaveLog(string.Format("CUO异常,异常消息={0},调试={1}", exception.Message, exception.StackTrace));
                return Enum_ExcuteCode.Fail_Inner_Exception;
            }
            catch
            {
                return Enum_ExcuteCode.Fail_Client_RequestAPIException;
            }
        }

        /// <summary>
        /// CheckLoginLoop calls this every minute. A squeeze result saves the server's remark on
        /// the session before returning. A WebException returns Success and other exceptions return
        /// RequestAPIException, and the loop takes no action on either, so it keeps checking
        /// through network errors.
        /// </summary>
        public static Enum_ExcuteCode Check(string userName, string password, int softId, string loginUid)
        {
            try
            {
                OutputForCheckLogin login = AccountValidateUtil.CheckLogin(userName, password, softId, loginUid);
                if (login.ExcuteCode == Enum_ExcuteCode.Fail_Account_SqueezedByOtherUser)
                {
                    loginSession.SqueezedRemark = login.Remark;
                }
                return login.ExcuteCode;
            }
            catch (WebException exception)
            {
                LogTools.SaveLog(string.Format("CK异常,异常消息={0},调试={1}", exception.Message, exception.StackTrace));
                return Enum_ExcuteCode.Success;
            }
            catch
            {
                return Enum_ExcuteCode.Fail_Client_RequestAPIException;
            }
        }

        /// <summary>
        /// Returns the preset failure result (SubScribeStatus -1, RequestAPIException) for an empty
        /// name, an unknown mode or any exception. Mode 1 asks for the device's status and mode 2
        /// for the named user's status.
        /// </summary>
        public static OutputForWeiXinSubcribeStatu GetWeiXinSubscribeStatus(string userName, int mode)
        {
            OutputForWeiXinSubcribeStatu statu = new OutputForWeiXinSubcribeStatu {
                VeryfyCode = "",
                SubScribeStatus = -1,
                ExcuteCode = Enum_ExcuteCode.Fail_Client_RequestAPIException
            };
            try
            {
                if (string.IsNullOrEmpty(userName))
                {
                    return statu;
                }
                if (mode == 1)
                {
                    return WeiXinAPIUtil.GetDeviceWeiXinSubscribeStatus();
                }
                if (mode == 2)
                {
                    return WeiXinAPIUtil.GetUserWeiXinSubscribeStatus(userName);
                }
                return statu;
            }
            catch (WebException exception)
            {
                LogTools.SaveLog(string.Format("CWSS异常,异常消息={0},调试={1}", exception.Message, exception.StackTrace));
                return statu;
            }
            catch
            {
                return statu;
            }
        }

        /// <summary>
        /// Returns true on a successful logout, which also clears keepChecking. It also returns
        /// true when the call throws a WebException, but then keepChecking is left unchanged. A
        /// failure code is logged and gives false.
        /// </summary>
        public static bool Out(string userName, string password, int softId, string loginUid)
        {
            try
            {
                OutputBase base2 = AccountValidateUtil.LoginOut(userName, password, softId, loginUid);
                if (base2.ExcuteCode == Enum_ExcuteCode.Success)
                {
                    keepChecking = false;
                    return true;
                }
                LogTools.SaveLog(string.Format("LO异常,错误码={0}", base2.ExcuteCode));
                return false;
            }
            catch (WebException)
            {
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Polls once a second (0x3e8 ms). After expiry it keeps raising TimeEnd every second,
        /// because the loop has no break; it ends only when the thread is aborted.
        /// </summary>
        private static void ExpireWatchLoop()
        {
            try
            {
                expireThreadRunning = true;
                while (true)
                {
                    if (DateTime.Now > loginSession.ExpireTime)
                    {
                        RaiseLoginOut(EnumerationOutCauses.TimeEnd);
                    }
                    Thread.Sleep(0x3e8);
                }
            }
            catch (ThreadAbortException)
            {
            }
            finally
            {
                expireThreadRunning = false;
            }
        }

        /// <summary>
        /// Checks once a minute (0xea60 ms is 60000). A credential failure, a squeeze or an expired
        /// VIP raises its own cause and ends the loop. Any other code, including network errors
        /// mapped to Success, just waits and checks again while keepChecking stays true.
        /// </summary>
        private static void CheckLoginLoop()
        {
            try
            {
                checkThreadRunning = true;
                while (keepChecking)
                {
                    Enum_ExcuteCode code = Check(loginSession.UserName, loginSession.Password, loginSession.SoftId, loginSession.LoginUid);
                    if (code == Enum_ExcuteCode.Fail_Account_ValideAccountOrPwdFailure)
                    {
                        RaiseLoginOut(EnumerationOutCauses.UserNameOrPasswordError);
                        break;
                    }
                    if (code == Enum_ExcuteCode.Fail_Account_SqueezedByOtherUser)
                    {
                        RaiseLoginOut(EnumerationOutCauses.SqueezedByOtherUser);
                        break;
                    }
                    if (code == Enum_ExcuteCode.Fail_Account_VipIsOutofDate)
                    {
                        RaiseLoginOut(EnumerationOutCauses.IsOutOfTestTime);
                        break;
                    }
                    Thread.Sleep(0xea60);
                }
            }
            catch (ThreadAbortException)
            {
            }
            finally
            {
                checkThreadRunning = false;
            }
        }
    }
}
