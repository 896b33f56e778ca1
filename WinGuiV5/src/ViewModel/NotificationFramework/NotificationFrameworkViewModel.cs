/*
 * Holds the notification state that the view binds to: an optional ribbon, a flag for whether a
 * dialog exists, and an Action command that ribbon items forward to. Each setter raises a change
 * notice only when the value really changes. The parameterless constructor fills in empty
 * defaults. The state-based constructor takes only the dialog flag from the message.
 */
namespace WinGuiV5.ViewModel.NotificationFramework
{
    using System.Windows.Input;

    using GalaSoft.MvvmLight.Command;

    using Zenlavo.AsyncApi.Messages;

    using WinGuiV5.Model.Commands;
    using WinGuiV5.Utilities;

    public class NotificationFrameworkViewModel : ViewModelBase, INotificationFrameworkViewModel
    {
        /// <summary>
        /// Set only by the state-based constructor, so it stays null when the parameterless
        /// constructor is used.
        /// </summary>
        private ActiveNotificationState Proto { get; }

        private bool _hasDialog;
        private ICommand _action;

        private NotificationRibbonViewModel _ribbon;

        /// <summary>
        /// Computed from Ribbon and has no setter, so the Ribbon setter raises its change notice.
        /// </summary>
        public bool HasRibbon => Ribbon != null;
        public bool HasDialog
        {
            get => _hasDialog;
            set
            {
                if (_hasDialog == value)
                {
                    return;
                }
                _hasDialog = value;
                NotifyPropertyChanged();
            }
        }

        public ICommand Action
        {
            get => _action;
            set
            {
                if (Equals(_action, value))
                {
                    return;
                }
                _action = value;
                NotifyPropertyChanged();
            }
        }

        public NotificationRibbonViewModel Ribbon
        {
            get => _ribbon;
            set
            {
                if (Equals(_ribbon, value))
                {
                    return;
                }
                _ribbon = value;
                NotifyPropertyChanged(nameof(HasRibbon));
                NotifyPropertyChanged();
            }
        }
        public NotificationFrameworkViewModel()
        {
            Ribbon = null;
            HasDialog = false;
            // A no-op command gives callers and bindings a non-null Action even when there is no
            // state.
            Action = new DelegateCommand(arg => { });
        }

        public NotificationFrameworkViewModel(ActiveNotificationState proto)
        {
            Proto = proto;

            // Only the dialog flag comes from the state here, and Ribbon and Action are not
            // assigned in this constructor.
            HasDialog = proto.IsDialogDefined;
        }
    }
}
