/*
 * Queues toast messages and shows them one at a time on the UI dispatcher, through the main
 * window's toast handler. ShowToastNotification enqueues a message with a fresh id and calls
 * showNext. showNext uses an interlocked flag so that only one display loop runs at a time. Each
 * toast stays for 3 seconds or until it is clicked, then it is hidden, the flag is cleared and the
 * next queued message is shown.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Utilities
{
    public class ToastManager : IToastManager
    {
        /// <summary>
        /// The instance is created on first access, and that access throws if the main window does
        /// not implement IToastHandler.
        /// </summary>
        public static IToastManager Instance
        {
            get
            {
                if (null == instance)
                {
                    instance = new ToastManager();
                }
                return instance;
            }
            private set => instance = value;
        }

        public IToastHandler ToastHandler
        {
            get; set;
        }

        private readonly ConcurrentQueue<ToastMessage> toastLine = new ConcurrentQueue<ToastMessage>();

        private static IToastManager instance = null; //singleton
        private static readonly object loc = new object();
        private static int ids = 0;
        /// <summary>
        /// 0 means idle and 1 means a toast is being shown or scheduled; it is only changed through
        /// Interlocked.
        /// </summary>
        private int isRunning = 0;
        /// <summary>
        /// A new source is made for each shown toast, so a click cancels only the toast currently
        /// held.
        /// </summary>
        private CancellationTokenSource tokens;

        public ToastManager()
        {
            // Invoke runs synchronously on the UI thread, so an exception thrown inside it leaves
            // the constructor.
            App.Current.Dispatcher.Invoke(() =>
            {
                ToastHandler = App.Current.MainWindow as IToastHandler;
                if (null == ToastHandler)
                {
                    throw new InvalidOperationException("no toast handler");
                }

                ToastHandler.ToastClicked += ToastHandler_ToastClicked;
            });
        }

        private void ToastHandler_ToastClicked()
        {
            // Cancelling ends the 3000 ms delay early, so the TaskCanceledException path hides the
            // toast and moves on to the next message.
            tokens?.Cancel();
        }

        /// <summary>
        /// Inicializálja és megjeleníti a Toast üzenetet
        /// </summary>
        /// <param name="toastMessage">Ez az üzenet amit meg akarunk jeleníteni</param>
        /// <param name="type">Ez az ikon típusához szükséges</param>
        public void ShowToastNotification(string toastMessage, MessageBoxIconTypes type = MessageBoxIconTypes.Success)
        {
            try
            {
                // With 11 messages waiting, new messages are dropped silently; the empty catch
                // also swallows any other failure.
                if (toastLine.Count > 10)
                {
                    return; //nem adunk hozzá
                }

                var message = new ToastMessage(toastMessage, type, nextId());

                toastLine.Enqueue(message);

                showNext();
            }
            catch
            {
            }
        }

        private void showNext()
        {
            // The flag is set to 1 only if it was 0, and the old value is returned. A result of 1
            // means a loop is already running, and that loop picks up this message later.
            if (1 == Interlocked.CompareExchange(ref isRunning, 1, 0))
            {
                return; //csak egy döblegő futhat egyszerre meghívásra
            }

            try
            {
                ToastMessage theMess;
                if (!toastLine.TryDequeue(out theMess))
                {
                    throw new InvalidOperationException("no message");
                }

                App.Current.Dispatcher.BeginInvoke(new Action(async () =>
                {
                    try
                    {
                        ToastHandler.ShowToast(theMess);

                        tokens = new CancellationTokenSource();
                        var cancellationToken = tokens.Token;

                        await Task.Delay(3000, cancellationToken);
                        await ToastHandler.HideToast(theMess.Id);
                        // The flag is cleared before the queue is checked, so the following
                        // showNext call can take it again.
                        Interlocked.Exchange(ref isRunning, 0);

                        if (!toastLine.IsEmpty)
                        {
                            showNext();
                        }
                    }
                    catch (TaskCanceledException)
                    {
                        await ToastHandler.HideToast(theMess.Id);
                        Interlocked.Exchange(ref isRunning, 0);

                        if (!toastLine.IsEmpty)
                        {
                            showNext();
                        }
                    }
                    catch
                    {
                        //ha valami igen nagy gond van akkor kivokoljuk az összeset
                        ToastHandler.KillAllToasts();
                        Interlocked.Exchange(ref isRunning, 0);

                        if (!toastLine.IsEmpty)
                        {
                            showNext();
                        }
                    }
                }));
            }
            catch
            {
                // If dequeuing or scheduling fails, every toast is removed and the flag is reset,
                // but nothing further is scheduled.
                ToastHandler.KillAllToasts();
                Interlocked.Exchange(ref isRunning, 0);
            }
        }

        /// <summary>
        /// The counter is static and locked, so ids stay unique across calls; the first id is 1.
        /// </summary>
        private static int nextId()
        {
            lock (loc)
            {
                return ++ids;
            }
        }
    }
}
