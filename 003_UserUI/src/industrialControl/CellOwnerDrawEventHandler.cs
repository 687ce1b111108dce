namespace UserUI.industrialControl
{
    /// <summary>
    /// Used by the CellOwnerDraw event.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param> 
    public delegate void CellOwnerDrawEventHandler(object sender, DGVCellDrawingEventArgs e);
}
