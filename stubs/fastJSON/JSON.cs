// Stand-in for the fastJSON library, which no registry here serves: only the members that
// src/quaravel calls, handing the work on to Newtonsoft.Json.
namespace fastJSON
{
    /// <summary>
    /// Options of a conversion. Newtonsoft.Json writes no type names, so every type is written
    /// as an anonymous one would be.
    /// </summary>
    public class JSONParameters
    {
        public bool EnableAnonymousTypes;
    }

    /// <summary>
    /// Converts objects to JSON text and back.
    /// </summary>
    public static class JSON
    {
        public static string ToJSON(object obj, JSONParameters param)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(obj);
        }

        public static T ToObject<T>(string json)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(json);
        }
    }
}
