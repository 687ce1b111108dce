/*
 * Runs an action on a new thread that is started at once; because it is a background thread, it
 * won't keep the process alive.
 */
using System;
using System.Threading;

namespace obroTia
{
    public class threadHelper
    {
        /// <summary>
        /// 在新的后台线程上运行 action。
        /// </summary>
        public static Thread thread(Action action)
        {
            Thread t = new Thread(() => action());
            t.IsBackground = true;
            t.Start();
            return t;
        }
    }
}
