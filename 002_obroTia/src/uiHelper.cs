/*
 * Synchronous cross-thread accessors for WinForms controls. Each helper checks InvokeRequired and,
 * if needed, calls itself again through Invoke, which blocks until the UI thread has run it; the
 * nested call then finds InvokeRequired false and touches the property directly. StatusBarPanel
 * calls marshal through Parent, and ToolStripStatusLabel calls through GetCurrentParent(). Most
 * helpers treat a null control as a no-op or return empty, 0 or false. The color getters and the
 * ToolStripStatusLabel text setter expect a non-null argument.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace obroTia
{
    public class uiHelper
    {
        public static string GetTextString(Control ctrl)
        {
            if (ctrl == null)
                return string.Empty;
            else if (ctrl.InvokeRequired == true)
            {
                // Invoke returns object, so the string is cast back from it.
                return (string)(ctrl.Invoke(new Func<Control, String>(GetTextString), ctrl));
            }
            else
            {
                return ctrl.Text;
            }
        }
        /// <summary>
        /// StatusBarPanel is not a Control, so its owning StatusBar decides which thread to marshal
        /// to.
        /// </summary>
        public static string GetTextString(StatusBarPanel ctrl)
        {
            if (ctrl == null)
                return string.Empty;
            else if (ctrl.Parent.InvokeRequired == true)
            {
                return (string)(ctrl.Parent.Invoke(new Func<StatusBarPanel, String>(GetTextString), ctrl));
            }
            else
            {
                return ctrl.Text;
            }
        }
        //Form 多线程更新控件code:
        public static void SetTextString(Control ctrl, string text)
        {
            if (ctrl == null)
                return;
            if (ctrl.InvokeRequired == true)
                ctrl.Invoke(new Action<Control, string>(SetTextString), ctrl, text);
            else
            {
                ctrl.Text = text;
            }
        }
        public static void SetTextString(Control ctrl, string text, Color backColor)
        {
            if (ctrl == null)
                return;
            if (ctrl.InvokeRequired == true)
                ctrl.Invoke(new Action<Control, string, Color>(SetTextString), ctrl, text, backColor);
            else
            {
                ctrl.Text = text;
                ctrl.BackColor = backColor;
            }
        }
        /// <summary>
        /// backColor picks LimeGreen for true and Red for false; defaultColor = true overrides
        /// either with Transparent. For example, (ctrl, "OK", false, true) shows "OK" on a
        /// Transparent background.
        /// </summary>
        public static void SetTextString(Control ctrl,string text, bool backColor,bool defaultColor=false)
        {
            if (ctrl == null)
                return;
            if (ctrl.InvokeRequired == true)
                ctrl.Invoke(new Action<Control, string, bool,bool>(SetTextString), ctrl, text, backColor, defaultColor);
            else
            {
                ctrl.Text = text;
                Color tempColor = backColor == true ? Color.LimeGreen : Color.Red;
                if (defaultColor == true)
                    tempColor = Color.Transparent;
                ctrl.BackColor = tempColor;
            }
        }
        public static void SetTextString(StatusBarPanel ctrl, string text)
        {
            if (ctrl == null)
                return;
            if (ctrl.Parent.InvokeRequired == true)
                ctrl.Parent.Invoke(new Action<StatusBarPanel, string>(SetTextString), ctrl, text);
            else
            {
                ctrl.Text = text;
            }
        }
        /// <summary>
        /// GetCurrentParent returns the ToolStrip currently holding the label, so the label must
        /// already be placed on one.
        /// </summary>
        public static void SetTextString(ToolStripStatusLabel ctrl, string text)
        {
            if (ctrl.GetCurrentParent().InvokeRequired == true)
            {
                Action<ToolStripStatusLabel, string> action = new Action<ToolStripStatusLabel, string>(SetTextString);
                ctrl.GetCurrentParent().Invoke(action, new object[] { ctrl, text });
            }
            else
            {
                ctrl.Text = text;
            }
        }

        /// <summary>
        /// Appends text and then colors only that run. For example, with TextLength 10 and text
        /// "abc", Select(10, 3) covers exactly the new characters before SelectionColor is set. The
        /// view then scrolls to the caret.
        /// </summary>
        public static void SetTextString(RichTextBox ctrl, string text, Color fontColor)
        {
            if (ctrl == null)
                return;
            if (ctrl.InvokeRequired == true)
                ctrl.Invoke(new Action<RichTextBox, string, Color>(SetTextString), ctrl, text, fontColor);
            else
            {
                // The length must be captured before AppendText, because afterwards it already
                // includes the new text.
                int temp = ctrl.TextLength;
                ctrl.AppendText(text);
                ctrl.Select(temp, text.Length);
                ctrl.SelectionColor = fontColor;
                ctrl.ScrollToCaret();
            }
        }
        //追加数据文本
        public static void AppendTextString(Control ctrl, string text, bool AndCRLF = true)
        {
            if (ctrl == null)
                return;
            if (ctrl.InvokeRequired == true)
                ctrl.Invoke(new Action<Control, string, bool>(AppendTextString), ctrl, text, AndCRLF);
            else
            {
                if (ctrl.Text == "")
                {
                    ctrl.Text = text;
                }
                else
                {
                    if (AndCRLF == true)
                        ctrl.Text = ctrl.Text + CRLF + text;
                    else
                        ctrl.Text = ctrl.Text + text;

                }
            }
        }
        //获取大小
        public static int GetTextLength(RichTextBox ctrl)
        {
            if (ctrl == null)
                return 0;
            else if (ctrl.InvokeRequired == true)
            {
                return (int)(ctrl.Invoke(new Func<RichTextBox, int>(GetTextLength), ctrl));
            }
            else
            {
                return ctrl.TextLength;
            }
        }
        //获取状态
        public static bool GetChecked(CheckBox ctrl)
        {
            // Returns false for null; otherwise returns Checked read on the UI thread.
            if (ctrl == null)
                return false;
            else if (ctrl.InvokeRequired == true)
            {
                return (bool)(ctrl.Invoke(new Func<CheckBox, bool>(GetChecked), ctrl));
            }
            else
            {
                return ctrl.Checked;
            }
        }
        //CheckPoint 状态
        public static void SetChecked(CheckBox ctrl, bool status)
        {
            if (ctrl == null)
                return;
            if (ctrl.InvokeRequired == true)
                ctrl.Invoke(new Action<CheckBox, bool>(SetChecked), ctrl, status);
            else
            {
                ctrl.Checked = status;
            }
        }
        public static void SetBackColor(Control ctrl, Color backColor)
        {
            if (ctrl == null)
                return;
            if (ctrl.InvokeRequired == true)
                ctrl.Invoke(new Action<Control, Color>(SetBackColor), ctrl, backColor);
            else
            {
                ctrl.BackColor = backColor;
            }
        }
        //状态背景
        public static void SetBackColor(ToolStripStatusLabel ctrl, Color backColor)
        {
            if (ctrl == null)
                return;
            // Even with ctrl checked for null, a label not placed on any strip has no parent to
            // marshal through.
            if (ctrl.GetCurrentParent().InvokeRequired == true)
            {
                Action<ToolStripStatusLabel, Color> action = new Action<ToolStripStatusLabel, Color>(SetBackColor);
                object[] parameter = { ctrl, backColor };
                ctrl.GetCurrentParent().Invoke(action, parameter);
            }
            else
            {
                ctrl.BackColor = backColor;
            }
        }
        /// <summary>
        /// Like the other getters, this blocks on Invoke and unboxes the Color.
        /// </summary>
        public static Color GetBackColor(Control ctrl)
        {
            if (ctrl.InvokeRequired == true)
            {
                Func<Control, Color> func = new Func<Control, Color>(GetBackColor);
                Object[] parameter = { ctrl };
                return (Color)ctrl.Invoke(func, parameter);
            }
            else
            {
                return ctrl.BackColor;
            }
        }
        public static Color GetBackColor(ToolStripStatusLabel ctrl)
        {
            if (ctrl.GetCurrentParent().InvokeRequired == true)
            {
                Func<ToolStripStatusLabel, Color> func = new Func<ToolStripStatusLabel, Color>(GetBackColor);
                Object[] parameter = { ctrl };
                return (Color)ctrl.GetCurrentParent().Invoke(func, parameter);
            }
            else
            {
                return ctrl.BackColor;
            }
        }
        //前景色
        public static void SetForeColor(ToolStripStatusLabel ctrl, Color foreColor)
        {
            if (ctrl == null)
                return;
            if (ctrl.GetCurrentParent().InvokeRequired == true)
            {
                Action<ToolStripStatusLabel, Color> action = new Action<ToolStripStatusLabel, Color>(SetForeColor);
                Object[] parameter = { ctrl, foreColor };
                ctrl.GetCurrentParent().Invoke(action, parameter);
            }
            else
            {
                ctrl.ForeColor = foreColor;
            }
        }
        public static void SetForeColor(Control ctrl, Color foreColor)
        {
            if (ctrl == null)
                return;
            if (ctrl.InvokeRequired == true)
                ctrl.Invoke(new Action<Control, Color>(SetForeColor), ctrl, foreColor);
            else
            {
                ctrl.ForeColor = foreColor;
            }
        }
        public static Color GetForeColor(Control ctrl)
        {
            if (ctrl.InvokeRequired == true)
            {
                Func<Control, Color> func = new Func<Control, Color>(GetForeColor);
                Object[] parameter = { ctrl };
                return (Color)ctrl.Invoke(func, parameter);
            }
            else
            {
                return ctrl.ForeColor;
            }
        }
        //获取前景
        public static Color GetForeColor(ToolStripStatusLabel ctrl)
        {
            if (ctrl.GetCurrentParent().InvokeRequired == true)
            {
                Func<ToolStripStatusLabel, Color> func = new Func<ToolStripStatusLabel, Color>(GetForeColor);
                Object[] parameter = { ctrl };
                return (Color)ctrl.GetCurrentParent().Invoke(func, parameter);
            }
            else
            {
                return ctrl.ForeColor;
            }
        }
        /// <summary>
        /// ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, and that
        /// exception surfaces to the caller through Invoke.
        /// </summary>
        public static void SetValue(ProgressBar ctrl, int value)
        {
            if (ctrl == null)
                return;
            if (ctrl.InvokeRequired == true)
                ctrl.Invoke(new Action<ProgressBar, int>(SetValue), ctrl, value);
            else
            {
                ctrl.Value = value;
            }
        }
        //更新进度
        public static void SetValue(TrackBar ctrl, int value)
        {
            if (ctrl == null)
                return;
            if (ctrl.InvokeRequired == true)
                ctrl.Invoke(new Action<TrackBar, int>(SetValue), ctrl, value);
            else
            {
                ctrl.Value = value;
            }
        }

        /// <summary>
        /// Replaces the whole item list; a null control or a null array leaves the box untouched.
        /// </summary>
        public static void SetComboBoxItems(ComboBox ctrl, string[] items)
        {
            if (ctrl == null || items == null)
                return;
            if (ctrl.InvokeRequired == true)
                ctrl.Invoke(new Action<ComboBox, string[]>(SetComboBoxItems), ctrl, items);
            else
            {
                ctrl.Items.Clear();
                ctrl.Items.AddRange(items);
            }
        }
        /// <summary>
        /// The list is copied to an array before marshaling, so items must not be null here.
        /// </summary>
        public static void SetComboBoxItems(ComboBox ctrl, List<string> items)
        {
            SetComboBoxItems(ctrl, items.ToArray());
        }

        /// <summary>
        /// Walks the direct children. TextBox, CheckBox and ComboBox take textEnable; Button takes
        /// buttonEnable; any other child that has children is searched recursively. Other leaf
        /// controls and the container itself keep their state.
        /// </summary>
        public static void SetControlEnable(Control ctrl, bool textEnable = true, bool buttonEnable = true)
        {
            if (ctrl == null)
                return;
            if (ctrl.InvokeRequired == true)
                ctrl.Invoke(new Action<Control, bool, bool>(SetControlEnable), ctrl, textEnable, buttonEnable);
            else
            {
                if (ctrl == null || ctrl.Controls.Count == 0)
                    return;
                for (int i = 0; i < ctrl.Controls.Count; i++)
                {
                    if (ctrl.Controls[i] is TextBox || ctrl.Controls[i] is CheckBox || ctrl.Controls[i] is ComboBox)
                    {
                        ctrl.Controls[i].Enabled = textEnable;
                    }
                    else if (ctrl.Controls[i] is Button)
                    {
                        ctrl.Controls[i].Enabled = buttonEnable;
                    }
                    else if (ctrl.Controls[i].HasChildren == true)
                    {
                        // The recursive call runs on the UI thread already, so it never
                        // re-invokes.
                        SetControlEnable(ctrl.Controls[i], textEnable, buttonEnable);
                    }
                }
            }
        }
        /// <summary>
        /// Line separator used by AppendTextString. It is a mutable public static field, so
        /// assigning it changes every later append.
        /// </summary>
        public static string CRLF = "\r\n";
    }
}
