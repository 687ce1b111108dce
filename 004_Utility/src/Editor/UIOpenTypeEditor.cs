using System;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System.IO;

namespace Utility.Editor
{
    /// <summary>
    /// 文件编辑控件
    /// <example>
    /// <code>
    ///public class FA
    ///{
    ///   [Editor(typeof(Utility.Editor.UIOpenTypeEidtor), typeof(System.Drawing.Design.UITypeEditor)), 
    ///   DisplayName("路径"), Category("基本信息")]
    ///   public string Path { get; set; }
    ///}
    ///FA get=new FA();
    ///PropertyGrid1.SelectedObject=get;
    /// </code>
    /// </example>
    /// </summary>
    public class UIOpenTypeEidtor : UITypeEditor
    {
        /// <summary>
        /// 编辑文件路径
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The dialog has no initial directory or filter, so the current value does not
            // pre-select anything in it.
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            // On Cancel the incoming value is returned unchanged, so the grid keeps the old path.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                value = openFileDialog1.FileName;
            openFileDialog1.Dispose();
            return value;
        }
        /// <summary>
        /// 文件编辑器的样式
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show an ellipsis button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }
    }
    /// <summary>
    /// 文件夹编辑控件
    /// <example>
    /// <code>
    ///public class FA
    ///{
    ///   [Editor(typeof(Utility.Editor.UIOpenPathTypeEidtor), typeof(System.Drawing.Design.UITypeEditor)), 
    ///   DisplayName("路径"), Category("基本信息")]
    ///   public string Path { get; set; }
    ///}
    ///FA get=new FA();
    ///PropertyGrid1.SelectedObject=get;
    /// </code>
    /// </example>
    /// </summary>
    public class UIOpenPathTypeEidtor : UITypeEditor
    {
        /// <summary>
        /// 编辑文件夹路径
        /// </summary>
        /// <param name="context"></param>
        /// <param name="provider"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Returns SelectedPath only on OK; any other result leaves the property as it was.
            FolderBrowserDialog openFileDialog1 = new FolderBrowserDialog();
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                value = openFileDialog1.SelectedPath;
            openFileDialog1.Dispose();
            return value;
        }
        /// <summary>
        /// 编辑器样式
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal style so the grid offers a browse button instead of a drop-down.
            return UITypeEditorEditStyle.Modal;
        }

    }
}
