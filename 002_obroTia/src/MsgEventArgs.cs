/*
 * Event arguments carrying a single message string, fixed when constructed.
 */
using System;

namespace obroTia
{
    public class MsgEventArgs : EventArgs
    {
        public string Msg
        {
            get;
            private set;
        }
        public MsgEventArgs(string msg)
        {
            this.Msg = msg;
        }
    }
}
