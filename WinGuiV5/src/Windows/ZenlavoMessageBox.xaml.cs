/*
 * Message box view whose buttons, hyperlink and close button close the most recent dialog through
 * an IDialogService resolved from SimpleIoc. When CountdownFrom is set before loading, a
 * one-second DispatcherTimer counts it down in CountdownText and closes the dialog with true once
 * it drops below 1. Unloading detaches and stops the timer, so a removed view no longer ticks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for ZenlavoMessageBox.xaml
    /// </summary>
    public partial class ZenlavoMessageBox : UserControl
    {
        /// <summary>
        /// Resolved in the constructor, so IDialogService must be registered in SimpleIoc before
        /// this control is created.
        /// </summary>
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Created only in the Loaded handler, and only when CountdownFrom has a value.
        /// </summary>
        private DispatcherTimer timer;

        /// <summary>
        /// Null means no countdown is shown and nothing closes on its own.
        /// </summary>
        public int? CountdownFrom { get; set; }

        /// <summary>
        /// Bound text such as "(5)". It stays null until a countdown starts.
        /// </summary>
        public static readonly DependencyProperty CountdownTextProperty =
          DependencyProperty.Register("CountdownText", typeof(string),
          typeof(ZenlavoMessageBox),
          new PropertyMetadata(null));

        public string CountdownText
        {
            get { return (string)GetValue(CountdownTextProperty); }
            set { SetValue(CountdownTextProperty, value); }
        }

        /// <summary>
        /// Defaults to false.
        /// </summary>
        public static readonly DependencyProperty IsCloseVisibleProperty =
         DependencyProperty.Register("IsCloseVisible", typeof(bool),
         typeof(ZenlavoMessageBox),
         new PropertyMetadata(false));

        public bool IsCloseVisible
        {
            get { return (bool)GetValue(IsCloseVisibleProperty); }
            set { SetValue(IsCloseVisibleProperty, value); }
        }

        public ZenlavoMessageBox()
        {
            InitializeComponent();
            _dialogService = SimpleIoc.Default.GetInstance<IDialogService>();
            Unloaded += (s, e) =>
            {
                if (timer != null)
                {
                    timer.Tick -= Timer_Tick;
                    timer.Stop();
                }
            };
        }

        /// <summary>
        /// When the view model exposes an OkCommand, this handler does nothing. Only without one
        /// does it close the dialog with true.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if ((DataContext as ZenlavoMessageBoxViewModel)?.OkCommand != null)
            {
                return;
            }

            _dialogService.CloseLastDialog(true);
        }

        /// <summary>
        /// Same rule as OK: with a CancelCommand present nothing happens here, and otherwise the
        /// dialog closes with false.
        /// </summary>
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            if ((DataContext as ZenlavoMessageBoxViewModel)?.CancelCommand != null)
            {
                return;
            }

            _dialogService.CloseLastDialog(false);
        }

        private void _this_Loaded(object sender, RoutedEventArgs e)
        {
            // Focusable is set first because a Grid cannot take focus by default. Keyboard.Focus
            // also gives it keyboard focus for key input.
            MainGrid.Focusable = true;
            MainGrid.Focus();
            Keyboard.Focus(MainGrid);

            if (!CountdownFrom.HasValue)
            {
                return;
            }

            // The starting value is shown at once, before the first tick.
            CountdownText = $"({CountdownFrom})";
            timer = new DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(1),
            };

            timer.Tick += Timer_Tick;
            timer.Start();
        }

        /// <summary>
        /// Starting from 3, the ticks show "(2)", "(1)" and "(0)", and the third tick closes the
        /// dialog, about three seconds in. A start of 0 closes on the first tick at -1.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            CountdownFrom--;
            CountdownText = $"({CountdownFrom})";
            if (!(CountdownFrom < 1))
            {
                return;
            }

            // The timer is stopped before closing so it cannot tick again and close a further
            // dialog.
            timer.Tick -= Timer_Tick;
            timer.Stop();
            _dialogService.CloseLastDialog(true);
        }

        /// <summary>
        /// Clicking the hyperlink also closes the dialog with true.
        /// </summary>
        private void ZenlavoHyperlink_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _dialogService.CloseLastDialog(true);
        }

        /// <summary>
        /// The close button gives false, the same result as Cancel without a command.
        /// </summary>
        private void WinX_Click(object sender, RoutedEventArgs e)
        {
            _dialogService.CloseLastDialog(false);
        }
    }
}
