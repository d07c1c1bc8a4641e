namespace quaravel.IntegratedMarketing.GenericMessage
{
	public class StringToObject
	{
		public static object GetObject(string ObjType, string ObjString)
		{
			object result;
			switch (ObjType)
			{
				case "quaravel.IntegratedMarketing.GenericMessage.Message_Info_GetOEMInfo_Resp":
					result = Message_Info_GetOEMInfo_Resp.FromString(ObjString);
					return result;
				case "quaravel.IntegratedMarketing.GenericMessage.Message_Info_GetLoginUser_Resp":
					result = Message_Info_GetLoginUser_Resp.FromString(ObjString);
					return result;
				case "System.UInt64":
					{
						System.UInt64 value;
						if (!System.UInt64.TryParse(ObjString, out value))
						{
							value = 0uL;
						}
						result = value;
						return result;
					}
				case "System.Int64":
					{
						System.Int64 value2;
						if (!System.Int64.TryParse(ObjString, out value2))
						{
							value2 = System.Int64.MinValue;
						}
						result = value2;
						return result;
					}
				case "System.Guid":
					{
						System.Guid value3;
						if (!System.Guid.TryParse(ObjString, out value3))
						{
							value3 = System.Guid.Empty;
						}
						result = value3;
						return result;
					}
				case "null":
					result = null;
					return result;
				case "System.String":
					result = ObjString;
					return result;
				case "System.Int32":
					{
						System.Int32 value4;
						if (!System.Int32.TryParse(ObjString, out value4))
						{
							value4 = System.Int32.MinValue;
						}
						result = value4;
						return result;
					}
				case "System.UInt32":
					{
						System.UInt32 value5;
						if (!System.UInt32.TryParse(ObjString, out value5))
						{
							value5 = 0u;
						}
						result = value5;
						return result;
					}
			}
			result = null;
			return result;
		}
	}
}
