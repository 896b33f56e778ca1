/*
 * Starts a background STA thread that owns a WPF window and runs its dispatcher loop, then
 * captures a task scheduler bound to that thread, so tasks queued on TaskScheduler run there.
 */
namespace WinGuiV5.Utilities
{
	using System;
	using System.ComponentModel.Composition;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Threading;

	[Export]
	public class StaTaskSchedulerSource
	{
		Window window;
		Thread thread;
		TaskScheduler taskScheduler;

		public StaTaskSchedulerSource()
		{
			// Ensuring that a Thread with a Message Loop is used, as we need that
			try
			{
				using (var re = new ManualResetEvent(false))
				{
					try
					{
						thread = new Thread(() =>
						{
							try
							{
								window = new Window();
								try
								{
									re.Set();
								}
								catch
								{
								}

								Dispatcher.Run();
							}
							catch
							{
								try
								{
									// Signalling on failure too keeps the constructor from waiting
									// the full five seconds.
									re.Set();
								}
								catch
								{
								}
							}
						});
						thread.IsBackground = true;
						thread.SetApartmentState(ApartmentState.STA);
						thread.Start();
					}
					catch
					{
					}

					try
					{
						re.WaitOne(5000);
					}
					catch
					{
					}
				}
			}
			catch
			{
			}

			// Getting the correct Task Scheduler
			try
			{
				// If the thread never created the window, this throws, the exception is swallowed
				// and TaskScheduler stays null.
				window.Dispatcher.Invoke(new Action(() => { taskScheduler = TaskScheduler.FromCurrentSynchronizationContext(); }));
			}
			catch
			{
			}
		}

		public TaskScheduler TaskScheduler => taskScheduler;

		private bool disposing = false;
		internal void StopAndClear()
		{
			// The flag makes every call after the first return at once.
			if (disposing)
				return;
			disposing = true;

			try
			{
				thread.Abort();
				taskScheduler = null;
				window = null;
			}
			catch
			{
			}
		}
	}
}
