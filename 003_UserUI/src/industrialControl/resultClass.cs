/*
 * Carries test data: testResEvent wraps one value of any type as EventArgs, and resultClass
 * bundles a thickResultUI status with two strings.
 */
using System;

namespace UserUI.industrialControl
{
   public class testResEvent<T>:EventArgs
    {
        public T data
        {
            get; set;
        }

        public testResEvent(T t)
        {
            data = t;
        }
    }

    public class resultClass
    {
        public thickResultUI.testStatusEnum status
        {
            get;set;
        }


        public string sn { get; set; }

        public string testResultList { get; set; }
    }
}
