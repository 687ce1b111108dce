/*
 * Shows a modal dialog with one text box and returns what the user typed. The static ShowInputBox
 * builds a private instance and applies the title, password mask, default text and help text. It
 * then blocks on ShowDialog and reads txtData before disposing the form. The key handler on
 * txtData decides the result: Enter closes with the text as it is, and Esc clears it first, so a
 * caller sees an empty string on cancel.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace UserUI.Dialog
{
    /// <summary>
    /// 输入框
    /// </summary>
    public class InputBox : Form
    {
        public TextBox txtData;
        private Label lblInfo;
        private Label label1;
        private Container components = null;

        /// <summary>
        /// The constructor is private, so ShowInputBox is the only way to open this dialog from
        /// outside the class.
        /// </summary>
        private InputBox()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            txtData = new TextBox();
            lblInfo = new Label();
            label1 = new Label();
            SuspendLayout();
            //
            //txtData
            //
            txtData.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            txtData.Location = new System.Drawing.Point(12, 44);
            txtData.Name = "txtData";
            txtData.Size = new System.Drawing.Size(317, 23);
            txtData.TabIndex = 0;
            txtData.KeyDown += new KeyEventHandler(txtData_KeyDown);
            //
            //lblInfo
            //
            lblInfo.BackColor = System.Drawing.SystemColors.Info;
            lblInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            lblInfo.FlatStyle = System.Windows.Forms.FlatStyle.System;
            lblInfo.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(134)));
            lblInfo.ForeColor = System.Drawing.Color.Gray;
            lblInfo.Location = new System.Drawing.Point(12, 81);
            lblInfo.Name = "lblInfo";
            lblInfo.Size = new System.Drawing.Size(317, 16);
            lblInfo.TabIndex = 1;
            lblInfo.Text = "[Enter]确认 | [Esc]取消";
            //
            //label1
            //
            label1.Location = new System.Drawing.Point(12, 3);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(317, 38);
            label1.TabIndex = 2;
            label1.Text = "label1";
            //
            //InputBox
            //
            AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            ClientSize = new System.Drawing.Size(344, 106);
            ControlBox = false;
            Controls.Add(label1);
            Controls.Add(lblInfo);
            Controls.Add(txtData);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Name = "InputBox";
            Text = "InputBox";
            Load += new System.EventHandler(InputBox_Load);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Enter closes the form and ShowInputBox returns whatever txtData holds; Esc empties
        /// txtData first, so a cancel returns an empty string.
        /// </summary>
        private void txtData_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Close();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                txtData.Text = String.Empty;
                Close();
            }
        }

        public static string ShowInputBox(string Title, string defaultValue, string helpTxt,bool isPassword)
        {

            InputBox box = new InputBox();
            box.Text = Title;
            if (isPassword) box.txtData.PasswordChar = '*';

            // A blank or whitespace-only default is skipped, and so is blank help text, which
            // leaves label1 with its designer text; a null argument throws at Trim.
            if (defaultValue.Trim() != String.Empty)
            {
                box.txtData.Text = defaultValue;
            }

            if (helpTxt.Trim() != String.Empty)
            {
                box.label1.Text = helpTxt;
            }
            box.ShowDialog();
            // The text is read after ShowDialog returns and before Dispose, while the text box
            // still exists.
            string text = box.txtData.Text;
            box.Dispose();
            return text;
        }

        private void InputBox_Load(object sender, System.EventArgs e)
        {
            this.Icon = ResourceIco.Allegro;
        }
    }
}
