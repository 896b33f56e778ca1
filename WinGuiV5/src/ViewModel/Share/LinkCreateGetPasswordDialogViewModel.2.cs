/*
 * Dialog view model that exposes the CreateLiveLinksViewModel it wraps. Its Enter and Cancel
 * commands are assigned after construction.
 */
using System.Windows.Input;

namespace WinGuiV5.ViewModel.Share {
    class LinkCreateGetPasswordDialogViewModel :
        ViewModelBase
    {
        /// <summary>
        /// Set once in the constructor, and bindings reach the link data through it.
        /// </summary>
        public CreateLiveLinksViewModel ViewModel { get; }

        public LinkCreateGetPasswordDialogViewModel(CreateLiveLinksViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        private ICommand _commandEnter;
        public ICommand CommandEnter { get => _commandEnter; set {
                // Assigning the same command again raises no change notification.
                if (Equals(_commandEnter, value)) {
                    return;
                }
                _commandEnter = value;
                NotifyPropertyChanged();
            } }
        
        private ICommand _commandCancel;
        public ICommand CommandCancel { get => _commandCancel; set {
                if (Equals(_commandCancel, value)) {
                    return;
                }
                _commandCancel = value;
                NotifyPropertyChanged();
            } }
    }
}
