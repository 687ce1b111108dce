/*
 * Implements IShowInfo for Windows Forms. Alarms and exception messages go to message boxes, while
 * OnNotifyEX builds "where: message" and raises the static ShowInformationHandle event through
 * onShowInformationStatic. Delay waits on the clock in 1 ms sleeps.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace obroTia
{
    /// <summary>
    /// 提示与延时：Delay 等待时保持界面响应；onShowInformationStatic 通过 ShowInformationHandle 事件报告信息。
    /// </summary>
    public class ShowAlarm : IShowInfo
    {
        public static event EventHandler<ShowInforEventArgs> ShowInformationHandle;

        /// <summary>
        /// 延时 ms 毫秒；在有消息循环的线程上继续处理窗口消息。
        /// </summary>
        public static void Delay(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                // Without DoEvents, a delay on the UI thread would freeze the window for the whole
                // wait.
                if (Application.MessageLoop) Application.DoEvents();
                Thread.Sleep(1);
            }
        }

        public static void onShowInformationStatic(string msg)
        {
            // Copying the event to a local first means a handler removed on another thread can't
            // leave null between the check and the call; with no handlers, nothing happens.
            EventHandler<ShowInforEventArgs> evDel = ShowInformationHandle;
            if (evDel != null)
            {
                evDel(null, new ShowInforEventArgs(msg));
            }
        }

        public void AlarmBox(string msg)
        {
            MessageBox.Show(msg);
        }

        public void ExceptionBox(Exception e)
        {
            // Only the message is shown, not the stack trace or inner exceptions.
            MessageBox.Show(e.Message);
        }

        public void OnNotifyEX(Exception e, string where)
        {
            onShowInformationStatic(where + ": " + e.Message);
        }
    }
}
