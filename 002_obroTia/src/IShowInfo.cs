using System;

namespace obroTia
{
    /// <summary>
    /// 信息显示接口：FileBase 通过 FileBase.MsgShow 报告提示与异常，由调用方传入实现。
    /// </summary>
    public interface IShowInfo
    {
        void AlarmBox(string msg);
        void ExceptionBox(Exception e);
        void OnNotifyEX(Exception e, string where);
    }
}
