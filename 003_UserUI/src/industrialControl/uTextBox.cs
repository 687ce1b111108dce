/*
 * A RichTextBox that can be appended to or overwritten from any thread, applying a colour and an
 * optional font to the new text. Each public Append or SetText overload binds a private pAppend or
 * pSetText to a matching delegate and starts it with BeginInvoke. The call returns at once, and
 * the work runs on a thread-pool thread. There the private method sees InvokeRequired and calls
 * itself again through Invoke on the control's UI thread, which adds the text, selects just that
 * span to style it, and scrolls to the end. Each BeginInvoke runs on its own, so the order of the
 * calls does not fix the order in which the updates land.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace UserUI.industrialControl
{
    /// <summary>
    /// 可更新内容的文本框
    /// </summary>
    public partial class uTextBox : RichTextBox
    {
        /// <summary>
        /// This is the colour that pAppend(string) and pSetText(string) apply, because those
        /// overloads take no colour argument.
        /// </summary>
        [Browsable(true)]
        public Color DefaultColor = Color.Green;   // 默认字体颜色
        public uTextBox()
        {
            // InitializeComponent only creates the components container, and it runs only when
            // OperatorControl.Config is true.
            if (OperatorControl.Config) {
                InitializeComponent();
            }
        }

        /// <summary>
        /// This is the font that the colourless overloads apply; when it is null, no font is set on
        /// the new text.
        /// </summary>
        public Font DefaultFont { get; set; }

        #region 线程安全方式更新文本框
        /// <summary>
        /// 内容更新 默认黑色
        /// </summary>
        /// <param name="appendStr"></param>
        public void Append(string appendStr)
        {
            Append_Del del = new Append_Del(pAppend);
            // BeginInvoke returns immediately, and the bool result is never collected because no
            // EndInvoke is called.
            del.BeginInvoke(appendStr, null, null);
        }

        /// <summary>
        /// 内容更新 指定颜色
        /// </summary>
        /// <param name="appendStr"></param>
        /// <param name="color"></param>
        public void Append(string appendStr, Color color)
        {
            Append_Del2 del = new Append_Del2(pAppend);
            del.BeginInvoke(appendStr, color, null, null);
        }

        /// <summary>
        /// 内容更新 指定颜色 指定字体
        /// </summary>
        /// <param name="appendStr"></param>
        /// <param name="color"></param>
        /// <param name="font"></param>
        public void Append(string appendStr, Color color, Font font)
        {
            // The font may be null, in which case only the colour is applied.
            Append_Del3 del = new Append_Del3(pAppend);
            del.BeginInvoke(appendStr, color, font, null, null);
        }

        /// <summary>
        /// 直接设置内容
        /// </summary>
        /// <param name="textStr"></param>
        public void SetText(string textStr)
        {
            // The same Append_Del delegate type is bound here to pSetText, which clears the box
            // before writing.
            Append_Del del = new Append_Del(pSetText);
            del.BeginInvoke(textStr, null, null);
        }

        /// <summary>
        /// 直接设置内容
        /// </summary>
        /// <param name="textStr"></param>
        /// <param name="color"></param>
        public void SetText(string textStr, Color color)
        {
            Append_Del2 del = new Append_Del2(pSetText);
            del.BeginInvoke(textStr, color, null, null);
        }


        /// <summary>
        /// 委托
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private delegate bool Append_Del(string str);


        /// <summary>
        /// These delegate types let each overload be bound to a method group and started with
        /// BeginInvoke; the bool they return is not read.
        /// </summary>
        private delegate bool Append_Del2(string str, Color color);


        private delegate bool Append_Del3(string str, Color color, Font font);


        private bool pAppend(string appendStr)
        {
            if (InvokeRequired)
            {
                // Off the UI thread, Invoke blocks this worker until the UI thread has run the
                // same method, where InvokeRequired is false and the else branch runs.
                return (bool)Invoke(new Func<string, bool>(pAppend), new object[] { appendStr });
            }
            else
            {
                // The start offset is taken before AppendText so that Select covers only the new
                // text; with 10 characters present and "ab" appended, characters 10 and 11 are
                // selected.
                int start = this.Text.Length;        // 获得当前的文本长度
                AppendText(appendStr);                // 追加文本内容
                int length = appendStr.Length;       // 追加的文本长度
                Select(start, length);               // 选择追加的文本
                if (DefaultFont != null)
                {
                    this.SelectionFont = DefaultFont; // 设置选择部分文本的字体
                }
                // Only the selected span is recoloured, and earlier text keeps its own colours.
                SelectionColor = DefaultColor;       // 设置选择部分文本的颜色
                // Moving the caret to the end collapses the selection, so ScrollToCaret brings the
                // newest text into view.
                SelectionStart = Text.Length;     //将控件中的插入符定位于文本的末尾       
                ScrollToCaret();                     // 将滚动条移至最下
                return true;
            }
        }

        /// <summary>
        /// 直接设置内容
        /// </summary>
        /// <param name="textStr"></param>
        /// <returns></returns>
        private bool pSetText(string textStr)
        {
            if (InvokeRequired)
            {
                return (bool)Invoke(new Func<string, bool>(pSetText), new object[] { textStr });
            }
            else
            {
                // Clearing first makes start 0, so the whole new text is selected and styled.
                this.Text = "";  // 清空文本
                int start = this.Text.Length;        // 获得当前的文本长度
                AppendText(textStr);                // 追加文本内容
                int length = textStr.Length;       // 追加的文本长度
                Select(start, length);               // 选择追加的文本
                if (DefaultFont != null)
                {
                    this.SelectionFont = DefaultFont; // 设置选择部分文本的字体
                }
                SelectionColor = DefaultColor;  // 设置选择部分文本的颜色
                SelectionStart = Text.Length;     // 将控件中的插入符定位于文本的末尾       
                ScrollToCaret();                  // 将滚动条移至最下
                return true;

            }
        }


        /// <summary>
        /// 内容更新 指定颜色
        /// </summary>
        /// <param name="appendText"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        private bool pAppend(string appendText, Color color)
        {
            if (InvokeRequired)
            {
                // Func<string, Color, bool> selects this two-argument overload again when it runs
                // on the UI thread.
                return (bool)Invoke(new Func<string, Color, bool>(pAppend), new object[] { appendText, color });
            }
            else
            {
                int start = this.Text.Length;            // 获得当前的文本长度
                AppendText(appendText);                  // 追加文本内容
                int length = appendText.Length;          // 追加的文本长度
                Select(start, length);                   // 选择追加的文本
                SelectionColor = color;                  // 设置选择部分文本的颜色
                SelectionStart = Text.Length;     //将控件中的插入符定位于文本的末尾       
                ScrollToCaret();                         // 将滚动条移至最下
                return true;
            }
        }

        /// <summary>
        /// 直接设置内容
        /// </summary>
        /// <param name="textStr"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        private bool pSetText(string textStr, Color color)
        {
            if (InvokeRequired)
            {
                return (bool)Invoke(new Func<string, Color, bool>(pSetText), new object[] { textStr, color });
            }
            else
            {
                this.Text = "";  // 清空文本
                int start = this.Text.Length;        // 获得当前的文本长度
                AppendText(textStr);                // 追加文本内容
                int length = textStr.Length;       // 追加的文本长度
                Select(start, length);               // 选择追加的文本
                SelectionColor = color;  // 设置选择部分文本的颜色
                SelectionStart = Text.Length;     // 将控件中的插入符定位于文本的末尾       
                ScrollToCaret();                  // 将滚动条移至最下
                return true;

            }
        }


        /// <summary>
        /// 直接设置内容 指定颜色 指定字体
        /// </summary>
        /// <param name="appendStr"></param>
        /// <param name="color"></param>
        /// <param name="font"></param>
        /// <returns></returns>
        private bool pSetText(string appendStr, Color color, Font font)
        {
            if (InvokeRequired)
            {
                return (bool)Invoke(new Func<string, Color, Font, bool>(pSetText), new object[] { appendStr, color, font });
            }
            else
            {
                this.Text = "";  // 清空文本
                int start = this.Text.Length;        // 获得当前的文本长度
                AppendText(appendStr);                // 追加文本内容
                int length = appendStr.Length;       // 追加的文本长度
                Select(start, length);               // 选择追加的文本
                SelectionColor = color;           // 设置选择部分文本的颜色
                // A null font leaves the selection font unchanged, and the colour is always
                // applied.
                if (font != null)
                {
                    SelectionFont = font;  // 设置选择部分文本的字体
                }
                SelectionStart = Text.Length;     // 将控件中的插入符定位于文本的末尾    
                ScrollToCaret();                  // 将滚动条移至最下
                return true;
            }
        }


        /// <summary>
        /// 内容更新 指定颜色 指定字体
        /// </summary>
        /// <param name="appendStr"></param>
        /// <param name="color"></param>
        /// <param name="font"></param>
        /// <returns></returns>
        private bool pAppend(string appendStr, Color color, Font font)
        {
            // Uses the same steps as pAppend(string, Color) plus the optional font, and is reached
            // from Append(string, Color, Font).
            if (InvokeRequired)
            {
                return (bool)Invoke(new Func<string, Color, Font, bool>(pAppend), new object[] { appendStr, color, font });
            }
            else
            {
                int start = this.Text.Length;        // 获得当前的文本长度
                AppendText(appendStr);                // 追加文本内容
                int length = appendStr.Length;       // 追加的文本长度
                Select(start, length);               // 选择追加的文本
                SelectionColor = color;           // 设置选择部分文本的颜色
                if (font != null)
                {
                    SelectionFont = font;  // 设置选择部分文本的字体
                }
                SelectionStart = Text.Length;     // 将控件中的插入符定位于文本的末尾       
                ScrollToCaret();                  // 将滚动条移至最下
                return true;
            }
        }
        #endregion
    }
}
