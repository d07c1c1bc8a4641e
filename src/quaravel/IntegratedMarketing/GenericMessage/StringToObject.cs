/*
 * Turns a type name and its text form back into an object, for two message types and a few
 * primitive types. Numeric and Guid parses never throw: failures give 0 for unsigned types,
 * MinValue for signed ones and Guid.Empty for Guid. The name "null" and any unlisted name both
 * return null.
 */
namespace quaravel.IntegratedMarketing.GenericMessage
{
	public class StringToObject
	{
		public static object GetObject(string ObjType, string ObjString)
		{
			// Type names must match exactly, including namespace and case.
			switch (ObjType)
			{
				case "quaravel.IntegratedMarketing.GenericMessage.Message_Info_GetOEMInfo_Resp":
					return Message_Info_GetOEMInfo_Resp.FromString(ObjString);
				case "quaravel.IntegratedMarketing.GenericMessage.Message_Info_GetLoginUser_Resp":
					return Message_Info_GetLoginUser_Resp.FromString(ObjString);
				case "System.UInt64":
					{
						System.UInt64 value;
						if (!System.UInt64.TryParse(ObjString, out value))
						{
							value = 0uL;
						}
						return value;
					}
				case "System.Int64":
					{
						System.Int64 value;
						if (!System.Int64.TryParse(ObjString, out value))
						{
							value = System.Int64.MinValue;
						}
						return value;
					}
				case "System.Guid":
					{
						System.Guid value;
						if (!System.Guid.TryParse(ObjString, out value))
						{
							value = System.Guid.Empty;
						}
						return value;
					}
				case "null":
					return null;
				case "System.String":
					return ObjString;
				case "System.Int32":
					{
						System.Int32 value;
						if (!System.Int32.TryParse(ObjString, out value))
						{
							value = System.Int32.MinValue;
						}
						return value;
					}
				case "System.UInt32":
					{
						System.UInt32 value;
						if (!System.UInt32.TryParse(ObjString, out value))
						{
							value = 0u;
						}
						return value;
					}
			}
			return null;
		}
	}
}
