/*
 * Backs a dialog that takes the Id of a file request, finds that request's tresor in the core
 * cache and offers a button to open the tresor's folder share dialog. OnNavigatedTo must run
 * before the buttons work: it sets the button label, builds OpenMembersCommand and replaces
 * CloseCommand so that closing stores the don't-show choice in global data. Any parameter that is
 * not an Id closes the dialog at once.
 */
using GalaSoft.MvvmLight.Ioc;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Properties;
using WinGuiV5.Services;

namespace WinGuiV5.ViewModel
{
    public class PromoteReviewersForFileRequestViewModel : DialogViewModel
    {
        private readonly ICoreService _coreService;
        private readonly ITresorService _tresorService;

        private bool _dontShowChecked;
        private ICommand _openMembersCommand;
        private string _membersButtonText;

        public bool DontShowChecked
        {
            get { return _dontShowChecked; }
            set
            {
                if (_dontShowChecked == value)
                    return;

                _dontShowChecked = value;
                NotifyPropertyChanged();
            }
        }

        public ICommand OpenMembersCommand
        {
            get => _openMembersCommand;
            set
            {
                if (Equals(_openMembersCommand, value)) return;
                _openMembersCommand = value;
                NotifyPropertyChanged();
            }
        }

        public string MembersButtonText
        {
            get => _membersButtonText;
            set
            {
                if (string.Equals(_membersButtonText, value, System.StringComparison.Ordinal)) return;
                _membersButtonText = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// Leaves both services null; the IoC container uses the PreferredConstructor below
        /// instead.
        /// </summary>
        public PromoteReviewersForFileRequestViewModel()
        {
        }

        [PreferredConstructor]
        public PromoteReviewersForFileRequestViewModel(ICoreService coreService, ITresorService tresorService)
        {
            _coreService = coreService;
            _tresorService = tresorService;
        }

        public override void OnNavigatedTo(object parameter)
        {
            if (parameter is Id id)
            {
                var tresorId = _coreService.Cache.FileRequests.FirstOrDefault(x => x.Key == id).Value.TresorId;
                // The file request's path is passed only when the tresor is a subtresor or can
                // create subtresors; otherwise an empty string is passed.
                var filePath = _coreService.Cache.Tresors[tresorId].Proto.IsSubtresor || _coreService.Cache.Tresors[tresorId].Proto.CanCreateSubtresor
                    ? _coreService.Cache.FileRequests.FirstOrDefault(x => x.Key == id).Value.Proto.Path
                    : string.Empty;
                // Any entry at all in CanInviteUserWithPermission counts as an invite right and
                // selects the view-and-share label.
                var hasInviteRight = _coreService.Cache.Tresors[tresorId].Proto.CanInviteUserWithPermission.Count > 0;

                MembersButtonText = hasInviteRight ? Resources.FRL_PromoteShareDialog_ViewAndShareMembers : Resources.FRL_PromoteShareDialog_ViewMembers;

                // The lambda reads CloseCommand only when it runs, so it gets the replacement
                // assigned below. That replacement saves DontShowChecked and closes the dialog
                // before the share dialog is awaited.
                OpenMembersCommand = new AsyncDelegateCommand(async _ => {
                    CloseCommand.Execute(_);
                    await _tresorService.OpenFolderShareDialogAsync(tresorId, filePath, false).ConfigureAwait(false);
                });

                CloseCommand = new DelegateCommand(a =>
                {
                    App.Current.Global.GlobalSpecificData.IsPromoteShareDialogDontShowRequested = DontShowChecked;
                    CloseDialog();
                });
            }
            else
            {
                // Without an Id nothing is set up, so the dialog is closed through whatever
                // CloseCommand is currently set.
                CloseCommand.Execute(null);
            }
        }
    }
}
