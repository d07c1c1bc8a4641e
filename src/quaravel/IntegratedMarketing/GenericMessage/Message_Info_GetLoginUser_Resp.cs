/*
 * Payload for a login-user reply whose ToString and FromString convert it to and from JSON with
 * fastJSON, so it can travel as MessageBase's parameter text. Errors produce an empty string or a
 * default instance instead of exceptions.
 */
using System;
using fastJSON;
using Newtonsoft.Json;

namespace quaravel.IntegratedMarketing.GenericMessage
{
	/// <summary>
	/// 返回GetLoginUser_Resp抽象为类
	/// </summary>
	[Serializable]
	public class Message_Info_GetLoginUser_Resp
	{
	    /// <summary>
	    /// 用户名
	    /// </summary>
	    public String UserName;
	    /// <summary>
	    /// 密码
	    /// </summary>
	    public String Password;
		 /// <summary>
		 /// UserType and ExpTime are public fields, so they are serialized along with the two
		 /// strings.
		 /// </summary>
		 public int UserType;
	    public DateTime ExpTime;
		/// <summary>
		/// 重写ToString方法，将类转换成字符串
		/// </summary>
	    public override string ToString()
	    {
	        try
	        {
	            return JSON.ToJSON(this, new JSONParameters() {EnableAnonymousTypes=true})	;
	        }
	        catch
	        {
				return "";
	        }
	    }
		/// <summary>
		/// FromString方法,解析字符串获取类
		/// </summary>
		/// <param name="str">包含类序列化信息的字符串</param>
		public static Message_Info_GetLoginUser_Resp FromString(string str)
	    {
            try
            {
                return JSON.ToObject<Message_Info_GetLoginUser_Resp>(str);
            }
            catch
            {
                // The fallback has null strings, UserType 0 and ExpTime at DateTime.MinValue, so a
                // failed parse looks like an empty payload.
                return new Message_Info_GetLoginUser_Resp();
            }
        }
	}
}
