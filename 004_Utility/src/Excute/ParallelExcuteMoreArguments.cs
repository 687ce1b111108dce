/*
 * Runs a batch of queued delegates concurrently through delegate BeginInvoke, then blocks the
 * caller until all have finished and returns their results. Callers queue calls with Add and then
 * call WaitExcute. The generic classes differ only in argument count, and the non-generic class
 * reduces a batch of bool results to one flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
namespace Utility.Excute
{
    public class ParallelExcute<T, T1, T2> : ParallelExcute<T, T1>
    {
        /// <summary>
        /// WaitExcute starts and collects only the entries in this list.
        /// </summary>
        public List<ParallelExcuteArge<T, T1, T2>> Funs;
        public ParallelExcute()
            : base()
        {
            Funs = new List<ParallelExcuteArge<T, T1, T2>>();
        }
        public void Add(Func<T1, T2, T> fun, T1 parma1, T2 param2)
        {
            Funs.Add(new ParallelExcuteArge<T, T1, T2>(fun, parma1, param2));
        }
        public List<T> WaitExcute()
        {
            Funs.ForEach(fun =>
            {
                // BeginInvoke runs the call asynchronously on a thread pool thread and stores the
                // handle later used for polling and EndInvoke; delegate BeginInvoke is supported
                // only on .NET Framework.
                fun.IResult = fun.Fun.BeginInvoke(fun.Param1, fun.Param2, null, null);
            }
           );
            List<T> result = new List<T>();
            while (true)
            {
                // The non-short-circuit & reads IsCompleted on every entry, and an empty list
                // yields true at once, giving an empty result. Each 5 ms poll also runs
                // Application.DoEvents, so a UI thread keeps handling input and painting while it
                // waits.
                if (!Funs.Aggregate(true, (b, fun) => b & fun.IResult.IsCompleted))
                {
                    Thread.Sleep(5);
                    Application.DoEvents();
                    continue;
                }
                Thread.Sleep(2);
                if (Application.MessageLoop)
                {
                    Application.DoEvents();
                }
                // Results follow the order the calls were added, not the order they finished.
                // EndInvoke rethrows any exception a call threw, which ends collection for the
                // whole batch.
                result.AddRange(Funs.Select(f => f.Fun.EndInvoke(f.IResult)));
                break;
            }
            return result;
        }
    }

    public class ParallelExcute<T, T1, T2, T3> : ParallelExcute<T, T1, T2>
    {
        public List<ParallelExcuteArge<T, T1, T2, T3>> Funs;
        public ParallelExcute()
            : base()
        {
            Funs = new List<ParallelExcuteArge<T, T1, T2, T3>>();
        }
        public void Add(Func<T1, T2, T3, T> fun, T1 parma1, T2 param2, T3 param3)
        {
            Funs.Add(new ParallelExcuteArge<T, T1, T2, T3>(fun, parma1, param2, param3));
        }
        public List<T> WaitExcute()
        {
            Funs.ForEach(fun =>
            {
                // Same start, poll and collect sequence as the two-argument WaitExcute, passing
                // three arguments.
                fun.IResult = fun.Fun.BeginInvoke(fun.Param1, fun.Param2, fun.Param3, null, null);
            }
           );
            List<T> result = new List<T>();
            while (true)
            {
                if (!Funs.Aggregate(true, (b, fun) => b & fun.IResult.IsCompleted))
                {
                    Thread.Sleep(5);
                    Application.DoEvents();
                    continue;
                }
                Thread.Sleep(2);
                if (Application.MessageLoop)
                {
                    Application.DoEvents();
                }
                result.AddRange(Funs.Select(f => f.Fun.EndInvoke(f.IResult)));
                break;
            }
            return result;
        }
    }

    public class ParallelExcute<T, T1, T2, T3, T4> : ParallelExcute<T, T1, T2, T3>
    {
        public List<ParallelExcuteArge<T, T1, T2, T3, T4>> Funs;
        public ParallelExcute()
            : base()
        {
            Funs = new List<ParallelExcuteArge<T, T1, T2, T3, T4>>();
        }
        public void Add(Func<T1, T2, T3, T4, T> fun, T1 parma1, T2 param2, T3 param3, T4 param4)
        {
            Funs.Add(new ParallelExcuteArge<T, T1, T2, T3, T4>(fun, parma1, param2, param3, param4));
        }
        public List<T> WaitExcute()
        {
            Funs.ForEach(fun =>
            {
                fun.IResult = fun.Fun.BeginInvoke(fun.Param1, fun.Param2, fun.Param3, fun.Param4, null, null);
            }
           );
            List<T> result = new List<T>();
            while (true)
            {
                if (!Funs.Aggregate(true, (b, fun) => b & fun.IResult.IsCompleted))
                {
                    Thread.Sleep(5);
                    Application.DoEvents();
                    continue;
                }
                Thread.Sleep(2);
                if (Application.MessageLoop)
                {
                    Application.DoEvents();
                }
                result.AddRange(Funs.Select(f => f.Fun.EndInvoke(f.IResult)));
                break;
            }
            return result;
        }
    }

    public class ParallelExcute : ParallelExcute<bool, object>
    {
        /// <summary>
        /// Hides the base WaitExcute and returns true only if every call returned true. For results
        /// [true, false] it returns false, and with no calls queued All gives true.
        /// </summary>
        public new bool WaitExcute()
        {
            List<bool> result = base.WaitExcute();
            return result.All(b => b);
        }
    }
}
