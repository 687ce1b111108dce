namespace UserUI.industrialControl
{
    /// <summary>
    /// Used by the SubItemEndEditing event.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public delegate void SubItemEndEditingEventHandler(object sender, SubItemEndEditingEventArgs e);
}
