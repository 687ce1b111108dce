/*
 * Tests for the threading helpers, namely ParallelExcute in several shapes, ExcuteThreadPool, and
 * lock extensions and disposables. The same file covers barcode mask checks, Notify levels and the
 * file logger, arrow geometry, ControlMove's mouse and keyboard editing of a control on a real
 * form, a reflection invoker reached by type name, and the network-time call. Form work runs
 * through Ui.Run, and handlers are fired directly with Ui.Raise instead of real input.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Tests;
using Utility.Diagnoses;
using Utility.Draw;
using Utility.Excute;
using Utility.NetTime;
using Utility.Security;
using Utility.Threading;
using Xunit;

namespace Utility.Tests
{
    public class ThreadingAndMiscTests
    {
        [Fact]
        public void ParallelExcuteRunsTogetherAndKeepsAddOrder()
        {
            // Each function waits for the other two, so the results are squares only when all run at once.
            Barrier together = new Barrier(3);
            ParallelExcute<int, int> squares = new ParallelExcute<int, int>();
            // Barrier(3) with a 5000 ms timeout: SignalAndWait returns false if the other two
            // never arrive, giving −1 instead of a square. Inputs 3, 1, 2 come back as 9, 1, 4 in
            // the order they were added, not the order they finished.
            foreach (int i in new[] { 3, 1, 2 }) squares.Add(x => together.SignalAndWait(5000) ? x * x : -1, i);
            Assert.Equal(new[] { 9, 1, 4 }, squares.WaitExcute());
            Assert.Equal(new[] { 9, 1, 4 }, squares.WaitExcute1());

            ParallelExcute<string, string, int> repeat = new ParallelExcute<string, string, int>();
            repeat.Add((s, n) => string.Concat(Enumerable.Repeat(s, n)), "ab", 2);
            Assert.Equal(new[] { "abab" }, repeat.WaitExcute());

            // The untyped variant combines boolean results, giving true only while every function
            // returns true.
            ParallelExcute all = new ParallelExcute();
            all.Add(o => true, null);
            all.Add(o => (int)o > 1, 2);
            Assert.True(all.WaitExcute());
            // The earlier two functions stay queued after WaitExcute, so adding one false makes
            // the next run false as a whole.
            all.Add(o => false, null);
            Assert.False(all.WaitExcute());

            ParallelExcute<int> failing = new ParallelExcute<int>();
            failing.Add(() => { throw new InvalidOperationException("boom"); });
            // The exception surfaces as its own type, not wrapped in an AggregateException.
            Assert.Throws<InvalidOperationException>(() => failing.WaitExcute());
        }

        [Fact]
        public void ThreadPoolRunsQueuedWork()
        {
            ExcuteThreadPool pool = new ExcuteThreadPool();
            int sum = 0;
            CountdownEvent done = new CountdownEvent(20);
            for (int i = 1; i <= 20; i++)
                pool.QueueUserWorkItem(o => { Interlocked.Add(ref sum, (int)o); done.Signal(); }, i);
            // A throwing work item must not stop the pool from finishing the rest or from idling
            // afterwards.
            pool.QueueUserWorkItem(o => { throw new Exception("ignored"); });
            Assert.True(done.Wait(5000));
            Assert.Equal(210, sum);
            // Polled because the pool's counters can lag behind the last Signal call.
            Ui.WaitFor(() => pool.WaitingCallbacks == 0 && pool.ActiveThreads == 0);
            Assert.Equal(0, pool.WaitingCallbacks);
            bool after = false;
            ManualResetEventSlim ran = new ManualResetEventSlim();
            // The shared static Pool instance also runs queued work.
            ExcuteThreadPool.Pool.QueueUserWorkItem(o => { after = true; ran.Set(); });
            Assert.True(ran.Wait(5000) && after);
        }

        [Fact]
        public void LocksAllowManyReadersOrOneWriter()
        {
            ReaderWriterLockSlim rw = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            // AtomRead hands back the callback's return value.
            Assert.Equal(5, rw.AtomRead(() => 5));
            rw.AtomWrite(() => Assert.True(rw.IsWriteLockHeld));
            // The overloads with no lock argument use a lock inside ConcurrencyUtils.
            Assert.Equal(6, ConcurrencyUtils.AtomWrite(() => 6));
            // The write lock is held only until the disposable is disposed.
            using (new WriteLockDisposable(rw)) Assert.True(rw.IsWriteLockHeld);
            Assert.False(rw.IsWriteLockHeld);

            // The overloads without a lock argument share one lock, so no update is lost.
            int count = 0;
            // Each update reads, sleeps 1 ms, then writes. Without mutual exclusion the other
            // thread could write in that gap and an increment would be lost; with it, 2 × 20 = 40.
            ThreadStart add = () => { for (int i = 0; i < 20; i++) ConcurrencyUtils.AtomWrite(() => { int seen = count; Thread.Sleep(1); count = seen + 1; }); };
            Thread[] adders = { new Thread(add), new Thread(add) };
            foreach (Thread t in adders) t.Start();
            foreach (Thread t in adders) t.Join();
            Assert.Equal(40, count);

            using (SimpleRWLock simple = new SimpleRWLock())
            {
                // While this read lock is held the writer must block; the 100 ms sleep gives it
                // time to get through if it could.
                IDisposable read = simple.BeginRead();
                bool wrote = false;
                Thread writer = new Thread(() => { using (simple.BeginWrite()) wrote = true; });
                writer.Start();
                Thread.Sleep(100);
                Assert.False(wrote);
                read.Dispose();
                writer.Join();
                Assert.True(wrote);
            }
        }

        [Fact]
        public void BarCodeMasksPickTheProductType()
        {
            BarCodeRule rule = new BarCodeRule();
            // One rule's Order may hold several masks, split by "|" or by "、", and all of them
            // share that rule's Type.
            rule.SetBarCodeStore(new List<BarCodeRuleArge>
            {
                new BarCodeRuleArge { Order = "AB%%1|XY**", Type = "alpha" },
                new BarCodeRuleArge { Order = "Z***、Q***", Type = "zeta" }
            });
            string type = null, error = null;
            // AB991 fits AB%%1: the two % take 9 and 9, and the final 1 matches literally. AB992
            // fails on that last 1.
            Assert.True(rule.CheckProductSnOrder("AB991", ref type, ref error));
            Assert.Equal("alpha", type);
            // Q123 matches the second mask after the "、" separator, so the type comes from the
            // zeta rule.
            Assert.True(rule.CheckProductSnOrder("Q123", ref type, ref error));
            Assert.Equal("zeta", type);
            Assert.False(rule.CheckProductSnOrder("AB992", ref type, ref error));
            // A short input is rejected with a message containing "长度" (length).
            Assert.False(rule.CheckSn("AB9", "AB%%1", out error));
            Assert.Contains("长度", error);
            // A non-ASCII character brings the message "非法字符" (illegal character).
            Assert.False(rule.CheckSn("AB中91", "AB%%1", out error));
            Assert.Contains("非法字符", error);
            // The mismatch is reported by position, one-based: "第2位" means position 2, the C
            // against B.
            Assert.False(rule.CheckSn("AC991", "AB%%1", out error));
            Assert.Contains("第2位", error);
            // An empty mask accepts any input.
            Assert.True(rule.CheckSn("anything", "", out error));
            // Full-width punctuation is normalised: "，" to ",", "：" to ":", and "【】" to "{}".
            Assert.Equal("a,b:{c}", rule.CheckParameterFormate("a，b：【c】"));
        }

        [Fact]
        public void NotifyRaisesLevelledMessagesAndLoggerWritesTrace()
        {
            Notify n = new Notify();
            List<string> seen = new List<string>();
            n.NotifyEvent += (e, type, sender) => seen.Add(type + ":" + e.Msg);
            n.NotifyExEvent += (e, type, sender, level) => seen.Add(type + "/" + level + ":" + e.Msg);
            n.OnNotifyInfo("i");
            n.OnNotifyWarning("w");
            n.OnNotifyError("e");
            n.OnNotifyErrorEx("x", null, 3);
            n.OnNotifyInfoEx("y");
            // Plain calls raise only NotifyEvent and Ex calls only NotifyExEvent. A warning is
            // typed Alarm, and the info Ex call defaults to level 10.
            Assert.Equal(new[] { "Info:i", "Alarm:w", "Error:e", "Error/3:x", "Info/10:y" }, seen);

            List<string> helper = new List<string>();
            // SetupLog comes first so that Logger.Log also writes the log file checked below.
            Diagnoses.Logger.SetupLog();
            NotifyHelper.Notifier.NotifyEvent += (e, type, sender) => helper.Add(type + ":" + e.Msg);
            Diagnoses.Logger.Log("hello");
            new InvalidOperationException("bad").Log();
            NotifyHelper.NotifyWarning("careful");
            // Logger.Log reaches the helper's notifier as Info, an exception's Log() call as Error
            // text starting with the exception's type and message, and NotifyWarning as Alarm.
            Assert.Equal("Info:hello", helper[0]);
            Assert.StartsWith("Error:System.InvalidOperationException: bad", helper[1]);
            Assert.Equal("Alarm:careful", helper[2]);
            // The log sits in a "Log" folder beside the assembly, named by today's date as
            // Log-yyyyMMdd.log.
            string log = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(Notify).Assembly.Location), "Log", string.Format("Log-{0:yyyyMMdd}.log", DateTime.Now));
            // FileShare.ReadWrite lets the read succeed while the logger may still hold the file
            // open.
            using (var fs = new System.IO.FileStream(log, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                Assert.Contains("hello", new System.IO.StreamReader(fs).ReadToEnd());
        }

        [Fact]
        public void ArrowHeadWingsSitBehindTheEnd()
        {
            Line line = new Line { SPoint = new Point(0, 0), EPoint = new Point(100, 0) };
            Line a, b;
            // For a horizontal 100 px line with both sizes at 10, the wings start 10 px back from
            // the end and 5 px to either side.
            DrawWnd.GetArrowLines(line, 10, 10, out a, out b);
            Assert.Equal(new Point(90, -5), a.SPoint);
            Assert.Equal(new Point(90, 5), b.SPoint);
            Assert.Equal(100, line.Length);
            using (Bitmap bmp = new Bitmap(110, 20))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                // Both the shaft at (50, 10) and a wing pixel near the tip at (95, 8) are drawn.
                DrawWnd.DrawArrow(g, new Line { SPoint = new Point(0, 10), EPoint = new Point(100, 10) }, Pens.Black);
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(50, 10).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bmp.GetPixel(95, 8).ToArgb());
            }
        }

        [Fact]
        public void ControlMoveDragsResizesAndDeletes()
        {
            Ui.Run(() =>
            {
                using (Form f = new Form { ClientSize = new Size(300, 200) })
                {
                    Button b = new Button { Location = new Point(50, 50), Size = new Size(60, 30) };
                    f.Controls.Add(b);
                    f.Show();
                    // ControlMove adds a TextBox for keys and Label handles to the form; the one
                    // with TabIndex 0 is the top-left handle and TabIndex 4 the bottom-right.
                    new ControlMove(b);
                    Ui.Raise(b, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                    Ui.Raise(b, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 25, 15, 0));
                    Ui.Raise(b, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 25, 15, 0));
                    // Dragging from (5, 5) to (25, 15) moves the button by (20, 10), from (50, 50)
                    // to (70, 60).
                    Assert.Equal(new Point(70, 60), b.Location);
                    Ui.Raise(b, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                    Ui.Raise(b, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 500, 5, 0));
                    // A drag far to the right is clamped so the right edge meets the 300 px client
                    // width: 300 − 60 = 240.
                    Assert.Equal(300 - 60, b.Left);
                    Ui.Raise(b, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                    TextBox keys = f.Controls.OfType<TextBox>().Single();
                    Ui.Raise(keys, "OnKeyDown", new KeyEventArgs(Keys.Left));
                    // Each Left arrow press moves the control one pixel.
                    Assert.Equal(300 - 60 - 1, b.Left);

                    Label corner = f.Controls.OfType<Label>().Single(l => l.TabIndex == 4);
                    Ui.Raise(corner, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    Ui.Raise(corner, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 20, 10, 0));
                    // Dragging the corner by (20, 10) grows 60×30 to 80×40.
                    Assert.Equal(new Size(80, 40), b.Size);
                    Ui.Raise(corner, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 20, 10, 0));

                    Rectangle before = b.Bounds;
                    Label topLeft = f.Controls.OfType<Label>().Single(l => l.TabIndex == 0);
                    Ui.Raise(topLeft, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                    Ui.Raise(topLeft, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, -10, -20, 0));
                    // The top-left handle moves the left and top edges by (−10, −20) while the
                    // right and bottom stay put.
                    Assert.Equal(Rectangle.FromLTRB(before.Left - 10, before.Top - 20, before.Right, before.Bottom), b.Bounds);
                    Ui.Raise(topLeft, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, -10, -20, 0));

                    Ui.Raise(keys, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                    // Delete in the key box removes the control from the form.
                    Assert.DoesNotContain(b, f.Controls.Cast<Control>());
                }
            });
        }


        class Calculator
        {
            public int Sum(params int[] values) { return values.Sum(); }
            public string Join(string a, int b) { return a + b; }
        }

        [Fact]
        public void MethodInvokerCallsThroughItsCachedDelegate()
        {
            // The invoker type is not public, so it is fetched by name from ParallelExcute's
            // assembly and driven by reflection. Its constructor takes the MethodInfo and an
            // object array.
            Type invokerType = typeof(ParallelExcute).Assembly.GetType("DynamicInvocation.ParamsMethodInvoker");
            MethodInfo sum = typeof(Calculator).GetMethod("Sum"), join = typeof(Calculator).GetMethod("Join");
            dynamic sumInvoker = Activator.CreateInstance(invokerType, sum, new object[0]);
            dynamic joinInvoker = Activator.CreateInstance(invokerType, join, new object[0]);
            Assert.True((bool)invokerType.GetMethod("GetHasParamArray").Invoke(sumInvoker, null));
            Assert.Equal(typeof(int[]), invokerType.GetMethod("GetParamArrayType").Invoke(sumInvoker, null));
            Assert.False((bool)invokerType.GetMethod("GetHasParamArray").Invoke(joinInvoker, null));
            Reflection.DynamicMethodDelegate call = (Reflection.DynamicMethodDelegate)invokerType.GetMethod("GetInvokeDelegate").Invoke(joinInvoker, null);
            // The delegate takes the target and an argument array, and passes the values to Join
            // in order.
            Assert.Equal("a7", call(new Calculator(), new object[] { "a", 7 }));
            call = (Reflection.DynamicMethodDelegate)invokerType.GetMethod("GetInvokeDelegate").Invoke(sumInvoker, null);
            // For the params method the array argument is supplied already built, as one int[]
            // element.
            Assert.Equal(6, call(new Calculator(), new object[] { new[] { 1, 2, 3 } }));
        }

        [Fact]
        public void BeijingTimeReportsItsHiddenStrings()
        {
            // GetBeijingTime is expected to throw NotSupportedException rather than return a time.
            Assert.Contains("hidden string", Assert.Throws<NotSupportedException>(() => UpdataTime.GetBeijingTime()).Message);
        }
    }
}
