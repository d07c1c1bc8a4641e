using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;

namespace PrinoVio.APISdk.Utils
{
    /// <summary>
    /// 日志工具栏
    /// 日志使用说明：
    /// 1、保存到 程序目录的EventLog子目录中 yyyyMMdd.log
    /// </summary>
    public class LogTools
    {
        /// <summary>
        /// 读取执行文件的目录
        /// </summary>
        /// <returns></returns>
        [Obsolete("请使用AppDomain.CurrentDomain.SetupInformation.ApplicationBase")]
        private static string GetStartupPath()
        {
            return Application.StartupPath;
        }
        /// <summary>
        /// 保存日志
        /// </summary>
        /// <param name="Msg">日志消息体</param>
        /// <param name="sRelatePath">相对日志路径</param>
        private static void SaveLog(string Msg, string sRelatePath)
        {
            string sStartupPath = String.Empty;
            if (String.IsNullOrEmpty(sRelatePath))
            {
                // An empty relative path means the EventLog folder under the application base.
                sStartupPath = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "EventLog");
            }
            else
            {
                sStartupPath =Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase,sRelatePath);
            }
            if(!Directory.Exists(sStartupPath))
            {
                // Directory creation is outside the try, so a failure here throws to the caller of
                // SaveLog.
                Directory.CreateDirectory(sStartupPath);
            }

            // One file per day. For example, a log written on 2024-01-01 goes to 20240101.log.
            sStartupPath = string.Format("{0}\\{1}", sStartupPath, (DateTime.Now.ToString("yyyyMMdd") + ".log"));
            try
            {
                System.IO.File.AppendAllText(sStartupPath, "[" + DateTime.Now.ToString() + "]" + Msg + "\r\n");
            }
            catch { }

        }
        /// <summary>
        /// 保存日志
        /// </summary>
        /// <param name="Msg">日志消息，信息保存到安装盘下的EventLog子目录中的当天的日志文件中。</param>
        public static void SaveLog(string Msg)
        {
            SaveLog(Msg, null);
        }

        /// <summary>
        /// 保存客户端下载文件的处理文件完整性校验的情况
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="Msg"></param>
        private static void SaveLogToFile(string sFileName, string Msg)
        {
            // The Log folder is created when it is missing.
            string sStartupPath = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "Log\\" + sFileName);
            try
            {
                Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "Log"));
                System.IO.File.AppendAllText(sStartupPath, Msg + "\r\n");
            }
            catch { }
        }

        /// <summary>
        /// 保存跨域访问的错误日志
        /// </summary>
        /// <param name="Msg">日志消息，信息保存到安装盘下的ErrorLog子目录中的当天的日志文件中。</param>
        public static void SaveLogForCrossDomain(string Msg)
        {
            // This uses the Windows Forms startup path, not the application base, and creates the
            // ErrorLog folder when it is missing.
            String sStartupPath =Path.Combine(GetStartupPath(), "ErrorLog\\" + DateTime.Now.ToString("yyyyMMdd") + ".log");
            try
            {
                Directory.CreateDirectory(Path.Combine(GetStartupPath(), "ErrorLog"));
                System.IO.File.AppendAllText(sStartupPath, "[" + DateTime.Now.ToString()  + "]" + Msg + "\r\n");
            }
            catch { }
        }
    }
}
