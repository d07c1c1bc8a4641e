/*
 * Carries the result of one HTTP exchange: the response body, an exception message when the
 * request failed, and the HTTP status code. All three are plain read-write properties with no
 * checks. A new instance has null strings and status 0.
 */
using System.Net;

namespace PrinoVio.APISdk{
    public class ResponseResult{
        private string m_ResponseData;

        private string m_ExceptionMsg;

        private HttpStatusCode currHttpStatuCode;

        /// <summary>
        ///     响应的数据
        /// </summary>
        public string ResponseData{
            get { return this.m_ResponseData;}
            set { this.m_ResponseData = value; }
        }

        /// <summary>
        ///     异常消息
        /// </summary>
        public string ExceptionMsg{
            get { return this.m_ExceptionMsg; }
            set { this.m_ExceptionMsg = value; }
        }

        /// <summary>
        ///     请求的状态
        /// </summary>
        public HttpStatusCode CurrHttpStatuCode{
            get { return this.currHttpStatuCode; }
            set { this.currHttpStatuCode = value; }
        }
    }
}
