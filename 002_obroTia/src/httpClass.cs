/*
 * Wraps WebClient for three downloads: a page as a string, an image checked by decoding it, and a
 * file saved to disk. Each call makes and disposes its own WebClient. Only sendWebRequest lets
 * exceptions reach the caller.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;

namespace obroTia
{
    /// <summary>
    /// 网页、图片与文件下载；WebClient 使用系统代理设置。
    /// </summary>
    public class httpClass
    {
        public string sendWebRequest(string url)
        {
            using (WebClient wc = new WebClient())
            {
                // Without this line, DownloadString would decode the page with the client's
                // default encoding instead of UTF-8.
                wc.Encoding = Encoding.UTF8;
                return wc.DownloadString(url);
            }
        }

        /// <summary>
        /// 下载图片；取不到或不是图片时返回 null。
        /// </summary>
        public Image DownloadCheckImg(string url)
        {
            try
            {
                using (WebClient wc = new WebClient())
                using (MemoryStream ms = new MemoryStream(wc.DownloadData(url)))
                using (Image img = Image.FromStream(ms))
                {
                    // The image is copied into a new Bitmap because an Image read from a stream
                    // needs that stream kept open, and both are disposed when the using block
                    // ends.
                    return new Bitmap(img);
                }
            }
            catch (Exception)
            {
                // Both network errors and bytes that don't decode as an image end up here.
                return null;
            }
        }

        /// <summary>
        /// 把 url 的内容保存到 path；失败（包括 url 为 null）返回 false。
        /// </summary>
        public bool Download(string url, string path)
        {
            try
            {
                using (WebClient wc = new WebClient())
                {
                    wc.DownloadFile(url, path);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
