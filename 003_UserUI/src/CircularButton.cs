/*
 * A Windows Forms button that paints itself as an anti-aliased elliptical gradient with a border
 * and centered or aligned caption text. The two current-color fields are the state shared between
 * the mouse overrides and the paint handler. Each mouse override loads one color pair into them
 * and invalidates the control, and the Paint handler fills the ellipse with whatever pair is
 * current at that moment. Setting the idle colors or the gradient mode calls OnMouseLeave(null),
 * which reloads the idle pair and queues a repaint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;

namespace UserUI
{
    /// <summary>
    /// The Circular Button is a customizable button that has a variable background color
    /// depending on the hover state of the button. These colors can be changed in the designer
    /// or within code.
    /// </summary>

    public class CircularButton : System.Windows.Forms.Button
    {
        /// <summary>
        /// The gradient pair used by the next paint. The constructor and the four mouse overrides
        /// set it, and Button_OnPaint reads it.
        /// </summary>
        Color m_ColorCurrentStart;
        Color m_ColorCurrentEnd;

        #region 成员属性

        /// <summary>
        /// 颜色的渐变模式
        /// 默认为 ForwardDiagonal
        /// </summary>
        [Category("Appearance"), Description("颜色的渐变模式")]
        public LinearGradientMode ColorMode
        {
            get { return _ColorMode; }
            // Calling OnMouseLeave(null) copies the idle colors back into the current pair and
            // invalidates, so the change shows at once. It also passes the null argument on to the
            // base handler.
            set { _ColorMode = value; OnMouseLeave(null); }
        }
        LinearGradientMode _ColorMode = LinearGradientMode.ForwardDiagonal;

        /// <summary>
        /// 按钮颜色起始颜色
        /// 默认为 DodgerBlue
        /// </summary>
        [Category("Appearance"), Description("按钮主体渐变起始色")]
        public Color ColorButtonStart
        {
            get { return _ColorButtonStart; }
            set { _ColorButtonStart = value; OnMouseLeave(null); }
        }
        Color _ColorButtonStart = Color.DodgerBlue;

        /// <summary>
        /// 按钮主体渐变结束色
        /// 默认为 Aquamarine
        /// </summary>
        [Category("Appearance"), Description("按钮主体渐变结束色")]
        public Color ColorButtonEnd
        {
            get { return _ColorButtonEnd; }
            set { _ColorButtonEnd = value; OnMouseLeave(null); }
        }
        Color _ColorButtonEnd = Color.Aquamarine;

        /// <summary>
        /// 进入按钮区域后的渐变起始色
        /// 默认为 NavajoWhite
        /// </summary>
        [Category("Appearance"), Description("进入按钮区域后的渐变起始色")]
        public Color ColorMouseEnterStart
        {
            get { return _ColorMouseEnterStart; }
            // No repaint happens here. The new hover colors are only used on the next mouse enter
            // or mouse up.
            set { _ColorMouseEnterStart = value; }
        }
        Color _ColorMouseEnterStart = Color.NavajoWhite;

        /// <summary>
        /// 进入按钮区域后的渐变结束色
        /// 默认为 LightYellow
        /// </summary>
        [Category("Appearance"), Description("进入按钮区域后的渐变结束色")]
        public Color ColorMouseEnterEnd
        {
            get { return _ColorMouseEnterEnd; }
            set { _ColorMouseEnterEnd = value; }
        }
        Color _ColorMouseEnterEnd = Color.LightYellow;

        /// <summary>
        /// 按钮按下后的渐变起始色
        /// 默认为 ForestGreen
        /// </summary>
        [Category("Appearance"), Description("按钮按下后的渐变起始色")]
        public Color ColorMouseDownStart
        {
            get { return _ColorMouseDownStart; }
            // Like the hover colors, this only takes effect on the next mouse down.
            set { _ColorMouseDownStart = value; }
        }
        Color _ColorMouseDownStart = Color.ForestGreen;

        /// <summary>
        /// 按钮按下后的渐变结束色
        /// 默认为 PaleGreen
        /// </summary>
        [Category("Appearance"), Description("按钮按下后的渐变结束色")]
        public Color ColorMouseDownEnd
        {
            get { return _ColorMouseDownEnd; }
            set { _ColorMouseDownEnd = value; }
        }
        Color _ColorMouseDownEnd = Color.PaleGreen;

        /// <summary>
        /// 按钮边框的颜色
        /// 默认为 DeepSkyBlue
        /// </summary>
        [Category("Appearance"), Description("按钮边框的颜色")]
        public Color ColorBorder
        {
            get { return _ColorBorder; }
            // Not invalidated on change. The paint handler reads it whenever the control is next
            // repainted and it has no focus.
            set { _ColorBorder = value; }
        }
        Color _ColorBorder = Color.DeepSkyBlue;

        /// <summary>
        /// 按钮有输入焦点后边框的颜色
        /// 默认为 DarkGreen
        /// </summary>
        [Category("Appearance"), Description("按钮有输入焦点后边框的颜色")]
        public Color ColorFocused
        {
            get { return _ColorFocused; }
            set { _ColorFocused = value; }
        }
        Color _ColorFocused = Color.DarkGreen;

        /// <summary>
        /// When true, the paint handler draws a circle sized to the shorter side and centered. When
        /// false, the ellipse stretches to fill the whole control.
        /// </summary>
        [Category("Appearance"), Description("是否保持按钮圆形")]
        public bool RetainCircleEnable { get; set; }

        #endregion

        public CircularButton()
        {
            // Field initializers have already run by this point, so the color properties return
            // their defaults (DodgerBlue and so on).
            this.Size = new Size(60, 60);
            this.Font = new Font("微软雅黑", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));

            // Seeds the current pair with the idle colors so that the first paint, before any
            // mouse event, uses the idle gradient.
            m_ColorCurrentStart = ColorButtonStart;
            m_ColorCurrentEnd = ColorButtonEnd;
            RetainCircleEnable = true;

            // Drawing is hooked to the Paint event rather than an OnPaint override, so it runs
            // when the base painting raises Paint.
            this.Paint += new PaintEventHandler(Button_OnPaint);
        }

        private void Button_OnPaint(object sender, PaintEventArgs e)
        {
            // Controls of 4 pixels or less in either dimension are skipped. Otherwise the
            // background is repainted first, which covers the base drawing before the ellipse goes
            // on top.
            if (this.Width > 4 && this.Height > 4)
            {
                //绘制背景及父级容器上的图片
                base.OnPaintBackground(e);

                Graphics g = e.Graphics;
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

                int left = 0;
                int top = 0;
                // One pixel is subtracted because an ellipse outline drawn on a rectangle of width
                // W reaches pixel W. Without it, the right and bottom edges would be clipped.
                int width = this.Width - 1;
                int height = this.Height - 1;

                //保持按钮圆形
                if (RetainCircleEnable)
                {
                    // For a 100x60 control, width and height start as 99 and 59 and both become
                    // 59. Then left = (100-59)/2 = 20 and top = (60-59)/2 = 0.
                    width = width < height ? width : height;
                    height = width;
                    left = (this.Width - width) / 2;
                    top = (this.Height - height) / 2;
                }

                Rectangle rectangle = new Rectangle(left, top, width, height);

                // The gradient spans the drawing rectangle from the current start color to the
                // current end color, in the direction set by ColorMode.
                Brush brush = new LinearGradientBrush(rectangle, m_ColorCurrentStart, m_ColorCurrentEnd, ColorMode);
                g.FillEllipse(brush, rectangle);
                brush.Dispose();

                // A focused button gets a 2-pixel border in ColorFocused. Otherwise the border is
                // 1 pixel in ColorBorder.
                using (Pen pen = new Pen(this.Focused ? ColorFocused : ColorBorder, this.Focused ? 2 : 1))
                {
                    pen.DashStyle = DashStyle.Solid;
                    g.DrawEllipse(pen, rectangle);
                }

                //绘制按钮标题
                StringFormat stringFormat = new StringFormat();
                this.SetTextAlign(stringFormat);
                // With Show, an ampersand in Text underlines the following character instead of
                // being printed.
                stringFormat.HotkeyPrefix = HotkeyPrefix.Show;
                using (Brush textBrush = new SolidBrush(this.ForeColor))
                {
                    if (rectangle.Width > 4 && rectangle.Height > 2)
                    {
                        // Shrinks the text box by 4 pixels on each side horizontally and 2
                        // vertically, so a 59x59 circle gives a 51x55 area for the caption.
                        rectangle.Inflate(-4, -2);
                        // A disabled button always draws its text in gray, whatever ForeColor is
                        // set to.
                        g.DrawString(this.Text, this.Font, this.Enabled ? textBrush : Brushes.Gray, rectangle, stringFormat);
                    }
                }
                stringFormat.Dispose();
            }
        }

        /// <summary>
        /// 鼠标进入按钮表面
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            // Loads the hover pair. Invalidate only queues a repaint, which then reads these
            // fields.
            m_ColorCurrentStart = ColorMouseEnterStart;
            m_ColorCurrentEnd = ColorMouseEnterEnd;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        /// <summary>
        /// 鼠标离开按钮表面
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            m_ColorCurrentStart = ColorButtonStart;
            m_ColorCurrentEnd = ColorButtonEnd;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        /// <summary>
        /// 按钮按下
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            // The pressed colors are applied and the repaint queued even when the argument is
            // null. Only the base call is skipped in that case.
            m_ColorCurrentStart = ColorMouseDownStart;
            m_ColorCurrentEnd = ColorMouseDownEnd;
            this.Invalidate();
            if (mevent == null) 
                return;
            base.OnMouseDown(mevent);
        }

        /// <summary>
        /// 按钮抬起
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            // Releasing the button returns to the hover pair, not the idle pair. The idle pair
            // comes back only through OnMouseLeave.
            m_ColorCurrentStart = ColorMouseEnterStart;
            m_ColorCurrentEnd = ColorMouseEnterEnd;
            this.Invalidate();
            if (mevent == null) 
                return;
            base.OnMouseUp(mevent);
        }

        #region private

        private void SetTextAlign(StringFormat format)
        {
            // Maps the ContentAlignment name by substring search. For example, "TopRight" matches
            // "Right", giving Far, and "Top", giving Near. For "MiddleCenter", both alignments
            // become Center.
            string content = this.TextAlign.ToString("G");
            if (content.IndexOf("Right") >= 0)
            {
                format.Alignment = StringAlignment.Far;
            }
            else if (content.IndexOf("Center") >= 0)
            {
                format.Alignment = StringAlignment.Center;
            }
            else if (content.IndexOf("Left") >= 0)
            {
                format.Alignment = StringAlignment.Near;
            }

            if (content.IndexOf("Bottom") >= 0)
            {
                format.LineAlignment = StringAlignment.Far;
            }
            else if (content.IndexOf("Middle") >= 0)
            {
                format.LineAlignment = StringAlignment.Center;
            }
            else if (content.IndexOf("Top") >= 0)
            {
                format.LineAlignment = StringAlignment.Near;
            }
        }
        #endregion

        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the components container, if one was created, only on an explicit dispose, then
        /// lets the base button release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
