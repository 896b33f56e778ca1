namespace WinGuiV5.Properties
{
    public partial class Resources
    {
        public static string CreateSignRequest_Header_AddSigners
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Header_AddSigners", resourceCulture);
            }
        }
        public static string CreateSignRequest_Header_ReviewAndSend
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Header_ReviewAndSend", resourceCulture);
            }
        }
        public static string CreateSignRequest_Header_WhereToFill
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Header_WhereToFill", resourceCulture);
            }
        }
        public static string CreateSignRequest_InvalidPDF_Message
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_InvalidPDF_Message", resourceCulture);
            }
        }
        public static string CreateSignRequest_InvalidPDF_Title
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_InvalidPDF_Title", resourceCulture);
            }
        }
        public static string CreateSignRequest_InvalidPDFNew_Message
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_InvalidPDFNew_Message", resourceCulture);
            }
        }
        public static string CreateSignRequest_LargeFile_Message
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_LargeFile_Message", resourceCulture);
            }
        }
        public static string CreateSignRequest_LargeFile_Title
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_LargeFile_Title", resourceCulture);
            }
        }
        public static string CreateSignRequest_NoFields_Message
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_NoFields_Message", resourceCulture);
            }
        }
        public static string CreateSignRequest_NoFields_Title
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_NoFields_Title", resourceCulture);
            }
        }
        public static string CreateSignRequest_NoSignFields_Tooltip
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_NoSignFields_Tooltip", resourceCulture);
            }
        }
        public static string CreateSignRequest_Qualified_Explain
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Qualified_Explain", resourceCulture);
            }
        }
        public static string CreateSignRequest_Qualified_Explain_Short
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Qualified_Explain_Short", resourceCulture);
            }
        }
        public static string CreateSignRequest_RequestExpiry
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_RequestExpiry", resourceCulture);
            }
        }
        public static string CreateSignRequest_RequestExpiry_Unlimited
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_RequestExpiry_Unlimited", resourceCulture);
            }
        }
        public static string CreateSignRequest_SignedPDF_Message
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_SignedPDF_Message", resourceCulture);
            }
        }
        public static string CreateSignRequest_Simple_Explain
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Simple_Explain", resourceCulture);
            }
        }
        public static string CreateSignRequest_Summary_Hint
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Summary_Hint", resourceCulture);
            }
        }
        public static string CreateSignRequest_Summary_HintSigners
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Summary_HintSigners", resourceCulture);
            }
        }
        public static string CreateSignRequest_Summary_HintSigners_YouSigner
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Summary_HintSigners_YouSigner", resourceCulture);
            }
        }
        public static string CreateSignRequest_Summary_Signers
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Summary_Signers", resourceCulture);
            }
        }
        public static string CreateSignRequest_Summary_UsersFieldsToFill1
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Summary_UsersFieldsToFill1", resourceCulture);
            }
        }
        public static string CreateSignRequest_Summary_UsersFieldsToFill2
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Summary_UsersFieldsToFill2", resourceCulture);
            }
        }
        public static string CreateSignRequest_Type
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Type", resourceCulture);
            }
        }
        public static string CreateSignRequest_Type_Checkbox
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Type_Checkbox", resourceCulture);
            }
        }
        public static string CreateSignRequest_Type_Date
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Type_Date", resourceCulture);
            }
        }
        public static string CreateSignRequest_Type_Email
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Type_Email", resourceCulture);
            }
        }
        public static string CreateSignRequest_Type_Initials
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Type_Initials", resourceCulture);
            }
        }
        public static string CreateSignRequest_Type_Name
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Type_Name", resourceCulture);
            }
        }
        public static string CreateSignRequest_Type_Signature
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_Type_Signature", resourceCulture);
            }
        }
        public static string CreateSignRequest_WhatsNew_Message
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_WhatsNew_Message", resourceCulture);
            }
        }
        public static string CreateSignRequest_WhatsNew_Title
        {
            get
            {
                return ResourceManager.GetString("CreateSignRequest_WhatsNew_Title", resourceCulture);
            }
        }
        public static string CreditCardExpiration_ExpireButton
        {
            get
            {
                return ResourceManager.GetString("CreditCardExpiration_ExpireButton", resourceCulture);
            }
        }
        public static string CreditCardExpiration_ExpiredText
        {
            get
            {
                return ResourceManager.GetString("CreditCardExpiration_ExpiredText", resourceCulture);
            }
        }
        public static string CreditCardExpiration_ExpiredTextWithoutTheCancellationDate
        {
            get
            {
                return ResourceManager.GetString("CreditCardExpiration_ExpiredTextWithoutTheCancellationDate", resourceCulture);
            }
        }
        public static string CreditCardExpiration_FailedPayment
        {
            get
            {
                return ResourceManager.GetString("CreditCardExpiration_FailedPayment", resourceCulture);
            }
        }
        public static string CreditCardExpiration_WillExpireThisMonth
        {
            get
            {
                return ResourceManager.GetString("CreditCardExpiration_WillExpireThisMonth", resourceCulture);
            }
        }
        public static string DataCenter_CentralCanadaAzure
        {
            get
            {
                return ResourceManager.GetString("DataCenter_CentralCanadaAzure", resourceCulture);
            }
        }
        public static string DataCenter_CentralEuropeAmazon
        {
            get
            {
                return ResourceManager.GetString("DataCenter_CentralEuropeAmazon", resourceCulture);
            }
        }
        public static string DataCenter_CentralFranceAzure
        {
            get
            {
                return ResourceManager.GetString("DataCenter_CentralFranceAzure", resourceCulture);
            }
        }
        public static string DataCenter_CentralUsAzure
        {
            get
            {
                return ResourceManager.GetString("DataCenter_CentralUsAzure", resourceCulture);
            }
        }
        public static string DataCenter_EastUs2Azure
        {
            get
            {
                return ResourceManager.GetString("DataCenter_EastUs2Azure", resourceCulture);
            }
        }
        public static string DataCenter_NorthEuropeAzure
        {
            get
            {
                return ResourceManager.GetString("DataCenter_NorthEuropeAzure", resourceCulture);
            }
        }
        public static string DataCenter_NorthSwitzerlandAzure
        {
            get
            {
                return ResourceManager.GetString("DataCenter_NorthSwitzerlandAzure", resourceCulture);
            }
        }
        public static string DataCenter_NorthUaeAzure
        {
            get
            {
                return ResourceManager.GetString("DataCenter_NorthUaeAzure", resourceCulture);
            }
        }
        public static string DataCenter_SouthBrazilAzure
        {
            get
            {
                return ResourceManager.GetString("DataCenter_SouthBrazilAzure", resourceCulture);
            }
        }
        public static string DataCenter_SoutheastAsiaAzure
        {
            get
            {
                return ResourceManager.GetString("DataCenter_SoutheastAsiaAzure", resourceCulture);
            }
        }
        public static string DataCenter_SouthUkAzure
        {
            get
            {
                return ResourceManager.GetString("DataCenter_SouthUkAzure", resourceCulture);
            }
        }
        public static string DataCenter_WestCentralGermanyAzure
        {
            get
            {
                return ResourceManager.GetString("DataCenter_WestCentralGermanyAzure", resourceCulture);
            }
        }
        public static string DataCenter_WestEuropeAzure
        {
            get
            {
                return ResourceManager.GetString("DataCenter_WestEuropeAzure", resourceCulture);
            }
        }
        public static string DataCenter_WestUs2Azure
        {
            get
            {
                return ResourceManager.GetString("DataCenter_WestUs2Azure", resourceCulture);
            }
        }
        public static string DataLocationToolTip
        {
            get
            {
                return ResourceManager.GetString("DataLocationToolTip", resourceCulture);
            }
        }
        public static string DateTime_Future
        {
            get
            {
                return ResourceManager.GetString("DateTime_Future", resourceCulture);
            }
        }
        public static string DateTime_TheDayBeforeYesterday
        {
            get
            {
                return ResourceManager.GetString("DateTime_TheDayBeforeYesterday", resourceCulture);
            }
        }
        public static string DateTime_Today
        {
            get
            {
                return ResourceManager.GetString("DateTime_Today", resourceCulture);
            }
        }
        public static string DateTime_Tomorrow
        {
            get
            {
                return ResourceManager.GetString("DateTime_Tomorrow", resourceCulture);
            }
        }
        public static string DateTime_Unknow
        {
            get
            {
                return ResourceManager.GetString("DateTime_Unknow", resourceCulture);
            }
        }
        public static string DateTime_Yesterday
        {
            get
            {
                return ResourceManager.GetString("DateTime_Yesterday", resourceCulture);
            }
        }
        public static string Delete_Warning_Lock
        {
            get
            {
                return ResourceManager.GetString("Delete_Warning_Lock", resourceCulture);
            }
        }
        public static string DeletePermanentlyConfirmMultiple
        {
            get
            {
                return ResourceManager.GetString("DeletePermanentlyConfirmMultiple", resourceCulture);
            }
        }
        public static string DesktopNotification_Added
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Added", resourceCulture);
            }
        }
        public static string DesktopNotification_AddedHeader
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_AddedHeader", resourceCulture);
            }
        }
        public static string DesktopNotification_AddedTo
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_AddedTo", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_FileAdded
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_FileAdded", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_FileDeleted
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_FileDeleted", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_FilesAdded
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_FilesAdded", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_FilesAdded_MoreTresors
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_FilesAdded_MoreTresors", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_FilesDeleted
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_FilesDeleted", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_FilesDeleted_MoreTresors
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_FilesDeleted_MoreTresors", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_FilesUpdated
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_FilesUpdated", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_FilesUpdated_MoreTresors
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_FilesUpdated_MoreTresors", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_FileUpdated
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_FileUpdated", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_Mixed_FilesAddedDeleted
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_Mixed_FilesAddedDeleted", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_Mixed_FilesAddedDeleted_MoreTresors
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_Mixed_FilesAddedDeleted_MoreTresors", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_Mixed_FilesAddedUpdated
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_Mixed_FilesAddedUpdated", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_Mixed_FilesAddedUpdated_MoreTresors
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_Mixed_FilesAddedUpdated_MoreTresors", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_Mixed_FilesAddedUpdatedDeleted
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_Mixed_FilesAddedUpdatedDeleted", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_Mixed_FilesAddedUpdatedDeleted_MoreTresors
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_Mixed_FilesAddedUpdatedDeleted_MoreTresors", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_Mixed_FilesUpdatedDeleted
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_Mixed_FilesUpdatedDeleted", resourceCulture);
            }
        }
        public static string DesktopNotification_Body_Mixed_FilesUpdatedDeleted_MoreTresors
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Body_Mixed_FilesUpdatedDeleted_MoreTresors", resourceCulture);
            }
        }
        public static string DesktopNotification_ClickToView
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_ClickToView", resourceCulture);
            }
        }
        public static string DesktopNotification_Deleted
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Deleted", resourceCulture);
            }
        }
        public static string DesktopNotification_DeletedHeader
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_DeletedHeader", resourceCulture);
            }
        }
        public static string DesktopNotification_File
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_File", resourceCulture);
            }
        }
        public static string DesktopNotification_FileMultiple
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_FileMultiple", resourceCulture);
            }
        }
        public static string DesktopNotification_FileMultiple_Header
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_FileMultiple_Header", resourceCulture);
            }
        }
        public static string DesktopNotification_FileMultipleWere
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_FileMultipleWere", resourceCulture);
            }
        }
        public static string DesktopNotification_FilesChanged
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_FilesChanged", resourceCulture);
            }
        }
        public static string DesktopNotification_Header_FileAdded
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Header_FileAdded", resourceCulture);
            }
        }
        public static string DesktopNotification_Header_FileDeleted
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Header_FileDeleted", resourceCulture);
            }
        }
        public static string DesktopNotification_Header_FilesAdded
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Header_FilesAdded", resourceCulture);
            }
        }
        public static string DesktopNotification_Header_FilesChanged
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Header_FilesChanged", resourceCulture);
            }
        }
        public static string DesktopNotification_Header_FilesDeleted
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Header_FilesDeleted", resourceCulture);
            }
        }
        public static string DesktopNotification_Header_FilesUpdated
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Header_FilesUpdated", resourceCulture);
            }
        }
        public static string DesktopNotification_Header_FileUpdated
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Header_FileUpdated", resourceCulture);
            }
        }
        public static string DesktopNotification_Updated
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_Updated", resourceCulture);
            }
        }
        public static string DesktopNotification_UpdatedHeader
        {
            get
            {
                return ResourceManager.GetString("DesktopNotification_UpdatedHeader", resourceCulture);
            }
        }
        public static string DesktopNotifications_ChangesIn
        {
            get
            {
                return ResourceManager.GetString("DesktopNotifications_ChangesIn", resourceCulture);
            }
        }
        public static string DesktopNotifications_DeletedFrom
        {
            get
            {
                return ResourceManager.GetString("DesktopNotifications_DeletedFrom", resourceCulture);
            }
        }
        public static string Directory_upload_progress
        {
            get
            {
                return ResourceManager.GetString("Directory upload progress", resourceCulture);
            }
        }
        public static string DismissExpiredCard_DialogDesc
        {
            get
            {
                return ResourceManager.GetString("DismissExpiredCard_DialogDesc", resourceCulture);
            }
        }
        public static string DismissExpiredCard_DialogTitle
        {
            get
            {
                return ResourceManager.GetString("DismissExpiredCard_DialogTitle", resourceCulture);
            }
        }
        public static string DismissExpiredCard_RemindLater
        {
            get
            {
                return ResourceManager.GetString("DismissExpiredCard_RemindLater", resourceCulture);
            }
        }
        public static string DismissExpiredCard_UpdateBilling
        {
            get
            {
                return ResourceManager.GetString("DismissExpiredCard_UpdateBilling", resourceCulture);
            }
        }
        public static string DownloadTrashed_PremiumFeature_Description
        {
            get
            {
                return ResourceManager.GetString("DownloadTrashed_PremiumFeature_Description", resourceCulture);
            }
        }
        public static string DrmCredentials_Copy
        {
            get
            {
                return ResourceManager.GetString("DrmCredentials_Copy", resourceCulture);
            }
        }
        public static string DrmCredentials_DrmPassword
        {
            get
            {
                return ResourceManager.GetString("DrmCredentials_DrmPassword", resourceCulture);
            }
        }
        public static string DrmCredentials_DrmUsername
        {
            get
            {
                return ResourceManager.GetString("DrmCredentials_DrmUsername", resourceCulture);
            }
        }
        public static string DrmCredentials_Header
        {
            get
            {
                return ResourceManager.GetString("DrmCredentials_Header", resourceCulture);
            }
        }
        public static string DrmRemover_FailedToStart
        {
            get
            {
                return ResourceManager.GetString("DrmRemover_FailedToStart", resourceCulture);
            }
        }
        public static string DrmRemover_FileOpen
        {
            get
            {
                return ResourceManager.GetString("DrmRemover_FileOpen", resourceCulture);
            }
        }
        public static string DrmRemover_ForceRemoval
        {
            get
            {
                return ResourceManager.GetString("DrmRemover_ForceRemoval", resourceCulture);
            }
        }
        public static string DrmRemover_NoNet
        {
            get
            {
                return ResourceManager.GetString("DrmRemover_NoNet", resourceCulture);
            }
        }
        public static string DrmRemover_NoPermission
        {
            get
            {
                return ResourceManager.GetString("DrmRemover_NoPermission", resourceCulture);
            }
        }
        public static string DrmRemover_PrepareSuccess
        {
            get
            {
                return ResourceManager.GetString("DrmRemover_PrepareSuccess", resourceCulture);
            }
        }
        public static string DrmRemover_RemovalDialogTitle
        {
            get
            {
                return ResourceManager.GetString("DrmRemover_RemovalDialogTitle", resourceCulture);
            }
        }
        public static string DrmRemover_SyncOff
        {
            get
            {
                return ResourceManager.GetString("DrmRemover_SyncOff", resourceCulture);
            }
        }
        public static string DrmRemover_SyncProgress
        {
            get
            {
                return ResourceManager.GetString("DrmRemover_SyncProgress", resourceCulture);
            }
        }
        public static string DrmTutorial_InstallDrm
        {
            get
            {
                return ResourceManager.GetString("DrmTutorial_InstallDrm", resourceCulture);
            }
        }
        public static string DrmTutorial_InstallDrmLater
        {
            get
            {
                return ResourceManager.GetString("DrmTutorial_InstallDrmLater", resourceCulture);
            }
        }
        public static string DrmTutorial_Next
        {
            get
            {
                return ResourceManager.GetString("DrmTutorial_Next", resourceCulture);
            }
        }
        public static string DrmTutorial_Title
        {
            get
            {
                return ResourceManager.GetString("DrmTutorial_Title", resourceCulture);
            }
        }
        public static string Edx_Gmail_Desc
        {
            get
            {
                return ResourceManager.GetString("Edx_Gmail_Desc", resourceCulture);
            }
        }
        public static string Edx_HomeTab_Header
        {
            get
            {
                return ResourceManager.GetString("Edx_HomeTab_Header", resourceCulture);
            }
        }
        public static string Edx_LinkPrefix
        {
            get
            {
                return ResourceManager.GetString("Edx_LinkPrefix", resourceCulture);
            }
        }
        public static string Edx_Outlook_Desc
        {
            get
            {
                return ResourceManager.GetString("Edx_Outlook_Desc", resourceCulture);
            }
        }
        public static string Edx_Outlook_Open
        {
            get
            {
                return ResourceManager.GetString("Edx_Outlook_Open", resourceCulture);
            }
        }
        public static string Edx_Outlook_Uninstall
        {
            get
            {
                return ResourceManager.GetString("Edx_Outlook_Uninstall", resourceCulture);
            }
        }
        public static string Edx_SettingsTab_Header
        {
            get
            {
                return ResourceManager.GetString("Edx_SettingsTab_Header", resourceCulture);
            }
        }
        public static string Edx_Teams_Desc
        {
            get
            {
                return ResourceManager.GetString("Edx_Teams_Desc", resourceCulture);
            }
        }
        public static string Edx_ZenlavoSecureShare_Desc
        {
            get
            {
                return ResourceManager.GetString("Edx_ZenlavoSecureShare_Desc", resourceCulture);
            }
        }
        public static string Edx_ZenlavoSecureShare_Header
        {
            get
            {
                return ResourceManager.GetString("Edx_ZenlavoSecureShare_Header", resourceCulture);
            }
        }
        public static string Edx_ZenlavoSecureShare_Open
        {
            get
            {
                return ResourceManager.GetString("Edx_ZenlavoSecureShare_Open", resourceCulture);
            }
        }
        public static string el_cs
        {
            get
            {
                return ResourceManager.GetString("el.cs", resourceCulture);
            }
        }
        public static string ELC_ActiveSeparator
        {
            get
            {
                return ResourceManager.GetString("ELC_ActiveSeparator", resourceCulture);
            }
        }
        public static string ELC_Balloon_Body
        {
            get
            {
                return ResourceManager.GetString("ELC_Balloon_Body", resourceCulture);
            }
        }
        public static string ELC_Balloon_Header
        {
            get
            {
                return ResourceManager.GetString("ELC_Balloon_Header", resourceCulture);
            }
        }
        public static string ELC_BalloonTipBody
        {
            get
            {
                return ResourceManager.GetString("ELC_BalloonTipBody", resourceCulture);
            }
        }
        public static string ELC_BalloonTipHeader
        {
            get
            {
                return ResourceManager.GetString("ELC_BalloonTipHeader", resourceCulture);
            }
        }
        public static string ELC_Cancel
        {
            get
            {
                return ResourceManager.GetString("ELC_Cancel", resourceCulture);
            }
        }
        public static string ELC_CannotModifyWithPlan
        {
            get
            {
                return ResourceManager.GetString("ELC_CannotModifyWithPlan", resourceCulture);
            }
        }
        public static string ELC_CantCreateEncryptedLinksWithReader
        {
            get
            {
                return ResourceManager.GetString("ELC_CantCreateEncryptedLinksWithReader", resourceCulture);
            }
        }
        public static string ELC_CopyLinkButton
        {
            get
            {
                return ResourceManager.GetString("ELC_CopyLinkButton", resourceCulture);
            }
        }
        public static string ELC_CopyToClipboard
        {
            get
            {
                return ResourceManager.GetString("ELC_CopyToClipboard", resourceCulture);
            }
        }
        public static string ELC_Create
        {
            get
            {
                return ResourceManager.GetString("ELC_Create", resourceCulture);
            }
        }
        public static string ELC_DefaultHeader
        {
            get
            {
                return ResourceManager.GetString("ELC_DefaultHeader", resourceCulture);
            }
        }
        public static string ELC_DownloadedOnList
        {
            get
            {
                return ResourceManager.GetString("ELC_DownloadedOnList", resourceCulture);
            }
        }
        public static string ELC_DownloadedOnList_part1
        {
            get
            {
                return ResourceManager.GetString("ELC_DownloadedOnList_part1", resourceCulture);
            }
        }
        public static string ELC_DownloadedOnListContinue
        {
            get
            {
                return ResourceManager.GetString("ELC_DownloadedOnListContinue", resourceCulture);
            }
        }
        public static string ELC_DownloadLimitReached_Business
        {
            get
            {
                return ResourceManager.GetString("ELC_DownloadLimitReached_Business", resourceCulture);
            }
        }
        public static string ELC_DownloadLimitReached_Plan
        {
            get
            {
                return ResourceManager.GetString("ELC_DownloadLimitReached_Plan", resourceCulture);
            }
        }
        public static string ELC_DroppedFilesNotInTresorError
        {
            get
            {
                return ResourceManager.GetString("ELC_DroppedFilesNotInTresorError", resourceCulture);
            }
        }
        public static string ELC_EditLink
        {
            get
            {
                return ResourceManager.GetString("ELC_EditLink", resourceCulture);
            }
        }
        public static string ELC_EditLinkHeader
        {
            get
            {
                return ResourceManager.GetString("ELC_EditLinkHeader", resourceCulture);
            }
        }
        public static string ELC_EmptyStateHeader
        {
            get
            {
                return ResourceManager.GetString("ELC_EmptyStateHeader", resourceCulture);
            }
        }
        public static string ELC_EmptyStateLine1
        {
            get
            {
                return ResourceManager.GetString("ELC_EmptyStateLine1", resourceCulture);
            }
        }
        public static string ELC_EmptyStateLine2
        {
            get
            {
                return ResourceManager.GetString("ELC_EmptyStateLine2", resourceCulture);
            }
        }
        public static string ELC_ExpirationUnlimited
        {
            get
            {
                return ResourceManager.GetString("ELC_ExpirationUnlimited", resourceCulture);
            }
        }
        public static string ELC_ExpiredOnList
        {
            get
            {
                return ResourceManager.GetString("ELC_ExpiredOnList", resourceCulture);
            }
        }
        public static string ELC_ExpiredSeparator
        {
            get
            {
                return ResourceManager.GetString("ELC_ExpiredSeparator", resourceCulture);
            }
        }
        public static string ELC_Expires
        {
            get
            {
                return ResourceManager.GetString("ELC_Expires", resourceCulture);
            }
        }
        public static string ELC_ExpiresIn
        {
            get
            {
                return ResourceManager.GetString("ELC_ExpiresIn", resourceCulture);
            }
        }
        public static string ELC_ExpiresOn
        {
            get
            {
                return ResourceManager.GetString("ELC_ExpiresOn", resourceCulture);
            }
        }
        public static string ELC_ExpiresOnList
        {
            get
            {
                return ResourceManager.GetString("ELC_ExpiresOnList", resourceCulture);
            }
        }
        public static string ELC_ExpiryLimitReached_Business
        {
            get
            {
                return ResourceManager.GetString("ELC_ExpiryLimitReached_Business", resourceCulture);
            }
        }
        public static string ELC_ExpiryModifyForbidden_Plan
        {
            get
            {
                return ResourceManager.GetString("ELC_ExpiryModifyForbidden_Plan", resourceCulture);
            }
        }
        public static string ELC_FailedToGetShareUrl
        {
            get
            {
                return ResourceManager.GetString("ELC_FailedToGetShareUrl", resourceCulture);
            }
        }
        public static string ELC_FailedToModify
        {
            get
            {
                return ResourceManager.GetString("ELC_FailedToModify", resourceCulture);
            }
        }
        public static string ELC_FailedToReset
        {
            get
            {
                return ResourceManager.GetString("ELC_FailedToReset", resourceCulture);
            }
        }
        public static string ELC_FailedToRevoke
        {
            get
            {
                return ResourceManager.GetString("ELC_FailedToRevoke", resourceCulture);
            }
        }
        public static string ELC_FailedToRevokeNetwork
        {
            get
            {
                return ResourceManager.GetString("ELC_FailedToRevokeNetwork", resourceCulture);
            }
        }
        public static string ELC_Finished
        {
            get
            {
                return ResourceManager.GetString("ELC_Finished", resourceCulture);
            }
        }
        public static string ELC_General_CountLimit
        {
            get
            {
                return ResourceManager.GetString("ELC_General_CountLimit", resourceCulture);
            }
        }
        public static string ELC_General_CountLimit_Business
        {
            get
            {
                return ResourceManager.GetString("ELC_General_CountLimit_Business", resourceCulture);
            }
        }
        public static string ELC_General_DrmFilesCannotBeShared
        {
            get
            {
                return ResourceManager.GetString("ELC_General_DrmFilesCannotBeShared", resourceCulture);
            }
        }
        public static string ELC_General_FileAlreadyShared
        {
            get
            {
                return ResourceManager.GetString("ELC_General_FileAlreadyShared", resourceCulture);
            }
        }
        public static string ELC_General_FileNotFound
        {
            get
            {
                return ResourceManager.GetString("ELC_General_FileNotFound", resourceCulture);
            }
        }
        public static string ELC_General_FileTooLarge
        {
            get
            {
                return ResourceManager.GetString("ELC_General_FileTooLarge", resourceCulture);
            }
        }
        public static string ELC_General_FileTooLarge_Business
        {
            get
            {
                return ResourceManager.GetString("ELC_General_FileTooLarge_Business", resourceCulture);
            }
        }
        public static string ELC_General_Unknown
        {
            get
            {
                return ResourceManager.GetString("ELC_General_Unknown", resourceCulture);
            }
        }
        public static string ELC_Generating
        {
            get
            {
                return ResourceManager.GetString("ELC_Generating", resourceCulture);
            }
        }
        public static string ELC_GetFileFailedDeleted
        {
            get
            {
                return ResourceManager.GetString("ELC_GetFileFailedDeleted", resourceCulture);
            }
        }
        public static string ELC_GetFileFailedRetry
        {
            get
            {
                return ResourceManager.GetString("ELC_GetFileFailedRetry", resourceCulture);
            }
        }
        public static string ELC_GlobalSelectedLinks
        {
            get
            {
                return ResourceManager.GetString("ELC_GlobalSelectedLinks", resourceCulture);
            }
        }
        public static string ELC_Header
        {
            get
            {
                return ResourceManager.GetString("ELC_Header", resourceCulture);
            }
        }
        public static string ELC_Initializing
        {
            get
            {
                return ResourceManager.GetString("ELC_Initializing", resourceCulture);
            }
        }
        public static string ELC_Link_Copy
        {
            get
            {
                return ResourceManager.GetString("ELC_Link_Copy", resourceCulture);
            }
        }
        public static string ELC_Link_Email
        {
            get
            {
                return ResourceManager.GetString("ELC_Link_Email", resourceCulture);
            }
        }
        public static string ELC_Link_Reactivate
        {
            get
            {
                return ResourceManager.GetString("ELC_Link_Reactivate", resourceCulture);
            }
        }
        public static string ELC_Link_Remove
        {
            get
            {
                return ResourceManager.GetString("ELC_Link_Remove", resourceCulture);
            }
        }
        public static string ELC_Link_Revoke
        {
            get
            {
                return ResourceManager.GetString("ELC_Link_Revoke", resourceCulture);
            }
        }
        public static string ELC_LinkExistsProposal
        {
            get
            {
                return ResourceManager.GetString("ELC_LinkExistsProposal", resourceCulture);
            }
        }
    }
}
