/*
 * Keeps a cloud browser folder context current after it is built. It subscribes to core global,
 * userspace, tresor and file-lock events and to selective-sync rule changes, and reruns the
 * matching base update method whenever an event concerns this tresor, this userspace or lock
 * state. The sync-issue properties come from a linked TresorViewModel, which is looked up at
 * construction and can be replaced through InitializeTresorViewModel; changes to its error-file
 * collection are also watched. Dispose removes every handler and must be called when the context
 * is dropped, because one of the events is static.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Services;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public class CloudBrowserDynamicContextViewModel : CloudBrowserStaticContextViewModel, IDisposable
    {
        private readonly IUserSpecificObjectsService _userSpecificObjectsService;
        private readonly ILogger _log;
        /// <summary>
        /// Only the OldTresorViewModel property writes this field, so its notifications fire on
        /// every change.
        /// </summary>
        private TresorViewModel OldTresorViewModelInternal;
        /// <summary>
        /// A new linked view model changes every value derived from it, so the setter notifies all
        /// four derived properties as well as itself; assigning the same instance does nothing.
        /// </summary>
        private TresorViewModel OldTresorViewModel
        {
            get => OldTresorViewModelInternal;
            set
            {
                if (Equals(OldTresorViewModelInternal, value))
                {
                    return;
                }

                OldTresorViewModelInternal = value;

                NotifyPropertyChanged(nameof(HasSyncIssues));
                NotifyPropertyChanged(nameof(IsInvalidNamesPresent));
                NotifyPropertyChanged(nameof(SyncErrorsCount));
                NotifyPropertyChanged(nameof(IssueType));
                NotifyPropertyChanged(nameof(OldTresorViewModel));
            }
        }

        /// <summary>
        /// False when no view model is linked, because a lifted comparison of null with 0 yields
        /// false.
        /// </summary>
        public override bool HasSyncIssues => OldTresorViewModel?.SyncErrorFiles.Count > 0;

        /// <summary>
        /// True only when there is exactly one error group and its code is InvalidRelPath; an
        /// InvalidRelPath group next to any second group gives false.
        /// </summary>
        public override bool IsInvalidNamesPresent => OldTresorViewModel?.SyncErrorFiles?.Count == 1 &&
                                                      OldTresorViewModel?.SyncErrorFiles
                                                          .FirstOrDefault()?
                                                          .ErrorCode ==
                                                      KnownSyncFilesInErrorTypes.InvalidRelPath;

        /// <summary>
        /// Adds ErrorFileCount over all groups, so groups of 3 and 2 files give 5; with no linked
        /// view model the result is 0.
        /// </summary>
        public override int SyncErrorsCount =>
            OldTresorViewModel?.SyncErrorFiles.Sum(filesInErrorType => filesInErrorType.ErrorFileCount) ?? 0;

        public override TresorIssueType IssueType => OldTresorViewModel?.IssueType ?? TresorIssueType.NoError;

        /// <summary>
        /// The base constructor runs first and throws for an unknown tresor id, so no handler is
        /// attached for a context that fails to build.
        /// </summary>
        public CloudBrowserDynamicContextViewModel(TresorId tresorId, string relPath, bool isTrash) :
            base(tresorId, relPath, isTrash)
        {
            _log = SimpleIoc.Default.GetInstance<ILogger>();
            _userSpecificObjectsService = SimpleIoc.Default.GetInstance<IUserSpecificObjectsService>();

            CoreBase.GlobalStateEvent += Core_GlobalStateEvent;
            CoreService.Core.UserspaceStateEvent += Core_UserspaceStateEvent;
            CoreService.Core.TresorStateEvent += Core_TresorStateEvent;
            CoreService.Core.FileLockAddedEvent += Core_FileLockAddedEvent;
            CoreService.Core.FileLockRemovedEvent += Core_FileLockRemovedEvent;
            _userSpecificObjectsService.UserSpecificObjects.SelectiveSyncRulesChangedForTresor += UserSpecificObjects_SelectiveSyncRulesChangedForTresor;

            TryInitializeOldTresorVm();

            _log.LogDebug($"* DynamicContext created for \"{TresorId.Value}\" \"{RelPath}\" \"{IsTrash}\"");
        }

        /// <summary>
        /// Detaches from the previous view model's collection before linking the new one, so
        /// passing the same instance again never attaches the handler twice. Passing null only
        /// unlinks, and the derived properties fall back to their defaults.
        /// </summary>
        public void InitializeTresorViewModel(TresorViewModel tresorViewModel)
        {
            if (OldTresorViewModel != null)
            {
                OldTresorViewModel.SyncErrorFiles.CollectionChanged -= SyncErrorFiles_CollectionChanged;
                OldTresorViewModel = null;
            }

            if (tresorViewModel == null)
            {
                return;
            }

            OldTresorViewModel = tresorViewModel;
            OldTresorViewModel.SyncErrorFiles.CollectionChanged += SyncErrorFiles_CollectionChanged;
        }

        /// <summary>
        /// Links the view model registered for this tresor if the main model already has one. An
        /// entry of another CommonTresorViewModel type, a missing entry or a missing tresors model
        /// leaves the link unset.
        /// </summary>
        private void TryInitializeOldTresorVm()
        {
            TresorsModel tresorsModel = SimpleIoc.Default.GetInstance<IMainService>().MainModel.TresorsModel;
            if (tresorsModel == null)
            {
                return;
            }

            if (tresorsModel.TresorsList.TryGetValue(TresorId, out CommonTresorViewModel commonTresorViewModel))
            {
                if (commonTresorViewModel is TresorViewModel oldTresorViewModel)
                {
                    InitializeTresorViewModel(oldTresorViewModel);
                }
            }
        }

        private void SyncErrorFiles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The setter is not involved here, so the derived sync-issue properties are notified
            // directly.
            NotifyPropertyChanged(nameof(HasSyncIssues));
            NotifyPropertyChanged(nameof(IsInvalidNamesPresent));
            NotifyPropertyChanged(nameof(SyncErrorsCount));
            NotifyPropertyChanged(nameof(IssueType));
            NotifyPropertyChanged(nameof(OldTresorViewModel));
        }

        /// <summary>
        /// The global state event is not tied to any tresor, so every update applies to this
        /// context.
        /// </summary>
        void Core_GlobalStateEvent(GlobalState arg)
        {
            UpdateGlobalStateRelatedProperties(arg, App.Current.Global.GlobalSpecificData);
        }

        /// <summary>
        /// Ignores other tresors and tresors missing from the core cache, because the refresh reads
        /// the cached state. The refresh is started without being awaited.
        /// </summary>
        private void UserSpecificObjects_SelectiveSyncRulesChangedForTresor(TresorId tresorId)
        {
            if (tresorId != TresorId || !CoreService.Cache.Tresors.ContainsKey(tresorId))
            {
                return;
            }

            TaskUtilities.FireAndForgetSafeAsync(UpdateTresorRelatedPropertiesAsync(CoreService.Cache.Tresors[tresorId].Proto));
        }

        /// <summary>
        /// Neither lock handler reads its argument: any lock added or removed makes the lock
        /// service check this folder again.
        /// </summary>
        void Core_FileLockRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            UpdateHasLockedFile();
        }

        void Core_FileLockAddedEvent(CoreBase core, ProtoWrapper<FileLockState> arg)
        {
            UpdateHasLockedFile();
        }

        /// <summary>
        /// Only state updates for this context's tresor refresh the tresor properties,
        /// asynchronously and without awaiting.
        /// </summary>
        void Core_TresorStateEvent(CoreBase core, ProtoWrapper<TresorState> arg)
        {
            if (arg.TresorId != TresorId)
            {
                return;
            }

            TaskUtilities.FireAndForgetSafeAsync(UpdateTresorRelatedPropertiesAsync(arg.Proto));
        }

        /// <summary>
        /// Updates for any userspace other than the core's current one are ignored.
        /// </summary>
        void Core_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg)
        {
            if (arg.UserspaceId != CoreService.Core.UserspaceId)
            {
                return;
            }

            UpdateUserspaceRelatedProperties(arg.Proto);
        }

        /// <summary>
        /// Removes each subscription made in the constructor. The link to the tresor view model
        /// stays set, but its collection handler is detached.
        /// </summary>
        public void Dispose()
        {
            CoreBase.GlobalStateEvent -= Core_GlobalStateEvent;
            CoreService.Core.UserspaceStateEvent -= Core_UserspaceStateEvent;
            CoreService.Core.TresorStateEvent -= Core_TresorStateEvent;
            CoreService.Core.FileLockAddedEvent -= Core_FileLockAddedEvent;
            CoreService.Core.FileLockRemovedEvent -= Core_FileLockRemovedEvent;
            _userSpecificObjectsService.UserSpecificObjects.SelectiveSyncRulesChangedForTresor -= UserSpecificObjects_SelectiveSyncRulesChangedForTresor;

            if (OldTresorViewModel != null)
            {
                OldTresorViewModel.SyncErrorFiles.CollectionChanged -= SyncErrorFiles_CollectionChanged;
            }

            _log.LogDebug($"# DynamicContext disposed for \"{TresorId.Value}\" \"{RelPath}\" \"{IsTrash}\"");
        }
    }
}
