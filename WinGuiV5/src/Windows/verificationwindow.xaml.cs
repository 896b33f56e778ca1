/*
 * Code-behind for the verification page. On load it logs a metric and watches the view model's
 * ResendingVerificationEmail flag. When that flag goes from true back to false, the sent-email
 * notice becomes visible; that visibility change starts a fade-out animation, which hides the
 * notice again when it finishes. Other handlers clear the wrong-code flag on focus, drag the main
 * window with the left button, and minimize or hide it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using WinGuiV5.Model;
using WinGuiV5.Utilities;
using WinGuiV5.View;
using WinGuiV5.ViewModel;
using ViewBase = WinGuiV5.View.ViewBase;

namespace WinGuiV5.Windows
{
    public partial class VerificationWindow : ViewBase
    {
        public VerificationViewModel VM => DataContext as VerificationViewModel;

        public VerificationWindow()
        {
            InitializeComponent();
            Loaded += VerificationWindow_Loaded;
            Model = new VerificationModel();
        }

        private void VerificationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            UserSessionLogger.Instance.LogMetric(
                TRGUIMetricsType.TR_GUI_METRICS_VerificationAppeared, true);

            if (DataContext is VerificationViewModel dc)
            {
                // The property callback is marshalled onto the dispatcher before it touches
                // resending or sentEmailText.
                dc.OnDangerousPropertyChanged(x => x.ResendingVerificationEmail, () =>
                {
                    Dispatcher.BeginInvoke((Action)(() =>
                    {
                        // The notice appears only on a change back to false after true was seen,
                        // so a false value with no earlier true shows nothing.
                        if (dc.ResendingVerificationEmail)
                            resending = true;

                        if (resending && !dc.ResendingVerificationEmail)
                        {
                            sentEmailText.Visibility = System.Windows.Visibility.Visible;
                            resending = false;
                        }
                    }));
                });
            }
            sentEmailText.IsVisibleChanged += sentEmailText_IsVisibleChanged;
        }

        /// <summary>
        /// Set when ResendingVerificationEmail is seen true; cleared once the notice has been
        /// shown.
        /// </summary>
        private bool resending;

        private void sentEmailText_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Runs only when the notice turns visible, not when it is hidden again.
            if (e.NewValue is bool && (bool)e.NewValue)
            {
                sentEmailText.Opacity = 1;

                var anim = new DoubleAnimationUsingKeyFrames();

                var quadraticEaseOut = new QuarticEase
                {
                    EasingMode = EasingMode.EaseOut
                };

                // Opacity holds at 1 from 0 s to 1 s, then eases to 0 by 1.8 s with a quartic
                // ease-out, which matches the 1.8 s Duration.
                anim.KeyFrames.Add(
                    new EasingDoubleKeyFrame(
                        1,
                        KeyTime.FromTimeSpan(TimeSpan.FromSeconds(0))));

                anim.KeyFrames.Add(
                    new EasingDoubleKeyFrame(
                        1,
                        KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1))));

                anim.KeyFrames.Add(
                    new EasingDoubleKeyFrame(
                        0,
                        KeyTime.FromTimeSpan(TimeSpan.FromSeconds(1.8)),
                        quadraticEaseOut));

                anim.Duration = new Duration(TimeSpan.FromSeconds(1.8));

                // Hiding the notice when the animation completes makes it not visible again, so
                // the next finished resend changes Visibility and replays this fade.
                anim.ListenOnce("Completed", (a, b) =>
                {
                    sentEmailText.Visibility = System.Windows.Visibility.Hidden;
                });

                sentEmailText.BeginAnimation(System.Windows.Controls.Image.OpacityProperty, anim);
            }
        }

        private void enterVerificationCode_GotFocus(object sender, RoutedEventArgs e)
        {
            // Putting focus on the code field clears the wrong-code flag.
            if (DataContext != null && DataContext is VerificationViewModel)
            {
                (DataContext as VerificationViewModel)
                    .WrongWerificationCode = false;
            }
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                try
                {
                    // DragMove throws InvalidOperationException when the left button is no longer
                    // pressed; that case is ignored.
                    Application.Current.MainWindow.DragMove();
                }
                catch (InvalidOperationException)
                {
                    // ignore
                }
            }
        }

        private void WinDown_Click(object sender, RoutedEventArgs e)
        {
            App.Current.MainWindow.WindowState = WindowState.Minimized;
        }

        private void WinX_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.MainWindow.HideWindow();
        }
    }
}
