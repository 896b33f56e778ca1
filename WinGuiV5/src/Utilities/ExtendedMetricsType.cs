namespace WinGuiV5.Utilities
{
    /// <summary>
    /// Catalogue of usage events. Members have no explicit values, so each one is its position
    /// counted from zero: ExtendedMetrics_TresorsTabItem is 0 and
    /// ExtendedMetrics_MarketplaceCardDetailsAction is 391, 392 members in all. Inserting, removing
    /// or reordering a member renumbers every member after it, so anything holding these as
    /// integers would then read a different event. New members belong at the end.
    /// </summary>
    public enum ExtendedMetricsType
    {
        /// <summary>
        /// Value 0. A default-initialised ExtendedMetricsType field, or a cast from 0, therefore
        /// reads as this tab event rather than as "no event".
        /// </summary>
        ExtendedMetrics_TresorsTabItem,                                                    // a tresors tab kivalasztasakor elkuldjuk
        ExtendedMetrics_EncryptedLinksTabItem,                                             // encrypted links tab kivalasztasakor
        ExtendedMetrics_SyncOnOff,                                                          // sync on / off baloldalt
        ExtendedMetrics_VisitMyAccount,                                                     // visit my account
        ExtendedMetrics_Settings,                                                           // settings
        ExtendedMetrics_CollapseOrExtendNavigationBar,                                      // navigation bar
        ExtendedMetrics_CollapseOrExtendAdditionalContent,
        ExtendedMetrics_ContactsTabItem,
        /// <summary>
        /// Value 8. The later Marketplace card events sit at the very end (388 to 391), not next to
        /// this one.
        /// </summary>
        ExtendedMetrics_MarketplaceTabItem,
        ExtendedMetrics_EngageTabItem,
        ExtendedMetrics_EngageRoomsItem,
        ExtendedMetrics_Tutorial,
        ExtendedMetrics_SidebarTutorial,
        ExtendedMetrics_NewTresorDefault,
        ExtendedMetrics_NewTresorDragnDrop,
        ExtendedMetrics_NewTresorSharedFromOtherApp,
        ExtendedMetrics_NewTresorFromShellExtension,
        ExtendedMetrics_NewTresorCreatePressed,                                             // NewTresorWindow-ban a Create gombra kattintottak
        ExtendedMetrics_NewTresorCancelPressed,                                             // ugyanott a cancel gombra kattintottak
        /// <summary>
        /// The Tresor_ group runs from here to ExtendedMetrics_Tresor_ContextMenuOpened.
        /// ExtendedMetrics_Tresor_SyncNow sits apart after the invitation members, with value 39.
        /// </summary>
        ExtendedMetrics_Tresor_Ack_Tresor,                                                  // tresor menu
        ExtendedMetrics_Tresor_ShareScreen,
        ExtendedMetrics_Tresor_ActivityScreen,
        ExtendedMetrics_Tresor_MoreMenuOpened,                                              // A keret gombot nyomjak meg
        ExtendedMetrics_Tresor_SyncOn,
        ExtendedMetrics_Tresor_SyncOff,
        ExtendedMetrics_Tresor_DeleteTresor,
        ExtendedMetrics_Tresor_LeaveTresor,
        ExtendedMetrics_Tresor_Leave_On_Structure_Change,
        ExtendedMetrics_Tresor_RevealInExplorer,
        ExtendedMetrics_Tresor_Rename,
        ExtendedMetrics_Tresor_CloudBrowserScreen,
        ExtendedMetrics_Tresor_LeaveFiredOrDeletedTresor,
        ExtendedMetrics_Tresor_Pin,
        ExtendedMetrics_Tresor_Unpin,
        ExtendedMetrics_Tresor_ContextMenuOpened,                                           // clicking right mouse button opens tresor context menu
        ExtendedMetrics_Link_MoreMenuOpened,
        ExtendedMetrics_Invitation_Accept,                                                  // before notmine->Accept
        ExtendedMetrics_Invitation_Decline,                                                 // before notmine->Decline
        ExtendedMetrics_Invitation_Info,                                                    // before notmine->Info
        ExtendedMetrics_Tresor_SyncNow,
        ExtendedMetrics_VisitAdminCenter,
        /// <summary>
        /// The v2_ tag starts here at value 41. The v2 to v6 tags name groups, not contiguous
        /// ranges, because further v2 members appear much later.
        /// </summary>
        ExtendedMetrics_v2_Tresor_PathClicked,                                              // user clicks tresor path
        /// <summary>
        /// These three form one group. The same three exist under v2_Share_Invite_ for the share
        /// screen.
        /// </summary>
        ExtendedMetrics_v2_NewTresor_Invite_InviteCount,                                    // Invitees are listed in NewTresorWindow
        ExtendedMetrics_v2_NewTresor_Invite_MultiplePermissions,                            // Multiple permission users in NewTresorWindow
        ExtendedMetrics_v2_NewTresor_Invite_SinglePermission,                               // Single permission user in NewTresorWindow
        ExtendedMetrics_v2_NewTresor_Location_BrowseFolderClicked,                          // user clicks on Browse
        ExtendedMetrics_v2_NewTresor_Location_FolderCreated,                                // user created a folder using CreateFolderWindow
        ExtendedMetrics_v2_NewTresor_Location_ExistingFolderSelected,                       // user selects an existing folder
        /// <summary>
        /// SSEL members are split by role: where the flow started (From…), where the link lives
        /// (In…), what was changed (Modified…) and how it ended (Create, Cancel).
        /// </summary>
        ExtendedMetrics_v2_SSEL_FromShellExtension,                                         // From shell extension
        ExtendedMetrics_v2_SSEL_FromDrop,                                                   // From drop on linkslist
        ExtendedMetrics_v2_SSEL_FromActivityWall,                                           // From activity wall
        ExtendedMetrics_v2_SSEL_FromNewEncryptedLink,                                       // Creating a new encyrpted link from tresor cloudbrowser
        ExtendedMetrics_v2_SSEL_InExistingTresor,                                           // Live link in existing tresor
        ExtendedMetrics_v2_SSEL_InEncryptedLinksTresor,                                     // Live link in EncryptedLinksTresor
        ExtendedMetrics_v2_SSEL_ModifiedDate,                                               // Modified expiration in SSEL
        ExtendedMetrics_v2_SSEL_ModifiedDownloadCount,                                      // Modified downloadcount in SSEL
        ExtendedMetrics_v2_SSEL_ModifiedPassword,                                           // Modified passwordprotection in SSEL
        ExtendedMetrics_v2_SSEL_PasswordProtectedCreate,
        ExtendedMetrics_v2_SSEL_Create,                                                     // Default create from SSEL
        ExtendedMetrics_v2_SSEL_Cancel,                                                     // Cancel SSEL without create anything
        ExtendedMetrics_v2_SSEL_ModifyClicked,                                              // Modify clicked in cloudbrowser
        ExtendedMetrics_v2_SSEL_ReactivateClicked,                                          // Reactivate clicked in cloudbrowser
        ExtendedMetrics_v2_SSEL_RevokeClicked,                                              // Revoke clicked in cloudbrowser
        ExtendedMetrics_v2_SSEL_EditClicked,                                                // Edit clicked in cloudbrowser
        /// <summary>
        /// These Modify_ members count changes made on the modify path. The plain ModifiedDate and
        /// ModifiedDownloadCount above cover the create path.
        /// </summary>
        ExtendedMetrics_v2_SSEL_Modify_ModifiedDate,
        ExtendedMetrics_v2_SSEL_Modify_ModifiedDownloadCount,
        ExtendedMetrics_v2_SSEL_CopyLink,                                                   // The link is in the clipboard
        ExtendedMetrics_v2_SSEL_CopyHover,
        ExtendedMetrics_v2_SSEL_EmailHover,
        ExtendedMetrics_v2_SSEL_EmailBalloon,                                               // The link is pasted in email
        ExtendedMetrics_v2_CloudBrowser_CreateFolder,                                       // create folder in cloud browser
        ExtendedMetrics_v2_CloudBrowser_Upload,                                             // Upload from cloud browser
        ExtendedMetrics_v2_CloudBrowser_UploadFolder,                                       // Upload folder from cloud browser
        ExtendedMetrics_v2_CloudBrowser_SyncThisTresor,                                     // Sync this tresor from cloud browser
        ExtendedMetrics_v2_CloudBrowser_OpenReveal,                                         // Open/Reveal from cloud browser
        /// <summary>
        /// The UploadFrom_ members record how an upload was started. The Upload_SingleFile and
        /// Upload_MultipleFiles members below record how many files were involved.
        /// </summary>
        ExtendedMetrics_v2_CloudBrowser_UploadFrom_DragnDrop,                               // Upload file from DragnDrop
        ExtendedMetrics_v2_CloudBrowser_UploadFrom_DragnDropFolder,                         // Upload folder from DragnDrop
        ExtendedMetrics_v2_CloudBrowser_UploadFrom_RightClick,                              // Upload file from RightClick
        ExtendedMetrics_v2_CloudBrowser_CreateFolderFrom_RightClick,                        // Create folder with RightClick
        /// <summary>
        /// Single and multiple selections are separate members, so the count shows up only as a
        /// choice of member, not as a number.
        /// </summary>
        ExtendedMetrics_v2_CloudBrowser_Upload_SingleFile,                                  // Upload from cloud browser single file
        ExtendedMetrics_v2_CloudBrowser_Upload_MultipleFiles,                               // Upload from cloud browser multiple files
        ExtendedMetrics_v2_CloudBrowser_Upload_DirectoryFailed,                             // Upload Directory Failed.
        ExtendedMetrics_v2_CloudBrowser_Delete_SingleFile,                                  // Delete from cloud browser single file
        ExtendedMetrics_v2_CloudBrowser_Delete_MultipleFiles,                               // Delete from cloud browser multiple files
        ExtendedMetrics_v2_CloudBrowser_RightClick_CreateLink,                              // Create encrypted link from RightClick
        ExtendedMetrics_v2_CloudBrowser_RightClick_Versions,                                // File Versions
        ExtendedMetrics_v2_CloudBrowser_RightClick_Delete,                                  // Delete from RightClick
        ExtendedMetrics_v2_CloudBrowser_RightClick_Open,                                    // Open from RightClick
        ExtendedMetrics_v2_CloudBrowser_RightClick_OpenFile,                                // Open file from RightClick
        ExtendedMetrics_v2_CloudBrowser_RightClick_Download,                                // Download from RightClick
        ExtendedMetrics_v2_CloudBrowser_RightClick_DownloadDirectory,                       // DownloadDirectory from RightClick
        ExtendedMetrics_v2_CloudBrowser_RightClick_DownloadToDownloads,                     // Download to downloads from RightClick
        ExtendedMetrics_v2_CloudBrowser_RightClick_DownloadAndUserSelectedDownloads,        // Download Downloads and User Selected Downoads From RightClick
        ExtendedMetrics_v2_CloudBrowser_FileDoubleClick,                                    // File DoubleClick
        ExtendedMetrics_v2_CloudBrowser_DirectoryDoubleClick,                               // Directory DoubleClick
        ExtendedMetrics_v2_CloudBrowser_Versioning,
        ExtendedMetrics_v2_CloudBrowser_GetLink,                                            // Get link 'Encrypted link creation started from cloud browser', 'Item link creation started from cloud browser' -> 'context menu empty item'
        ExtendedMetrics_v2_CloudBrowser_ModalPopup_Download,                                // Download from modal popup
        ExtendedMetrics_v2_Share_NewShareButton,                                            // 'New share button clicked from share screen' -> 'Context menu on share list item'
        ExtendedMetrics_v2_Share_UserKickout,                                               // 'Member kickout on share screen' -> 'Member kickout on share screen'
        ExtendedMetrics_v2_Share_UserChangePermission,                                      // 'Member changed permission on share screen' -> 'Changed all member's permissions on share screen'
        ExtendedMetrics_v2_Share_UserChangePermissionMultiple,                              // Multiple users marked and changed permission
        ExtendedMetrics_v2_Share_Invite_InviteCount,                                        // 'Invitation user count on share screen' not mapped
        ExtendedMetrics_v2_Share_Invite_MultiplePermissions,                                // 'Invitation permissions on share multiple permission' not mapped
        ExtendedMetrics_v2_Share_Invite_SinglePermission,                                   // 'Invitation permissions on share single permission' not mapped
        ExtendedMetrics_v2_Share_Invite_ShareMessage,                                       // 'Invitation with message on share screen' enabling 'write additional comment' and sending invitation with comment
        /// <summary>
        /// The v3 tag starts here at value 106.
        /// </summary>
        ExtendedMetrics_v3_UpdatePopup_UpdatePressed,                                       // Update Popup, update button pressed
        ExtendedMetrics_v3_UpdatePopup_CancelPressed,                                       // Update Popup, cancel pressed
        ExtendedMetrics_v3_Unlink,                                                          // YourAccountView -> UnlinkDevice
        ExtendedMetrics_v3_Offline,                                                         // Offline notification appeared.
        ExtendedMetrics_v3_Tresor_Offline,                                                  // Offline notification appeared in tresor cloud browser.
        ExtendedMetrics_v3_CloudBrowser_TakePhoto,                                          // 'New take-a-photo tapped in cloud browser' -> taken a photo and refreshing cloud browser
        ExtendedMetrics_v3_CloudBrowser_CreateTXT,                                          // 'New new-text-file tapped in cloud browser' -> created a new file and refreshing cloud browser
        ExtendedMetrics_v3_CloudBrowser_ShareScreen,                                        // ShareScreenViewModel opened from SplashToTabsWindow
        ExtendedMetrics_v3_CloudBrowser_ActivityScreen,                                     // 'Activity button tapped in cloud browser' -> ActivityScreenViewModel opened from SplashToTabsWindow
        ExtendedMetrics_v3_CloudBrowser_Sort,                                               // 'Sorted by in cloud browser' -> sorting has changed, or sorting for certain column was clicked
        ExtendedMetrics_v3_CloudBrowser_MultiSelect,                                        // 'Multi-select tapped in cloud browser' -> the user went into multi selecting mode
        ExtendedMetrics_v3_CloudBrowser_Offline,                                            // 'Offline notification appeared' -> CheckOnline function ran, and
        ExtendedMetrics_v3_CloudBrowser_Cancel,
        ExtendedMetrics_v3_CloudBrowser_OpenIn,                                             // 'Tapped open-in menu' -> The user clicked on open in another application item from the context menu
        ExtendedMetrics_v3_Settings_CameraUploadScreen,                                     // 'Camera upload accessed from settings and other area' -> Camera upload setting screen from context menu of cloud browser
        /// <summary>
        /// Each toggle has one member per direction, so the new state is picked by choosing the
        /// member rather than carried as a flag.
        /// </summary>
        ExtendedMetrics_v3_Settings_CameraUpload_TurnedOn,                                  // User turned on camera upload
        ExtendedMetrics_v3_Settings_CameraUpload_TurnedOff,                                 // User turned off camera upload
        ExtendedMetrics_v3_Settings_CameraUpload_UseCellularTurnedOn,                       // User turned on use cellular
        ExtendedMetrics_v3_Settings_CameraUpload_UseCellularTurnedOff,                      // User turned off use cellular
        ExtendedMetrics_v3_Settings_CameraUpload_AllPhotos,                                 // User selected upload all photos option
        ExtendedMetrics_v3_Settings_CameraUpload_NewPhotos,                                 // User selected upload only new photos option
        /// <summary>
        /// Step1 and Step2 are separate members, so the two steps of the same switch can be counted
        /// apart.
        /// </summary>
        ExtendedMetrics_v3_Settings_CameraUpload_UploadInBackgroundTurnedOn_Step1,          // User turned on upload in background in first step
        ExtendedMetrics_v3_Settings_CameraUpload_UploadInBackgroundTurnedOn_Step2,          // User turned on upload in background in second step
        ExtendedMetrics_v3_Settings_CameraUpload_UploadInBackgroundTurnedOff,               // User turned off upload in background
        ExtendedMetrics_v3_Settings_CameraUpload_IncludeVideosTurnedOn,                     // User turned on include videos
        ExtendedMetrics_v3_Settings_CameraUpload_IncludeVideosTurnedOff,                    // User turned off include videos
        ExtendedMetrics_v3_Settings_CameraUpload_PreventAutolockTurnedOn,                   // User turned on prevent autolock
        ExtendedMetrics_v3_Settings_CameraUpload_PreventAutolockTurnedOff,                  // User turned off prevent autolock
        ExtendedMetrics_v3_Settings_PasscodeScreen,                                         // 'Passcode opened from settings' -> passcode screen opened
        ExtendedMetrics_v3_Settings_Passcode_TurnOn,                                        // 'Passcode on in settings' -> passocde turned on in settings
        ExtendedMetrics_v3_Settings_Passcode_TurnOff,                                       // -> passocde turned off in settings
        ExtendedMetrics_v3_Settings_ChangeLanguageScreen,                                   // 'Choose language selected in settings' -> language picker screen opened
        ExtendedMetrics_v3_Settings_AdvancedSSEL_TurnedOn,                                  // User toggled advanced ssel to the turned-on position
        ExtendedMetrics_v3_Settings_AdvancedSSEL_TurnedOff,                                 // Same it for the Off position
        ExtendedMetrics_v3_Settings_ChangePasswordScreen,                                   // Change password screen opened by clicking on Change account password cell.
        ExtendedMetrics_v3_Settings_DeleteCachePressed,                                     // Delete cache button pressed
        ExtendedMetrics_v3_Settings_WebDavOn,                                               // User turned webdav on
        ExtendedMetrics_v3_Settings_WebDavOff,                                              // User turned webdav off
        ExtendedMetrics_v3_ThumbnailList,                                                   // Login thumbnail list shown with the number of recent accounts.
        ExtendedMetrics_v3_IntelligentPathClicked,                                          // The user clicked the intelligent path within a tresor
        ExtendedMetrics_v3_Mobile_GlobalEncryptedLink_Creation_Start,                       // user launches the link from lists
        ExtendedMetrics_v3_Mobile_GlobalEncryptedLink_Creation_Finished,                    // user complete the link from webview
        ExtendedMetrics_v3_FileSearch_CharacterCount,                                       // The search text
        ExtendedMetrics_v3_FileSearch_SaveClicked,                                          // Save Search pressed
        ExtendedMetrics_v3_FileSearch_GetLinkClicked,                                       // Get link pressed
        ExtendedMetrics_v3_FileSearch_ResultClicked,                                        // File search result pressed
        ExtendedMetrics_v3_SelectiveSync_WindowOpened,                                      // Selective sync window open from any view
        ExtendedMetrics_v3_SelectiveSync_TurnedOn,                                          // SelectiveSync turned on from any view
        ExtendedMetrics_v3_SelectiveSync_TurnedOnFromSyncOff,                               // SelectiveSync turned on from tresorlist when sync off
        ExtendedMetrics_v3_SelectiveSync_TurnedOnFromSyncOn,                                // SelectiveSync turned on from tresorlist when sync on
        ExtendedMetrics_v3_SelectiveSync_ConfigEdited,                                      // SelectiveSync configuration edited from any view
        ExtendedMetrics_v3_SelectiveSync_MaxDepthReached,                                   // SelectiveSync max depth reached from any view
        ExtendedMetrics_v3_SelectiveSync_LearnMoreClicked,                                  // SelectiveSync learn more clicked from any view
        /// <summary>
        /// Read these names as entry state, then button. Per the comments, the SyncOff_ prefix
        /// means sync was off when the view opened and EditConfig_ means it was on. The last word
        /// is the button pressed.
        /// </summary>
        ExtendedMetrics_v3_SelectiveSync_SyncOff_SyncOff,                                   // SelectiveSync from tresorlist when sync off and user pressed "sync off"
        ExtendedMetrics_v3_SelectiveSync_SyncOff_EditConfig,                                // SelectiveSync from tresorlist when sync off and user pressed "edit config"
        ExtendedMetrics_v3_SelectiveSync_SyncOff_SyncOn,                                    // SelectiveSync from tresorlist when sync off and user pressed "sync on"
        ExtendedMetrics_v3_SelectiveSync_EditConfig_SyncOff,                                // SelectiveSync from tresorlist when sync on and user pressed "sync off"
        ExtendedMetrics_v3_SelectiveSync_EditConfig_EditConfig,                             // SelectiveSync from tresorlist when sync on and user pressed "edit config"
        ExtendedMetrics_v3_SelectiveSync_EditConfig_SyncOn,                                 // SelectiveSync from tresorlist when sync on and user pressed "sync on"
        ExtendedMetrics_v3_FileVersion_OpenFile,                                            // Open the selected file version
        ExtendedMetrics_v3_FileVersion_OpenIn,                                              // Open file version in other application
        ExtendedMetrics_v3_FileVersion_Link,                                                // Create link from the file version
        /// <summary>
        /// All six share one comment, so only the member name tells which quick action was used.
        /// </summary>
        ExtendedMetrics_v3_3DTouch_QuickAction_Login,                                       // 3D Touch quick action button pressed
        ExtendedMetrics_v3_3DTouch_QuickAction_Register,                                    // 3D Touch quick action button pressed
        ExtendedMetrics_v3_3DTouch_QuickAction_TakePhoto,                                   // 3D Touch quick action button pressed
        ExtendedMetrics_v3_3DTouch_QuickAction_UploadPhotos,                                // 3D Touch quick action button pressed
        ExtendedMetrics_v3_3DTouch_QuickAction_UploadFile,                                  // 3D Touch quick action button pressed
        ExtendedMetrics_v3_3DTouch_QuickAction_CreateTresor,                                // 3D Touch quick action button pressed
        /// <summary>
        /// Value 174. This name has no version tag yet follows the v3 block, as do the two
        /// v2_NewTresor members after it, so a tag does not give a member's position.
        /// </summary>
        ExtendedMetrics_NewTresorCreateAndSharePressed,                                     // NewTresorWindow-ban a CreateAndShare gombra kattintottak
        ExtendedMetrics_v2_NewTresor_SyncingSelected,                                       // New tresor with syncing enabled by user
        ExtendedMetrics_v2_NewTresor_NotSyncingSelected,                                    // New tresor with syncing disabled by user
        /// <summary>
        /// The v4 tag starts here at value 177.
        /// </summary>
        ExtendedMetrics_v4_RecentsTabItem,                                                  // RecentsTabItem selected
        ExtendedMetrics_v4_PendingTabItem,                                                  // PendingTabItem selected
        ExtendedMetrics_v4_PendingSelectedMember,                                           // A newly invited member is selected in PendingTab
        ExtendedMetrics_v4_PendingSelectedInvitation,                                       // An invitation is selected in PendingTab
        ExtendedMetrics_v4_Tresor_ActivityScreenFromRightClick,                             // ActivityScreen opened from tresor rightclick menu
        ExtendedMetrics_v4_Tresor_ShareScreenFromRightClick,                                // ShareScreen opened from tresor rightclick menu
        ExtendedMetrics_v4_Tresor_SyncFromRightClick,                                       // Toggle sync state from tresor rightclick menu
        ExtendedMetrics_v4_Tresor_CopyLinkFromRightClick,                                   // Copy invitation link from tresor rightclick menu
        ExtendedMetrics_v4_Tresor_DeleteTresorFromRightClick,                               // Tresor deleted from tresor rightclick meu
        ExtendedMetrics_v4_Tresor_LeaveTresorFromRightClick,                                // Tresor left from tresor rightclick meu
        ExtendedMetrics_v4_Tresor_RevealInExplorerFromRightClick,                           // Tresor revealed in explorer from tresor rightclick meu
        ExtendedMetrics_v4_Tresor_RenameFromRightClick,                                     // Tresor renamed from tresor rightclick meu
        ExtendedMetrics_v4_Tresor_SelectiveSyncFromRightClick,                              // SelectiveSync opened from tresor rightclick meu
        ExtendedMetrics_v4_Invitation_ClosePasteLinkPressed,                                // Close paste link pressed
        ExtendedMetrics_v4_Invitation_SendLinkInEmailPressed,                               // Send link in mail pressed
        /// <summary>
        /// The v5 SSLL group starts here at value 192. From… members name the entry point,
        /// Provider_ members the mail option chosen, and Modify_, Revoke_, GetLink_ and ShareLink_
        /// the action together with where it was pressed.
        /// </summary>
        ExtendedMetrics_v5_SSLL_Share_InviteMembers,                                        // New live link by ShareScreenViewModel
        ExtendedMetrics_v5_SSLL_FromContextMenu,                                            // Context menu open by clicking Anyone with the link in UserListItem/LinkListItem/EmptyLinkListItem
        ExtendedMetrics_v5_SSLL_FromDetailsButton,                                          // SSLL open by clicking More in Details footer by clicking CreateLiveLink
        ExtendedMetrics_v5_SSLL_FromDetailsMore,                                            // SSLL open by clicking Create Live Link in Details page more context menu
        ExtendedMetrics_v5_SSLL_FromDetails,                                                // SSLL open by clicking Share in DetailsToolBar
        ExtendedMetrics_v5_SSLL_FromShare,                                                  // SSLL open by clicking More in ShareScreenViewModel
        ExtendedMetrics_v5_SSLL_FromShellExtension,                                         // SSLL open from WindowsExplorer
        ExtendedMetrics_v5_SSLL_ModifiedExpiration,                                         // In SSLL expiration time changed
        ExtendedMetrics_v5_SSLL_ModifiedDownloadLimit,                                      // In SSLL download limit changed
        ExtendedMetrics_v5_SSLL_ModifiedPassword,                                           // In SSLL password modified
        ExtendedMetrics_v5_SSLL_Invite,                                                     // Invite members button pressed
        ExtendedMetrics_v5_SSLL_Activate,                                                   // Create link button pressed
        ExtendedMetrics_v5_SSLL_Cancel,                                                     // Cancel button pressed in SSLL
        /// <summary>
        /// A different member from ExtendedMetrics_v5_SSLL_Provider_DontSend. Per the comments,
        /// this one is the ShareLink prompt button and the other is the mail picker option.
        /// </summary>
        ExtendedMetrics_v5_SSLL_DontSend,                                                   // DontSend button in ShareLink prompt
        ExtendedMetrics_v5_SSLL_SendInEmail,                                                // Send in email button pressed in ShareLink prompt
        ExtendedMetrics_v5_SSLL_Provider_DefaultApp,                                        // DefaultApp option in mail picker popover
        ExtendedMetrics_v5_SSLL_Provider_OutlookForMac,                                     // Outlook option in mail picker popover
        ExtendedMetrics_v5_SSLL_Provider_Gmail,                                             // Gmail option in mail picker popover
        ExtendedMetrics_v5_SSLL_Provider_OWA,                                               // Office 365 option in mail picker popover
        ExtendedMetrics_v5_SSLL_Provider_Yahoo,                                             // Yahoo option in mail picker popover
        ExtendedMetrics_v5_SSLL_Provider_DontSend,                                          // DontSend option in mail picker popover
        ExtendedMetrics_v5_SSLL_GetLink_FromContextMenu,                                    // GetLink pressed in context menu
        ExtendedMetrics_v5_SSLL_GetLink_FromShare,                                          // GetLink pressed in share screen
        ExtendedMetrics_v5_SSLL_GetLink_FromDetails,                                        // GetLink pressed in details screen
        ExtendedMetrics_v5_SSLL_GetLink_FromDetailsMore,                                    // GetLink pressed in details more
        ExtendedMetrics_v5_SSLL_Modify_FromContextMenu,                                     // Modify pressed in context menu
        ExtendedMetrics_v5_SSLL_Modify_FromDetailsMore,                                     // Modify pressed in details more
        ExtendedMetrics_v5_SSLL_Modify_FromShare,                                           // Modify pressed in share screen
        ExtendedMetrics_v5_SSLL_Modify_ModifiedExpiration,                                  // Expiration modified
        ExtendedMetrics_v5_SSLL_Modify_ModifiedDownloadLimit,                               // Download limit modified
        ExtendedMetrics_v5_SSLL_Modify_ModifiedPassword,                                    // Password modified
        ExtendedMetrics_v5_SSLL_Modify_Modify,                                              // Modify pressed in modal
        ExtendedMetrics_v5_SSLL_Revoke_FromContextMenu,                                     // Revoke pressed in context menu
        ExtendedMetrics_v5_SSLL_Revoke_FromDetailsMore,                                     // Revoke pressed in details more
        ExtendedMetrics_v5_SSLL_Revoke_FromShare,                                           // Revoke pressed in share screen
        ExtendedMetrics_v5_SSLL_Revoke_FromModify,                                          // Revoke pressed in modify modal
        /// <summary>
        /// The Revoke_From… members record where a revoke was started. This member records the
        /// confirmation as a separate event.
        /// </summary>
        ExtendedMetrics_v5_SSLL_Revoke_Sure,                                                // Revoke confirmed
        ExtendedMetrics_v5_SSLL_ShareLink_FromContextMenu,                                  // ShareLink pressed in context menu
        ExtendedMetrics_v5_SSLL_ShareLink_FromShare,                                        // ShareLink pressed in share screen
        ExtendedMetrics_v5_SSLL_ShareLink_FromDetails,                                      // ShareLink pressed in details
        ExtendedMetrics_v5_SSLL_GetLink_AfterCreateMenu,                                    // GetLink pressed in list item context menu after creating link
        ExtendedMetrics_v5_SSLL_ShareLink_AfterCreateMenu,                                  // ShareLink pressed in list item context menu after creating link
        ExtendedMetrics_v5_SSLL_LinksTab_GetLink_FromDetails,                               // GetLink pressed in links tab details view
        ExtendedMetrics_v5_SSLL_LinksTab_GetLink_FromContextMenu,                           // GetLink pressed in links tab context menu
        ExtendedMetrics_v5_SSLL_LinksTab_Modify_FromDetails,                                // Modify pressed in links tab details view
        ExtendedMetrics_v5_SSLL_LinksTab_Modify_FromContextMenu,                            // Modify pressed in link tab context menu
        ExtendedMetrics_v5_SSLL_LinksTab_SendInEmail,                                       // Link send in email in link tab details view
        ExtendedMetrics_v5_SSLL_LinksTab_SendInEmail_FromContextMenu,                       // Link send in email in link tab context menu
        ExtendedMetrics_v5_SSLL_LinksTab_Revoke,                                            // Revoke pressed in links tab details view
        ExtendedMetrics_v5_SSLL_LinksTab_Revoke_FromContextMenu,                            // Revoke pressed in links tab context menu
        ExtendedMetrics_v5_SSLL_LinksTab_NewLink,                                           // New link created and shared from companyAdmin context menu in empty item
        ExtendedMetrics_v5_ShareTresor_FromDetails_InviteLink,                              // Share screen opened from details, invite members link clicked
        ExtendedMetrics_v5_ShareTresor_FromDetails_MembersLink,                             // Share screen opened from details, members names clicked
        ExtendedMetrics_v5_ShareTresor_FromDetails_ShareButton,                             // Share screen opened from details, share button clicked above members list
        ExtendedMetrics_v5_ShareTresor_FromShellExtension,                                  // User opens share screen from Windows Explorer
        /// <summary>
        /// The v6 tag starts here at value 247.
        /// </summary>
        ExtendedMetrics_v6_Tresor_ShareScreen_Open,                                         // Open share screen from tresor
        ExtendedMetrics_v6_Tresor_ActivityScreen_Open,                                      // Open activity screen from tresor
        ExtendedMetrics_v6_TresorList_AddButton_Pressed,                                    // Press new tresor button in tresor list
        ExtendedMetrics_v6_CloudBrowser_AddButton_Pressed,                                  // Press add button in cloud browser
        ExtendedMetrics_v6_CloudBrowser_MoreButton_Pressed,                                 // Press more button for an item in cloud browser
        ExtendedMetrics_v6_Tresor_UtilityButton_Pressed,                                    // Press utility button for multiselect in a tresor
        ExtendedMetrics_v6_CloudItem_UtilityButton_Pressed,                                 // Press utility button for multiselect on a cloud item
        /// <summary>
        /// The Domain group holds values 254 to 275.
        /// ExtendedMetrics_Domain_AcceptAtRegistrationShown uses the same naming but sits far
        /// later, at 354.
        /// </summary>
        ExtendedMetrics_Domain_AcceptShown,
        ExtendedMetrics_Domain_AcceptWithRecoveryShown,
        ExtendedMetrics_Domain_RecoveryUpgradeShown,
        ExtendedMetrics_Domain_JoinClicked,
        ExtendedMetrics_Domain_RejectClicked,
        ExtendedMetrics_Domain_AcceptClicked,
        ExtendedMetrics_Domain_LogoutClicked,
        /// <summary>
        /// Each confirmation dialog has a Yes member and a No member, and the prompt itself has its
        /// own Clicked member.
        /// </summary>
        ExtendedMetrics_Domain_RejectConfirmYesClicked,
        ExtendedMetrics_Domain_RejectConfirmNoClicked,
        ExtendedMetrics_Domain_LogoutConfirmYesClicked,
        ExtendedMetrics_Domain_LogoutConfirmNoClicked,
        ExtendedMetrics_Domain_ShowPublicKeyClicked,
        ExtendedMetrics_Domain_HidePublicKeyClicked,
        ExtendedMetrics_Domain_LearnMoreClicked,
        ExtendedMetrics_Domain_EmailCorrect,
        ExtendedMetrics_Domain_EmailIncorrect,
        ExtendedMetrics_Domain_EmailConfirmYesClicked,
        ExtendedMetrics_Domain_EmailConfirmNoClicked,
        ExtendedMetrics_Domain_AcceptConfirmYesClicked,
        ExtendedMetrics_Domain_AcceptConfirmNoClicked,
        ExtendedMetrics_Domain_JoinConfirmYesClicked,
        ExtendedMetrics_Domain_JoinConfirmNoClicked,
        /// <summary>
        /// The ZenlavoPath group holds values 276 to 280. Each OpenPath outcome is its own member.
        /// </summary>
        ExtendedMetrics_ZenlavoPath_CopyPathClicked,
        ExtendedMetrics_ZenlavoPath_OpenPathNoTresor,
        ExtendedMetrics_ZenlavoPath_OpenPath,
        ExtendedMetrics_ZenlavoPath_OpenPathInvalidFormat,
        ExtendedMetrics_ZenlavoPath_OpenPathNotExisting,
        ExtendedMetrics_CameraUpload_LocationChangeNotification,
        ExtendedMetrics_CameraUpload_CanTransferStatus,
        ExtendedMetrics_PasswordRecoveryCode_RecoveryCodeRevoked,
        ExtendedMetrics_PasswordRecoveryCode_RecoveryCodeRegenerated,
        ExtendedMetrics_PasswordRecoveryCode_PasswordReset,
        ExtendedMetrics_Outlook_InstallClicked,                                             // A user installed the outlook addon from various resources
        ExtendedMetrics_Outlook_UninstallClicked,                                           // A user uninstalled the outlook addon from various resources
        ExtendedMetrics_Outlook_LinkCreate,                                                 // A user created a live link or an access link from outlook addon
        ExtendedMetrics_Outlook_UserInfoRequested,                                          // A user requested user info to the app
        /// <summary>
        /// Value 290. It carries the v2 tag but follows the Outlook members, so it sits well after
        /// the other v2 CloudBrowser members.
        /// </summary>
        ExtendedMetrics_v2_CloudBrowser_RightClick_DeleteDirectory,                         // Delete from RightClick
        ExtendedMetrics_v2_CloudBrowser_RightClick_MoveToTrash,                             // Move the selected files or folder(s) to trash from right click
        /// <summary>
        /// Per the comments, Rename and CopyClicked mark the start of the action, while Renamed and
        /// Copied mark completion, and the Canceled members mark the cancel button.
        /// </summary>
        ExtendedMetrics_MoveCopyRename_Moved,                                               // user moved the selected files or folder(s) from right click
        ExtendedMetrics_MoveCopyRename_Rename,                                              // user rename the selected files or folder
        ExtendedMetrics_MoveCopyRename_Renamed,                                             // user rename the selected files or folder and rename actually
        ExtendedMetrics_MoveCopyRename_RenameCanceled,                                      // user rename cancel button click
        ExtendedMetrics_MoveCopyRename_CopyClicked,                                         // user copy the selected files or folder(s)
        ExtendedMetrics_MoveCopyRename_Copied,                                              // user copy the selected files or folder(s) and copied actually
        ExtendedMetrics_MoveCopyRename_CopyCanceled,                                        // user copy cancel button click
        /// <summary>
        /// Value 299. From here most names drop the ExtendedMetrics_ prefix, but numbering
        /// continues the same count.
        /// </summary>
        ShowDeleted,
        BandwidthLimit,
        LinkCreated,
        LinkCopied,
        LinkShared,
        LinkModified,
        LinkRevoked,
        LiveLinkSuspended,
        InvitationLinkCreated,
        AccessLogsOpened,
        RevokeAllExpiredLinks,
        ExportAccessLogs,
        SyncThisFolder,
        EmptyAllTrash,
        WhatsNewMetrics,
        /// <summary>
        /// Value 314. It keeps the ExtendedMetrics_ prefix although it sits among unprefixed
        /// members.
        /// </summary>
        ExtendedMetrics_VisitHelpCenter,
        CannotSignIn,
        InviteMember,
        FileLockCreate,
        FileLockRevoke,
        FileLockOpenDialog,
        DailyMetrics,
        ExtendedMetrics_FileRequestsTabItem,                                        // File Req. tab item is selected
        ExtendedMetrics_EsignTabItem,                                               // Sign Reqs. tab item is selected
        BasicUserAction,
        /// <summary>
        /// The SimplifiedUI group holds values 324 to 327, with a Share member and a More member
        /// for both tresor list items and cloud items.
        /// </summary>
        SimplifiedUI_TresorListItem_Share,                                          // 'Share tresor through UI', 'Share toresor from context menu on tresor list item'
        SimplifiedUI_TresorListItem_More,                                           // Context menu on tresor list item
        SimplifiedUI_CloudBrowserItem_Share,                                        // 'Share cloud item through UI'
        SimplifiedUI_CloudBrowserItem_More,                                         // Context menu on cloud item
        /// <summary>
        /// The FileRequest group starts here at value 328. FileRequestCoachmarks sits apart, later
        /// in the list.
        /// </summary>
        FileRequestCreated,
        FileRequestClosed,
        FileRequestDeleted,
        FileRequestDeletedAllClosed,
        FileRequestAccessLogs,
        FileRequestModified,
        FileRequestShowDestination,
        FileRequestFixDestination,
        FileRequestAction,
        FileRequestPendingFileListOpened,
        FileRequestListViewOptionChanged,
        FileRequestLinkCopied,
        FileRequestLinkEmailed,
        FileRequestPendingFilesPopoverEmailVerificationPressed,
        VerificationEmailUndeliveredErrorShown,
        VerificationEmailUndeliveredAction,
        VerificationEmailUndeliveredNewRegistration,
        DidYouMean_Show,
        DidYouMean_Click,
        FileRequestCoachmarks,
        Sidebar_NameClick,
        PermanentDeletionPolicy_AlertShown,
        FeatureDeepLink,
        TresorShareDomainInvitation,
        DomainInvitationOnShareTresorToggled,
        OpenFile,
        /// <summary>
        /// Value 354. It belongs with the Domain group by name but not by position.
        /// </summary>
        ExtendedMetrics_Domain_AcceptAtRegistrationShown,
        NewFolderStarted,
        NewFolderFinished,
        NewTresorCreatedForBoxcryptorMigration,
        /// <summary>
        /// The lifecycle members hold values 358 to 362.
        /// </summary>
        DesktopAppLifecycle_Start,
        DesktopAppLifecycle_EnterForeground,
        DesktopAppLifecycle_EnterBackground,
        DesktopAppLifecycle_WindowOpened,
        DesktopAppLifecycle_WindowClosed,
        ManualEmailNotification,
        OpenWebLinkSettings,
        CbfsInstall,
        DismissCbfsUpgradeRibbon,
        StatusBarMenuOpened,
        StatusBarMenuAction,
        RecentChangeItemClicked,
        Feature_Recommendation_Impression_Email_Addons,
        Feature_Recommendation_Action_Email_Addons,
        DesktopOutlookAddon_Installed,
        DesktopOutlookAddon_Uninstalled,
        DesktopOutlookAddon_Disabled,
        DesktopOutlookAddon_TroubleShooting,
        OpenedUrl,
        /// <summary>
        /// The Batch_Items_Restore members hold values 377 to 381.
        /// </summary>
        Batch_Items_Restore,
        Batch_Items_Restore_Modal_Opened,
        Batch_Items_Restore_Modal_Closed,
        Batch_Items_Restore_Started,
        Batch_Items_Restore_Progress_Modal_Hidden,
        Email_Encryption_OnboardingStarted,
        AddinAvailabilityWindowShow,
        AddinAvailabilityWindowAction,
        OutlookOpened,
        SubfolderFakeDoorOpened,
        SubfolderFakeDoorLearnMoreClicked,
		/// <summary>
		/// The Marketplace card members hold values 388 to 391. They are indented with tabs, unlike
		/// the rest of the list.
		/// </summary>
		ExtendedMetrics_MarketplaceCardLearnMore,
		ExtendedMetrics_MarketplaceCardDetailsLearnMore,
		ExtendedMetrics_MarketplaceCardAction,
		/// <summary>
		/// The last member has no trailing comma, so appending a member after it needs one added
		/// here.
		/// </summary>
		ExtendedMetrics_MarketplaceCardDetailsAction,
		ExtendedMetrics_DRM_TurnedOn,
		ExtendedMetrics_DRM_TurnOnWarningCancel,
		ExtendedMetrics_DRM_TurnOnWarningEnable,
        ExtendedMetrics_v2_EmailLinkClicked,                                                // Send link by e-mail chosen (LiveLinkService)
        ExtendedMetrics_v2_LLM_LinkInactivateDialogShown,                                   // Inactivate-link dialog shown
        ExtendedMetrics_v2_LLM_LinkRevokeDialogShown,                                       // Revoke-link dialog shown
        ShareFilePage_RevokeLink,                                                           // Revoke chosen in the links page context menu
        ShareFilePage_PermanextlyRevokeLink,                                                // Permanently revoke chosen in the links page context menu
        ExtendedMetrics_v3_MoveCopyRename_Rename                                            // Inline rename started (EditableTextBox)
	}
}
