/*
 * Puts a ColorfulButton and a Signal lamp side by side in a one-row table, with the button taking
 * about 73% of the width and the lamp the rest. The control keeps none of its own state. IsOn,
 * Text and SignalText read and write the two children, and the button's Click is passed on as
 * UI_Click with this control as the sender.
 */
#pragma warning disable 1591
#pragma warning disable 1584
#pragma warning disable 1587

using System;
using System.Windows.Forms;
using System.ComponentModel;
using obroTia;

namespace UserUI
{
    /// <summary>
    /// 描述: 指示灯按钮
    /// </summary>
    public class SignalButton : UserControl
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public SignalButton()
		{
            InitializeComponent();
        }
        #endregion

        #region 对外属性
        /// <summary>
        /// 指示灯是否点亮
        /// </summary>
        [Category("Appearance"), Description("指示信号是否打开")]
        public bool IsOn
        {
            // Goes straight to the lamp, whose setter repaints it in the on or off colours.
            get { return sbtnIndicate.IsOn; }
            set { sbtnIndicate.IsOn = value; }
        }

        /// <summary>
        /// 按钮上的文本
        /// </summary>
        [
        EditorBrowsable(EditorBrowsableState.Always),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        Category("Appearance"),
        Description("按钮上显示的文本"),
        Browsable(true)
        ]
        public override string Text
        {
            // Overriding Text means callers and the designer see the inner button's text instead
            // of this control's own. Both directions go through uiHelper, and the attributes keep
            // the property visible and serialised in the designer.
            get { return uiHelper.GetTextString(this.cbtnName); }
            set { uiHelper.SetTextString(this.cbtnName, value); }
        }

        /// <summary>
        /// 信号灯上的文本
        /// </summary>
        [
        Category("Appearance"), Description("圆形信号灯上显示的文本")
        ]
        public string SignalText
        {
            // Uses the same pattern for the lamp's text.
            get { return uiHelper.GetTextString(this.sbtnIndicate); }
            set { uiHelper.SetTextString(this.sbtnIndicate, value); }
        }
        #endregion

        #region 对外的事件
        /// <summary>
        /// 当按钮被点击时发生事件
        /// </summary>
        public event EventHandler UI_Click;
        #endregion

        #region 按钮的单击事件
        /// <summary>
        /// 按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbtnName_Click(object sender, EventArgs e)
        {
            // The handlers run in turn on the UI thread, as the click does.
            if(this.UI_Click != null)
                this.UI_Click(this, e);
        }
        #endregion
        #region 释放资源
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #region 组件设计器生成的代码
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Both children are created and configured in InitializeComponent, which sets IsOn to
        /// true, so the lamp starts lit.
        /// </summary>
        private ColorfulButton cbtnName;
        private Signal sbtnIndicate;

		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;


        /// <summary> 
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.cbtnName = new UserUI.ColorfulButton();
            this.sbtnIndicate = new UserUI.Signal();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 73.1132F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26.88679F));
            this.tableLayoutPanel1.Controls.Add(this.cbtnName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.sbtnIndicate, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(212, 44);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // cbtnName
            // 
            this.cbtnName.ColorBorder = System.Drawing.Color.Gray;
            this.cbtnName.ColorButtonEnd = System.Drawing.Color.LightGray;
            this.cbtnName.ColorButtonStart = System.Drawing.Color.Gainsboro;
            this.cbtnName.ColorFocused = System.Drawing.Color.DodgerBlue;
            this.cbtnName.ColorMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.cbtnName.ColorMouseDownEnd = System.Drawing.Color.SandyBrown;
            this.cbtnName.ColorMouseDownStart = System.Drawing.Color.NavajoWhite;
            this.cbtnName.ColorMouseEnterEnd = System.Drawing.Color.LightYellow;
            this.cbtnName.ColorMouseEnterStart = System.Drawing.Color.NavajoWhite;
            this.cbtnName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbtnName.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbtnName.Location = new System.Drawing.Point(3, 3);
            this.cbtnName.Name = "cbtnName";
            this.cbtnName.Size = new System.Drawing.Size(149, 38);
            this.cbtnName.TabIndex = 0;
            this.cbtnName.Text = "SignalButtonText";
            this.cbtnName.UseVisualStyleBackColor = true;
            this.cbtnName.Click += new System.EventHandler(this.cbtnName_Click);
            // 
            // sbtnIndicate
            // 
            this.sbtnIndicate.ColorMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.sbtnIndicate.ColorOffEnd = System.Drawing.Color.Red;
            this.sbtnIndicate.ColorOffStart = System.Drawing.Color.DarkRed;
            this.sbtnIndicate.ColorOnEnd = System.Drawing.Color.DarkGreen;
            this.sbtnIndicate.ColorOnStart = System.Drawing.Color.LimeGreen;
            this.sbtnIndicate.Font = new System.Drawing.Font("微软雅黑", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sbtnIndicate.IsOn = true;
            this.sbtnIndicate.IsRectangle = false;
            this.sbtnIndicate.Location = new System.Drawing.Point(158, 3);
            this.sbtnIndicate.Name = "sbtnIndicate";
            this.sbtnIndicate.Size = new System.Drawing.Size(51, 38);
            this.sbtnIndicate.TabIndex = 1;
            this.sbtnIndicate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SignalButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SignalButton";
            this.Size = new System.Drawing.Size(212, 44);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
    }
}
