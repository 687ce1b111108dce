/*
 * Broadcasts text messages with a severity to two kinds of subscribers: handlers shared by every
 * instance through static fields, and handlers attached to one instance through its events. Each
 * OnNotify method builds a new event argument from the text. It calls the static handler first and
 * the instance handler second, and skips either one when nothing is attached. The plain methods
 * feed GuiDelegate handlers, and the Ex methods feed GuiExDelegate handlers with an extra level,
 * so a subscriber to one kind never hears the other. NotifyHelper keeps one shared Notify instance
 * that static callers, including Logger, route through.
 */
using System;
using GuiEventArgs = obroTia.MsgEventArgs;

namespace Utility
{
    #region 单级模式
    public class Notify : INotify
    {
        /// <summary>
        /// Instance handler lists, changed only through the event accessors below.
        /// </summary>
        private GuiDelegate mNotifyEvent;
        private GuiExDelegate mNotifyExEvent;
        /// <summary>
        /// Public static handlers shared by all instances and called before the instance handlers;
        /// callers assign them directly, without the retry loop.
        /// </summary>
        public static GuiDelegate GlobalNotifyEvent;
        public static GuiExDelegate GlobalNotifyExEvent;

        /// <summary>
        /// 事件委托
        /// </summary>
        public event GuiDelegate NotifyEvent
        {
            add {
                // Lock-free add: combine the new handler with the list read earlier and swap it in
                // only if the field still holds that list. If another thread changed it meanwhile,
                // CompareExchange returns the newer list and the loop retries with it.
                GuiDelegate current = mNotifyEvent;
                GuiDelegate expected;
                do {
                    expected = current;
                    GuiDelegate updated = (GuiDelegate)Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref mNotifyEvent, updated, expected);
                }
                while ((object)current != (object)expected);
            }
            remove {
                // Same retry pattern as add; removing a handler that is not attached leaves the
                // list as it was.
                GuiDelegate current = mNotifyEvent;
                GuiDelegate expected;
                do {
                    expected = current;
                    GuiDelegate updated = (GuiDelegate)Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref mNotifyEvent, updated, expected);
                }
                while ((object)current != (object)expected);
            }
        }
        public event GuiExDelegate NotifyExEvent
        {
            // Same retry loop as NotifyEvent, applied to the Ex handler list.
            add {
                GuiExDelegate current = mNotifyExEvent;
                GuiExDelegate expected;
                do {
                    expected = current;
                    GuiExDelegate updated = (GuiExDelegate)Delegate.Combine(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref mNotifyExEvent, updated, expected);
                }
                while ((object)current != (object)expected);
            }
            remove {
                GuiExDelegate current = mNotifyExEvent;
                GuiExDelegate expected;
                do {
                    expected = current;
                    GuiExDelegate updated = (GuiExDelegate)Delegate.Remove(expected, value);
                    current = System.Threading.Interlocked.CompareExchange(ref mNotifyExEvent, updated, expected);
                }
                while ((object)current != (object)expected);
            }
        }

        /// <summary>
        /// The caller chooses the severity here; the methods below fix it instead.
        /// </summary>
        public void OnNotify(string msg, NotifyType type = NotifyType.Info, object sender = null)
        {
            if (GlobalNotifyEvent != null)
                GlobalNotifyEvent(new GuiEventArgs(msg), type, sender);
            if (mNotifyEvent != null)
                mNotifyEvent(new GuiEventArgs(msg), type, sender);
        }

        public void OnNotifyInfo(string msg, object sender = null)
        {
            if (GlobalNotifyEvent != null)
                GlobalNotifyEvent(new GuiEventArgs(msg), NotifyType.Info, sender);
            if (mNotifyEvent != null)
                mNotifyEvent(new GuiEventArgs(msg), NotifyType.Info, sender);
        }

        /// <summary>
        /// Warnings are sent with the Alarm severity.
        /// </summary>
        public void OnNotifyWarning(string msg, object sender = null)
        {
            if (GlobalNotifyEvent != null)
                GlobalNotifyEvent(new GuiEventArgs(msg), NotifyType.Alarm, sender);
            if (mNotifyEvent != null)
                mNotifyEvent(new GuiEventArgs(msg), NotifyType.Alarm, sender);
        }

        public void OnNotifyError(string msg, object sender = null)
        {
            if (GlobalNotifyEvent != null)
                GlobalNotifyEvent(new GuiEventArgs(msg), NotifyType.Error, sender);
            if (mNotifyEvent != null)
                mNotifyEvent(new GuiEventArgs(msg), NotifyType.Error, sender);
        }

        /// <summary>
        /// Sends the exception's full text, stack trace included, as an Error; that text is built
        /// only when a handler is attached.
        /// </summary>
        public void OnNotifyExp(Exception ex, object sender = null)
        {
            if (GlobalNotifyEvent != null)
                GlobalNotifyEvent(new GuiEventArgs(ex.ToString()), NotifyType.Error, sender);
            if (mNotifyEvent != null)
                mNotifyEvent(new GuiEventArgs(ex.ToString()), NotifyType.Error, sender);
        }

        /// <summary>
        /// Ex variants add a level, 10 by default, which is passed unchanged to the Ex handlers.
        /// </summary>
        public void OnNotifyEx(string msg, NotifyType type = NotifyType.Info, object sender = null, ushort level = 10)
        {
            if (GlobalNotifyExEvent != null)
                GlobalNotifyExEvent(new GuiEventArgs(msg), type, sender, level);
            if (mNotifyExEvent != null)
                mNotifyExEvent(new GuiEventArgs(msg), type, sender, level);
        }

        public void OnNotifyInfoEx(string msg, object sender = null, ushort level = 10)
        {
            if (GlobalNotifyExEvent != null)
                GlobalNotifyExEvent(new GuiEventArgs(msg), NotifyType.Info, sender, level);
            if (mNotifyExEvent != null)
                mNotifyExEvent(new GuiEventArgs(msg), NotifyType.Info, sender, level);
        }

        public void OnNotifyWarningEx(string msg, object sender = null, ushort level = 10)
        {
            if (GlobalNotifyExEvent != null)
                GlobalNotifyExEvent(new GuiEventArgs(msg), NotifyType.Alarm, sender, level);
            if (mNotifyExEvent != null)
                mNotifyExEvent(new GuiEventArgs(msg), NotifyType.Alarm, sender, level);
        }

        public void OnNotifyErrorEx(string msg, object sender = null, ushort level = 10)
        {
            if (GlobalNotifyExEvent != null)
                GlobalNotifyExEvent(new GuiEventArgs(msg), NotifyType.Error, sender, level);
            if (mNotifyExEvent != null)
                mNotifyExEvent(new GuiEventArgs(msg), NotifyType.Error, sender, level);
        }

        public void OnNotifyExpEx(Exception ex, object sender = null, ushort level = 10)
        {
            if (GlobalNotifyExEvent != null)
                GlobalNotifyExEvent(new GuiEventArgs(ex.ToString()), NotifyType.Error, sender, level);
            if (mNotifyExEvent != null)
                mNotifyExEvent(new GuiEventArgs(ex.ToString()), NotifyType.Error, sender, level);
        }
    }
    #endregion

    #region 增加公共信息到静态类中
    /// <summary>
    /// Static front door to one shared Notify. Notifier is a public field, so replacing it
    /// redirects every helper call and Logger's messages.
    /// </summary>
    public class NotifyHelper
    {
        public static Notify Notifier;

        public static void NotifyInfo(string msg, object sender = null)
        {
            Notifier.OnNotifyInfo(msg, sender);
        }

        public static void NotifyWarning(string msg, object sender = null)
        {
            Notifier.OnNotifyWarning(msg, sender);
        }

        public static void NotifyError(string msg, object sender = null)
        {
            Notifier.OnNotifyError(msg, sender);
        }

        public static void NotifyExp(Exception ex, object sender = null)
        {
            Notifier.OnNotifyExp(ex, sender);
        }

        static NotifyHelper()
        {
            // Creates the shared instance before any helper method or field access can reach it.
            Notifier = new Notify();
        }
    } 
    #endregion
}
