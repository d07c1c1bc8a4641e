// Stand-in for the vendor's user-center web service (PublicConst.Domain), which can't be had here.
// The SDK reaches it through a proxy setting (http_proxy, or WebRequest.DefaultWebProxy), so each
// request carries the service's absolute URL and is routed on the path after /kuofen.
// Licence and sign-in calls always refuse; the data calls answer from data.json and the requests.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UCenterServer
{
    public class StandInServer
    {
        private const string ServicePath = "/kuofen";

        private readonly HttpListener listener = new HttpListener();

        private readonly JObject data;

        /// <summary>
        /// Saved user data by soft id, user name and scene name, kept while the stand-in runs; one
        /// thread serves every request.
        /// </summary>
        private readonly Dictionary<string, JObject> userData = new Dictionary<string, JObject>();

        public StandInServer(int port, string dataFile)
        {
            data = JObject.Parse(File.ReadAllText(dataFile));
            // Mono's HttpListener answers 400 to proxy-style requests under a 127.0.0.1 prefix.
            listener.Prefixes.Add(string.Format("http://*:{0}/", port));
        }

        public static void Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: UCenterServer.exe PORT [DATAFILE]");
                Environment.Exit(1);
                return;
            }
            string dataFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json");
            new StandInServer(port, dataFile).Start();
            Console.WriteLine("UCenterServer stand-in listening on port {0}", port);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                string reply = Answer(context.Request);
                context.Response.StatusCode = reply == null ? 404 : 200;
                byte[] body = Encoding.UTF8.GetBytes(reply ?? "");
                if ((context.Request.Headers["Accept-Encoding"] ?? "").Contains("deflate"))
                {
                    // Compresses as a web server does when the client offers deflate.
                    body = Deflate(body);
                    context.Response.AddHeader("Content-Encoding", "deflate");
                }
                context.Response.ContentType = "text/html; charset=utf-8";
                context.Response.ContentLength64 = body.Length;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        private static byte[] Deflate(byte[] body)
        {
            using (MemoryStream compressed = new MemoryStream())
            {
                using (DeflateStream deflate = new DeflateStream(compressed, CompressionMode.Compress))
                {
                    deflate.Write(body, 0, body.Length);
                }
                return compressed.ToArray();
            }
        }

        /// <summary>
        /// The reply body for a request, or null for a path the service doesn't have.
        /// </summary>
        private string Answer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath;
            int at = path.IndexOf(ServicePath + "/", StringComparison.OrdinalIgnoreCase);
            if (at < 0)
            {
                return null;
            }
            string serviceUrl = "http://" + request.UserHostName + path.Substring(0, at + ServicePath.Length);
            NameValueCollection query = request.QueryString;
            switch (path.Substring(at + ServicePath.Length + 1).ToLowerInvariant())
            {
                case "update.ashx":
                case "updateforbox.ashx":
                case "getloginsn.ashx":
                    return Refusal();
                case "checklogin.ashx":
                    return query["pattern"] == "1" ? Refusal() : Code(1108);
                case "checkonline.ashx":
                    return Code(1108);
                case "commonapi/oem.ashx":
                    string oem = Oem(query["vid"], query["softid"], serviceUrl);
                    return query["request_encode"] == "base64" ? Base64(oem) : oem;
                case "commonapi/announce.ashx":
                    return Record("Announces", query["softid"], "AnnounceList", 1201);
                case "commonapi/time.ashx":
                    return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                case "softattr/setsceneuserdata.ashx":
                    return SetUserData(ReadForm(request));
                case "softattr/getsceneuserdata.ashx":
                    return Base64(GetUserData(UserDataKey(query["softid"], query["username"], query["scenename"])));
                case "softattr/softdata.ashx":
                    return Record("SoftData", query["softid"], "listSoftAttr", 1201);
                case "updatesystem/getagentid.ashx":
                    return Record("AgentIds", query["versionid"], null, 1201);
                case "updatesystem/getnewoemkey.ashx":
                    return Record("NewOemKeys", query["oldkey"], "NewOem", 1201);
                case "extends/getdeviceweixinsubscribestatus.ashx":
                    return Record("DeviceWeiXin", query["devicecode"], null, 5901);
                case "extends/getuserweixinsubscribestatus.ashx":
                    return Record("UserWeiXin", query["username"], null, 5901);
            }
            return null;
        }

        private static string Code(int code)
        {
            return new JObject(new JProperty("ExcuteCode", code)).ToString(Formatting.None);
        }

        private static string Base64(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// No licence is ever valid here: every sign-in gets Fail_Account_VipIsOutofDate.
        /// </summary>
        private string Refusal()
        {
            JObject reply = new JObject(new JProperty("ExcuteCode", 1107));
            reply["PreSaleLinkInfo"] = data["PreSaleLinkInfo"];
            reply["CustomServiceLinkInfo"] = data["CustomServiceLinkInfo"];
            return reply.ToString(Formatting.None);
        }

        /// <summary>
        /// The record under key in a section of the data file, as the member of a reply, or merged
        /// into the reply when member is null; missingCode when there is none.
        /// </summary>
        private string Record(string section, string key, string member, int missingCode)
        {
            JToken record = string.IsNullOrEmpty(key) ? null : data[section][key];
            if (record == null)
            {
                return Code(missingCode);
            }
            JObject reply = member == null ? (JObject)record.DeepClone() : new JObject(new JProperty(member, record));
            reply["ExcuteCode"] = 1;
            return reply.ToString(Formatting.None);
        }

        private string Oem(string vid, string softId, string serviceUrl)
        {
            JToken oem = string.IsNullOrEmpty(vid) ? null : data["Oem"][vid];
            if (oem == null || string.IsNullOrEmpty(softId))
            {
                return Code(1201);
            }
            JObject settings = (JObject)oem.DeepClone();
            if (!(settings[softId] is JObject))
            {
                settings[softId] = new JObject();
            }
            settings[softId]["announcelink"] = string.Format("{0}/CommonAPI/Announce.ashx?agentid=0&softid={1}", serviceUrl, softId);
            return new JObject(new JProperty("ExcuteCode", 1), new JProperty("dictOemSetting", settings)).ToString(Formatting.None);
        }

        /// <summary>
        /// Form fields of a POST, decoded as application/x-www-form-urlencoded ('+' is a space).
        /// </summary>
        private static Dictionary<string, string> ReadForm(HttpListenerRequest request)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                foreach (string pair in reader.ReadToEnd().Split('&'))
                {
                    int eq = pair.IndexOf('=');
                    if (eq > 0)
                    {
                        form[pair.Substring(0, eq)] = Uri.UnescapeDataString(pair.Substring(eq + 1).Replace('+', ' '));
                    }
                }
            }
            return form;
        }

        private static string UserDataKey(string softId, string userName, string sceneName)
        {
            if (string.IsNullOrEmpty(softId) || string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(sceneName))
            {
                return null;
            }
            return string.Join("\n", softId, userName, sceneName);
        }

        /// <summary>
        /// jsondata is the base64 of the dictionary in DataContractJsonSerializer's Key/Value form.
        /// </summary>
        private string SetUserData(Dictionary<string, string> form)
        {
            string softId, userName, sceneName, jsonData;
            form.TryGetValue("softid", out softId);
            form.TryGetValue("username", out userName);
            form.TryGetValue("scenename", out sceneName);
            string key = UserDataKey(softId, userName, sceneName);
            if (key == null || !form.TryGetValue("jsondata", out jsonData))
            {
                return Code(1001);
            }
            JObject saved = new JObject();
            try
            {
                foreach (JToken pair in JArray.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(jsonData))))
                {
                    saved[(string)pair["Key"]] = (string)pair["Value"];
                }
            }
            catch (Exception)
            {
                return Code(1004);
            }
            userData[key] = saved;
            return new JObject(new JProperty("ExcuteCode", 1), new JProperty("OutMsg", "saved")).ToString(Formatting.None);
        }

        private string GetUserData(string key)
        {
            JObject saved;
            if (key == null || !userData.TryGetValue(key, out saved))
            {
                return Code(1201);
            }
            return new JObject(new JProperty("ExcuteCode", 1), new JProperty("UserData", saved)).ToString(Formatting.None);
        }
    }
}
