/*
 * Holds one delegate, its arguments and the async result of its call, in variants taking zero to
 * four arguments, each deriving from the variant with one fewer argument.
 */
using System;
namespace Utility.Excute
{
    public class ParallelExcuteArge<T>
    {
        /// <summary>
        /// Each derived class redeclares Fun with new as a separate field of a wider delegate type,
        /// so a reference typed as this class reads this field, not the one a derived constructor
        /// set.
        /// </summary>
        public Func<T> Fun;
        public T TaskR;
        public IAsyncResult IResult;
        public ParallelExcuteArge()
        {
        }
        public ParallelExcuteArge(Func<T> func)
        {
            Fun = func;
        }
    }
    public class ParallelExcuteArge<T, T1> : ParallelExcuteArge<T>
    {
        public new Func<T1, T> Fun;
        public T1 Param1;
        /// <summary>
        /// These redeclared fields are the TaskR and IResult that the three- and four-argument
        /// classes inherit, because those classes do not declare their own.
        /// </summary>
        public new T TaskR;
        public new IAsyncResult IResult;
        public ParallelExcuteArge()
        {
        }
        public ParallelExcuteArge(Func<T1, T> func, T1 param1)
        {
            Fun = func;
            Param1 = param1;
        }
    }
    public class ParallelExcuteArge<T, T1, T2> : ParallelExcuteArge<T, T1>
    {
        public new Func<T1, T2, T> Fun;
        public T2 Param2;
        public ParallelExcuteArge()
        {
        }
        public ParallelExcuteArge(Func<T1, T2, T> func, T1 param1, T2 param2)
        {
            // Param1 is the field inherited from the one-argument class; only Fun and the new
            // parameter are declared here.
            Fun = func;
            Param1 = param1;
            Param2 = param2;
        }
    }
    public class ParallelExcuteArge<T, T1, T2, T3> : ParallelExcuteArge<T, T1, T2>
    {
        public new Func<T1, T2, T3, T> Fun;
        public T3 Param3;
        public ParallelExcuteArge()
        {
        }
        public ParallelExcuteArge(Func<T1, T2, T3, T> func, T1 param1, T2 param2, T3 param3)
        {
            Fun = func;
            Param1 = param1;
            Param2 = param2;
            Param3 = param3;
        }
    }
    public class ParallelExcuteArge<T, T1, T2, T3, T4> : ParallelExcuteArge<T, T1, T2, T3>
    {
        public new Func<T1, T2, T3, T4, T> Fun;
        public T4 Param4;
        public ParallelExcuteArge()
        {
        }
        public ParallelExcuteArge(Func<T1, T2, T3, T4, T> func, T1 param1, T2 param2, T3 param3, T4 param4)
        {
            Fun = func;
            Param1 = param1;
            Param2 = param2;
            Param3 = param3;
            Param4 = param4;
        }
    }
}
