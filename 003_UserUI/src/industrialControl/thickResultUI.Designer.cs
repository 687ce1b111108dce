namespace UserUI.industrialControl
{
    partial class thickResultUI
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

        private void InitializeComponent()
        {
            this.gpbSiteName = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.labThick = new System.Windows.Forms.Label();
            this.btnThick = new ColorfulButton();
            this.txtThick = new uTextBox();
            this.gpbSiteName.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpbSiteName
            // 
            this.gpbSiteName.Controls.Add(this.tableLayoutPanel2);
            this.gpbSiteName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gpbSiteName.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.gpbSiteName.Location = new System.Drawing.Point(0, 0);
            this.gpbSiteName.Name = "gpbSiteName";
            this.gpbSiteName.Size = new System.Drawing.Size(167, 185);
            this.gpbSiteName.TabIndex = 2;
            this.gpbSiteName.TabStop = false;
            this.gpbSiteName.Text = "PPG工位A";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 1;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.btnThick, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.labThick, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.txtThick, 0, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 22);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 3;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(161, 160);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // labThick
            // 
            this.labThick.AutoSize = true;
            this.labThick.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labThick.Font = new System.Drawing.Font("Arial Black", 24F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.labThick.ForeColor = System.Drawing.Color.Blue;
            this.labThick.Location = new System.Drawing.Point(3, 0);
            this.labThick.Name = "labThick";
            this.labThick.Size = new System.Drawing.Size(155, 45);
            this.labThick.TabIndex = 3;
            this.labThick.Text = "WAIT";
            this.labThick.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnThick
            // 
            this.btnThick.ColorBorder = System.Drawing.Color.Gray;
            this.btnThick.ColorButtonEnd = System.Drawing.Color.LightGray;
            this.btnThick.ColorButtonStart = System.Drawing.Color.Gainsboro;
            this.btnThick.ColorFocused = System.Drawing.Color.DodgerBlue;
            this.btnThick.ColorMode = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.btnThick.ColorMouseDownEnd = System.Drawing.Color.SandyBrown;
            this.btnThick.ColorMouseDownStart = System.Drawing.Color.NavajoWhite;
            this.btnThick.ColorMouseEnterEnd = System.Drawing.Color.LightYellow;
            this.btnThick.ColorMouseEnterStart = System.Drawing.Color.NavajoWhite;
            this.btnThick.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnThick.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnThick.Location = new System.Drawing.Point(3, 48);
            this.btnThick.Name = "btnThick";
            this.btnThick.Size = new System.Drawing.Size(155, 42);
            this.btnThick.TabIndex = 1;
            this.btnThick.Text = "条码：";
            this.btnThick.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnThick.UseVisualStyleBackColor = true;
            // 
            // txtThick
            // 
            this.txtThick.DefaultFont = null;
            this.txtThick.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtThick.Location = new System.Drawing.Point(3, 96);
            this.txtThick.Name = "txtThick";
            this.txtThick.Size = new System.Drawing.Size(155, 61);
            this.txtThick.TabIndex = 4;
            this.txtThick.Text = "";
            // 
            // thickResultUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gpbSiteName);
            this.Name = "thickResultUI";
            this.Size = new System.Drawing.Size(167, 185);
            this.gpbSiteName.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gpbSiteName;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private ColorfulButton btnThick;
        private System.Windows.Forms.Label labThick;
        private uTextBox txtThick;
    }
}
