/*
 * Defines a routed message (id, direction, target class and method, payload) that travels as UTF-8
 * text. ToBytes joins six fields with SeparateStr: id, direction, class, method, the payload's
 * full type name and its ToString text. When there is no payload, both of the last two are written
 * as null. FromBytes splits on the same marker and rebuilds the payload from the type name and
 * text through StringToObject.GetObject. Any failure while reading yields a default message rather
 * than an exception.
 */
using System;
using System.Text;

namespace quaravel.IntegratedMarketing.GenericMessage
{
	/// <summary>
	/// 通讯消息定义类的基类
	/// 具体的类继承此类，按照自身的定义扩展Parameters的类型，就可比较方便的实现类和对象从<--->string的转换
	/// Paramenters是对象时，需要将具体类的名称作为属性，避免反射造成类型歧义
	/// </summary>
	[Serializable]
	public class MessageBase
	{
		/// <summary>
		/// 分割字符串用的分割字符串
		/// </summary>
		const string SeparateStr = "[\\MsgBase_fgf/]";
		/// <summary>
		/// 此次通讯的标识ID，由发起消息的一方产生，在返回消息时不改变
		/// </summary>
		public Guid MessageId
		{
			get;
			set;
		}
		/// <summary>
		/// 表示消息方向，发送方发出的消息，默认为S(Send)，接收方反馈时设为R(reply)
		/// </summary>
		public string Direction
		{
			get;
			set;
		}
		/// <summary>
		/// 处理消息的类名
		/// </summary>
		public string Class
		{
			get;
			set;
		}
		/// <summary>
		/// 处理消息的方法名
		/// </summary>
		public string Method
		{
			get;
			set;
		}
		/// <summary>
		/// 请求方法或返回结果的参数
		/// </summary>
		public object Parameters
		{
			get;
			set;
		}
		/// <summary>
		/// 默认构造方法，默认MessageID为Guid.NewGuid()
		/// </summary>
		public MessageBase()
		{
			MessageId = Guid.NewGuid();
			Direction = "S";
			Class = "";
			Method = "";
			Parameters = null;
		}
		/// <summary>
		/// 构造方法
		/// </summary>
		/// <param name="c">class 类名</param>
		/// <param name="m">method 方法名</param>
		/// <param name="p">parameters 参数</param>
		public MessageBase(string c, string m, object p)
		{
			MessageId = Guid.NewGuid();
			Direction = "S";
			Class = c;
			Method = m;
			Parameters = p;
		}
		/// <summary>
		/// 指定MessageID构造一个类
		/// </summary>
		public MessageBase(Guid MessageID,string c, string m, object p)
		{
			// Keeps the given id and marks the message R, so a reply carries the id of the request
			// it answers.
			MessageId = MessageID;
			Direction = "R";
			Class = c;
			Method = m;
			Parameters = p;
		}
		/// <summary>
		/// 返回字节数组
		/// </summary>
		public virtual byte[] ToBytes()
		{
			StringBuilder Str = new StringBuilder();
			Str.Append(MessageId.ToString());
			Str.Append(SeparateStr);
			Str.Append(Direction);
			Str.Append(SeparateStr);
			Str.Append(Class);
			Str.Append(SeparateStr);
			Str.Append(Method);
			Str.Append(SeparateStr);
			if (Parameters == null)
			{
				Str.Append("null");
			}
			else
			{
				Str.Append(Parameters.GetType().FullName);
			}
			Str.Append(SeparateStr);
			if (Parameters == null)
			{
				Str.Append("null");
			}
			else
			{
				// For a round trip, the payload's ToString text must be something GetObject can
				// turn back into the named type, and it must not contain SeparateStr; otherwise
				// FromBytes keeps only the text before the marker.
				Str.Append(Parameters.ToString());
			}
			return Encoding.UTF8.GetBytes(Str.ToString());
		}
		/// <summary>
		/// 从字节数组读取
		/// </summary>
		public static MessageBase FromBytes(byte[] Bytes)
		{
		    try
		    {
		        MessageBase message=new MessageBase();
		        string Str = Encoding.UTF8.GetString(Bytes);
		        // StringSplitOptions.None keeps empty fields, so an empty Class or Method still
		        // holds its slot. Fewer than six parts throws and falls into the catch.
		        string[] Parts = Str.Split(new string[] { SeparateStr }, StringSplitOptions.None);
		        message.MessageId =(Guid) StringToObject.GetObject(typeof(Guid).FullName, Parts[0]);
		        message.Direction = Parts[1];
		        message.Class = Parts[2];
		        message.Method = Parts[3];
		        message.Parameters =StringToObject.GetObject(Parts[4],Parts[5]);
		        return message;
		    }
		    catch
		    {
		       // The fallback has a fresh MessageId, direction S, empty Class and Method, and a
		       // null payload.
		       return new MessageBase();
		    }
		}
	}
}
