using System;
using System.Collections.Generic;

namespace Communication
{
    /// <summary>
    /// Response carrying a link and the file-system paths it covers.
    /// </summary>
    public abstract class LinkMessageResponse : MessageResponseBase
    {
        public string Url { get; set; }
        public List<string> FsPaths { get; set; }
    }

    /// <summary>
    /// The paths a link is prepared for; the same list identifies the link in the later Create or
    /// Modify.
    /// </summary>
    public class PrepareEncryptedLinkRequest : MessageRequestBase
    {
        public List<string> FsPaths { get; set; }
    }

    public class PrepareEncryptedLinkResponse : LinkMessageResponse
    {
    }

    public class UploadEncryptedLinkStatus : LinkMessageResponse
    {
    }

    /// <summary>
    /// Progress is a percentage in steps set by the sender; TotalBytes is unsigned, so a negative
    /// value in the JSON fails to parse.
    /// </summary>
    public class UploadProgress : MessageRequestBase
    {
        public double Progress { get; set; }
        public ulong TotalBytes { get; set; }
        public string Url { get; set; }
        public List<string> FsPaths { get; set; }
    }

    public class CancelRequest : MessageRequestBase
    {
    }

    /// <summary>
    /// The link settings chosen in the add-in. The password travels as plain text inside the JSON
    /// string. Create and Modify are siblings, not one derived from the other, so OutlookService
    /// can switch on both.
    /// </summary>
    public abstract class EncryptedLinkSettingsRequest : MessageRequestBase
    {
        public List<string> FsPaths { get; set; }
        public uint ExpirationDays { get; set; }
        public uint DownloadLimit { get; set; }
        public string Password { get; set; }
        public bool IsDetailedTracking { get; set; }
        public bool IsVerifiedTracking { get; set; }
        public bool IsPageviewTrackingEnabled { get; set; }
        public bool IsDownloadProtection { get; set; }
        public bool IsEmailNotification { get; set; }
        public bool HasWatermark { get; set; }
        public bool HasDynamicField { get; set; }
        public bool HasStaticText { get; set; }
        public string StaticText { get; set; }
        public List<string> WhiteListAllowedUsersList { get; set; }
        public bool WhiteSubscriptionAccess { get; set; }
    }

    public class CreateEncryptedLinkRequest : EncryptedLinkSettingsRequest
    {
    }

    public class CreateEncryptedLinkResponse : LinkMessageResponse
    {
        public string DatabaseId { get; set; }
        public ulong Size { get; set; }
    }

    /// <summary>
    /// Same settings as CreateEncryptedLinkRequest, for a link already created.
    /// </summary>
    public class ModifyEncryptedLinkRequest : EncryptedLinkSettingsRequest
    {
    }

    public class ModifyEncryptedLinkResponse : LinkMessageResponse
    {
        public ulong Size { get; set; }
    }

    public class PrepareSaveAttachmentsRequest : MessageRequestBase
    {
    }

    public class PrepareSaveAttachmentsResponse : MessageResponseBase
    {
        public string TempPath { get; set; } //where to save attachments to
    }

    /// <summary>
    /// The message sent to save attachments that were written to temporary paths.
    /// </summary>
    public class SaveAttachmentsRequest : MessageRequestBase
    {
        public string[] TempPaths { get; set; } //the attachments' temporary paths
    }

    public class FsPath : MessageRequestBase
    {
        public string Path { get; set; }
    }

    /// <summary>
    /// Describes an existing shared link for a file-system path.
    /// </summary>
    public class LiveLinkForFsPath : MessageRequestBase
    {
        public string FsPath { get; set; }
        public bool IsDirectory { get; set; }
        public string Url { get; set; }
        public DateTime CreationDate { get; set; }
        public bool CanModify { get; set; }
        public bool IsExpirationDateSet { get; set; }
        public DateTime ExpirationDate { get; set; }
        public UInt32 OpenCount { get; set; }
        public bool IsOpenLimitSet { get; set; }
        public UInt32 OpenLimit { get; set; }
        public bool IsPasswordProtected { get; set; }
        public bool IsAccessLogsChecked { get; set; }
        public bool IsLinkEmailVerificationChecked { get; set; }
        public bool IsDownloadProtected { get; set; }
        public bool IsEmailNotification { get; set; }
        public bool IsPageviewTracking { get; set; }
        public bool IsCreatedByMe { get; set; }
        public string DatabaseId { get; set; }
        public ulong Size { get; set; }
    }
}
