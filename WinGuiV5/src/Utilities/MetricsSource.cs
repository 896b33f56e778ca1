namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Where an action was started from. Unknown is 0, so it is the default, and Recents is 51, 52
    /// members in all. Values follow position, so inserting a member shifts every one after it.
    /// Some labels are shared: DetailsButton and DetailsMoreTresor carry the same two labels, and
    /// Details and DetailsBadge both say 'Details view', so a label alone does not identify the
    /// member. ListItemBadge has no label.
    /// </summary>
    public enum MetricsSource
    {
        Unknown,                     // Source: 'Unknown'
        Button,                      // Source: 'Call to action (button)', 'BUTTON'
        Empty,                       // Source: 'Empty item', 'Empty'
        KeyboardShortcut,            // Source: 'Keyboard Shortcut', 'Keyboard shortcut (CTRL + N)'
        Gamification,                // Source: 'Gamification', 'Gamification action triggered item invitation'
        ContextMenu,                 // Source: 'Context menu on tresor list item'
        ContextMenuTresorList,       // Source: 'Context menu from tresorlist button'
        ContextMenuCloudBrowser,     // Source: 'Context menu from cloud browser'
        ContextMenuLinks,            // Source: 'Context menu on links tab item', 'Context menu on links list item'
        ContextMenuFileRequest,      // Source: 'Context menu on file request list item'
        ContextMenuSignRequest,      // Source: 'Context menu on Sign Request item'
        DetailsButton,               // Source: 'More button on share sidebar', 'Details sidebar'
        DetailsMore,                 // Source: 'More button on details view'
        DetailsMoreTresor,           // Source: 'More button on share sidebar', 'Details sidebar'
        Details,                     // Source: 'Details view'
        ShellExtension,              // Source: 'Shell extension'
        Share,                       // Source: 'Share view'
        NewLinkButton,               // Source: 'New link button on links tab'
        NewFileRequestButton,        // Source: 'New file request button on file request tab'
        Outlook,                     // Source: 'Outlook'
        WebDav,                      // Source: 'WebDAV'
        DropOnLinks,                 // Source: 'Drag and drop on links tab'
        DropOnTresorList,            // Source: 'Drag and drop on tresor list'
        CloudBrowser,                // Source: 'Sharing from CloudBrowser'
        OpenModal,                   // Source: 'Create encrypted link after open modal'
        Sidebar,                     // Source: 'Zenlavo sidebar'
        SystemMenu,                  // Source: 'System menu'
        PendingFileList,             // Source: 'Pending file list for pending link'
        Accept,                      // Source: 'Accept'
        DoubleClick,		         // Source: 'Double-click'
        OutlookPlugin,				 // Source: 'OutlookPlugin'
        ZenlavoPath,                // Source: 'ZenlavoPath'
        LinkPath,                    // Source: 'LinkPath'
        ShowDestination,             // Source: 'ShowDestination'
        Settings,                    // Source: 'Settings'
        Coachmark,                   // Source: 'Coachmark'
        LinkCreation,                // User clicked on 'link creation'
        Shortcut,                    // Source: 'Shortcut'
        DragAndDrop,                 // Source: 'Drag and drop'
        DetailsBadge,                // Source: 'Details view'
        ListItemBadge,
        DestinationPicker,           // Source: 'DestinationPicker'
        Watermark,                   // Source: 'Watermark'
        Ribbon,                      // Source: 'Ribbon'
        WhatsNew,                    // Source: 'What's New'
        Forced,                      // Source: 'Forced'
        Migration,                   // Source: 'Migration'
        NotificationFrameWork,       // Source: 'Source 'NotificationFrameWork''
        Sso,                         // Source: 'Sso'
        Edx,                         // Source: 'Edx'
        NavigationBar,               // Source: 'NavigationBarButton'
        Recents                      // Source: 'Recents'
    }
}
