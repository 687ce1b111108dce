/*
 * Paints an indicator lamp: either a gradient-filled circle, the largest that fits and centred, or
 * a rectangle of the control's full size, with Text drawn on top. IsOn chooses between an on
 * colour pair and an off colour pair, which is copied into the current pair that the Paint handler
 * reads. Each colour, mode or alignment setter goes through UpdateSignal, so the current pair is
 * re-copied from the state and the control repaints. The control does all of its own painting,
 * with double buffering and support for a transparent BackColor.
 */
#pragma warning disable 1591
#pragma warning disable 1584
#pragma warning disable 1587

using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace UserUI
{
    /// <summary>
    /// 描述: 信号灯
    /// </summary>
    public class Signal : Control
    {
        #region 默认值
        /// <summary>
        /// 默认颜色渐变样式
        /// </summary>
        LinearGradientMode _ColorMode = LinearGradientMode.ForwardDiagonal;
        /// <summary>
        /// on状态默认起始颜色
        /// </summary>
        Color _ColorOnStart = Color.LimeGreen;
        /// <summary>
        /// on状态默认结束颜色
        /// </summary>
        Color _ColorOnEnd = Color.DarkGreen;
        /// <summary>
        /// off状态默认起始颜色
        /// </summary>
        Color _ColorOffStart = Color.DarkRed;
        /// <summary>
        /// off状态默认结束颜色
        /// </summary>
        Color _ColorOffEnd = Color.Red;
        /// <summary>
        /// 按钮上的文字默认对齐方式
        /// </summary>
        ContentAlignment _TextAlign = ContentAlignment.MiddleCenter;
        /// <summary>
        /// 默认开启
        /// </summary>
        bool _IsOn = true;
        /// <summary>
        /// 是否是矩形，默认圆形
        /// </summary>
        bool _IsRectangle = false;
        #endregion

        #region 属性
        /// <summary>
        /// 颜色渐变样式
        /// </summary>
        [Category("Appearance"), Description("颜色的渐变模式")]
        public LinearGradientMode ColorMode
        {
            get { return _ColorMode; }
            // Each setter stores the value and then calls UpdateSignal, which re-selects the pair
            // for the present IsOn and invalidates. Changing an off colour while the lamp is on
            // repaints but shows no change until IsOn becomes false.
            set { _ColorMode = value; UpdateSignal(); }
        }
        /// <summary>
        /// on状态下的起始颜色
        /// </summary>
        [Category("Appearance"), Description("打开时渐变起始色")]
        public Color ColorOnStart
        {
            get { return _ColorOnStart; }
            set { _ColorOnStart = value; UpdateSignal(); }
        }
        /// <summary>
        /// on状态下的结束颜色
        /// </summary>
        [Category("Appearance"), Description("打开时渐变结束色")]
        public Color ColorOnEnd
        {
            get { return _ColorOnEnd; }
            set { _ColorOnEnd = value; UpdateSignal(); }
        }
        /// <summary>
        /// off状态下的起始颜色
        /// </summary>
        [Category("Appearance"), Description("关闭时渐变起始色")]
        public Color ColorOffStart
        {
            get { return _ColorOffStart; }
            set { _ColorOffStart = value; UpdateSignal(); }
        }
        /// <summary>
        /// off状态下的结束颜色
        /// </summary>
        [Category("Appearance"), Description("关闭时渐变结束色")]
        public Color ColorOffEnd
        {
            get { return _ColorOffEnd; }
            set { _ColorOffEnd = value; UpdateSignal(); }
        }
        /// <summary>
        /// 按钮上的文字的对齐方式
        /// </summary>
        [Localizable(true), Category("Appearance"), Description("按钮控件上的文本对齐方式")]
        public ContentAlignment TextAlign
        {
            get { return _TextAlign; }
            set { _TextAlign = value; UpdateSignal(); }
        }
        /// <summary>
        /// 信号是否开启
        /// </summary>
        [Category("Appearance"), Description("信号是否打开")]
        public bool IsOn
        {
            get { return _IsOn; }
            set
            {
                // Uses the same branching as UpdateSignal. The value is stored first so that the
                // pair matches the new state.
                _IsOn = value;
                if(_IsOn)
                {
                    this.SetOnColor();
                }
                else
                {
                    this.SetOffColor();
                }
            }
        }
        /// <summary>
        /// 信号是否是矩形
        /// </summary>
        [Category("Appearance"), Description("是否是矩形")]
        public bool IsRectangle
        {
            get { return _IsRectangle; }
            // Shape only affects layout in the paint handler, so no colour pair needs updating.
            set { _IsRectangle = value; Invalidate(); }
        }
        #endregion

        /// <summary>
        /// The colour pair the paint handler fills with. It starts as the on pair because _IsOn
        /// starts true, and SetOnColor and SetOffColor keep it in step with IsOn.
        /// </summary>
        private Color m_ColorCurrentStart;
        private Color m_ColorCurrentEnd;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Signal()
        {
            // UserPaint and AllPaintingInWmPaint make the control do all its drawing in the paint
            // message. OptimizedDoubleBuffer draws into an off-screen buffer first to avoid
            // flicker. ResizeRedraw repaints the whole control after each resize, so the circle is
            // re-centred. SupportsTransparentBackColor allows BackColor to be a transparent
            // colour.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);//透明支持
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);// 双缓冲
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);// 禁止擦除背景.
            SetStyle(ControlStyles.ResizeRedraw, true);// 大小拉伸重绘
            SetStyle(ControlStyles.UserPaint, true);// 重绘

            this.Font = new System.Drawing.Font("微软雅黑", 8, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.Size = new Size(60, 60);
            m_ColorCurrentStart = this.ColorOnStart;
            m_ColorCurrentEnd = this.ColorOnEnd;

            this.Paint += new PaintEventHandler(Signal_OnPaint);
        }
        #endregion


        /// <summary>
        /// 绘制控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Signal_OnPaint(object sender, PaintEventArgs e)
        {
            // A control 4 pixels or less in either direction draws nothing, not even the
            // background.
            if(this.Width <= 4 || this.Height <= 4)
                return;
            // 绘制背景
            this.OnPaintBackground(e);

            // With AllPaintingInWmPaint set, the background must be painted explicitly, as the
            // line above does. That call lets a transparent BackColor show through around the
            // circle.
            Graphics panelGraphic = e.Graphics;
            panelGraphic.InterpolationMode = InterpolationMode.HighQualityBicubic;
            panelGraphic.SmoothingMode = SmoothingMode.AntiAlias;
            panelGraphic.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            int startX = 0;
            int startY = 0;
            int panelWidth = this.Width - 1;
            int panelHeight = this.Height - 1;
            if(!this.IsRectangle)
            {
                // In circle mode both sides become the shorter one, so the ellipse is round. A
                // 60×40 control gives 59 and 39, so a 39×39 square; startX = (60-39)/2 = 10 and
                // startY = (40-39)/2 = 0 place it at (10,0). In rectangle mode the sides stay at
                // Width-1 and Height-1, and both offsets are 0 because (n-(n-1))/2 is 0 in integer
                // division.
                panelWidth = panelWidth < panelHeight ? panelWidth : panelHeight;
                panelHeight = panelWidth;
            }
            startX = (this.Width - panelWidth) / 2;
            startY = (this.Height - panelHeight) / 2;
            Rectangle panelRect = new Rectangle(startX, startY, panelWidth, panelHeight);

            // 设置背景
            Brush gradientBrush = new LinearGradientBrush(panelRect, m_ColorCurrentStart, m_ColorCurrentEnd, this.ColorMode);
            // The brush spans panelRect, so the gradient runs corner to corner across the drawn
            // shape rather than across the whole control.
            if(IsRectangle)
            {
                panelGraphic.FillRectangle(gradientBrush, panelRect);
            }
            else
            {
                panelGraphic.FillEllipse(gradientBrush, panelRect);
            }
            gradientBrush.Dispose();

            // 处理文本显示方式对齐
            StringFormat format = new StringFormat();
            this.SetTextAlign(format);
            format.HotkeyPrefix = HotkeyPrefix.Show;

            // 绘制文本
            using(Brush foreBrush = new SolidBrush(this.ForeColor))
            {
                if(panelRect.Width > 4 && panelRect.Height > 2)
                {
                    // The text area is the shape's box inset 4 pixels left and right and 2 pixels
                    // top and bottom. For a circle the corners of this box lie outside the circle,
                    // so long text can run onto the background.
                    panelRect.Inflate(-4, -2);
                    panelGraphic.DrawString(this.Text, this.Font, this.Enabled ? foreBrush : Brushes.Gray, panelRect, format);
                }
            }
            format.Dispose();
        }

        // 文本格式化，输出字符对齐的格式信息
        private void SetTextAlign(StringFormat format)
        {
            // Maps the alignment name as in ColorfulButton: a horizontal word, then a vertical
            // word. With no match StringFormat keeps its defaults.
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


        // 信号灯置为Off状态
        private void SetOffColor()
        {
            // Only swaps the pair and invalidates; IsOn itself is not changed here.
            m_ColorCurrentStart = this.ColorOffStart;
            m_ColorCurrentEnd = this.ColorOffEnd;
            Invalidate();
        }

        // 信号灯置为on状态
        private void SetOnColor()
        {
            m_ColorCurrentStart = this.ColorOnStart;
            m_ColorCurrentEnd = this.ColorOnEnd;
            Invalidate();
        }

        // 更新信号灯
        private void UpdateSignal()
        {
            if(IsOn)
            {
                this.SetOnColor();
            }
            else
            {
                this.SetOffColor();
            }
        }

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
    }
}
