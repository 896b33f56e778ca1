using System;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Utilities.AsyncApiExtensions
{
    public static class ValidateSyncPathForNewTresorResultExtensions
    {
        /// <summary>
        /// The core names its verdict on a new sync path as text (a SyncPathResult name); this maps
        /// it as CommonUtils.IsMountPathValidAsync reads it. An unknown name counts as an
        /// inaccessible path.
        /// </summary>
        public static FolderTresorStates ToFolderTresorStates(this ValidateSyncPathForNewTresorResult @this)
        {
            if (!Enum.TryParse(@this?.Result?.Result, true, out ValidateSyncPathResultInner.Types.SyncPathResult syncPathResult))
            {
                return FolderTresorStates.InaccessiblePath;
            }

            switch (syncPathResult)
            {
                case ValidateSyncPathResultInner.Types.SyncPathResult.Okay:
                    return FolderTresorStates.Correct;
                case ValidateSyncPathResultInner.Types.SyncPathResult.ParentOfTresor:
                case ValidateSyncPathResultInner.Types.SyncPathResult.ParentOfMasterDirectory:
                    return FolderTresorStates.ChildIsTresor;
                case ValidateSyncPathResultInner.Types.SyncPathResult.ChildOfTresor:
                case ValidateSyncPathResultInner.Types.SyncPathResult.MountPathAlreadySyncRoot:
                    return FolderTresorStates.ParentIsTresor;
                case ValidateSyncPathResultInner.Types.SyncPathResult.AlreadyTresor:
                case ValidateSyncPathResultInner.Types.SyncPathResult.MountPathEqualSyncPath:
                    return FolderTresorStates.ExistingTresor;
                case ValidateSyncPathResultInner.Types.SyncPathResult.TresorDrivePath:
                case ValidateSyncPathResultInner.Types.SyncPathResult.CannotCreateDirectoryAtMountPath:
                case ValidateSyncPathResultInner.Types.SyncPathResult.MountPathVirtualDfoPath:
                case ValidateSyncPathResultInner.Types.SyncPathResult.MountPathNotMatchingNetworkDriveRegex:
                    return FolderTresorStates.ZenlavoDrivePath;
                default:
                    return FolderTresorStates.InaccessiblePath;
            }
        }
    }
}
