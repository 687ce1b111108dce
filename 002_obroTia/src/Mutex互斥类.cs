/*
 * Uses a named system mutex so that only one console run proceeds at a time. The first process to
 * acquire it within one second prints a message and waits for Enter, and any other process prints
 * a refusal. Returns whether this call created the mutex.
 */
using System;
using System.Threading;

namespace obroTia
{
    public class Mutex互斥类
    {
        public static bool MutiMain()
        {
            bool HasCreateNew;
            Mutex mutex = new Mutex(false, "Aladdin", out HasCreateNew);
            // The mutex is created without initial ownership, so even the creating process must
            // acquire it here; a second process waits 1000 ms and then falls into the else branch.
            if (mutex.WaitOne(1000, false))
            {
                try
                {
                    Console.WriteLine("正常启动。。。。。");

                    Console.ReadLine();
                }
                finally
                {
                    mutex.ReleaseMutex();
                }
            }
            else
            {
                Console.WriteLine("你已经启动了一个了，不要再闹了");
                Console.Read();
            }

            return HasCreateNew;
        }
    }
}
