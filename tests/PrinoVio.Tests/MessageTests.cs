/*
 * Checks that a MessageBase survives ToBytes followed by FromBytes with a typed parameter object,
 * with a plain string and with non-ASCII text. It also checks that bytes with no separators give
 * an empty class and null parameters, and that ExcuteCodeTips returns the registered text for one
 * code.
 */
using System;
using System.Text;
using PrinoVio.APISdk.EnumData;
using quaravel.IntegratedMarketing.GenericMessage;
using Xunit;

namespace PrinoVio.Tests
{
    public class MessageTests
    {
        [Fact]
        public void MessageBase_RoundTripsThroughBytes()
        {
            DateTime exp = new DateTime(2027, 1, 2, 3, 4, 5);
            // The Chinese user name and the '+' in the password would show any encoding step that
            // alters text.
            var sent = new MessageBase("Login", "GetLoginUser", new Message_Info_GetLoginUser_Resp { UserName = "张三", Password = "p+w", UserType = 1, ExpTime = exp });

            MessageBase got = MessageBase.FromBytes(sent.ToBytes());

            Assert.Equal(sent.MessageId, got.MessageId);
            Assert.Equal("Login", got.Class);
            Assert.Equal("GetLoginUser", got.Method);
            var user = Assert.IsType<Message_Info_GetLoginUser_Resp>(got.Parameters);
            Assert.Equal("张三", user.UserName);
            Assert.Equal("p+w", user.Password);
            Assert.Equal(1, user.UserType);
            Assert.Equal(exp, user.ExpTime);

            Assert.Equal("text", MessageBase.FromBytes(new MessageBase("c", "m", "text").ToBytes()).Parameters);

            // Input without separators still yields a message, with an empty class and null
            // parameters, rather than an exception.
            MessageBase broken = MessageBase.FromBytes(Encoding.UTF8.GetBytes("no separators here"));
            Assert.Equal("", broken.Class);
            Assert.Null(broken.Parameters);
        }

        [Fact]
        public void ExcuteCodeTips_GivesRegisteredText()
        {
            Assert.Equal("缺少部分参数", ExcuteCodeTips.GetExcuteTips(Enum_ExcuteCode.Fail_Params_SomeParamsIsNotFound));
        }
    }
}
