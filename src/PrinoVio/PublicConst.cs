/*
 * Holds the API host paths and builds HTTP URLs from them, plus a check for responses that contain
 * known error-page markers. A static flag set through SetAPIDomin is read when the single host URL
 * is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinoVio
{
    public static class PublicConst
    {
        /// <summary>
        /// Markers searched for as substrings in a response body.
        /// </summary>
        public static string[] OtherPlatformError = new string[] { "百度云加速", "baidu.errors.css" };
        /// <summary>
        /// True if any marker occurs anywhere in the text, and false for null or empty text; the
        /// search stops at the first hit.
        /// </summary>
        public static bool IsOtherPlatformError(string sHttpResponse)
        {
            if (string.IsNullOrEmpty(sHttpResponse)) return false;
            bool bExist = false;
            foreach (var item in OtherPlatformError)
            {
                if (sHttpResponse.IndexOf(item) > -1)
                {
                    bExist = true;
                    break;
                }
            }
            return bExist;
        }

        /// <summary>
        /// 表示Api的调用全限定路径
        /// </summary>
        public const string Domain = "api.service-host.example/kuofen";
        public const string Domain2 = "api.service-host.example/benlv/weixin";

        private static bool isDefaultDomain = true;

        /// <summary>
        /// 获取域名HTTP完整URL
        /// </summary>
        /// <returns></returns>
        public static string GetHostDomainUrl()
        {
            if (isDefaultDomain)
            {
                return string.Format("http://{0}",
                    Domain);
            }
            else
            {
                return string.Format("http://{0}",
                        Domain);
            }
        }

        /// <summary>
        /// 获取域名数组
        /// </summary>
        /// <param name="sAPIRelateUrl">API相对路径</param>
        /// <returns></returns>
        public static string[] GetHostDomainUrlArray(string sAPIRelateUrl)
        {
            // A null or empty path returns null rather than an empty array.
            if (string.IsNullOrEmpty(sAPIRelateUrl))
                return null;
            List<string> listHostDomainUrl = new List<string>();
            string sTemp = sAPIRelateUrl.Trim();
            if (!sTemp.StartsWith("/"))
            {
                sTemp = string.Format("/{0}", sTemp);
            }
            //先用主域名
            string[] sArrayDomain = new string[]{
                Domain,
                Domain,
            };
            // One URL is built per entry, so the result has two elements, both built on Domain.
            for (int i = 0; i < sArrayDomain.Length; i++)
            {
                listHostDomainUrl.Add(string.Format("http://{0}{1}",
                    sArrayDomain[i].TrimEnd(new char[] { '/' }),
                    sTemp));
            }

            return listHostDomainUrl.ToArray();
        }

        /// <summary>
        /// 表示是否用新域名给老OEM返回域名的
        /// </summary>
        public static void SetAPIDomin(bool bIsDefault)
        {
            // Stored only; GetHostDomainUrl reads it later.
            isDefaultDomain = bIsDefault;
        }
        /// <summary>
        /// 表示老OEM转新OEM使用的域名
        /// </summary>
        public const string OldOem2NewOemDomain = "http://api.service-host.example/benlv/weixin";
    }
}
