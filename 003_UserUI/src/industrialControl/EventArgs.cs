using System;

namespace UserUI.industrialControl
{
    /// <summary>单元格自绘事件参数（CellOwnerDrawEventHandler）。</summary>
    public class DGVCellDrawingEventArgs : EventArgs
    {
    }

    /// <summary>子项事件参数（SubItemEventHandler）。</summary>
    public class SubItemEventArgs : EventArgs
    {
    }

    /// <summary>子项结束编辑事件参数（SubItemEndEditingEventHandler）。</summary>
    public class SubItemEndEditingEventArgs : SubItemEventArgs
    {
    }
}
