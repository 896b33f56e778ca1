/*
 * Defines how cloud browser items are grouped. CloudBrowserGroupType lists groups as a header
 * member followed by its content member, after a leading NewFolder. CloudBrowserGroupingType lists
 * the three grouping modes. Description attributes carry a string key on each content member,
 * while NewFolder and every header member carry none.
 */
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Drive;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Collections;
using WinGuiV5.ViewModel.CloudItemViewModels.Interfaces;

using FileState = Zenlavo.AsyncApi.Messages.FileEntryState;
using StateLiveLink = Zenlavo.AsyncApi.Messages.LiveLinkState;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    /// <summary>
    /// Values follow declaration order: NewFolder is 0, InvitationHeader 1, Invitation 2, and each
    /// header is one below its content member. Inserting a member shifts every later value, which
    /// affects any code that orders or stores groups by number.
    /// </summary>
    public enum CloudBrowserGroupType
    {
        NewFolder,
        InvitationHeader,
        [System.ComponentModel.Description("TresorHeader_Invitation")]
        Invitation,
        FiredOrDeletedHeader,
        [System.ComponentModel.Description("TresorHeader_FiredOrDeleted")]
        FiredOrDeleted,
        StarredHeader,
        [System.ComponentModel.Description("MainWindow_SeparatorFavorites")]
        Starred,
        DirectoryHeader,
        [System.ComponentModel.Description("MainWindow_SeparatorFolders")]
        Directory,
        DirectoryYouHeader,
        [System.ComponentModel.Description("MainWindow_SeparatorYour")]
        DirectoryYou,
        DirectorySharedWithYouHeader,
        [System.ComponentModel.Description("MainWindow_SeparatorShared")]
        DirectorySharedWithYou,
        DirectorySyncedHeader,
        [System.ComponentModel.Description("MainWindow_SeparatorSynced")]
        DirectorySynced,
        DirectoryNotSyncedHeader,
        [System.ComponentModel.Description("MainWindow_SeparatorNotSynced")]
        DirectoryNotSynced,
        FileHeader,
        [System.ComponentModel.Description("MainWindow_SeparatorFiles")]
        File,
        LoadingHeader,
        [System.ComponentModel.Description("Search_SperatorLoading")]
        Loading
    }

    /// <summary>
    /// Off is 0 and so is what default(CloudBrowserGroupingType) gives. The Description text, not
    /// the member name, states the grouping, so Off reads Group by name.
    /// </summary>
    public enum CloudBrowserGroupingType
    {
        [System.ComponentModel.Description("Group by name")]
        Off,
        [System.ComponentModel.Description("Group by owner")]
        Owner,
        [System.ComponentModel.Description("Group by sync status")]
        Synced
    }
}
