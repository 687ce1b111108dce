/*
 * Wraps a docked RichTextBox as an append-only message log in which each added piece of text gets
 * its own colour. A right-click menu copies the selection, copies everything or clears the box.
 * AddText can be called from any thread, because both overloads move onto the UI thread with a
 * blocking Invoke before touching the box.
 */
#pragma warning disable 1591
#pragma warning disable 1584
#pragma warning disable 1587

using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using obroTia;

namespace UserUI
{
    /// <summary>
    /// 描述: 信息盒
    /// </summary>
    public class InfoBox : UserControl
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public InfoBox()
        {
            InitializeComponent();
        }
        #endregion

        #region 属性字段
        /// <summary>
        /// 背景颜色
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        public System.Drawing.Color TextBackColor
        {
            get
            {
                // Reads and writes the inner box's colour directly; nothing is stored on this
                // control.
                return rtbInfo.BackColor;
            }
            set
            {
                rtbInfo.BackColor = value;
            }
        }

        #endregion

        #region 方法
        public void AddText(string text, Color fontColor)
        {
            if(this.InvokeRequired)
            {
                // Invoke waits until the UI thread has run the call, so a worker thread calling
                // this is held until the text has been added.
                this.Invoke(new Action<string, Color>(AddText), new object[] { text, fontColor });
            }
            else
            {
                AddText(rtbInfo, text, fontColor);
            }
        }

        private void AddText(RichTextBox ctrl, string text, Color fontColor)
        {
            if(ctrl == null)
                return;
            if(ctrl.InvokeRequired)
            {
                ctrl.Invoke(new Action<RichTextBox, string, Color>(AddText), new object[] { ctrl, text, fontColor });
            }
            else
            {
                // The length before appending marks where the new text starts, and selecting from
                // there colours only the new text. With "abc" present and "de" added, characters 3
                // to 4 are selected and recoloured. The selection then stays on them and the caret
                // is scrolled into view.
                int length = ctrl.TextLength;
                ctrl.AppendText(text);
                ctrl.Select(length, text.Length);
                ctrl.SelectionColor = fontColor;
                ctrl.ScrollToCaret();
            }
        }
        #endregion

        #region 处理菜单单击
        private void tsmi_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            if(tsmi == null)
                return;

            // All three menu items share this handler, so the clicked item is told apart by
            // comparing the sender.
            if(sender.Equals(tsmiCopySelect))
            {
                FileBase.CopyTextToClipboard(rtbInfo.SelectedText);
            }
            else if(sender.Equals(tsmiCopyAll))
            {
                // Copy all selects everything first and leaves it selected afterwards.
                rtbInfo.SelectAll();
                FileBase.CopyTextToClipboard(rtbInfo.SelectedText);
            }
            else if(sender.Equals(tsmiClean))
            {
                // Clearing the text also drops all per-piece colouring.
                rtbInfo.Text = "";
            }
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
        private System.Windows.Forms.RichTextBox rtbInfo;
        private System.Windows.Forms.ContextMenuStrip cmsMain;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopySelect;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopyAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiClean;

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
            this.components = new System.ComponentModel.Container();
            this.rtbInfo = new System.Windows.Forms.RichTextBox();
            this.cmsMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiCopySelect = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCopyAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiClean = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // rtbInfo
            // 
            this.rtbInfo.BackColor = System.Drawing.Color.WhiteSmoke;
            this.rtbInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbInfo.Location = new System.Drawing.Point(0, 0);
            this.rtbInfo.Margin = new System.Windows.Forms.Padding(0);
            this.rtbInfo.Name = "rtbInfo";
            this.rtbInfo.Size = new System.Drawing.Size(303, 251);
            this.rtbInfo.TabIndex = 1;
            this.rtbInfo.Text = "";
            this.rtbInfo.ContextMenuStrip = this.cmsMain;
            // 
            // cmsMain
            // 
            this.cmsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCopySelect,
            this.tsmiCopyAll,
            this.tsmiClean});
            this.cmsMain.Name = "contextMenuStrip1";
            this.cmsMain.Size = new System.Drawing.Size(149, 70);
            // 
            // tsmiCopySelect
            // 
            this.tsmiCopySelect.Name = "tsmiCopySelect";
            this.tsmiCopySelect.Size = new System.Drawing.Size(148, 22);
            this.tsmiCopySelect.Text = "复制所选文本";
            this.tsmiCopySelect.Click += new System.EventHandler(this.tsmi_Click);
            // 
            // tsmiCopyAll
            // 
            this.tsmiCopyAll.Name = "tsmiCopyAll";
            this.tsmiCopyAll.Size = new System.Drawing.Size(148, 22);
            this.tsmiCopyAll.Text = "复制所有文本";
            this.tsmiCopyAll.Click += new System.EventHandler(this.tsmi_Click);
            // 
            // tsmiClean
            // 
            this.tsmiClean.Name = "tsmiClean";
            this.tsmiClean.Size = new System.Drawing.Size(148, 22);
            this.tsmiClean.Text = "清除所有文本";
            this.tsmiClean.Click += new System.EventHandler(this.tsmi_Click);
            // 
            // InfoBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rtbInfo);
            this.Name = "InfoBox";
            this.Size = new System.Drawing.Size(303, 251);
            this.cmsMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
    }
}
