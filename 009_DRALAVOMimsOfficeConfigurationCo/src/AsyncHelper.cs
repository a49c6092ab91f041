/*
 * Blocks the caller until an async delegate finishes, running it on the thread pool or on the
 * scheduler of the synchronization context current when the class is first used. Each method
 * starts the delegate, unwraps the inner task and waits with GetAwaiter().GetResult(), so a fault
 * is rethrown as the original exception rather than an AggregateException.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace DRALAVO.Mims.Office.Configuration.Core
{
    public static class AsyncHelper
    {
	    /// <summary>
	    /// Created during type initialization, so the first use of this class must happen on a
	    /// thread that has a synchronization context; otherwise FromCurrentSynchronizationContext
	    /// throws and the type fails to initialize.
	    /// </summary>
	    private static readonly TaskFactory uiFactory = new TaskFactory(TaskScheduler.FromCurrentSynchronizationContext());
	    private static readonly TaskFactory threadFactory = new TaskFactory(CancellationToken.None, TaskCreationOptions.None, TaskContinuationOptions.None, TaskScheduler.Default);

		public static TResult RunSync<TResult>(Func<Task<TResult>> func)
		{
			return threadFactory.StartNew(() => func()).Unwrap().GetAwaiter().GetResult();
	    }
	    public static void RunSync(Func<Task> func)
		{
			threadFactory.StartNew(func).Unwrap().GetAwaiter().GetResult();
	    }

		public static TResult RunUISync<TResult>(Func<Task<TResult>> func)
		{
			return uiFactory.StartNew(() => func()).Unwrap().GetAwaiter().GetResult();
	    }
	    public static void RunUISync(Func<Task> func)
		{
			uiFactory.StartNew(func).Unwrap().GetAwaiter().GetResult();
	    }
    }
}
