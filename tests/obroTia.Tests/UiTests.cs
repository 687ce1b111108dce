/*
 * Tests the uiHelper and Nofify helpers that change Windows Forms controls from other threads,
 * ShowAlarm's delay and message event, and the named-mutex entry check. Control updates start on a
 * worker through FromWorker while the UI thread keeps pumping messages, and the resulting control
 * state is then checked on the UI thread. Nofify's data and key events and ShowAlarm's message
 * event are static, so each test removes its handlers after raising them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using Tests;
using Xunit;

namespace obroTia.Tests
{
    public class UiTests
    {
        /// <summary>Runs work on a worker thread while this (UI) thread keeps pumping messages.</summary>
        static void FromWorker(Action work)
        {
            // Anything the worker sends to the UI thread is handled only because this loop keeps
            // pumping messages while the worker runs.
            Task t = Task.Run(work);
            while (!t.IsCompleted) Application.DoEvents();
            // Rethrows whatever the worker threw, so an assertion that fails inside it fails the
            // test.
            t.Wait();
        }

        [Fact]
        public void UiHelperSetsAndGetsControlStateFromAnyThread()
        {
            Ui.Run(() =>
            {
                using (Form f = new Form())
                {
                    Label label = new Label();
                    CheckBox check = new CheckBox();
                    ComboBox combo = new ComboBox();
                    Panel panel = new Panel();
                    Button button = new Button();
                    TextBox text = new TextBox();
                    panel.Controls.Add(button);
                    panel.Controls.Add(text);
                    f.Controls.AddRange(new Control[] { label, check, combo, panel });
                    f.Show();
                    string got = null;
                    FromWorker(() =>
                    {
                        uiHelper.SetTextString(label, "ok", true);
                        uiHelper.SetChecked(check, true);
                        uiHelper.SetComboBoxItems(combo, new List<string> { "a", "b" });
                        uiHelper.AppendTextString(label, "more");
                        got = uiHelper.GetTextString(label);
                    });
                    // AppendTextString joins the added text to the existing text with CRLF.
                    Assert.Equal("ok\r\nmore", got);
                    // A true flag colours the label LimeGreen and a false flag colours it Red. The
                    // extra true argument in the later call sets Transparent.
                    Assert.Equal(Color.LimeGreen, label.BackColor);
                    Assert.True(uiHelper.GetChecked(check));
                    Assert.Equal(2, combo.Items.Count);

                    uiHelper.SetTextString(label, "bad", false);
                    Assert.Equal(Color.Red, label.BackColor);
                    uiHelper.SetTextString(label, "plain", true, true);
                    Assert.Equal(Color.Transparent, label.BackColor);

                    uiHelper.SetControlEnable(f, false, true);
                    Assert.False(check.Enabled);
                    Assert.False(text.Enabled);
                    // The button inside the panel stays enabled while the check box and the
                    // panel's text box are disabled.
                    Assert.True(button.Enabled);
                }
            });
        }

        [Fact]
        public void NofifyUpdatesControlsWithoutBlockingAndRaisesEvents()
        {
            Ui.Run(() =>
            {
                using (Form f = new Form())
                {
                    TextBox text = new TextBox();
                    CheckBox check = new CheckBox();
                    f.Controls.Add(text);
                    f.Controls.Add(check);
                    f.Show();
                    string got = null;
                    bool checkedState = false;
                    FromWorker(() =>
                    {
                        Nofify.AsySetText(text, "one");
                        Nofify.AsyAppendText(text, "two");
                        Nofify.AsySetCheckBox(check, true);
                        got = Nofify.AsyGetText(text);
                        checkedState = Nofify.AsyGetCheckBox(check);
                        Nofify.OnAsyControlShow(null, new AsyControlShowArg(text, Color.Yellow, Color.Blue, "three"));
                    });
                    // Pumps messages once more so that updates posted without waiting, such as the
                    // coloured text from OnAsyControlShow, are applied before the checks.
                    Application.DoEvents();
                    Assert.Equal("one\r\ntwo", got);
                    Assert.True(checkedState);
                    Assert.Equal("three", text.Text);
                    Assert.Equal(Color.Yellow, text.BackColor);
                }
            });

            // The data and key events are raised here, off the UI thread and with no form.
            List<object> data = null;
            double angle = 0;
            EventHandler<DataArriveArgs> d = (s, e) => data = e.Objs;
            EventHandler<KeyDataEventArgs> k = (s, e) => angle = e.Angle;
            Nofify.DataArriveHandle += d;
            Nofify.KeyDataArriveHandle += k;
            Nofify.OnDataArrive(new List<object> { 1, "x" });
            Nofify.OnKeyDataArrive(1, 2, 90);
            Nofify.DataArriveHandle -= d;
            Nofify.KeyDataArriveHandle -= k;
            Assert.Equal(new object[] { 1, "x" }, data);
            // The third argument of OnKeyDataArrive arrives as Angle.
            Assert.Equal(90, angle);
        }

        [Fact]
        public void ShowAlarmDelaysAndReportsMessages()
        {
            Stopwatch sw = Stopwatch.StartNew();
            ShowAlarm.Delay(120);
            // Delay must hold this thread for at least the requested number of milliseconds.
            Assert.True(sw.ElapsedMilliseconds >= 120);

            string reported = null;
            EventHandler<ShowInforEventArgs> h = (s, e) => reported = e.GetMessage();
            ShowAlarm.ShowInformationHandle += h;
            ((IShowInfo)new ShowAlarm()).OnNotifyEX(new IOException("disk"), "Save");
            ShowAlarm.ShowInformationHandle -= h;
            // OnNotifyEX reports the place and the exception message, joined by a colon and a
            // space.
            Assert.Equal("Save: disk", reported);
        }

        [Fact]
        public void NamedMutexLetsTheFirstRunIn()
        {
            TextReader stdin = Console.In;
            // One newline on standard input lets any console read inside MutiMain return at once;
            // the finally block puts the real input back.
            Console.SetIn(new StringReader("\n"));
            try { Assert.True(Mutex互斥类.MutiMain()); }
            finally { Console.SetIn(stdin); }
        }
    }
}
