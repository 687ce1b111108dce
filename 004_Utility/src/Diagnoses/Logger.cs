/*
 * Sends application messages both to a daily trace file and to the shared notifier, so a GUI can
 * show what is written to disk. The static constructor runs SetupLog first, which registers one
 * file listener. After that, each Log, LogError or exception Log call writes a time-stamped trace
 * entry and forwards the same text to NotifyHelper.Notifier. On application exit every entry in
 * modules is logged, and disposed when it can be.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using Utility;
using System.Linq;

namespace Utility.Diagnoses
{
    public static class Logger
    {
        /// <summary>
        /// 应用程序目录,没有加"\"
        /// </summary>
        public readonly static string AppPath;

        /// <summary>
        /// Named objects released on application exit; values that implement IDisposable are
        /// disposed, the others are only logged.
        /// </summary>
        internal static readonly Dictionary<string, object> modules = new Dictionary<string, object>();

        static Logger()
        {
            // Runs before AppPath is set, which is why the log folder is found from the assembly
            // location instead.
            SetupLog();
            AppPath = Application.StartupPath;
            // Trims a trailing backslash so callers can append one themselves.
            if (AppPath.EndsWith("\\")) AppPath = AppPath.Substring(0, AppPath.Length - 1);
            Application.ApplicationExit += new EventHandler(Application_ApplicationExit);
        }

        /// <summary>
        /// 初始化日志
        /// </summary>
        public static void SetupLog()
        {
            // A registered text listener means setup already ran, so the day's file is not opened
            // a second time.
            if (Trace.Listeners.OfType<TextWriterTraceListener>().Any()) return;

            String dir = System.IO.Path.GetDirectoryName(typeof(Logger).Assembly.Location);
            if (dir != null)
            {
                String logDir = System.IO.Path.Combine(dir, "Log");
                if (!System.IO.Directory.Exists(logDir))
                {
                    try
                    {
                        System.IO.Directory.CreateDirectory(logDir);
                    }
                    catch
                    {
                        MessageBox.Show("创建Log目录失败:" + logDir, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                if (System.IO.Directory.Exists(logDir))
                {
                    // One file per day, named by year, month and day digits; a second start on the
                    // same day appends to the existing file.
                    string filename = System.IO.Path.Combine(logDir, string.Format("Log-{0:yyyyMMdd}.log", DateTime.Now));
                    try
                    {
                        // The stream is handed to the listener and is not closed here.
                        var fs = System.IO.File.Exists(filename)
                                     ? new System.IO.FileStream(filename, System.IO.FileMode.Append)
                                     : new System.IO.FileStream(filename, System.IO.FileMode.CreateNew);

                        Trace.Listeners.Add(new TextWriterTraceListener(fs));
                        Log("Log已启用");
                    }
                    catch
                    {
                        MessageBox.Show("设置Log错误,文件:" + filename, "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }

            // Every trace entry is written to the file at once instead of being buffered.
            Trace.AutoFlush = true;
        }

        /// <summary>
        /// 卸载日志
        /// </summary>
        public static void RemoveLog()
        {
            Log("Log已禁用");
        }

        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="info"></param>
        public static void Log(string info)
        {
            Trace.TraceInformation("{0}: {1}", DateTime.Now, info);

            NotifyHelper.Notifier.OnNotifyInfo(info);
        }

        /// <summary>
        /// 写入日志
        /// </summary>
        /// <param name="info"></param>
        public static void LogError(string info)
        {
            Trace.TraceInformation("{0}: {1}", DateTime.Now, info);

            NotifyHelper.Notifier.OnNotifyError(info);
        }

        public static void Log(this Exception ex)
        {
            Trace.TraceError("{0}: {1}", DateTime.Now, ex);

            NotifyHelper.Notifier.OnNotifyExp(ex);
        }

        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            foreach (var kvp in modules)
            {
                Log(string.Format("释放:{0}", kvp.Key));
                var disp = kvp.Value as IDisposable;
                if (disp != null) disp.Dispose();
            }

            RemoveLog();
        }
    }
}
