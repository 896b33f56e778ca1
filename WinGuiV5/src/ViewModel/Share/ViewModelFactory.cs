/*
 * Builds the share-related view models, taking the services once in its constructor and handing
 * each view model the subset it needs. Create<T> tests T against nine known view model types in
 * turn and casts the untyped param to the matching parameter type; any other T gives null.
 * ShareFolderViewModel and SubfolderMembersViewModel receive the factory itself so they can build
 * further view models with the same services. The members and remaining-subfolders view models are
 * built through separate public methods rather than through Create.
 */
using System.Collections.Generic;

using Zenlavo.AsyncCore.ManagedWrapper;

using WinGuiV5.Model;
using WinGuiV5.Services;
using WinGuiV5.Services.Share;
using WinGuiV5.Utilities;
using WinGuiV5.ViewModel.Share.Refactor;
using WinGuiV5.ViewModel.Share.Refactor.LiveLink;
using WinGuiV5.ViewModel.Share.Refactor.Params;
using WinGuiV5.ViewModel.Share.Subfolder;

namespace WinGuiV5.ViewModel.Share
{
    public class ViewModelFactory
    {
        #region Variables

        /// <summary>
        /// Kept for the factory's lifetime, so every view model it creates shares these same
        /// service instances.
        /// </summary>
        private readonly ICoreService _coreService;
        private readonly ILiveLinkService _liveLinkService;
        private readonly IFileRequestService _fileRequestService;
        private readonly INavigationService _navigationService;
        private readonly IContactService _contactService;
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly ILogger _logger;
        private readonly UserSessionLogger _userSessionLogger;
        private readonly IDialogService _dialogService;
        private readonly ITresorService _tresorService;
        private readonly IMetricsLogger _metricsLogger;

        #endregion

        /// <summary>
        /// Arguments are stored without checks, so a null service is passed on as null to the view
        /// models that use it.
        /// </summary>
        public ViewModelFactory(
            ICoreService coreService,
            ILiveLinkService liveLinkService,
            IFileRequestService fileRequestService,
            INavigationService navigationService,
            IContactService contactService,
            IDialogService dialogService,
            ITresorService tresorService,
            IUserSpecificObjectsService userSpecificObjectsService,
            ILogger logger,
            UserSessionLogger userSessionLogger,
            IMetricsLogger metricsLogger)
        {
            _coreService = coreService;
            _liveLinkService = liveLinkService;
            _fileRequestService = fileRequestService;
            _navigationService = navigationService;
            _contactService = contactService;
            _userSpecificObjectsService = userSpecificObjectsService;
            _logger = logger;
            _userSessionLogger = userSessionLogger;
            _dialogService = dialogService;
            _tresorService = tresorService;
            _metricsLogger = metricsLogger;
        }

        /// <summary>
        /// T must be exactly one of the listed types because the tests compare typeof for equality:
        /// Create&lt;ViewModelBase&gt; matches nothing and returns null, as does a subclass of a
        /// listed type.
        /// </summary>
        public T Create<T>(IShareHost host, object param) where T : ViewModelBase
        {
            // Stays null unless one branch below matches.
            T viewModel = null;

            // The branches are separate ifs rather than else-ifs, but at most one can match since
            // typeof(T) equals a single type.
            if (typeof(T) == typeof(InviteUsersViewModel))
            {
                // The explicit cast throws InvalidCastException when param is of another type; the
                // final "as T" cannot fail here because T is the created type.
                viewModel = CreateInviteUsersViewModel(host, (InviteUsersViewModel.Types.ParamInviteUsersViewModel)param) as T;
            }

            if (typeof(T) == typeof(SubfolderFakeDoorViewModel))
            {
                viewModel = CreateSubfolderFakeDoorViewModel(host, (SubfolderFakeDoorParameter)param) as T;
            }

            if (typeof(T) == typeof(ShareFolderViewModel))
            {
                // The helper is called CreateTresorShareViewModel but it builds a
                // ShareFolderViewModel.
                viewModel = CreateTresorShareViewModel(host, (ShareFolderParameter)param) as T;
            }

            if (typeof(T) == typeof(CustomErrorViewModel))
            {
                viewModel = CreateCustomErrorViewModel(host, (CustomErrorParams)param) as T;
            }
            
            if (typeof(T) == typeof(ShareInvitationLinkViewModel))
            {
                viewModel = CreateInvitationLinkDetailsViewModel(host, (ShareInvitationLinkViewModel.Types.ParamShareInvitationLinkViewModel)param) as T;
            }

            if (typeof(T) == typeof(SubfolderMembersViewModel))
            {
                viewModel = CreateSubfolderMembersViewModel(host, (SubfolderMembersViewModel.Types.ParamSubfolderMembersViewModel)param) as T;
            }

            if (typeof(T) == typeof(LinkPrepareViewModel))
            {
                viewModel = CreateLinkPrepareViewModel(host, (PrepareLiveLinkParameter)param) as T;
            }

            if (typeof(T) == typeof(LinkCreatedViewModel))
            {
                viewModel = CreateLinkCreatedViewModel(host, (CreateLiveLinkParameter)param) as T;
            }

            if (typeof(T) == typeof(LinkSettingsViewModel))
            {
                viewModel = CreateLinkSettingsViewModel(host, (ModifyLiveLinkParameter)param) as T;
            }


            return viewModel;
        }

        /// <summary>
        /// This view model receives only the metrics logger from the shared services.
        /// </summary>
        private SubfolderFakeDoorViewModel CreateSubfolderFakeDoorViewModel(IShareHost host, SubfolderFakeDoorParameter param)
        {
            return new SubfolderFakeDoorViewModel(
                host, 
                _metricsLogger,
                param);
        }
        
        private InviteUsersViewModel CreateInviteUsersViewModel(IShareHost host, InviteUsersViewModel.Types.ParamInviteUsersViewModel param)
        {
            return new InviteUsersViewModel(
                host,
                _coreService,
                _contactService,
                _userSpecificObjectsService,
                _dialogService,
                _logger,
                _tresorService,
                _userSessionLogger,
                param);
        }
        
        /// <summary>
        /// Passes this factory so the folder share view model can create nested view models through
        /// the same services.
        /// </summary>
        private ShareFolderViewModel CreateTresorShareViewModel(IShareHost host, ShareFolderParameter shareFolderParameter)
        {
            return new ShareFolderViewModel(
                host,
                _coreService,
                _fileRequestService,
                _liveLinkService,
                _dialogService,
                this,
                shareFolderParameter);
        }

        private CustomErrorViewModel CreateCustomErrorViewModel(IShareHost host, CustomErrorParams customErrorParams)
        {
            return new CustomErrorViewModel(host, customErrorParams);
        }

        private ShareInvitationLinkViewModel CreateInvitationLinkDetailsViewModel(IShareHost host,
            ShareInvitationLinkViewModel.Types.ParamShareInvitationLinkViewModel param)
        {
            return new ShareInvitationLinkViewModel(host, param);
        }

        /// <summary>
        /// Public and not reachable through Create; it takes an IShareFolderHost instead of an
        /// IShareHost.
        /// </summary>
        public MemberViewModel CreateTresorMemberViewModel(IShareFolderHost host, MemberViewModel.Types.ParamMemberViewModel param)
        {
            return new MemberViewModel(host, _coreService, _dialogService, param);
        }

        /// <summary>
        /// Public as well as used by Create, and like the folder share view model it receives this
        /// factory.
        /// </summary>
        public SubfolderMembersViewModel CreateSubfolderMembersViewModel(IShareHost host, SubfolderMembersViewModel.Types.ParamSubfolderMembersViewModel param)
        {
            return new SubfolderMembersViewModel(
                host,
                _coreService,
                _fileRequestService,
                _liveLinkService,
                _dialogService,
                this,
                param);
        }

         /// <summary>
         /// Needs no host, and is the only view model here given the navigation service; the
         /// subfolders collection is passed through as given.
         /// </summary>
         public RemainingSubfoldersAfterDeleteViewModel CreateRemainingSubfoldersAfterDeleteViewModel(TresorId tresorId, string relPath, ICollection<string> subfolders)
         {
             return new RemainingSubfoldersAfterDeleteViewModel(
                 _coreService,
                 _fileRequestService,
                 _navigationService,
                 _logger,
                 tresorId,
                 relPath,
                 subfolders);
         }

        /// <summary>
        /// Settings and created-link view models take the same dependency set and differ only in
        /// their parameter type.
        /// </summary>
        private LinkSettingsViewModel CreateLinkSettingsViewModel(IShareHost host,
            ModifyLiveLinkParameter param)
        {
            return new LinkSettingsViewModel(host, _liveLinkService, _coreService, _logger, param);
        }

        private LinkCreatedViewModel CreateLinkCreatedViewModel(IShareHost host,
            CreateLiveLinkParameter param)
        {
            return new LinkCreatedViewModel(host, _liveLinkService, _coreService, _logger, param);
        }

        /// <summary>
        /// The prepare step gets the user-specific objects and dialog services but no logger.
        /// </summary>
        private LinkPrepareViewModel CreateLinkPrepareViewModel(IShareHost host,
            PrepareLiveLinkParameter param)
        {
            return new LinkPrepareViewModel(host, _coreService, _userSpecificObjectsService, _dialogService, _liveLinkService, param);
        }

       
    }
}
