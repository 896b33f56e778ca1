/*
 * A WPF user control for a modal dialog, bound to itself so its XAML can read IsTryingToUpdate and
 * HostWindow. Both property setters raise PropertyChanged only when the stored value actually
 * changes. All three public close methods funnel into one private routine that asks the host to
 * drop the control, then raises Closed with false. HostWindow must therefore be assigned before
 * any close is requested.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using WinGuiV5.Controls;
using WinGuiV5.Utilities;

namespace WinGuiV5.Windows
{
    /// <summary>
    /// Interaction logic for UnsupportedWindow.xaml
    /// </summary>
    public partial class UnsupportedWindow : UserControl, INotifyPropertyChanged, IQuestionDialogUserControl
    {
        IModalDialogHandler hostWindow;

        public int Id { get; } = DialogHelpers.GetId();

        private bool isTryingToUpdate = true;

        public UnsupportedWindow()
        {
            InitializeComponent();
            // Using the control itself as DataContext lets XAML bindings reach these properties
            // directly.
            DataContext = this;
        }
        
        private void ZenlavoHyperlink_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            CommonUtils.NavigateToWebsite("https://vendor.example/download/windows?3-update");
        }
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {

        }
        public bool IsTryingToUpdate
        {
            get
            {
                return isTryingToUpdate;
            }

            set
            {
                // Returning early on an equal value keeps bindings from refreshing for no-op
                // assignments.
                if (isTryingToUpdate == value) { return; }

                isTryingToUpdate = value;

                OnPropertyChanged("IsTryingToUpdate");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        public void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        public IModalDialogHandler HostWindow
        {
            get
            {
                return hostWindow;
            }

            set
            {
                // The static Equals accepts null on either side, so clearing or first assigning
                // the host needs no special case.
                if (Equals(hostWindow, value)) return;

                hostWindow = value;
                OnPropertyChanged("HostWindow");
            }
        }

        /// <summary>
        /// Both values of blockingClose take the same close path.
        /// </summary>
        public void ForceClose(bool blockingClose)
        {
            close();
        }

        /// <summary>
        /// Returns false in every case.
        /// </summary>
        public bool CanClose()
        {
            return false;
        }

        public int IsTopAligned()
        {
            return 30;
        }

        public event Action<bool> Closed;

        public void Close(ModalDialogResult result)
        {
            close();
        }

        public void Close()
        {
            close();
        }

        /// <summary>
        /// The host removes the dialog before Closed subscribers run; a null HostWindow throws
        /// here.
        /// </summary>
        private void close()
        {
            HostWindow.CloseWithoutReportingNonblockingDialogResult(this);
            Closed?.Invoke(false);
        }
        
    }
}
