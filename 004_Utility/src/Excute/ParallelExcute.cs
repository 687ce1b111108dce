/*
 * Runs a batch of functions concurrently and returns their results in the order they were added.
 * Callers Add functions to the public Funs list, with one argument each in the two-type version,
 * and then call WaitExcute or WaitExcute1. Each entry keeps its function, its asynchronous handle
 * and its result. WaitExcute starts each delegate with BeginInvoke and polls until all have
 * finished while pumping Windows Forms messages; WaitExcute1 blocks inside Parallel.ForEach. Each
 * call runs every function in Funs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Utility.Excute
{
    public class ParallelExcute<T>
    {
        public List<ParallelExcuteArge<T>> Funs;

        public ParallelExcute()
        {
            Funs = new List<ParallelExcuteArge<T>>();
        }

        public void Add(Func<T> fun)
        {
            Funs.Add(new ParallelExcuteArge<T>(fun));
        }

        public List<T> WaitExcute()
        {
            foreach (var Fun in Funs)
            {
                Fun.IResult = Fun.Fun.BeginInvoke(null, null);
            }
            List<T> l_Result = new List<T>();
            while (true)
            {
                // True only once every handle reports completion; an empty list ends at once with
                // an empty result.
                bool b_End = Funs.Aggregate(true, (b, fun) => b &= fun.IResult.IsCompleted);
                if (!b_End)
                {
                    System.Threading.Thread.Sleep(5);
                    // Sleeping 5 ms and pumping messages keeps a calling UI thread responsive
                    // while it waits.
                    System.Windows.Forms.Application.DoEvents();
                }
                else
                {
                    System.Threading.Thread.Sleep(2);
                    if (System.Windows.Forms.Application.MessageLoop) System.Windows.Forms.Application.DoEvents();
                    // EndInvoke collects the results in Funs order and rethrows any exception
                    // raised inside a function.
                    l_Result.AddRange(Funs.Select(f => f.Fun.EndInvoke(f.IResult)));
                    return l_Result;
                }
            }
        }

        public List<T> WaitExcute1()
        {
            Parallel.ForEach(Funs, f =>
            {
                // Each worker writes only its own entry's TaskR, so the results need no locking;
                // an exception surfaces as an AggregateException after the loop.
                f.TaskR = f.Fun.Invoke();
            });
            return Funs.Select(f => f.TaskR).ToList(); 
        }
    }

    public class ParallelExcute<T, T1>
    {
        public List<ParallelExcuteArge<T, T1>> Funs;

        public ParallelExcute()
        {
            Funs = new List<ParallelExcuteArge<T, T1>>();
        }

        public void Add(Func<T1, T> fun,T1 parmas)
        {
            Funs.Add(new ParallelExcuteArge<T, T1>(fun,parmas));
        }

        public List<T> WaitExcute()
        {
            foreach (var Fun in Funs)
            {
                
                // The stored Param1 is passed at start, so each function runs with the argument
                // given to Add.
                Fun.IResult = Fun.Fun.BeginInvoke(Fun.Param1, null, null);
            }
            List<T> l_Result = new List<T>();
            while (true)
            {
                bool b_End = Funs.Aggregate(true, (b, fun) => b &= fun.IResult.IsCompleted);
                if (!b_End)
                {
                    System.Threading.Thread.Sleep(5);
                    System.Windows.Forms.Application.DoEvents();
                }
                else
                {
                    System.Threading.Thread.Sleep(2);
                    if (System.Windows.Forms.Application.MessageLoop) System.Windows.Forms.Application.DoEvents();
                    l_Result.AddRange(Funs.Select(f => f.Fun.EndInvoke(f.IResult)));
                    return l_Result;
                }
            }
        }

        public List<T> WaitExcute1()
        {
            Parallel.ForEach(Funs, f =>
            {
                f.TaskR = f.Fun.Invoke(f.Param1);
            });
            return Funs.Select(f => f.TaskR).ToList();
        }
    }
}
