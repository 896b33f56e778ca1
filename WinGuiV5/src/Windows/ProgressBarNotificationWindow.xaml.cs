/*
 * Runs a small notification window that shows the progress of weighted background operations and
 * an optional text message. Callers get handles from StartNewOperation and StartNewTextOperation.
 * Changing a handle's Value or Text, or disposing it, calls RefreshGuiState, which queues work on
 * the window's dispatcher. That work counts the running operations, updates labels and bars, and
 * moves the window between hidden, single and double size. Size changes run as storyboards whose
 * Completed handlers set the settled state and refresh again, while two one-shot timers delay
 * hiding or shrinking and show a final message once every displayed operation is done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using WinGuiV5;

namespace WinGuiV5.Windows
{
    public partial class ProgressBarNotificationWindow
    {
        /// <summary>
        /// Values 0 to 2 are settled states and equal the running-operation count that
        /// RefreshGuiState casts to this type; 4 to 7 mark a transition in progress and are tested
        /// as a range.
        /// </summary>
        public enum WindowShowState
        {
            Hidden = 0, Single = 1, Double = 2, HiddenToSingle = 4, SingleToDouble = 5, DoubleToSingle = 6, SingleToHidden = 7
        }

        /// <summary>
        /// Handle returned to callers; Value is a fraction where 1.0 or more counts as finished,
        /// and disposing the handle marks the operation finished.
        /// </summary>
        public interface IProgressData : IDisposable
        {
            string Name { get; }
            double Weight { get; }
            DateTime StartTime { get; }
            double Value { get; set; }
            bool WasDisplayed { get; set; }
            Action OnCancel { get; set; }
        }

        protected class ProgressData : IProgressData
        {
            public string Name { get; set; }
            public string Tooltip { get; set; }
            public double Weight { get; set; }
            /// <summary>
            /// Moment the operation starts counting as running: creation time plus a show delay, so
            /// an operation that finishes earlier is never displayed.
            /// </summary>
            public DateTime StartTime { get; set; }
            public bool WasDisplayed { get; set; }
            public Action OnCancel { get; set; }

            private double value;
            public ProgressBarNotificationWindow Wnd { get; protected set; }
            public bool IsFinished => Value >= 1.0;

            public ProgressData(ProgressBarNotificationWindow wnd, string name, double weight, DateTime startTime)
            {
                Wnd = wnd;
                Name = name;
                Weight = weight;
                StartTime = startTime;
            }

            /// <summary>
            /// Skips the refresh when the value is unchanged, so repeated reports of the same
            /// progress queue no GUI work.
            /// </summary>
            public double Value
            {
                get { return value; }
                set
                {
                    if (this.value == value) return;
                    this.value = value;
                    Wnd.RefreshGuiState();
                }
            }

            public void Dispose()
            {
                // Double.MaxValue makes IsFinished true; the explicit refresh below still runs
                // when Value was already that high and the setter returned early.
                Value = Double.MaxValue;
                Wnd.RefreshGuiState();
            }
        }

        public interface ITextData : IDisposable
        {
            string Text { get; set; }
            Action OnCancel { get; set; }
            bool WasDisplayed { get; set; }
            DateTime StartTime { get; }
        }

        protected class TextData : ITextData
        {
            public string Tooltip { get; set; }
            public DateTime StartTime { get; set; }
            public bool WasDisplayed { get; set; }
            public Action OnCancel { get; set; }
            public ProgressBarNotificationWindow Wnd { get; protected set; }
            public bool IsFinished => (DateTime.UtcNow - StartTime).TotalSeconds > 7.0;

            private string text;

            public TextData(ProgressBarNotificationWindow wnd, string text, DateTime startTime)
            {
                Wnd = wnd;
                Text = text;
                StartTime = startTime;
            }

            /// <summary>
            /// Every assignment refreshes, even with the same text, including the one in the
            /// constructor.
            /// </summary>
            public string Text
            {
                get { return text; }
                set
                {
                    text = value;
                    Wnd.RefreshGuiState();
                }
            }

            public void Dispose()
            {
                Text = "";
                // Detaches the message from the window, so the next refresh hides the message
                // area.
                Wnd.TheTextOperation = null;
                Wnd.RefreshGuiState();
            }
        }

        /// <summary>
        /// One-shot: its Tick disables it before running hideTimerAction, so the deferred hide or
        /// shrink runs once after HideDelay unless a refresh disables the timer first.
        /// </summary>
        private readonly DispatcherTimer hideTimer;
        /// <summary>
        /// One-shot timer that fires DoneDelay (1.5 s by default) after all displayed operations
        /// are finished, then clears the main operation and shows the finished text.
        /// </summary>
        private readonly DispatcherTimer doneTimer;
        private Action hideTimerAction;

        private IProgressData currentMainOperation;

        /// <summary>
        /// Newest first, because StartNewOperation inserts at index 0; guarded with
        /// lock(Operations) when read or changed, and finished entries stay until the window hides.
        /// </summary>
        protected List<ProgressData> Operations = new List<ProgressData>();
        protected TextData TheTextOperation = null;

        public TimeSpan ShowDelay { get; set; }

        public TimeSpan HideDelay
        {
            get { return hideTimer.Interval; }
            set { hideTimer.Interval = value; }
        }

        public TimeSpan DoneDelay
        {
            get { return doneTimer.Interval; }
            set { doneTimer.Interval = value; }
        }

        public IProgressData CurrentMainOperation
        {
            get { return currentMainOperation; }
            protected set
            {
                // Setting the main operation also updates the cancel button's visibility.
                currentMainOperation = value;
                RefreshCancelButton();
            }
        }

        public void RefreshCancelButton()
        {
            // The cancel button shows only when the main operation has an OnCancel action.
            OpsMainCancel.Visibility = CurrentMainOperation != null && CurrentMainOperation.OnCancel != null
                ? Visibility.Visible
                : Visibility.Hidden;
        }

        public WindowShowState CurrentState { get; protected set; }


        /// <summary>
        /// Full width of both progress bars; each bar's width is a 0..1 fraction times this, so 0.4
        /// gives 102.
        /// </summary>
        const int theWidth = 255;

        public ProgressBarNotificationWindow()
        {
            InitializeComponent();

            MainGrid.Opacity = 0.0;
            ShowDelay = TimeSpan.Zero;
            CurrentState = WindowShowState.Hidden;
            // Each Completed handler sets the settled state and refreshes again, because
            // RefreshGuiState ignores changes while a transition runs; this catches up on them.
            WndHideAnimation.Completed += (a, b) =>
            {
                Hide();
                CurrentState = WindowShowState.Hidden;
                RefreshGuiState();
            };
            // The fast hide only hides the window and leaves CurrentState as it was.
            WndHideAnimationFast.Completed += (a, b) => { Hide(); };

            WndSmallerAnimation.Completed += (a, b) =>
            {
                CurrentState = WindowShowState.Single;
                RefreshGuiState();
            };
            WndBiggerAnimation.Completed += (a, b) =>
            {
                CurrentState = WindowShowState.Double;
                RefreshGuiState();
            };
            WndShowAnimation.Completed += (a, b) =>
            {
                CurrentState = WindowShowState.Single;
                RefreshGuiState();
            };
            hideTimer = new DispatcherTimer();
            hideTimer.Tick += (a, b) =>
            {
                hideTimer.IsEnabled = false;
                hideTimerAction.SafeInvoke();
            };
            doneTimer = new DispatcherTimer();
            doneTimer.Tick += (a, b) =>
            {
                doneTimer.IsEnabled = false;
                CurrentMainOperation = null;
                ChangeOpsMainText("All operations are finished.");
                OpsMainName.ToolTip = null;
            };
            DoneDelay = TimeSpan.FromSeconds(1.5);
        }

        /// <summary>
        /// Storyboards are looked up in Resources on every access; a missing key yields null.
        /// </summary>
        public Storyboard WndShowAnimation => Resources["WndShowAnimation"] as Storyboard;
        public Storyboard WndHideAnimation => Resources["WndHideAnimation"] as Storyboard;

        public Storyboard WndHideAnimationFast => Resources["WndHideAnimationFast"] as Storyboard;

        public Storyboard WndSmallerAnimation => Resources["WndSmallerAnimation"] as Storyboard;
        public Storyboard WndBiggerAnimation => Resources["WndBiggerAnimation"] as Storyboard;

        public Storyboard OpsMainNameMoveAnimation => Resources["OpsMainNameMoveAnimation"] as Storyboard;
        public Storyboard OpsMainNameFadeAnimation => Resources["OpsMainNameFadeAnimation"] as Storyboard;


        private void SettingsOnMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Opens the sender's own context menu, placed at the sender, on a left click; other
            // buttons are ignored.
            if (e.ChangedButton != System.Windows.Input.MouseButton.Left) return;

            FrameworkElement par = (FrameworkElement)sender;
            System.Windows.Controls.ContextMenu cmen = par.ContextMenu;
            cmen.PlacementTarget = par;
            cmen.IsOpen = true;
        }

        public IProgressData[] GetOperations()
        {
            // A snapshot array taken under the lock, so callers can enumerate it while the list
            // changes.
            lock (Operations)
                return Operations.Cast<IProgressData>().ToArray();
        }

        public IProgressData StartNewOperation(string name, double weight = 1.0, string tooltip = null,
            TimeSpan? showDelay = null)
        {
            // StartTime is now plus the given delay, or ShowDelay (zero by default) when none is
            // given. No refresh is queued here, so the operation shows up on the next
            // RefreshGuiState, such as its first Value change.
            var op = new ProgressData(this, name, weight, DateTime.UtcNow + (showDelay ?? ShowDelay)) { Tooltip = tooltip };
            lock (Operations)
            {
                Operations.Insert(0, op);
            }
            return op;
        }

        public ITextData StartNewTextOperation(string name, string tooltip = null, TimeSpan? showDelay = null)
        {
            // Replaces any earlier text operation. The TextData constructor's Text assignment
            // already queues a refresh; because RefreshGuiState works through BeginInvoke, on the
            // UI thread that refresh runs after TheTextOperation is set.
            var op = new TextData(this, name, DateTime.UtcNow + (showDelay ?? ShowDelay)) { Tooltip = tooltip };
            TheTextOperation = op;
            return op;
        }


        protected void ChangeOpsMainText(string newText)
        {
            if (OpsMainName.Text != newText)
            {
                // Stops a pending done message so it cannot overwrite the new name. The old text
                // is copied into OpsMainNameEffect for the fade, and the fade is skipped while the
                // window is appearing.
                doneTimer.IsEnabled = false;
                if (CurrentState != WindowShowState.HiddenToSingle)
                    OpsMainNameFadeAnimation.Begin();
                OpsMainNameEffect.Text = OpsMainName.Text;
                OpsMainName.Text = newText;
            }
        }

        protected void RefreshGuiState()
        {
#pragma warning disable 4014
            Dispatcher.BeginInvoke(new Action(() =>
            {
                bool othersAreFinished = false;
                // A non-empty message shows the message area and, if the window is hidden, opens
                // the window at the bottom-right of the work area, 10 units in from the right
                // edge.
                if (TheTextOperation != null && !String.IsNullOrEmpty(TheTextOperation.Text))
                {
                    OpsSpecialMessageGrid.Visibility = Visibility.Visible;
                    OpsSpecialMessageTextField.Text = TheTextOperation.Text;

                    if (CurrentState == WindowShowState.Hidden)
                    {
                        CurrentState = WindowShowState.HiddenToSingle;
                        Top = SystemParameters.WorkArea.Bottom - 114 - 10;
                        Left = SystemParameters.WorkArea.Right - Width - 10;
                        OpsMainCancel.Visibility = Visibility.Visible;
                        Show();
                        WndShowAnimation.Begin();
                    }
                }
                else
                {
                    // Without a message, the text operation is dropped and othersAreFinished lets
                    // the end of this method start hiding.
                    othersAreFinished = true;
                    OpsSpecialMessageGrid.Visibility = Visibility.Hidden;
                    OpsSpecialMessageTextField.Text = null;
                    TheTextOperation = null;
                }

                lock (Operations)
                {
                    // An operation counts as running once its StartTime has passed and until its
                    // Value reaches 1.0; each one seen this way is marked WasDisplayed, so it
                    // stays in the totals.
                    var runnings = Operations.Where(x => !x.IsFinished && x.StartTime <= DateTime.UtcNow).ToArray();
                    foreach (var elem in runnings)
                        elem.WasDisplayed = true;
                    int cnt = runnings.Length;
                    // Zero, one or two running operations map to Hidden, Single or Double; three
                    // or more also give Double, so 5 gives Double.
                    WindowShowState targetState = cnt > 2 ? WindowShowState.Double : (WindowShowState)cnt;
                    // True while CurrentState is one of the transition values 4 to 7; no new
                    // transition starts then, and the Completed handlers refresh later.
                    bool targetStateIsRunning = CurrentState >= WindowShowState.HiddenToSingle &&
                                                CurrentState <= WindowShowState.SingleToHidden;
                    // Any visible target cancels a pending hide or shrink, so an operation that
                    // starts during HideDelay keeps the window open.
                    if (targetState != WindowShowState.Hidden)
                        hideTimer.IsEnabled = false;
                    if (targetState != CurrentState && !targetStateIsRunning)
                    {
                        // From Hidden the window always goes through the show storyboard to Single
                        // first; a Double target is reached by the refresh after that storyboard
                        // completes.
                        if (CurrentState == WindowShowState.Hidden)
                        {
                            CurrentState = WindowShowState.HiddenToSingle;
                            Top = SystemParameters.WorkArea.Bottom - 114 - 10;
                            Left = SystemParameters.WorkArea.Right - Width - 10;
                            OpsMainCancel.Visibility = Visibility.Visible;
                            Show();
                            WndShowAnimation.Begin();
                        }
                        else if (CurrentState == WindowShowState.Single &&
                                 targetState == WindowShowState.Double)
                        {
                            CurrentState = WindowShowState.SingleToDouble;
                            WndBiggerAnimation.Begin();
                        }
                        else if (CurrentState == WindowShowState.Single &&
                                 targetState == WindowShowState.Hidden)
                        {
                            // Hiding is deferred by HideDelay. Finished operations are pruned only
                            // when hiding. If the window was already hidden by the fast hide or
                            // the close button, the state jumps straight to Hidden without
                            // animating.
                            hideTimerAction = () =>
                            {
                                CurrentState = WindowShowState.SingleToHidden;
                                lock (Operations)
                                    Operations.RemoveAll(x => x.IsFinished);
                                if (IsVisible)
                                {
                                    WndHideAnimation.Begin();
                                }
                                else
                                {
                                    CurrentState = WindowShowState.Hidden;
                                }
                            };
                            hideTimer.IsEnabled = true;
                        }
                        else if (CurrentState == WindowShowState.Double)
                        {
                            // Single and Hidden targets both shrink first, after HideDelay; a
                            // Hidden target is then handled from Single by the refresh in the
                            // shrink's Completed handler.
                            hideTimerAction = () =>
                            {
                                CurrentState = WindowShowState.DoubleToSingle;
                                WndSmallerAnimation.Begin();
                            };
                            hideTimer.IsEnabled = true;
                        }
                        else
                            throw new Exception("Should not happen");
                    }

                    // The main line shows the first running operation, which is the newest because
                    // of insertion at index 0; its bar is capped at full width.
                    if (cnt >= 1)
                    {
                        CurrentMainOperation = runnings[0];
                        ChangeOpsMainText(runnings[0].Name);
                        OpsMainName.ToolTip = runnings[0].Tooltip;
                        OpsMainProgress.Width = Math.Min(runnings[0].Value, 1.0) * theWidth;
                    }

                    // Totals cover every listed operation that was ever displayed. When all of
                    // them are finished, including when there are none, the done timer starts and
                    // the main bar is drawn full.
                    var alls = Operations.Where(x => x.WasDisplayed).ToArray();
                    int allCnt = alls.Count(x => x.IsFinished);
                    if (allCnt == alls.Length)
                    {
                        doneTimer.IsEnabled = true;
                        OpsMainProgress.Width = theWidth;
                    }

                    // Produces, for example, "2 of 3 operations are finished." or "1 of 1
                    // operation is finished."
                    OpsOtherName.Text = String.Format("{0} of {1} operation{2} {3} finished.", allCnt, alls.Length,
                        alls.Length == 1 ? "" : "s", alls.Length == 1 ? "is" : "are");

                    // Weighted mean of capped progress: weights 1 and 3 with values 1.0 and 0.5
                    // give (1 + 1.5) / 4 = 0.625, about 159 units. With no displayed operations
                    // both sums are 0 and the result is NaN, which WPF treats as automatic width.
                    double opm = alls.Select(x => Math.Min(x.Value, 1.0) * x.Weight).Sum() /
                                 alls.Select(x => x.Weight).Sum();
                    OpsOtherProgress.Width = opm * theWidth;
                }

                if (othersAreFinished)
                {
                    // When a deferred hide is already under way (SingleToHidden), the hide
                    // storyboard starts now and the hide timer is armed again with the same hide
                    // sequence.
                    if (CurrentState == WindowShowState.SingleToHidden ||
                        CurrentState == WindowShowState.Single && Operations == null && Operations.Count == 0)
                    {
                        WndHideAnimation.Begin();
                        hideTimerAction = () =>
                        {
                            CurrentState = WindowShowState.SingleToHidden;
                            lock (Operations)
                                Operations?.RemoveAll(x => x.IsFinished);
                            if (IsVisible)
                            {
                                WndHideAnimation.Begin();
                            }
                            else
                            {
                                CurrentState = WindowShowState.Hidden;
                            }
                        };
                        hideTimer.IsEnabled = true;
                    }
                }
            }));
        }

        private void Image_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Does nothing when there is no main operation.
            CurrentMainOperation?.OnCancel.SafeInvoke();
        }

        private void HideUntilThisOperationFinishes(object sender, RoutedEventArgs e)
        {
            // Hides the window without changing CurrentState. Later transitions still run, and the
            // deferred hide sees IsVisible as false and sets Hidden directly.
            WndHideAnimationFast.Begin();
        }

        private void WinDarkX_Click(object sender, RoutedEventArgs e)
        {
            // Like the fast hide, this leaves CurrentState unchanged.
            this.Hide();
        }
    }
}
