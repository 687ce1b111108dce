/*
 * Exercises the custom drawn buttons, signal lamps, info box, input box, table layout helper,
 * thickness result panel and text box by hosting them on a shown form inside Ui.Run. It drives
 * them through protected event methods, private fields read by reflection, and timers, then checks
 * sampled pixels, text, colours and clipboard contents. Centre samples a control's rendering, Host
 * gives controls live handles, Answer drives the modal input box from inside its own message loop,
 * and ColorOf reads the colour of a run of rich text. Every test here runs inside Ui.Run because
 * the controls, the clipboard and the modal loops need an STA thread with messages pumped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Tests;
using UserUI.Dialog;
using UserUI.funClass;
using UserUI.industrialControl;
using Xunit;

namespace UserUI.Tests
{
    public class ControlsTests
    {
        /// <summary>
        /// Renders the control into an off-screen bitmap of its own size and samples the pixel at
        /// half its width and a third of its height. For the 80x40 button that is (40, 13). Setting
        /// gradient start and end to one colour makes that pixel an exact match.
        /// </summary>
        static Color Centre(Control c)
        {
            using (Bitmap bmp = new Bitmap(c.Width, c.Height))
            {
                c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
                return bmp.GetPixel(c.Width / 2, c.Height / 3);
            }
        }


        /// <summary>
        /// Showing the form and pumping messages once creates the handles and does the first
        /// layout, so DrawToBitmap and Invoke-based members work straight away. The caller's using
        /// block disposes the form, and with it the hosted controls.
        /// </summary>
        static Form Host(params Control[] controls)
        {
            Form f = new Form();
            f.Controls.AddRange(controls);
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>
        /// The rest, hover and pressed colours are set to solid single colours, so each state can
        /// be told apart by one sampled pixel. The circular button has no pressed colour set, so
        /// only its rest and hover states are checked.
        /// </summary>
        [Fact]
        public void DrawnButtonsPaintRestHoverPressedAndDisabledColours()
        {
            Ui.Run(() =>
            {
                ColorfulButton b = new ColorfulButton
                {
                    ColorButtonStart = Color.Red, ColorButtonEnd = Color.Red,
                    ColorMouseEnterStart = Color.Blue, ColorMouseEnterEnd = Color.Blue,
                    ColorMouseDownStart = Color.Lime, ColorMouseDownEnd = Color.Lime,
                    Size = new Size(80, 40), Text = ""
                };
                CircularButton c = new CircularButton
                {
                    ColorButtonStart = Color.Red, ColorButtonEnd = Color.Red,
                    ColorMouseEnterStart = Color.Blue, ColorMouseEnterEnd = Color.Blue,
                    Text = ""
                };
                using (Host(b, c))
                {
                    Assert.Equal(Color.Red.ToArgb(), Centre(b).ToArgb());
                    Ui.Raise(b, "OnMouseEnter", EventArgs.Empty);
                    Assert.Equal(Color.Blue.ToArgb(), Centre(b).ToArgb());
                    // Raise finds OnMouseDown by the exact argument type, so MouseEventArgs is
                    // needed here: a left click, one click, at (5, 5), with no wheel delta.
                    Ui.Raise(b, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                    Assert.Equal(Color.Lime.ToArgb(), Centre(b).ToArgb());

                    Assert.Equal(Color.Red.ToArgb(), Centre(c).ToArgb());
                    Ui.Raise(c, "OnMouseEnter", EventArgs.Empty);
                    Assert.Equal(Color.Blue.ToArgb(), Centre(c).ToArgb());

                    // The bitmap is the button's own 80x40 size and filled solid red, so the
                    // sampled pixel falls on the picture and not on the gradient.
                    Bitmap red = new Bitmap(80, 40);
                    using (Graphics g = Graphics.FromImage(red)) g.Clear(Color.Red);
                    b.BackgroundImage = red;
                    Assert.Equal(Color.Red.ToArgb(), Centre(b).ToArgb());
                    b.Enabled = false;
                    Color greyed = Centre(b);
                    // Pure red is R 255, G 0. The check passes only if disabling turns the picture
                    // grey, with green above 100 and red below 200.
                    Assert.True(greyed.G > 100 && greyed.R < 200, "disabled picture is greyed: " + greyed);
                }
            });
        }

        [Fact]
        public void SignalAndSignalButtonSwitchAndClick()
        {
            Ui.Run(() =>
            {
                Signal s = new Signal { Size = new Size(40, 40), ColorOnStart = Color.Lime, ColorOnEnd = Color.Lime, ColorOffStart = Color.Gray, ColorOffEnd = Color.Gray };
                SignalButton sb = new SignalButton { Location = new Point(50, 0), Text = "Start", SignalText = "1" };
                using (Host(s, sb))
                {
                    // IsOn picks between the on and off gradients. Each pair is one solid colour,
                    // so the centre pixel shows which gradient was drawn.
                    s.IsOn = true;
                    Assert.Equal(Color.Lime.ToArgb(), Centre(s).ToArgb());
                    s.IsOn = false;
                    Assert.Equal(Color.Gray.ToArgb(), Centre(s).ToArgb());

                    sb.IsOn = true;
                    Assert.True(sb.IsOn);
                    Assert.Equal("Start", sb.Text);
                    Assert.Equal("1", sb.SignalText);
                    // Two handlers are attached, and the second records InvokeRequired. The test
                    // expects the click to be counted once and UI_Click to be raised on the thread
                    // that owns the control.
                    int clicks = 0;
                    bool onUiThread = false;
                    sb.UI_Click += (o, e) => clicks++;
                    sb.UI_Click += (o, e) => onUiThread = !sb.InvokeRequired;
                    // The click goes through the private inner button, found by reflection, and
                    // not through the SignalButton itself.
                    Ui.Get<Button>(sb, "cbtnName").PerformClick();
                    Assert.Equal(1, clicks);
                    Assert.True(onUiThread);
                }
            });
        }

        /// <summary>
        /// Clipboard access needs the STA thread that Ui.Run provides. The menu items are private
        /// fields and are clicked directly, without opening the menu.
        /// </summary>
        [Fact]
        public void InfoBoxMenuCopiesAndClears()
        {
            Ui.Run(() =>
            {
                InfoBox box = new InfoBox();
                using (Host(box))
                {
                    box.AddText("first", Color.Red);
                    box.AddText("second", Color.Blue);
                    RichTextBox rtb = Ui.Get<RichTextBox>(box, "rtbInfo");
                    Assert.Same(Ui.Get<ContextMenuStrip>(box, "cmsMain"), rtb.ContextMenuStrip);
                    Assert.Contains("second", rtb.Text);

                    // Only the five characters of "first" are selected, yet the copy is expected
                    // to hold "first" plus a line break. AddText ends each entry with a line
                    // break.
                    rtb.Select(0, 5);
                    Ui.Get<ToolStripMenuItem>(box, "tsmiCopySelect").PerformClick();
                    Assert.Equal("first\r\n", Clipboard.GetText());
                    Ui.Get<ToolStripMenuItem>(box, "tsmiCopyAll").PerformClick();
                    Assert.Contains("second", Clipboard.GetText());
                    Ui.Get<ToolStripMenuItem>(box, "tsmiClean").PerformClick();
                    Assert.Equal("", rtb.Text);
                }
            });
        }

        /// <summary>
        /// ShowInputBox blocks in a modal loop, and this Windows Forms timer ticks inside that
        /// loop. Each tick waits until an InputBox is open and visible. It then stops the timer so
        /// the answer is given only once, records the mask character and icon, types the text and
        /// raises OnKeyDown with the given key to close the box. Lambdas cannot capture out
        /// parameters, so the values go through the locals pc and ic.
        /// </summary>
        static string Answer(string typed, Keys key, bool password, out char passwordChar, out Icon icon)
        {
            char pc = '\0';
            Icon ic = null;
            Timer t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                InputBox box = Application.OpenForms.OfType<InputBox>().FirstOrDefault();
                if (box == null || !box.Visible) return;
                t.Stop();
                pc = box.txtData.PasswordChar;
                ic = box.Icon;
                box.txtData.Text = typed;
                Ui.Raise(box.txtData, "OnKeyDown", new KeyEventArgs(key));
            };
            t.Start();
            // The typed text replaces the "default" text before the key is sent, so the result
            // never shows the default.
            string result = InputBox.ShowInputBox("Title", "default", "help", password);
            passwordChar = pc;
            icon = ic;
            return result;
        }

        /// <summary>
        /// Return returns what was typed. Escape returns an empty string even after "draft" was
        /// typed. Password mode masks with '*', and the box's icon is expected to be 16 pixels
        /// wide.
        /// </summary>
        [Fact]
        public void InputBoxReturnsTypedTextOrEmptyOnEscAndMasksPasswords()
        {
            Ui.Run(() =>
            {
                char pc;
                Icon icon;
                Assert.Equal("hello", Answer("hello", Keys.Return, false, out pc, out icon));
                Assert.Equal('\0', pc);
                Assert.Equal(16, icon.Width);
                Assert.Equal("", Answer("draft", Keys.Escape, false, out pc, out icon));
                Assert.Equal("s3cret", Answer("s3cret", Keys.Return, true, out pc, out icon));
                Assert.Equal('*', pc);
            });
        }

        /// <summary>
        /// A 2x2 grid built from three strings is expected to hold 4 controls. The asserts show
        /// that button2 is tied to "Speed" and button4 to "Temp". An unknown button name returns
        /// null, and an unknown item text makes the setter return false.
        /// </summary>
        [Fact]
        public void TabLayoutGridFindsChangesAndReportsButtons()
        {
            Ui.Run(() =>
            {
                tabLayoutHelper helper = new tabLayoutHelper();
                TableLayoutPanel tab = helper.create(2, 2, new List<string> { "Speed", "0", "Temp" });
                using (Host(tab))
                {
                    Assert.Equal(4, tab.Controls.Count);
                    Assert.Equal(SizeType.Percent, tab.RowStyles[1].SizeType);
                    Assert.Equal("button4", helper.getBtn("button4").Text);
                    helper.setBtnText("button4", "25");
                    Assert.Equal("25", helper.getBtnByItemText("Temp").Text);
                    Assert.True(helper.setBtnTextByItemtxt("Speed", "120"));
                    Assert.Equal("120", helper.getBtn("button2").Text);
                    Assert.False(helper.setBtnTextByItemtxt("None", "x"));
                    Assert.Null(helper.getBtn("button9"));

                    ContextMenuStrip menu = new ContextMenuStrip();
                    helper.setBtnmenuByItemText("Speed", menu);
                    Assert.Same(menu, helper.getBtn("button2").ContextMenuStrip);

                    string tag = null;
                    // buttonClickEvent passes the clicked button's tag, which is expected to equal
                    // its name.
                    helper.buttonClickEvent += t => tag = t;
                    helper.getBtn("button3").PerformClick();
                    Assert.Equal("button3", tag);
                }
            });
        }

        /// <summary>
        /// The limits are set to 1.2 and 0.8, and 1.2 counts as a pass, so the upper bound is
        /// inclusive. 1.2001 fails and turns the status label red. The serial number shows after a
        /// "SN：" prefix with a full-width colon.
        /// </summary>
        [Fact]
        public void ThickResultUIChecksLimitsAndShowsStatus()
        {
            Ui.Run(() =>
            {
                thickResultUI ui = new thickResultUI();
                using (Host(ui))
                {
                    Label status = Ui.Get<Label>(ui, "labThick");
                    ui.setGroupTitle("Station 1");
                    ui.setUpDnLimit(1.2, 0.8);
                    ui.updateInfo(thickResultUI.updateItemEnum.Status, thickResultUI.testStatusEnum.TEST);
                    Assert.Equal("TEST", status.Text);
                    ui.updateInfo(thickResultUI.updateItemEnum.Sn, "A001");
                    Assert.Equal("SN：A001", Ui.Get<Control>(ui, "btnThick").Text);

                    ui.updateInfo(thickResultUI.updateItemEnum.TestResult, 1.2);
                    Assert.Equal("PASS", status.Text);
                    ui.updateInfo(thickResultUI.updateItemEnum.Status, thickResultUI.testStatusEnum.PASS);
                    Assert.Equal("PASS", status.Text);
                    ui.updateInfo(thickResultUI.updateItemEnum.TestResult, 1.2001);
                    Assert.Equal("FAIL", status.Text);
                    Assert.Equal(Color.Red, status.ForeColor);
                    ui.updateInfo(thickResultUI.updateItemEnum.Status, thickResultUI.testStatusEnum.WAIT);
                    Assert.Equal("WAIT", status.Text);

                    // The log shows results to four decimals, so 1.2 appears as "1.2000". The log
                    // is a uTextBox, which appends from pool threads, so the test waits up to five
                    // seconds for the last value before checking it.
                    uTextBox log = Ui.Get<uTextBox>(ui, "txtThick");
                    Ui.WaitFor(() => log.Text.Contains("1.2001"));
                    Assert.Contains("1.2000", log.Text);
                    Assert.Contains("1.2001", log.Text);
                    Assert.Equal(Color.Red, ColorOf(log, "1.2001"));
                }
            });
        }

        /// <summary>
        /// Selects the first match and reads the colour of that run. Callers wait for the text to
        /// appear first, because the method relies on the text being present.
        /// </summary>
        static Color ColorOf(RichTextBox box, string text)
        {
            box.Select(box.Text.IndexOf(text), text.Length);
            return box.SelectionColor;
        }

        [Fact]
        public void UTextBoxAppendsAndSetsTextFromAnyThread()
        {
            Ui.Run(() =>
            {
                uTextBox box = new uTextBox();
                using (Host(box))
                {
                    box.Append("one");
                    box.Append("two", Color.Blue);
                    // Each Append is queued on its own pool thread, so the two may land in either order.
                    Ui.WaitFor(() => box.Text.Contains("one") && box.Text.Contains("two"));
                    // A length of 6 shows that "one" and "two" are joined with no separator or
                    // line break.
                    Assert.Equal(6, box.Text.Length);
                    Assert.Equal(box.DefaultColor, ColorOf(box, "one"));
                    Assert.Equal(Color.Blue, ColorOf(box, "two"));
                    box.SetText("reset");
                    Ui.WaitFor(() => box.Text == "reset");
                    Assert.Equal("reset", box.Text);
                }
            });
        }
    }
}
