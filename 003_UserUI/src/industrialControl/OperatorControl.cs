namespace UserUI.industrialControl
{
    /// <summary>
    /// 操作控件的全局设置。
    /// </summary>
    public static class OperatorControl
    {
        /// <summary>为 true 时 uTextBox 初始化其组件。</summary>
        public static bool Config = true;
    }
}
