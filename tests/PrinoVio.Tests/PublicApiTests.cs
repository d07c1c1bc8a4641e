using System;
using System.Collections.Generic;
using System.Text;
using PrinoVio.APISdk;
using PrinoVio.APISdk.EnumData;
using PrinoVio.APISdk.Model.UCenterOutput;
using PrinoVio.APISdk.ServiceAPI;
using PrinoVio.APISdk.Utils;
using Xunit;

namespace PrinoVio.Tests
{
    /// <summary>
    /// The public PrinoVio.APISdk calls against the stand-in service.
    /// </summary>
    [Collection("Service")]
    public class PublicApiTests
    {
        [Fact]
        public void GetAnnounce_ListsTheSoftsAnnouncements()
        {
            OutputForAnnounce announce = AnnounceUtil.GetAnnounce(0, 2);
            Assert.Equal(Enum_ExcuteCode.Success, announce.ExcuteCode);
            // The announcements come back in the data file's order, with the pop one ("1") first.
            Assert.Equal(new[] { "1", "0" }, announce.AnnounceList.ConvertAll(item => item.isPop));
        }

        [Fact]
        public void GetAgentId_GivesTheVersionsAgent()
        {
            OutputForGetAgentId agent = GetAgentIdUtil.GetAgentId(2, "alice", "demo-vid");
            Assert.Equal(Enum_ExcuteCode.Success, agent.ExcuteCode);
            Assert.Equal(7, agent.AgentId);
        }

        [Fact]
        public void GetNewOem_KnownAndUnknownKeys()
        {
            OutputForNewOem known = getNewOem.GetNewOem("old-demo-key", 2);
            Assert.Equal(Enum_ExcuteCode.Success, known.ExcuteCode);
            Assert.Equal("new-demo-key", known.NewOem);
            Assert.Equal(Enum_ExcuteCode.Fail_Business_DataIsNotFound, getNewOem.GetNewOem("no-such-key", 2).ExcuteCode);
        }

        [Fact]
        public void GetServerDateTime_GivesTheServicesTime()
        {
            OutpuForTime time = new ServerUtil().GetServerDateTime();
            Assert.Equal(Enum_ExcuteCode.Success, time.ExcuteCode);
            Assert.InRange(DateTime.Parse(time.ServerDateTime), DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void GetUserWeiXinSubscribeStatus_KnownAndUnknownUsers()
        {
            OutputForWeiXinSubcribeStatu known = WeiXinAPIUtil.GetUserWeiXinSubscribeStatus("wxuser");
            Assert.Equal(Enum_ExcuteCode.Success, known.ExcuteCode);
            Assert.Equal(1, known.SubScribeStatus);
            Assert.Equal("1234", known.VeryfyCode);
            Assert.Equal(Enum_ExcuteCode.Fail_Outer_RequestAPIReturnNotFoundThisData, WeiXinAPIUtil.GetUserWeiXinSubscribeStatus("nobody").ExcuteCode);
        }

        [Fact]
        public void SignInCalls_AreRefused()
        {
            Assert.Equal(Enum_ExcuteCode.Fail_Account_VipIsOutofDate, AccountValidateUtil.LoginForBox("alice", "secret", 2, "demo-vid").ExcuteCode);
            Assert.Equal(Enum_ExcuteCode.Fail_Account_VipIsOutofDate, AccountValidateUtil.GetLoginSN("alice", "secret").ExcuteCode);
            Assert.Equal(Enum_ExcuteCode.Fail_Account_VipIsOutofDate, SimpleLoginUtil.Login("alice", "secret", 2, "demo-vid").ExcuteCode);
        }

        [Fact]
        public void ReplyWithoutJson_IsADeserializeError()
        {
            // Pointing GetAnnounce at the time path makes the body a plain date string, which
            // cannot be read as JSON.
            Assert.Equal(Enum_ExcuteCode.Fail_Inner_DeSerializeError,
                AnnounceUtil.GetAnnounce(PublicConst.GetHostDomainUrl() + "/CommonAPI/Time.ashx").ExcuteCode);
        }

        [Fact]
        public void SendRequestByGetForClient_WithoutMarker_ReturnsTheBody()
        {
            // The same time path, read raw: the body is the date itself, so it starts with the
            // current year and a dash.
            ResponseResult reply = HttpRequestTools.SendRequestByGetForClient(
                PublicConst.GetHostDomainUrl() + "/CommonAPI/Time.ashx", 10, Encoding.UTF8, true, null);
            Assert.StartsWith(DateTime.Now.ToString("yyyy-"), reply.ResponseData);
        }

        [Fact]
        public void SerializeObject_KeepsNonAsciiTextInTheGivenEncoding()
        {
            Assert.Equal("[{\"Key\":\"name\",\"Value\":\"café\"}]", JsonConvertUtil.SerializeObject(
                new Dictionary<string, string> { { "name", "café" } }, Encoding.GetEncoding(28591)));
        }

        [Fact]
        public void DeserializeObject_ReadsTheKeyValueForm()
        {
            // Dictionaries are read from DataContractJsonSerializer's array of Key/Value objects,
            // here nested two levels so the inner value is itself a dictionary.
            OutputForOem oem = JsonConvertUtil.DeserializeObject<OutputForOem>(
                "{\"ExcuteCode\":1,\"dictOemSetting\":[{\"Key\":\"2\",\"Value\":[{\"Key\":\"title\",\"Value\":\"T\"},{\"Key\":\"theme\",\"Value\":\"Blue\"}]}]}");
            Assert.Equal(Enum_ExcuteCode.Success, oem.ExcuteCode);
            Assert.Equal(new Dictionary<string, string> { { "title", "T" }, { "theme", "Blue" } }, oem.dictOemSetting["2"]);
        }
    }
}
