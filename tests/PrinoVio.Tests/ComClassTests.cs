using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Licensing;
using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;
using PrinoVio.APISdk.ServiceAPI;
using PrinoVio.Enumeration;
using PrinoVio.Service;
using Xunit;

namespace PrinoVio.Tests
{
    /// <summary>
    /// The jobs of RENSATRAComClass, as a host program drives them, against the stand-in service.
    /// </summary>
    [Collection("Service")]
    public class ComClassTests
    {
        private const int SoftId = 2;

        /// <summary>
        /// testSeconds is the trial length given to Init_VB. 600 keeps the trial from ending during
        /// a test, while 1 lets it end inside the login test's five-second wait.
        /// </summary>
        private static RENSATRAComClass Start(int testSeconds)
        {
            RENSATRAComClass sdk = new RENSATRAComClass();
            sdk.Init_VB("", SoftId, "demosoftkey", "demo-vid", testSeconds);
            return sdk;
        }

        [Fact]
        public void Start_LoadsOemSettingsAdsAndAnnouncements()
        {
            RENSATRAComClass sdk = Start(600);
            try
            {
                Assert.Equal("Demo Title", sdk.GetOEM("TITLE"));
                Assert.Equal("http://help.service-host.example", sdk.GetOEM("HelpLink"));
                // A key absent from the loaded OEM settings gives null rather than an exception.
                Assert.Null(sdk.GetOEM("nosuchkey"));

                Assert.Equal(2, sdk.AdInfoList.Count);
                Assert.Equal("Spring sale", sdk.AdInfoList[0].Title);
                Assert.Equal("http://ads.service-host.example/spring", sdk.AdInfoList[0].Url);
                Assert.Equal("1", sdk.AdInfoList[0].AdLocation);
                Assert.Equal("New version", sdk.AdInfoList[1].Title);
                Assert.Equal("2", sdk.AdInfoList[1].AdLocation);

                // Assert.Single also proves there is exactly one pop and one non-pop announcement.
                Assert.Equal("Service maintenance tonight", Assert.Single(sdk.Announce_Pop).Context);
                Assert.Equal("Version 2.1 is out", Assert.Single(sdk.Announces_NoPop).Context);
                Assert.False(sdk.EnableWeixinYXDXSpread);
            }
            finally
            {
                sdk.End();
            }
        }

        [Fact]
        public void Login_TrialUserSucceedsOthersAreRefused()
        {
            RENSATRAComClass sdk = Start(1);
            // The handler may run on another thread, so adding to causes and reading it both lock
            // the list. loggedOut lets the test wait for the event instead of sleeping a fixed
            // time.
            List<EnumerationOutCauses> causes = new List<EnumerationOutCauses>();
            ManualResetEvent loggedOut = new ManualResetEvent(false);
            sdk.LoginOut += cause => { lock (causes) { causes.Add(cause); } loggedOut.Set(); };
            try
            {
                Assert.Equal(Enum_ExcuteCode.Fail_Account_VipIsOutofDate, sdk.Login("alice", "secret", SoftId, "demo-vid"));
                Assert.Equal("http://presale.service-host.example/buy", sdk.PreSaleLinkInfo);
                // An empty name and a 33-character name each give a parameter code instead of the
                // licence refusal.
                Assert.Equal(Enum_ExcuteCode.Fail_Params_SomeParamsIsNotFound, sdk.Login("", "secret", SoftId, "demo-vid"));
                Assert.Equal(Enum_ExcuteCode.Fail_Params_ParamsIsError, sdk.Login(new string('a', 33), "secret", SoftId, "demo-vid"));

                // The Test/Test trial user logs in. With a one-second trial, ExpTime must fall
                // between now and two seconds ahead, and no LoginOut may have fired yet.
                Assert.Equal(Enum_ExcuteCode.Success, sdk.Login("Test", "Test", SoftId, "demo-vid"));
                Assert.Equal("Test", sdk.UserName);
                Assert.Equal(EnumerationUserType.Test, sdk.UserType);
                Assert.InRange(sdk.ExpTime, DateTime.Now, DateTime.Now.AddSeconds(2));
                Assert.Empty(causes);

                // WaitOne returns false after 5000 ms with no event, which fails the test. The
                // first cause recorded must be TimeEnd.
                Assert.True(loggedOut.WaitOne(5000));
                lock (causes)
                {
                    Assert.Equal(EnumerationOutCauses.TimeEnd, causes[0]);
                }
            }
            finally
            {
                sdk.End();
            }
        }

        [Fact]
        public void Login_WithoutTheServiceIsARequestException()
        {
            IWebProxy service = WebRequest.DefaultWebProxy;
            // FreePort returns a port that nothing was listening on when checked, so the request
            // is expected to fail to connect. Login then reports Fail_Client_RequestAPIException.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ServiceFixture.FreePort());
            try
            {
                Assert.Equal(Enum_ExcuteCode.Fail_Client_RequestAPIException, new RENSATRAComClass().Login("alice", "secret", SoftId, "demo-vid"));
            }
            finally
            {
                WebRequest.DefaultWebProxy = service;
            }
        }

        [Fact]
        public void End_StopsTheTrialExpiryWatch()
        {
            RENSATRAComClass sdk = Start(1);
            int events = 0;
            // counter is attached to the static LoginManager.LoginOut, and only after login, so it
            // counts only events raised after End.
            LoginOutHandle counter = cause => Interlocked.Increment(ref events);
            Assert.Equal(Enum_ExcuteCode.Success, sdk.Login("Test", "Test", SoftId, "demo-vid"));
            // End stops only a watch whose thread has marked itself running, as it has by the
            // time a host ends a session.
            Thread.Sleep(500);
            LoginManager.LoginOut += counter;
            try
            {
                sdk.End();
                // 2500 ms covers the one-second trial with margin; any expiry event would lift
                // events above 0.
                Thread.Sleep(2500);
                Assert.Equal(0, events);
            }
            finally
            {
                // The event is static, so the handler must come off or it would count events in
                // later tests.
                LoginManager.LoginOut -= counter;
            }
        }

        [Fact]
        public void Session_ChecksAreRefusedWithoutASession()
        {
            RENSATRAComClass sdk = new RENSATRAComClass();
            // A fresh instance with no session gets the expired-licence code from Check,
            // not-logged-in from CheckUserOnline, and false from Out.
            Assert.Equal(Enum_ExcuteCode.Fail_Account_VipIsOutofDate, sdk.Check("alice", "secret", SoftId, "uid-1"));
            Assert.Equal(Enum_ExcuteCode.Fail_Account_IsNotLogined, sdk.CheckUserOnline("alice", "secret", SoftId));
            Assert.False(sdk.Out("alice", "secret", SoftId, "uid-1"));
        }

        [Fact]
        public void UserData_SavedDictionaryComesBack()
        {
            Dictionary<string, string> data = new Dictionary<string, string>
            {
                { "plus", "a+b" },
                { "path", "c/d=e" },
                { "名字", "中文内容测试" },
            };
            OutputForSetUserData saved = ServerDataUtil.SaveUserData(SoftId, "alice", "layout", "uid-1", data);
            Assert.Equal(Enum_ExcuteCode.Success, saved.ExcuteCode);

            OutputForGetUserData read = ServerDataUtil.GetUserData("alice", "layout", SoftId, "uid-1");
            Assert.Equal(Enum_ExcuteCode.Success, read.ExcuteCode);
            Assert.Equal(data, read.UserData);

            // An empty dictionary is rejected as an invalid value, as is SaveUserData on a fresh
            // instance with no session.
            Assert.Equal(Enum_ExcuteCode.Fail_Params_ParamsValueIsInValid,
                ServerDataUtil.SaveUserData(SoftId, "alice", "layout", "uid-1", new Dictionary<string, string>()).ExcuteCode);
            Assert.Equal(Enum_ExcuteCode.Fail_Params_ParamsValueIsInValid,
                new RENSATRAComClass().SaveUserData("layout", data).ExcuteCode);
        }

        [Fact]
        public void SoftData_FilledFromTheService()
        {
            // No login passes the licence stand-in, so the test sets the session itself.
            LoginManager.LoginStatus.UserName = "alice";
            LoginManager.LoginStatus.LoginUid = "uid-1";
            try
            {
                UserDataService.SoftID = SoftId;
                OutputForGetSoftData softData = new RENSATRAComClass().GetSoftData();
                Assert.Equal(Enum_ExcuteCode.Success, softData.ExcuteCode);
                Assert.Equal("5", softData.SoftData["MaxTasks"]);

                UserDataService.SoftID = 99;
                Assert.Equal(Enum_ExcuteCode.Fail_Business_DataIsNotFound, new RENSATRAComClass().GetSoftData().ExcuteCode);
            }
            finally
            {
                // Empties the session again so later tests see no logged-in user.
                LoginManager.LoginStatus.UserName = "";
                LoginManager.LoginStatus.LoginUid = "";
            }
        }
    }
}
