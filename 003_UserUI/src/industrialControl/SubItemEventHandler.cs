namespace UserUI.industrialControl
{
    /// <summary>
    /// Used by the SubItemClicked, SubItemPaint, SubItemMouseDown, SubItemMouseUp, 
    /// SubItemDoubleClicked, and SubItemBeginEdit events.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void SubItemEventHandler(object sender, SubItemEventArgs e);
}
