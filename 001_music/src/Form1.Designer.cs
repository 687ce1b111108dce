namespace music
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.btnGetMusicList = new System.Windows.Forms.Button();
            this.tbSearchtxt = new System.Windows.Forms.TextBox();
            this.clbMusicList = new System.Windows.Forms.CheckedListBox();
            this.tbMusicDownPath = new System.Windows.Forms.TextBox();
            this.btnDownSelectMusic = new System.Windows.Forms.Button();
            this.picMusicImg = new System.Windows.Forms.PictureBox();
            this.rtblyrics = new System.Windows.Forms.RichTextBox();
            this.axWindowsMediaPlayer1 = new AxWMPLib.AxWindowsMediaPlayer();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picMusicImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnGetMusicList
            // 
            this.btnGetMusicList.Location = new System.Drawing.Point(242, 13);
            this.btnGetMusicList.Name = "btnGetMusicList";
            this.btnGetMusicList.Size = new System.Drawing.Size(75, 23);
            this.btnGetMusicList.TabIndex = 0;
            this.btnGetMusicList.Text = "获取列表";
            this.btnGetMusicList.UseVisualStyleBackColor = true;
            this.btnGetMusicList.Click += new System.EventHandler(this.btnGetMusicList_Click);
            // 
            // tbSearchtxt
            // 
            this.tbSearchtxt.Location = new System.Drawing.Point(13, 13);
            this.tbSearchtxt.Name = "tbSearchtxt";
            this.tbSearchtxt.Size = new System.Drawing.Size(223, 21);
            this.tbSearchtxt.TabIndex = 1;
            // 
            // clbMusicList
            // 
            this.clbMusicList.FormattingEnabled = true;
            this.clbMusicList.Location = new System.Drawing.Point(12, 67);
            this.clbMusicList.Name = "clbMusicList";
            this.clbMusicList.Size = new System.Drawing.Size(304, 372);
            this.clbMusicList.TabIndex = 2;
            this.clbMusicList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.clbMusicList_MouseClick);
            // 
            // tbMusicDownPath
            // 
            this.tbMusicDownPath.Location = new System.Drawing.Point(13, 40);
            this.tbMusicDownPath.Name = "tbMusicDownPath";
            this.tbMusicDownPath.Size = new System.Drawing.Size(223, 21);
            this.tbMusicDownPath.TabIndex = 1;
            // 
            // btnDownSelectMusic
            // 
            this.btnDownSelectMusic.Location = new System.Drawing.Point(242, 38);
            this.btnDownSelectMusic.Name = "btnDownSelectMusic";
            this.btnDownSelectMusic.Size = new System.Drawing.Size(75, 23);
            this.btnDownSelectMusic.TabIndex = 0;
            this.btnDownSelectMusic.Text = "下载歌曲";
            this.btnDownSelectMusic.UseVisualStyleBackColor = true;
            this.btnDownSelectMusic.Click += new System.EventHandler(this.btnDownSelectMusic_Click);
            // 
            // picMusicImg
            // 
            this.picMusicImg.Location = new System.Drawing.Point(343, 12);
            this.picMusicImg.Name = "picMusicImg";
            this.picMusicImg.Size = new System.Drawing.Size(125, 86);
            this.picMusicImg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picMusicImg.TabIndex = 3;
            this.picMusicImg.TabStop = false;
            // 
            // rtblyrics
            // 
            this.rtblyrics.BackColor = System.Drawing.Color.WhiteSmoke;
            this.rtblyrics.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtblyrics.Location = new System.Drawing.Point(332, 105);
            this.rtblyrics.Name = "rtblyrics";
            this.rtblyrics.Size = new System.Drawing.Size(253, 292);
            this.rtblyrics.TabIndex = 4;
            this.rtblyrics.Text = "";
            // 
            // axWindowsMediaPlayer1
            // 
            this.axWindowsMediaPlayer1.Enabled = true;
            this.axWindowsMediaPlayer1.Location = new System.Drawing.Point(332, 403);
            this.axWindowsMediaPlayer1.Name = "axWindowsMediaPlayer1";
            this.axWindowsMediaPlayer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axWindowsMediaPlayer1.OcxState")));
            this.axWindowsMediaPlayer1.Size = new System.Drawing.Size(253, 32);
            this.axWindowsMediaPlayer1.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(487, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 12);
            this.label1.TabIndex = 6;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(597, 447);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.axWindowsMediaPlayer1);
            this.Controls.Add(this.rtblyrics);
            this.Controls.Add(this.picMusicImg);
            this.Controls.Add(this.clbMusicList);
            this.Controls.Add(this.tbMusicDownPath);
            this.Controls.Add(this.tbSearchtxt);
            this.Controls.Add(this.btnDownSelectMusic);
            this.Controls.Add(this.btnGetMusicList);
            this.Name = "Form1";
            this.Text = "music";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picMusicImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.axWindowsMediaPlayer1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnGetMusicList;
        private System.Windows.Forms.TextBox tbSearchtxt;
        private System.Windows.Forms.CheckedListBox clbMusicList;
        private System.Windows.Forms.TextBox tbMusicDownPath;
        private System.Windows.Forms.Button btnDownSelectMusic;
        private System.Windows.Forms.PictureBox picMusicImg;
        private System.Windows.Forms.RichTextBox rtblyrics;
        private AxWMPLib.AxWindowsMediaPlayer axWindowsMediaPlayer1;
        private System.Windows.Forms.Label label1;
    }
}
