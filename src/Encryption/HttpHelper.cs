/*
 * Fetches text pages over HTTP with fixed browser-like headers and a configurable timeout, and
 * uses them to read the client IP, server time and a version number from a backend API. Every
 * public getter funnels into GetPageInternal, which swallows all errors and returns an empty
 * string on failure. A static cookie container is shared across calls: a cookie-enabled response
 * carrying Set-Cookie replaces it, and later cookie-enabled requests send it back.
 */
using System;
using System.IO;
using System.Text;

namespace Encryption
{
	internal static class HttpHelper
	{
		/// <summary>
		/// Shared by all callers. It stays null until a cookie-enabled response carries Set-Cookie,
		/// and it is replaced whole rather than merged on each later such response.
		/// </summary>
		private static System.Net.CookieContainer cookieContainer;

		/// <summary>
		/// Defaults to a 30-second timeout with cookies on.
		/// </summary>
		public static string GetPage(string url)
		{
			return HttpHelper.GetPageWithOptions(url, 30, true);
		}

		public static string GetPageWithCookies(string url, bool useCookies)
		{
			return HttpHelper.GetPageWithOptions(url, 30, useCookies);
		}

		public static string GetPageWithTimeout(string url, int timeoutSeconds)
		{
			return HttpHelper.GetPageInternal(url, timeoutSeconds, true);
		}

		public static string GetPageWithOptions(string url, int timeoutSeconds, bool useCookies)
		{
			return HttpHelper.GetPageInternal(url, timeoutSeconds, useCookies);
		}

		/// <summary>
		/// Returns the body decoded with Encoding.Default, or "" if creating the request, getting
		/// the response or reading fails, since the catch discards every exception.
		/// </summary>
		private static string GetPageInternal(string url, int timeoutSeconds, bool useCookies)
		{
			string result = "";
			System.Net.HttpWebRequest httpWebRequest = null;
			System.Net.WebResponse webResponse = null;
			string setCookie = "";
			try
			{
				httpWebRequest = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url);
				httpWebRequest.Accept = "text/html, application/xhtml+xml, */*";
				httpWebRequest.Headers.Add(System.Net.HttpRequestHeader.AcceptLanguage, "zh-CN,zh");
				httpWebRequest.Headers.Add(System.Net.HttpRequestHeader.AcceptEncoding, "deflate");
				httpWebRequest.AutomaticDecompression = System.Net.DecompressionMethods.Deflate;
				httpWebRequest.UserAgent = "Mozilla/5.0 (compatible;Windows NT 6.1; WOW64;Trident/6.0;MSIE 9.0) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/33.0.1750.27 Safari/537.36";
				httpWebRequest.KeepAlive = false;
				// Timeout is in milliseconds, so 30 seconds becomes 30000.
				httpWebRequest.Timeout = timeoutSeconds * 1000;
				// Cookies are attached only once an earlier response has filled the container.
				if (useCookies && HttpHelper.cookieContainer != null)
				{
					httpWebRequest.CookieContainer = HttpHelper.cookieContainer;
				}
				webResponse = httpWebRequest.GetResponse();
				if (webResponse != null && useCookies)
				{
					setCookie = webResponse.Headers.Get("Set-Cookie");
					if (!string.IsNullOrEmpty(setCookie))
					{
						// A fresh container means only the cookies from the latest Set-Cookie
						// response are kept.
						HttpHelper.cookieContainer = new System.Net.CookieContainer();
						HttpHelper.cookieContainer.SetCookies(new System.Uri(url), setCookie);
					}
				}
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader(webResponse.GetResponseStream(), System.Text.Encoding.Default))
				{
					result = streamReader.ReadToEnd();
				}
			}
			catch
            {
            }
            finally
            {
                // Runs on success and failure alike, so the connection is released even when an
                // exception was swallowed.
                if (webResponse != null)
                    webResponse.Close();
                if (httpWebRequest != null)
                {
                    httpWebRequest.Abort();
                    httpWebRequest = null;
                }

            }
            return result;
        }

        public static string GetClientIp()
        {
            // The tick count makes each request URL differ; an empty or failed fetch yields "".
            string text = HttpHelper.GetPage(string.Format("http://{0}/API/IP.php?_={1}", "api.backend-host.example", DateTime.Now.Ticks));
            if (string.IsNullOrEmpty(text))
            {
                text = "";
            }
            return text;
        }

        public static DateTime GetServerTime()
        {
            string url = string.Format("http://{0}/API/Time.php?_={1}", "api.backend-host.example", DateTime.Now.Ticks);
            string text = HttpHelper.GetPageWithTimeout(url, 5);
            DateTime result;
            try
            {
                // An empty body and text that Convert.ToDateTime cannot parse both give
                // DateTime.MinValue, which callers can test for.
                if (string.IsNullOrEmpty(text))
                {
                    result = DateTime.MinValue;
                }
                else
                {
                    result = Convert.ToDateTime(text);
                }
            }
            catch
            {
                result = DateTime.MinValue;
            }
            return result;
        }

        public static double GetServerVersion(int softId)
        {
            // 9999.9999 is returned unchanged when the fetch is empty or the text is not a number.
            double result = 9999.9999;
            string text = HttpHelper.GetPageWithTimeout(string.Format("http://{0}/API/Ver.php?sid={1}&_{2}", "api.backend-host.example", softId, DateTime.Now.Ticks), 15);
            try
            {
                if (string.IsNullOrWhiteSpace(text)) return result;
                text = text.Trim();
                // Invariant culture requires a dot decimal, so "1.25" gives 1.25 whatever the
                // local settings are.
                result = Convert.ToDouble(text, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch
            {
            }
            return result;
        }
    }
}
