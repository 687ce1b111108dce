/*
 * Static GDI+ helpers that resize, crop and combine bitmaps. Each returns a new Bitmap that the
 * caller owns and must dispose, or null when the inputs are rejected.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace Utility.Files
{
    public class ImageFile
    {
        /// <summary>
        /// 图片缩放
        /// </summary>
        /// <param name="OldBitMap"></param>
        /// <param name="newW"></param>
        /// <param name="newH"></param>
        /// <param name="Mode"></param>
        /// <returns></returns>
        public static Bitmap KiResizeImage(Bitmap OldBitMap, int newW, int newH, int Mode)
        {
            if (OldBitMap == null)
                return null;
            // The whole source is stretched to exactly newW by newH with high-quality bicubic
            // interpolation, so the aspect ratio is not kept.
            Bitmap bmp = new Bitmap(newW, newH);
            Graphics g = Graphics.FromImage(bmp);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(OldBitMap, new Rectangle(0, 0, newW, newH), new Rectangle(0, 0, OldBitMap.Width, OldBitMap.Height), GraphicsUnit.Pixel);
            g.Dispose();
            return bmp;
        }
        /// <summary>
        /// 图像切割,切下需要保存的图像
        /// </summary>
        /// <param name="OldBitMap"></param>
        /// <returns></returns>
        public static Bitmap KiCut(Bitmap OldBitMap, int Sx, int Sy, int CutWidth, int CutHeight)
        {
            if (OldBitMap == null)
                return null;
            if (Sx >= CutWidth || Sy >= CutHeight)
                return null;
            // CutWidth and CutHeight act as the right and bottom edges, not as sizes: Sx 10 with
            // CutWidth 110 gives a crop 100 pixels wide starting at x 10. The guard above rejects
            // an empty or inverted range.
            int Width = CutWidth - Sx;
            int Height = CutHeight - Sy;
            Bitmap bmp = new Bitmap(Width, Height);
            try
            {
                // Any drawing failure is swallowed, and the bitmap is returned as it was
                // allocated.
                Graphics g = Graphics.FromImage(bmp);
                g.DrawImage(OldBitMap, new Rectangle(0, 0, Width, Height), new Rectangle(Sx, Sy, Width, Height), GraphicsUnit.Pixel);
                g.Dispose();
            }
            catch { };
            return bmp;
        }
        /// <summary>
        /// 图像切割,切下不需要的图像
        /// </summary>
        /// <param name="OldBitMap"></param>
        /// <returns></returns>
        public static Bitmap KiCut2(Graphics g, int Sx, int Sy, int CutWidth, int CutHeight)
        {
            if (g == null)
                return null;
            if (Sx >= CutWidth || Sy >= CutHeight)
                return null;
            Bitmap bmp = new Bitmap(CutWidth, CutHeight);
            g.DrawImage(bmp, 0, 0);
            return bmp;
        }
        /// <summary>
        /// 合并图像
        /// </summary>
        /// <param name="img1"></param>
        /// <param name="img2m"></param>
        /// <param name="pX"></param>
        /// <param name="pY"></param>
        /// <returns></returns>
        public static Bitmap ImageAdd(Image img1, Image img2m, int pX, int pY)
        {
            // The canvas is large enough for both images: img1 at 100×50 with img2m at 40×40
            // placed at (80, 20) gives 120×60. Areas that neither image covers keep the new
            // bitmap's initial pixels.
            Bitmap pic = new Bitmap(Math.Max(img1.Width, pX + img2m.Width), Math.Max(img1.Height, pY + img2m.Height));
            Graphics g = Graphics.FromImage(pic);
            g.DrawImage(img1, 0, 0);
            // Both input images are disposed here, so the caller must not use them after this
            // call.
            img1.Dispose();
            g.DrawImage(img2m, pX, pY);
            img2m.Dispose();
            g.Dispose();
            return pic;
        }

    }
}
