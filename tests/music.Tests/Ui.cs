using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace music.Tests
{
    /// <summary>Runs a test body on its own STA thread, as a window's thread, and reads a form's controls.</summary>
    static class Ui
    {
        public static void Run(Action body)
        {
            ExceptionDispatchInfo error = null;
            Thread t = new Thread(() =>
            {
                try { body(); }
                catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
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
    }
}
