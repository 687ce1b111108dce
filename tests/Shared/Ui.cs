using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>Runs a test body on its own STA thread, as a window's thread, and reads a form's controls.</summary>
    static class Ui
    {
        public static void Run(Action body)
        {
            ExceptionDispatchInfo error = null;
            Thread t = new Thread(() =>
            {
                // Mono hands an exception thrown in an event handler, Load included, to ThreadException.
                ThreadExceptionEventHandler handler = (s, e) => { if (error == null) error = ExceptionDispatchInfo.Capture(e.Exception); };
                Application.ThreadException += handler;
                try { body(); }
                catch (Exception e) { if (error == null) error = ExceptionDispatchInfo.Capture(e); }
                Application.ThreadException -= handler;
            });
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null) error.Throw();
        }

        public static T Get<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>Runs the action and closes the message box it shows; gives the box's text.</summary>
        public static string MessageOf(Action action)
        {
            string text = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                if (box == null) return;
                text = string.Join("|", box.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                    .Where(fi => fi.FieldType == typeof(string)).Select(fi => fi.GetValue(box)));
                box.Close();
            };
            timer.Start();
            action();
            timer.Stop();
            return text;
        }

        /// <summary>Runs the action and answers the modal dialog it shows with the given result.</summary>
        public static void AnswerDialog(Action action, DialogResult answer)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (dialog != null) dialog.DialogResult = answer;
            };
            timer.Start();
            action();
            timer.Stop();
        }
    
        /// <summary>Keeps pumping this thread's messages until done holds, five seconds at most.</summary>
        public static void WaitFor(Func<bool> done)
        {
            DateTime until = DateTime.Now.AddSeconds(5);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Raises a control's protected On... event method, as the mouse or keyboard would.</summary>
        public static void Raise(Control c, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });
        }
    }
}
