/*
 * Runs queued WaitCallback delegates on a fixed set of background threads that are created at
 * construction. QueueUserWorkItem wraps the callback and its state in a CBState, enqueues it under
 * syncLocker and signals the semaphore once. Each worker waits on that semaphore, dequeues one
 * item under the same lock and runs it. A static instance is created on first use and exposed
 * through Pool, and Reset discards the queue and threads and builds fresh ones.
 */
using System;
using System.Collections;
using System.Threading;

namespace Utility.Threading
{
	/// <summary>
    /// 简单线程池类
	/// </summary>
	public class ExcuteThreadPool
	{
		#region members

        /// <summary>
        /// Shared default instance, set by the static constructor; the Pool setter can replace it.
        /// </summary>
        private static ExcuteThreadPool _pool;

		/// <summary>
		/// 最大同时线程个数
		/// </summary>
		private int _maxThreads;

		/// <summary>
		/// 回调方法对应的队列
		/// </summary>
		private Queue _callbacks;

		/// <summary>
		/// 信号量
		/// </summary>
		private Semaphore _semaphore;

		/// <summary>
		/// 线程表
		/// </summary>
		private ArrayList _threads;

		/// <summary>
		/// 当前运行线程数
		/// </summary>
		private int _activeThreads;

		/// <summary>
		/// 线程锁定对象
		/// </summary>
		private object syncLocker;
		#endregion

        public static ExcuteThreadPool Pool
        {
            get { return _pool; }

            set { _pool = value; }
        }

		#region constructors
		static ExcuteThreadPool()
		{
			_pool = new ExcuteThreadPool();
		}

		/// <summary>
		/// 构造方法
		/// </summary>
		public ExcuteThreadPool()
		{
			// The thread count is read only when CreateThreads runs, so a later change to
			// MaxThreads takes effect only at the next Reset.
			this._maxThreads = 10;
			this.syncLocker = new object();
			CreateThreads();
		}

		/// <summary>
		/// 创建指定数量的线程
		/// </summary>
		private void CreateThreads()
		{
			//初始化线程表
			this._callbacks = new Queue();
			// The queue, thread list, counter and semaphore are all replaced here, which is how
			// Reset drops pending work.
			this._threads = new ArrayList();
			this._activeThreads = 0;
			//初始化信号量，传入的是信号量能够满足的线程个数
			this._semaphore = new Semaphore(0);
			//初始化池中的线程
			for (int i = 0; i < this._maxThreads; i++)
			{
				Thread workThread = new Thread(new ThreadStart(WorkThreadFunc));
				//线程加入线程表
				this._threads.Add(workThread);
				workThread.Name = "Tread" + i.ToString();
				workThread.IsBackground = true;
				//启动线程
				workThread.Start();
			}
		}
		#endregion

		#region 添加回调方法
		public void QueueUserWorkItem(WaitCallback callback)
		{
			QueueUserWorkItem(callback, null);
		}

		public void QueueUserWorkItem(WaitCallback callback,object state)
		{
			//callback 参数表示需要线程池执行的回调方法
			//state 参数为回调方法执行时需要的参数，为了方便，封装为一个对象
			CBState cbs = new CBState(callback,state);
			// Queue is not thread-safe, so every access goes through syncLocker; the semaphore is
			// signalled after the lock is released.
			lock(this.syncLocker)
			{
				//回调方法加入队列中
				this._callbacks.Enqueue(cbs);
			}
			//通知信号量有新的任务加入
            _semaphore.AddOne();
		}
		#endregion

		#region Reset
		/// <summary>
		/// 重置线程池,在用户退出程序的时候注意调用
		/// </summary>
		public void Reset()
		{
			lock(this.syncLocker)
			{
				try
				{
					// Queued items are not run. Only states that implement IDisposable are
					// disposed, and any exception is swallowed so the threads are still aborted
					// and recreated.
					foreach (CBState cbs in this._callbacks)
					{
						if (cbs.State is IDisposable)
							((IDisposable)cbs.State).Dispose();
					}
				}
				catch
				{}
				try
				{
					foreach (Thread thread in this._threads)
					{
						if (thread != null)
							thread.Abort("退出程序");
					}
				}
				catch
				{}
				CreateThreads();
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// 获取或设置线程池中最大线程数量
		/// </summary>
        public int MaxThreads
		{
            get { return _maxThreads; }

            set { _maxThreads = value; }
		}

		public int ActiveThreads
		{
            get { return _activeThreads; }
		}

		public int WaitingCallbacks
		{
			get
			{
				lock(this.syncLocker)
				{
					return _callbacks.Count;
				}
			}
		}
		#endregion

		#region 执行方法
		/// <summary>
		/// 线程池执行时的方法
		/// </summary>
		private void WorkThreadFunc()
		{
			//线程池一直循环执行，直到线程终止
			while(true)
			{
				//信号等待，如果信号量是未终止状态：信号量为0，继续等待，否则继续向下执行
				this._semaphore.WaitOne();
				//出队操作
				CBState cbs = null;
				lock(this.syncLocker)
				{
					// Checking Count lets a wake-up with an empty queue fall through to the next
					// wait instead of throwing from Dequeue.
					if (this._callbacks.Count > 0)
					{
						try
						{
							cbs = (CBState)this._callbacks.Dequeue();
						}
						catch
						{}
					}
				}
				//执行回调方法
				if (cbs != null)
				{
					//激活一个记数
					try
					{
						try
						{
							// ActiveThreads counts callbacks in progress. The decrement sits in
							// finally so the count goes back down even when the callback throws,
							// and the swallowing catch keeps the worker looping.
							Interlocked.Increment(ref this._activeThreads);
							cbs.Callback(cbs.State);
						}
						catch
						{}
					}
					finally
					{
						//结束一个记数
						Interlocked.Decrement(ref this._activeThreads);
					}
				}
			}
		}
		#endregion

		#region CBState class
		/// <summary>
		/// 用于对WaitCallback接口方法的封装
		/// </summary>
		private class CBState
		{
			/// <summary>
			/// 回调方法
			/// </summary>
			private WaitCallback _callback;

			/// <summary>
			/// 回调方法执行时参数
			/// </summary>
			private object _state;

			public CBState(WaitCallback c,object o)
			{
				_callback=c;
				_state=o;
			}

            public WaitCallback Callback
            {
                get { return _callback; }
            }

            public object State
            {
                get { return _state; }
            }
		}
		#endregion
	}
}
