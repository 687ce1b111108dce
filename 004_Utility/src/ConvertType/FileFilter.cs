
/*
 * Holds one fixed file-dialog filter for picking bitmap, JPEG, GIF or PNG images, or any file.
 */
namespace Utility.ConvertType
{
    /// <summary>
    /// 文件选择过滤器
    /// </summary>
    public class FileFilter
    {
        /// <summary>
        /// 图片格式过滤
        /// </summary>
        public static string GetImageFilter
        {
            // Entries alternate a label and its patterns, all separated by pipes.
            get { return "Image Files (*.bmp;*.jpg;*.gif;*.png)|*.bmp;*.jpg;*.gif;*.png|BMP Files (*.bmp)|*.bmp|JPEG Files (*.jpg)|*.jpg|GIF Files (*.gif)|*.gif|PNG Files (*.png)|*.png|All Files (*.*)|*.*"; }
        }
    }
}
