/*
 * Sends HTTP GET and POST requests through HttpWebRequest and returns each outcome as a
 * ResponseResult holding the body, the status code and an exception message. Every public overload
 * ends in HttpRequestCore. That method adds a timestamp query parameter, sets fixed headers,
 * writes a form body, reads the response text with a chosen encoding, and turns request exceptions
 * into a logged message instead of throwing them. The array overloads try several addresses in
 * order and stop at the first one that returns a body. The client GET retries with other encodings
 * until the body contains a marker string. Cookies live in one static container shared by every
 * call that asks for them, and it is replaced whenever a response sets new ones.
 */
using System;
using System.Text;
using System.IO;
using System.Net;

namespace PrinoVio.APISdk.Utils
{
    /// <summary>
    /// HTTP请求类
    /// 功能：
    /// 1、HTTP的Get、Post的接口请求工具类
    /// </summary>
    public class HttpRequestTools
    {
        /// <summary>
        /// Shared by every request made with bWithCookie true. It stays null until a response
        /// carries a Set-Cookie header, so the first such request goes out without cookies.
        /// </summary>
        private static System.Net.CookieContainer cookieContainer = null;
        /// <summary>
        /// Locked around each re-encoded retry in SendRequestByGetForClient, so those retries from
        /// different threads run one at a time.
        /// </summary>
        private static object lockHelper = new object();
       

        #region Get请求
        /// <summary>
        /// Get请求,超时15秒,带COOKIE
        /// </summary>
        /// <param name="URL">请求地址</param>
        /// <returns></returns>
        public static ResponseResult SendRequestByGet(string URL)
        {
            // Uses a 15-second timeout and the shared cookies.
            return SendRequestByGet(URL, 15, true);
        }
        /// <summary>
        /// 访问URL数组,超时15秒,带COOKIE
        /// </summary>
        /// <param name="URLArray"></param>
        /// <returns></returns>
        public static ResponseResult SendRequestByGet(string[] URLArray)
        {
            return SendRequestByGet(URLArray, 15, true);
        }
        /// <summary>
        /// Get请求
        /// </summary>
        /// <param name="URL">请求地址</param>
        /// <param name="Timeout">Timeout,单位为秒</param>
        /// <returns></returns>
        public static ResponseResult SendRequestByGet(string URL, int Timeout,bool bWithCookie)
        {

            // The six-argument core overload passes a null read encoding, so the body is decoded
            // as UTF-8.
            return HttpRequestCore(URL, Timeout, "GET", null, null,  bWithCookie);
        }
        /// <summary>
        /// 访问URL数组
        /// </summary> 
        /// <param name="URLArray"></param>
        /// <param name="Timeout"></param>
        /// <param name="bWithCookie"></param>
        /// <returns></returns>
        public static ResponseResult SendRequestByGet(string[] URLArray, int Timeout, bool bWithCookie)
        {
            ResponseResult o = new ResponseResult();
           
            // URLs are tried in array order, and the loop stops at the first non-empty body. With
            // ["a","b"] where a times out, b's result is returned. If every URL fails, the last
            // attempt's result, including its ExceptionMsg, is returned.
            if (URLArray != null && URLArray.Length > 0)
            {
                for (int i = 0; i < URLArray.Length; i++)
                {
                    o = HttpRequestCore(URLArray[i], Timeout, "GET", null, null, bWithCookie);
                    if (!string.IsNullOrEmpty(o.ResponseData))
                    {
                        break;
                    }
                }
                return o;
            }
            else
            {
                // For a null or empty array no request is sent, and the result reports NotFound
                // with an empty body.
                o.ExceptionMsg = "待访问的接口为空";
                o.ResponseData = "";
                o.CurrHttpStatuCode = HttpStatusCode.NotFound;
                return o;
            }
        }

        /// <summary>
        /// Get请求
        /// </summary>
        /// <param name="URL">请求地址</param>
        /// <param name="Timeout">Timeout,单位为秒</param>
        /// <param name="Encoding">传输字符串的编码格式</param>
        /// <returns></returns>
        private static ResponseResult SendRequestByGet(string URL, int Timeout, Encoding encoding,bool bWithCookie)
        {
            // A GET has no post data, so the given encoding is used only to decode the response
            // body.
            return HttpRequestCore(URL, Timeout, "GET", null, null, encoding, bWithCookie);
        }
        /// <summary>
        /// Get请求用于客户端的访问
        /// 使用优化但频率低的编码格式,访问接口,检查接口返回的结果是否包含了指定的字符串
        /// 如果未包含,优雅地切换编码格式,继续访问,直到包含或最后无法读取正确的数据.
        /// 切换编码器
        /// </summary>
        /// <param name="URL"></param>
        /// <param name="Timeout"></param>
        /// <param name="Encoding"></param>
        /// <param name="bWithCookie"></param>
        /// <returns></returns>
        public static ResponseResult SendRequestByGetForClient(string URL, int Timeout, Encoding eReadEncoding, bool bWithCookie, String sMustContainsIfNotNullForChangeEncoding)
        {
            // The first attempt uses the caller's encoding, and a null encoding reads as UTF-8.
            ResponseResult o = HttpRequestCore(URL, Timeout, "GET", null, null, eReadEncoding, bWithCookie);
           
            if (o != null && !string.IsNullOrEmpty(o.ResponseData))
            {
                // A null marker skips the check, and the first body is returned as read.
                if (sMustContainsIfNotNullForChangeEncoding != null && !(o.ResponseData.IndexOf(sMustContainsIfNotNullForChangeEncoding) > -1)) //对于简单接口来说,返回的是错误
                {
                    //使用低频率的编码器进行访问
                    Encoding eEncoding = null;
                    // An encoding matching the one already tried is skipped. The loop ends at the
                    // first body containing the marker, or at the first retry that yields no body
                    // (that failed result is returned), or after the list with the last
                    // mismatching body.
                    foreach (string sEncoding in EncodeUtils.listChangeEncoding)
                    {
                        eEncoding = EncodeUtils.GetCurrEncoding(sEncoding);
                        if (eEncoding != eReadEncoding)
                        {
                            lock (lockHelper)
                            {
                                o = HttpRequestCore(URL, Timeout, "GET", null, null, eEncoding, bWithCookie);
                                if (o != null && string.IsNullOrEmpty(o.ResponseData) == false)
                                {
                                    if (o.ResponseData.IndexOf(sMustContainsIfNotNullForChangeEncoding) > -1)
                                    {
                                        break;//读取到数据了,就不读取了
                                    }
                                }
                                else
                                {
                                    break;//访问失败的话,就不继续访问了
                                }
                            }
                        }
                       
                    }
                }
            }
            // If the first request fails or returns no body, its result is returned as is, without
            // retries.
            return o;
        }
        #endregion

        #region Post请求
        /// <summary>
        /// Post请求
        /// </summary>
        /// <param name="URL">请求地址</param>
        /// <param name="Timeout">Timeout,单位为秒</param>
        /// <param name="postData">请求Post字符数据</param>
        /// <returns></returns>
        public static ResponseResult SendRequestByPost(string URL, int Timeout, string sPostData,bool bWithCookie)
        {

            // The form body is encoded as UTF-8, and the reply is also read as UTF-8.
            return HttpRequestCore(URL, Timeout, "POST", sPostData, Encoding.UTF8, bWithCookie);
        }

        /// <summary>
        /// 访问URL数组
        /// </summary>
        /// <param name="URLArray"></param>
        /// <param name="Timeout"></param>
        /// <param name="sPostData"></param>
        /// <param name="bWithCookie"></param>
        /// <returns></returns>
        public static ResponseResult SendRequestByPost(string[] URLArray, int Timeout, string sPostData, bool bWithCookie)
        {
            ResponseResult o = new ResponseResult();

            if(URLArray!=null && URLArray.Length>0)
            {
                // Same order and stopping rule as the GET array overload, and every URL receives
                // the same post body.
                for (int i = 0; i < URLArray.Length; i++)
                {
                    o = HttpRequestCore(URLArray[i], Timeout, "POST", sPostData, Encoding.UTF8, bWithCookie);
                    if (!string.IsNullOrEmpty(o.ResponseData))
                    {
                        break;
                    }
                }
                return o;
            }
            else
            {
                // Same empty-array result as the GET array overload.
                o.ExceptionMsg = "待访问的接口为空";
                o.ResponseData = "";
                o.CurrHttpStatuCode = HttpStatusCode.NotFound;
                return o; 
            }
        }
        #endregion


        #region HTTP访问核心方法

        /// <summary>
        /// GET请求也由此方法实现
        /// 从指定的URL上面读取字符流
        /// </summary>
        /// <param name="URL">资源路径</param>
        /// <param name="Encoding">流转字符串的编码格式</param>
        /// <returns></returns>
        private static ResponseResult HttpRequestCore(string URL, int TimeOut, string requestType, string postData, Encoding postEncoding, Encoding readEncoding, bool bWithCookie)
        {
            // Errors raised while sending or reading are caught below and reported through this
            // object rather than thrown.
            ResponseResult o = new ResponseResult();
            if (!string.IsNullOrEmpty(URL))
            {
                // Appends an rn timestamp parameter so each call has a distinct URL. An example
                // value is 20240101133005123, ending in the milliseconds.
                if (URL.IndexOf("?") > -1)
                {
                    URL = string.Format("{0}&rn={1}", URL, DateTime.Now.ToString("yyyyMMddHHmmssfff"));
                }
                else
                {
                    URL = string.Format("{0}?rn={1}", URL, DateTime.Now.ToString("yyyyMMddHHmmssfff"));
                }
                HttpWebRequest _webReq = null;
                HttpWebResponse _webResp = null;
                requestType = requestType.ToUpper();
                string setCookie = "";

                try
                {
                    _webReq = (HttpWebRequest)System.Net.WebRequest.Create(URL);
                    // Any requestType other than GET, compared without case, is sent as POST.
                    _webReq.Method = string.Compare(requestType, "GET", true) == 0 ? "GET" : "POST";
                    _webReq.Accept = "text/html, application/xhtml+xml, */*";
                    _webReq.Headers.Add(HttpRequestHeader.AcceptLanguage, "zh-CN,zh");
                    // Only deflate is offered, and a deflate body is decompressed before it is read.
                    _webReq.Headers.Add(HttpRequestHeader.AcceptEncoding, "deflate");
                    _webReq.AutomaticDecompression = DecompressionMethods.Deflate;
                    _webReq.UserAgent = "Mozilla/5.0 (compatible;Windows NT 6.1; WOW64;Trident/6.0;MSIE 9.0) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/33.0.1750.27 Safari/537.36";
                    _webReq.KeepAlive = false;//是否下次访问重用SOCKET连接
                    // Timeout is given in seconds, so 15 becomes 15000 milliseconds.
                    _webReq.Timeout = TimeOut * 1000; //访问超时时间
                    if (bWithCookie)
                    {
                        // Cookies are attached only once an earlier response has filled the shared
                        // container.
                        if (cookieContainer != null)
                        {
                            _webReq.CookieContainer = cookieContainer;
                        }
                    }
                  

                    // A null or empty postData sends no body, content type or length, even for
                    // POST.
                    if (!string.IsNullOrEmpty(postData))
                    {
                        _webReq.ContentType = "application/x-www-form-urlencoded";
                        Encoding pEncoding = postEncoding;
                        // A null postEncoding falls back to UTF-8. ContentLength counts bytes, not
                        // characters, so "é" in UTF-8 adds 2.
                        if (postEncoding==null)
                        {
                                pEncoding = Encoding.UTF8;
                        }
                        byte[] postDataBytes = pEncoding.GetBytes(postData);
                        _webReq.ContentLength = postDataBytes.Length;
                        //将待提交的Data写入RequestStream
                        Stream requestStream = _webReq.GetRequestStream();
                        requestStream.Write(postDataBytes, 0, postDataBytes.Length);
                        requestStream.Close();
                    }

                    // GetResponse throws WebException for error statuses such as 404 or 500, which
                    // jumps to the catch. In that case CurrHttpStatuCode is not set here, and only
                    // ExceptionMsg is filled.
                    _webResp = _webReq.GetResponse() as HttpWebResponse;
                    if (_webResp != null)
                    {
                        //如果需要COOKIE支撑,则设置
                        if (bWithCookie)
                        {
                            setCookie = _webResp.Headers.Get("Set-Cookie");
                            if (!string.IsNullOrEmpty(setCookie))
                            {
                                // A fresh container replaces the shared one, so only the cookies
                                // from this latest Set-Cookie header are kept, keyed to this
                                // request's URI.
                                cookieContainer = new System.Net.CookieContainer();
                                cookieContainer.SetCookies(new Uri(URL), setCookie);
                            }
                        }
                        o.CurrHttpStatuCode = _webResp.StatusCode;
                    }
                    // A null read encoding means UTF-8.
                    Encoding _targetEncoding = Encoding.UTF8;
                    if (readEncoding != null)
                    {
                        _targetEncoding = readEncoding;
                    }
                    using (StreamReader sr = new StreamReader(_webResp.GetResponseStream(), _targetEncoding))
                    {
                        o.ResponseData = sr.ReadToEnd();
                    }
                }
                catch (Exception ex)
                {
                    // The message is stored, and the log line names the host domain from
                    // PublicConst rather than the requested URL.
                    o.ExceptionMsg = ex.Message;
                    LogTools.SaveLog(string.Format("访问网络接口【{0}】上的接口出现错误,消息=【{1}】,调试信息【{2}】", PublicConst.GetHostDomainUrl(), ex.Message, ex.StackTrace));
                }
                finally
                {
                    // Runs on success and on failure. It closes the response and aborts the
                    // request so the connection is released.
                    if (_webResp != null)
                    {
                        _webResp.Close();
                    }
                    if (_webReq != null)
                    {
                        _webReq.Abort();
                        _webReq = null;
                    }
                }
                return o;
            }
            else
            {
                // An empty or null URL sends nothing and reports NotFound. Unlike the array
                // overloads, ResponseData is left unset here.
                o.ExceptionMsg = "没有提供待访问的接口地址";
                o.CurrHttpStatuCode = HttpStatusCode.NotFound;
                return o;
            }

        }

        private static ResponseResult HttpRequestCore(string URL, int TimeOut, string requestType, string postData, Encoding postEncoding, bool bWithCookie)
        {
            // Passes no read encoding, so responses are decoded as UTF-8.
            return HttpRequestCore(URL, TimeOut, requestType, postData, postEncoding, null, bWithCookie);
        }
            

       
        
        #endregion

    }
}
