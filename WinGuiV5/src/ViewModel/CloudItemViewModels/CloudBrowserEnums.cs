/*
 * Defines the headers a cloud browser list can group its items under, and the grouping modes a
 * user can pick. Each member is tagged with a DescriptionAttribute string that can be read back
 * through reflection. Values follow the default int sequence starting at 0, so member order fixes
 * each number.
 */
using System.ComponentModel;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public enum CloudBrowserGroupType
    {
        /// <summary>
        /// NewFolder is the only member of either enum with no DescriptionAttribute, so a
        /// reflection lookup on it finds none.
        /// </summary>
        NewFolder,
        
        [Description("TresorHeader_Invitation")]
        Invitation,

        [Description("TresorHeader_FiredOrDeleted")]
        FiredOrDeleted,

        [Description("MainWindow_SeparatorFavorites")]
        Starred,

        [Description("MainWindow_SeparatorTransferred")]
        Transferred,

        [Description("MainWindow_SeparatorEngageDocumentFolders")]
        Engage,

        [Description("MainWindow_SeparatorEngageDocumentFoldersTemplate")]
        EngageTemplate,

        [Description("MainWindow_SeparatorFolders")]
        Directory,

        [Description("MainWindow_SeparatorNewFolderType")]
        FolderNewTypePlaceholder,

        /// <summary>
        /// This key is the placeholder's key plus a trailing underscore; FolderOldType pairs with
        /// its placeholder in the same way.
        /// </summary>
        [Description("MainWindow_SeparatorNewFolderType_")]
        FolderNewType,

        [Description("MainWindow_SeparatorOldFolderType")]
        FolderOldTypePlaceholder,

        [Description("MainWindow_SeparatorOldFolderType_")]
        FolderOldType,

        [Description("MainWindow_SeparatorYour")]
        DirectoryYou,

        [Description("MainWindow_SeparatorShared")]
        DirectorySharedWithYou,

        [Description("MainWindow_SeparatorSynced")]
        DirectorySynced,

        [Description("MainWindow_SeparatorNotSynced")]
        DirectoryNotSynced,

        [Description("MainWindow_SeparatorFiles")]
        File,

        [Description("Search_SperatorLoading")]
        Loading
    }

    public enum CloudBrowserGroupingType
    {
        [Description("Group_by_name")]
        Off,
        
        [Description("Group_by_type")]
        Type,
        
        [Description("Group_by_owner")]
        Owner,
        
        [Description("Group_by_syncstatus")]
        Synced
    }
}
