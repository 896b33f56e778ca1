/*
 * Shows toast messages one at a time through whichever window currently handles toasts. Messages
 * are queued, a 0/1 flag lets only one display run, and each toast stays for three seconds or
 * until clicked or dismissed, after which the next queued message is shown.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Utilities
{
    public class ToastManager : IToastManager
    {
        private static IToastManager? _instance;

        public static IToastManager Instance => _instance ??= new ToastManager();

        private IToastHandler? _toastHandler;

        private IToastHandler? ToastHandler
        {
            get
            {
                // Resolved on each read: the top dialog if it handles toasts, otherwise the main
                // window. When the handler changes, the click subscription moves to the new one.
                var toastHandler = SimpleIoc.Default.GetInstance<IDialogService>().GetDialog(true) as IToastHandler ?? App.Current.MainWindow as IToastHandler;

                var oldHandler = _toastHandler;

                if (oldHandler == toastHandler)
                    return _toastHandler;

                _toastHandler = toastHandler;

                if (oldHandler != null)
                    oldHandler.ToastClicked -= ToastHandler_ToastClicked;

                if (toastHandler != null)
                    _toastHandler.ToastClicked += ToastHandler_ToastClicked;

                return _toastHandler;

            }
        }

        private readonly ConcurrentQueue<ToastMessage> toastLine = new();

        private int isRunning;

        public ToastManager()
        {
            
        }
        private void ToastHandler_ToastClicked()
        {
            // Cancelling ends the Task.Delay in ShowNext early, which hides the toast and moves
            // on.
            tokens?.Cancel();
        }

        private static readonly object Loc = new();
        private CancellationTokenSource tokens;
        private static int ids = 0;

        public void DismissLastToast() => tokens?.Cancel();

        /// <summary>
        ///     Convenience function to show a warning toast telling that the feature is not available yet
        /// </summary>
        public void ShowNotYetImplementedWarning()
            => ShowToastNotification("The feature will be available soon.", MessageBoxIconTypes.Warning);

        public void ShowToastNotification(string toastMessage, MessageBoxIconTypes type = MessageBoxIconTypes.Success)
        {
            try
            {
                // Once eleven messages are waiting, new ones are dropped silently.
                if (toastLine.Count > 10)
                    return;

                var t = new ToastMessage(toastMessage, type, NextId());

                toastLine.Enqueue(t);
                ShowNext();
            }
            catch (Exception)
            {

            }
        }

        public void ShowToastNotificationWithDelay(string toastMessage, MessageBoxIconTypes type = MessageBoxIconTypes.Success, int delay = 200)
        {
            async Task ShowAfterDelayAsync()
            {
                await Task.Delay(delay);
                ShowToastNotification(toastMessage, type);
            }
            // The delay runs on the thread pool so the caller isn't blocked.
            Task.Run(ShowAfterDelayAsync).FireAndForgetQuietAsync();
        }

       

        private void ShowNext()
        {
#pragma warning disable IDE0059 // Unnecessary assignment of a value
            IToastHandler? toastHandler = null;
#pragma warning restore IDE0059 // Unnecessary assignment of a value
            // The handler getter reads the dialog service and the main window, so it is evaluated
            // on the GUI thread.
            DispatcherExtensions.RunOnGui(() => toastHandler = ToastHandler);

            // With no handler the message stays queued and is shown by a later call.
            if (toastHandler == null)
                return;

            // Only the caller that flips isRunning from 0 to 1 continues; others return, and the
            // running toast calls ShowNext again when it ends.
            if (Interlocked.CompareExchange(ref isRunning, 1, 0) == 1)
                return;

            try
            {
                // An empty queue lands in the outer catch, which clears the toasts and resets the
                // flag.
                if (!toastLine.TryDequeue(out var theMess))
                    throw new InvalidOperationException("no message");

                App.Current.Dispatcher.BeginInvoke(new Action(async () =>
                {
                    try
                    {
                        
                        toastHandler.ShowToast(theMess);

                        // A new source per toast, so clicks and DismissLastToast cancel only the
                        // toast on screen.
                        tokens = new CancellationTokenSource();
                        var tok = tokens.Token;

                        await Task.Delay(3000, tok);

                        await toastHandler.HideToastAsync(theMess.Id);
                        Interlocked.Exchange(ref isRunning, 0);

                        if (!toastLine.IsEmpty)
                            ShowNext();
                    }
                    catch (TaskCanceledException)
                    {
                        // A click or dismiss ends the wait early but hides the toast and chains to
                        // the next like a normal timeout.
                        await toastHandler.HideToastAsync(theMess.Id);
                        Interlocked.Exchange(ref isRunning, 0);

                        if (!toastLine.IsEmpty)
                            ShowNext();
                    }
                    catch
                    {
                        // Any other failure removes all toasts before the queue continues.
                        toastHandler.KillAllToasts();
                        Interlocked.Exchange(ref isRunning, 0);
                        if (!toastLine.IsEmpty)
                            ShowNext();
                    }
                }));
            }
            catch
            {
                toastHandler.KillAllToasts();
                Interlocked.Exchange(ref isRunning, 0);
            }
        }

        private static int NextId()
        {
            // The lock keeps ids unique across threads: 1, 2, 3 and so on.
            lock (Loc)
                return ++ids;
        }
    }
}
