/*
 * Declares the message-notification contract: two handler delegates that pass a MsgEventArgs
 * payload, a NotifyType category and the sender, the extended one adding a ushort level that
 * defaults to 10, plus the INotify interface pairing report methods with the two events listeners
 * subscribe to.
 */
using System;
using GuiEventArgs = obroTia.MsgEventArgs;

namespace Utility
{
    /// <summary>
    /// 消息通知接口
    /// </summary>
    public delegate void GuiDelegate(GuiEventArgs e, NotifyType type, object sender);
    /// <summary>
    /// 等级分级高低消息通知
    /// </summary>
    /// <param name="e">传递信号</param>
    /// <param name="type">类别</param> 
    /// <param name="sender">发送对象</param>
    public delegate void GuiExDelegate(GuiEventArgs e, NotifyType type, object sender, ushort level = 10);
    /// <summary>
    /// 消息通知事件类别
    /// 1. Info ：本方法正常完成，不需要任何额外处理
    /// 2. Alarm : 产生一些不重要的问题，一般会记录到日志方便后面的排查，在正常的业务流程下也不需要额外的处理
    /// 3. Error : 产生了一些不可预期的问题，需要马上定位并解决这样的问题，记录详细的日志并监控后续的请求。
    /// </summary>
    public enum NotifyType
    {
        /// <summary>
        /// Declared first, Error has underlying value 0; Alarm is 1 and Info 2.
        /// </summary>
        Error, Alarm, Info
    }
    public interface INotify
    {
        void OnNotifyInfo(string msg, object sender = null);

        void OnNotifyWarning(string msg, object sender = null);

        void OnNotifyError(string msg, object sender = null);

        event GuiDelegate NotifyEvent;

        event GuiExDelegate NotifyExEvent;

        void OnNotify(string msg, NotifyType type = NotifyType.Info, object sender = null);

        void OnNotifyExp(Exception ex, object sender = null);
    }
}
