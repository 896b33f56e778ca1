/*
 * A rename-warning dialog body that a modal host shows, with the warning and its "don't show
 * again" checkbox bound to this control's own properties. Proceed maps to Ok, another button maps
 * to No, and Escape, the cancel button and the title-bar close button map to Cancel. A host-forced
 * close maps to Exit. Every path ends in Close, which reports the result to HostWindow and then
 * raises Closed, so HostWindow must be set before the user can act.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WinGuiV5.Windows
{
    public partial class RenameWarningWindow : UserControl, IQuestionDialogUserControl, INotifyPropertyChanged
    {
        public RenameWarningWindow()
        {
            InitializeComponent();

            // The field already defaults to false, so the setter's equality check returns early
            // and no PropertyChanged is raised here.
            IsDontNotifyChecked = false;
            // Using the control itself as the DataContext lets the XAML bind straight to IsFolder
            // and IsDontNotifyChecked.
            DataContext = this;
            Loaded += RenameWarningWindow_Loaded;
        }

        /// <summary>
        /// If the data is folder data.
        /// </summary>
        public bool IsFolder
        {
            get => _isFolder;
            set
            {
                if (_isFolder == value) return;
                _isFolder = value;
                OnPropertyChanged(nameof(IsFolder));
                // Both helpers raise the same event with the same name, so each real change of
                // IsFolder notifies listeners twice.
                onPropertyChanged(nameof(IsFolder));
            }
        }

        private bool _isFolder;

        void RenameWarningWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // This waits for Loaded because focus only takes effect once the control is in the
            // visual tree; the null-conditional skips the call if the named element is absent.
            ProceedButton?.Focus();
        }

        /// <summary>
        /// If the option not to show this warning again is selected.
        /// </summary>
        public bool IsDontNotifyChecked
        {
            get => _isDontNotifyChecked;
            set
            {
                if (_isDontNotifyChecked == value) return;
                _isDontNotifyChecked = value;
                OnPropertyChanged(nameof(IsDontNotifyChecked));
            }
        }

        private bool _isDontNotifyChecked;

        void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        void _this_KeyDown(object sender, KeyEventArgs e)
        {
            // Other keys are ignored, and Escape counts as a cancel, the same as Button_Click_1
            // and WinX_Click.
            if (e.Key == Key.Escape)
            {
                close(false);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            close(true);
        }

        void close(bool success)
        {
            // true becomes Ok and false becomes Cancel; No and Exit never come through here.
            Close(success ? ModalDialogResult.Ok : ModalDialogResult.Cancel);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            close(false);
        }

        private void WinX_Click(object sender, RoutedEventArgs e)
        {
            close(false);
        }


        /// <summary>
        /// A unique ID to ensure that dialog messages are not getting mixed
        /// </summary>
        public int Id { get; } = DialogHelpers.GetId();

        public IModalDialogHandler HostWindow
        {
            get => _hostWindow;
            set
            {
                // Equals tolerates null on either side, so assigning the same host twice, or null
                // twice, raises no notification.
                if (Equals(_hostWindow, value)) return;
                _hostWindow = value;
                OnPropertyChanged(nameof(HostWindow));
            }
        }

        private IModalDialogHandler _hostWindow;

        public void ForceClose(bool blockingClose)
        {
            // blockingClose is not consulted, and the result is always Exit.
            Close(ModalDialogResult.Exit);
        }

        public bool CanClose()
        {
            return true;
        }

        /// <summary>
        /// If 20, the dialog will pop open at the top area of the app. 
        /// If 0, the dialog will appear in the middle
        /// </summary>
        public int IsTopAligned()
        {
            return 20;
        }

        /// <summary>
        /// When is the dialog closed.
        /// </summary>
        public event Action<bool> Closed;

        /// <summary>
        /// Close with the passed <paramref name="result"/>
        /// </summary>
        public void Close(ModalDialogResult result)
        {
            // HostWindow is dereferenced without a null check, so it must be assigned before any
            // close path runs.
            HostWindow.ReportBlockingDialogResultAndClose(result, this);
            // Closed carries false for every result, including Ok, so only the host receives the
            // actual outcome.
            Closed?.Invoke(false);
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            Close(ModalDialogResult.No);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// When called without an argument, CallerMemberName fills in the calling member's name,
        /// for example "IsFolder" from that property's setter.
        /// </summary>
        private void onPropertyChanged([CallerMemberName] string property = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
