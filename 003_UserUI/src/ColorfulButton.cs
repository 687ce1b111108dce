/*
 * Draws a Button with a two-colour linear gradient that follows the mouse state, a border that
 * thickens when focused, and an optional stretched background image that is greyed out when the
 * control is disabled, with its own text on top. The mouse overrides copy one of three colour
 * pairs (normal, hover, pressed) into a current pair and invalidate. The Paint handler reads only
 * that current pair, so a repaint shows whichever state was entered last. The nested helper builds
 * the greyed image by multiplying two 5×5 colour matrices and drawing the image through the
 * result.
 */
#pragma warning disable 1591
#pragma warning disable 1584
#pragma warning disable 1587

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;


namespace UserUI
{
    /// <summary>
    /// 描述: 彩色按钮
    /// </summary>
    public class ColorfulButton : Button
    {
        private static readonly object EventCheckChanged = new object();
        #region 默认值
        /// <summary>
        /// 默认颜色渐变模式
        /// </summary>
        LinearGradientMode _ColorMode = LinearGradientMode.ForwardDiagonal;
        /// <summary>
        /// 默认Button主体起始渐变颜色
        /// </summary>
        Color _ColorButtonStart = Color.Gainsboro;
        /// <summary>
        /// 默认Button主体结束渐变颜色
        /// </summary>
        Color _ColorButtonEnd = Color.LightGray;
        /// <summary>
        /// 默认鼠标移动到按钮区域后主体起始渐变颜色
        /// </summary>
        Color _ColorMouseEnterStart = Color.NavajoWhite;
        /// <summary>
        /// 默认鼠标移动到按钮区域后主体结束渐变颜色
        /// </summary>
        Color _ColorMouseEnterEnd = Color.LightYellow;
        /// <summary>
        /// 默认按下按钮后主体起始渐变颜色
        /// </summary>
        Color _ColorMouseDownStart = Color.NavajoWhite;
        /// <summary>
        /// 默认按下按钮后主体结束渐变颜色
        /// </summary>
        Color _ColorMouseDownEnd = Color.SandyBrown;
        /// <summary>
        /// 默认按钮边框颜色
        /// </summary>
        Color _ColorBorder = Color.Gray;
        /// <summary>
        /// 默认按钮有焦点时边框颜色
        /// </summary>
        Color _ColorFocused = Color.DodgerBlue;
        #endregion

        #region 按钮的设计属性支持(供UI设计者在设计窗体UI的时候设置该控件的属性)
        /// <summary>
        /// 颜色渐变样式
        /// </summary>
        [Category("Appearance"), Description("颜色的渐变模式")]
        public LinearGradientMode ColorMode
        {
            get { return _ColorMode; }
            // Setting this, ColorButtonStart or ColorButtonEnd calls OnMouseLeave(null), which
            // resets the current pair to the normal colours and repaints. It also raises
            // MouseLeave with a null EventArgs, so handlers of that event must allow for null. Any
            // hover or pressed look is dropped until the next mouse event.
            set { _ColorMode = value; OnMouseLeave(null); }
        }
        /// <summary>
        /// 开始渐变颜色
        /// </summary>
        [Category("Appearance"), Description("按钮主体渐变起始色")]
        public Color ColorButtonStart
        {
            get { return _ColorButtonStart; }
            set { _ColorButtonStart = value; OnMouseLeave(null); }
        }
        /// <summary>
        /// 结束渐变颜色
        /// </summary>
        [Category("Appearance"), Description("按钮主体渐变结束色")]
        public Color ColorButtonEnd
        {
            get { return _ColorButtonEnd; }
            set { _ColorButtonEnd = value; OnMouseLeave(null); }
        }
        /// <summary>
        /// 鼠标进入按钮区域开始颜色
        /// </summary>
        [Category("Appearance"), Description("进入按钮区域后的渐变起始色")]
        public Color ColorMouseEnterStart
        {
            get { return _ColorMouseEnterStart; }
            // The hover, pressed, border and focus setters only store the value and do not
            // repaint. A new hover or pressed pair shows from the next matching mouse event, and a
            // new border colour from the next paint.
            set { _ColorMouseEnterStart = value; }
        }
        /// <summary>
        /// 鼠标进入按钮区域结束颜色
        /// </summary>
        [Category("Appearance"), Description("进入按钮区域后的渐变结束色")]
        public Color ColorMouseEnterEnd
        {
            get { return _ColorMouseEnterEnd; }
            set { _ColorMouseEnterEnd = value; }
        }
        /// <summary>
        /// 按下按钮开始颜色
        /// </summary>
        [Category("Appearance"), Description("按钮按下后的渐变起始色")]
        public Color ColorMouseDownStart
        {
            get { return _ColorMouseDownStart; }
            set { _ColorMouseDownStart = value; }
        }
        /// <summary>
        /// 按下按钮结束颜色
        /// </summary>
        [Category("Appearance"), Description("按钮按下后的渐变结束色")]
        public Color ColorMouseDownEnd
        {
            get { return _ColorMouseDownEnd; }
            set { _ColorMouseDownEnd = value; }
        }
        /// <summary>
        /// 按钮边框颜色
        /// </summary>
        [Category("Appearance"), Description("按钮边框的颜色")]
        public Color ColorBorder
        {
            get { return _ColorBorder; }
            set { _ColorBorder = value; }
        }
        /// <summary>
        /// 按钮有焦点时边框颜色
        /// </summary>
        [Category("Appearance"), Description("按钮有输入焦点后边框的颜色")]
        public Color ColorFocused
        {
            get { return _ColorFocused; }
            set { _ColorFocused = value; }
        }
        #endregion

        /// <summary>
        /// The colours the Paint handler fills with. Only the constructor and the mouse overrides
        /// write them, and they start as the normal pair.
        /// </summary>
        private Color m_ColorCurrentStart;
        private Color m_ColorCurrentEnd;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ColorfulButton()
        {
            this.Size = new Size(80, 25);
            this.Font = new Font("微软雅黑", 9, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            // Starting with the normal pair makes the first paint show the idle look.
            m_ColorCurrentStart = this.ColorButtonStart;
            m_ColorCurrentEnd = this.ColorButtonEnd;
            // The handler is attached to the Paint event rather than overriding OnPaint, so it
            // runs after the base Button has drawn and covers the client area with its own
            // drawing.
            this.Paint += new PaintEventHandler(Button_OnPaint);
        }
        #endregion

        private void Button_OnPaint(object sender, PaintEventArgs pevent)
        {
            // A control 4 pixels or less in either direction keeps only the base drawing. This
            // also keeps the rectangles below from reaching zero or negative size.
            if(this.Width <= 4 || this.Height <= 4) return;

            Graphics panelGraphic = pevent.Graphics;

            //图形绘制时的相关属性
            panelGraphic.InterpolationMode = InterpolationMode.HighQualityBicubic;//设置插补模式
            panelGraphic.SmoothingMode = SmoothingMode.AntiAlias;
            panelGraphic.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            //填充区域
            Rectangle panelRect = new Rectangle(0, 0, this.Width - 1, this.Height - 1);

            //绘制背景颜色
            Brush gradientBrush = new LinearGradientBrush(this.ClientRectangle, m_ColorCurrentStart, m_ColorCurrentEnd, this.ColorMode);
            // The gradient runs across the whole client rectangle in the ColorMode direction. A
            // new brush is made and disposed on every paint because the current pair may have
            // changed since the last one.
            panelGraphic.FillRectangle(gradientBrush, this.ClientRectangle);
            gradientBrush.Dispose();

            //绘制背景图
            if(this.BackgroundImage != null)
            {
                if(this.Enabled)
                {
                    // The image is stretched to panelRect whatever its own size or aspect ratio.
                    panelGraphic.DrawImage(this.BackgroundImage, panelRect);
                }
                else
                {
                    // A disabled control gets a greyed copy built on every paint and disposed once
                    // it is drawn. BackgroundImage itself is left unchanged.
                    Image img = ImageProcessHelper.CreateDisabledImage(this.BackgroundImage);
                    panelGraphic.DrawImage(img, panelRect);
                    img.Dispose();
                }
            }

            //绘制外边框
            Pen borderPen = new Pen(this.Focused ? ColorFocused : ColorBorder, this.Focused ? 2 : 1);
            // Focus is shown by both colour and width: 2 pixels of ColorFocused against 1 pixel of
            // ColorBorder.
            borderPen.DashStyle = DashStyle.Solid;
            // panelRect is one pixel narrower and shorter than the control because DrawRectangle
            // covers x through x+width inclusive. For an 80×25 button it is (0,0,79,24), so the
            // right and bottom lines land on pixels 79 and 24, the last visible ones.
            panelGraphic.DrawRectangle(borderPen, panelRect);
            borderPen.Dispose();

            //绘制文字
            StringFormat format = new StringFormat();
            // Maps the inherited TextAlign onto the format. HotkeyPrefix.Show then draws an
            // ampersand in Text as an underline under the next character instead of printing it.
            this.SetTextAlign(format);
            format.HotkeyPrefix = HotkeyPrefix.Show;

            using(Brush foreBrush = new SolidBrush(this.ForeColor))
            {
                // Text is laid out in panelRect shrunk by 2 pixels on each side and then moved to
                // Y = 3. For an 80×25 button, (0,0,79,24) becomes (2,2,75,20) and then
                // (2,3,75,20), which nudges the text one pixel down. A disabled control draws it
                // in fixed gray instead of ForeColor.
                if(panelRect.Width > 4 && panelRect.Height > 2)
                {
                    panelRect.Inflate(-2, -2);
                    panelRect.Y = 3;
                    panelGraphic.DrawString(this.Text, this.Font, this.Enabled ? foreBrush : Brushes.Gray, panelRect, format);
                }
            }
            format.Dispose();
        }

        #region 重定义Button的鼠标事件，改变控件的表面色
        /// <summary>
        /// The mouse overrides only swap the current pair and invalidate; the drawing happens in
        /// the next Paint. Entering selects the hover pair.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            m_ColorCurrentStart = this.ColorMouseEnterStart;
            m_ColorCurrentEnd = this.ColorMouseEnterEnd;
            Invalidate();
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Leaving restores the normal pair. The colour setters above also call this with null to
        /// force a repaint.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            m_ColorCurrentStart = this.ColorButtonStart;
            m_ColorCurrentEnd = this.ColorButtonEnd;
            Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// Selects the pressed pair. The colour change and Invalidate come before the null check,
        /// so a call with null still repaints but skips base.OnMouseDown and the MouseDown event.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            m_ColorCurrentStart = this.ColorMouseDownStart;
            m_ColorCurrentEnd = this.ColorMouseDownEnd;
            Invalidate();

            if(mevent == null)
                return;
            base.OnMouseDown(mevent);
        }

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            // Release switches to the hover pair without checking where the cursor is. As in
            // OnMouseDown, a null argument repaints but skips the base call.
            m_ColorCurrentStart = this.ColorMouseEnterStart;
            m_ColorCurrentEnd = this.ColorMouseEnterEnd;
            Invalidate();

            if(mevent == null)
                return;
            base.OnMouseUp(mevent);
        }
        #endregion

        #region 处理文本显示对齐方式
        private void SetTextAlign(StringFormat format)
        {
            // The alignment name, such as "BottomRight" or "MiddleCenter", is searched first for a
            // horizontal word and then for a vertical one. BottomRight gives Far/Far, TopLeft
            // gives Near/Near and MiddleCenter gives Center/Center. With no match the format keeps
            // its defaults.
            string strContentAlign = this.TextAlign.ToString("G");
            if(strContentAlign.IndexOf("Right") >= 0)
            {
                format.Alignment = StringAlignment.Far;
            }
            else if(strContentAlign.IndexOf("Center") >= 0)
            {
                format.Alignment = StringAlignment.Center;
            }
            else if(strContentAlign.IndexOf("Left") >= 0)
            {
                format.Alignment = StringAlignment.Near;
            }
            if(strContentAlign.IndexOf("Bottom") >= 0)
            {
                format.LineAlignment = StringAlignment.Far;
            }
            else if(strContentAlign.IndexOf("Middle") >= 0)
            {
                format.LineAlignment = StringAlignment.Center;
            }
            else if(strContentAlign.IndexOf("Top") >= 0)
            {
                format.LineAlignment = StringAlignment.Near;
            }
        }
        #endregion

        #region Clean Up
        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #region 处理按钮图片灰度化方法
        /// <summary>
        /// Produces the faded copy used for a disabled button's background image.
        /// </summary>
        internal static class ImageProcessHelper
        {
            public static Image CreateDisabledImage(Image normalImage)
            {
                // The attributes carry the colour matrix. The returned Bitmap is new and belongs
                // to the caller, who must dispose it, as the paint handler does.
                ImageAttributes imageAttri = new ImageAttributes();
                imageAttri.ClearColorKey();
                imageAttri.SetColorMatrix(DisabledImageColorMatrix);
                Size imageSize = normalImage.Size;
                Bitmap disabledImage = new Bitmap(imageSize.Width, imageSize.Height);
                Graphics gp = Graphics.FromImage(disabledImage);
                // Draws the whole source, measured in pixels, into a bitmap of the same size, so
                // every pixel passes through the matrix.
                gp.DrawImage(normalImage, new Rectangle(0, 0, imageSize.Width, imageSize.Height), 0, 0, imageSize.Width, imageSize.Height, GraphicsUnit.Pixel, imageAttri);
                gp.Dispose();
                imageAttri.Dispose();
                return disabledImage;
            }

            private static ColorMatrix DisabledImageColorMatrix
            {
                get
                {
                    // GDI+ multiplies the row vector (r, g, b, a, 1) by this matrix, so output
                    // column j is row 0 times red, plus row 1 times green, row 2 times blue and
                    // row 3 times alpha, plus row 4. The first three columns are identical, so
                    // red, green and blue all come out as the same weighted sum plus 0.38. A white
                    // pixel gives 0.2125 + 0.2577 + 0.0361 + 0.38 = 0.8863 on each channel, and a
                    // black pixel gives 0.38.
                    float[][] colorArray = new float[][] { new float[]{0.2125f, 0.2125f, 0.2125f, 0, 0},
                                        new float[]{0.2577f, 0.2577f, 0.2577f, 0, 0},
                                        new float[]{0.0361f, 0.0361f, 0.0361f, 0, 0},
                                        new float[]{0, 0, 0, 1, 0},
                                        new float[]{0.38f, 0.38f, 0.38f, 0, 1}};

                    // As the right-hand factor this scales each column by its diagonal entry: the
                    // colour columns by 1, alpha by 0.7 and the last column by 0, since the last
                    // row is all zeros. The product keeps the grey output and cuts alpha to 70%,
                    // so an opaque pixel ends at 0.7.
                    float[][] factorArray = new float[][] {new float[]{1,0,0,0,0},
                                           new float[]{0,1,0,0,0},
                                           new float[]{0,0,1,0,0},
                                           new float[]{0,0,0,0.7f,0},
                                           new float[5]};

                    // Argument order matters here: the product computed is colorArray ×
                    // factorArray.
                    return MultiplyColorMatrix(factorArray, colorArray);
                }
            }

            /// <summary>
            /// Computes matrix2 × matrix1 for two 5×5 arrays: result[i][j] is row i of matrix2
            /// dotted with column j of matrix1. Column j is first copied into a reused buffer, so
            /// each of the five rows is dotted with it without re-indexing matrix1.
            /// </summary>
            private static ColorMatrix MultiplyColorMatrix(float[][] matrix1, float[][] matrix2)
            {
                int matrixSize = 5;
                float[][] result = new float[matrixSize][];
                for(int i = 0; i < matrixSize; i++)
                {
                    result[i] = new float[matrixSize];
                }
                float[] column = new float[matrixSize];
                for(int j = 0; j < matrixSize; j++)
                {
                    for(int k = 0; k < matrixSize; k++)
                    {
                        column[k] = matrix1[k][j];
                    }
                    for(int i = 0; i < matrixSize; i++)
                    {
                        float[] row = matrix2[i];
                        float sum = 0f;
                        for(int k = 0; k < matrixSize; k++)
                        {
                            sum += row[k] * column[k];
                        }
                        result[i][j] = sum;
                    }
                }
                return new ColorMatrix(result);
            }
        }
        #endregion
    }
}
