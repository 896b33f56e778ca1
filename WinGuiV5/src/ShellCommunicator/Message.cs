/*
 * Defines the messages passed as JSON text, each a set of public fields mapped to JSON keys by
 * JsonProperty attributes. Sending goes through the shared Serialize, which writes whatever fields
 * the runtime type has. Reading goes through each type's Deserialize override, and most types also
 * offer a constructor that takes the JSON text and calls it. Every override parses into a fresh
 * instance of its own type with Json.NET and then copies the fields onto this one, since an object
 * cannot replace itself. No type name is written into the JSON, so the reader must already know
 * which class to build.
 */
using Newtonsoft.Json;
using System;
using System.Windows;

namespace WinGuiV5.ShellCommunicator
{
    public abstract class Message
    {
        /// <summary>
        /// SerializeObject is given this, so the output follows the runtime type: a derived
        /// message's own and inherited fields appear under their JsonProperty names, and null
        /// strings are written as null.
        /// </summary>
        public string Serialize()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Implementations fill this instance from JSON text. Values are copied from a freshly
        /// built object, so keys the JSON lacks reset the matching fields to their defaults (null,
        /// false, 0) instead of keeping current values.
        /// </summary>
        public abstract void Deserialize(string obj);
    }

    public class UserInfo : Message
    {
        [JsonProperty("userName")]
        public string UserName;
        [JsonProperty("userEmail")]
        public string UserEmail;
        [JsonProperty("canCreatePasswordProtected")]
        public bool CanCreatePasswordProtected;
        /// <summary>
        /// The limits and defaults are unsigned, so a negative number in the JSON cannot be
        /// converted and the parse throws.
        /// </summary>
        [JsonProperty("maximumExpirationDays")]
        public uint MaximumExpirationDays;
        [JsonProperty("maximumDownloadLimit")]
        public uint MaximumDownloadLimit;
        [JsonProperty("userType")]
        public string UserType;
        [JsonProperty("defaultExpirationDays")]
        public uint DefaultExpirationDays;
        [JsonProperty("defaultDownloadLimit")]
        public uint DefaultDownloadLimit;
        [JsonProperty("defaultExpirationToggleState")]
        public bool DefaultExpirationToggleState;
        [JsonProperty("CanModifyExpirationDays")]
        public bool CanModifyExpirationDays;
        [JsonProperty("defaultDownloadToggleState")]
        public bool DefaultDownloadToggleState;
        [JsonProperty("canChangeExpirationToggle")]
        public bool CanChangeExpirationToggle;
        [JsonProperty("canChangeDownloadToggle")]
        public bool CanChangeDownloadToggle;
        [JsonProperty("canModifyOpenCount")]
        public bool CanModifyOpenCount;
        [JsonProperty("defaultLiveLinkTrackingStateIsDetailed")]
        public bool DefaultLiveLinkTrackingStateIsDetailed;
        [JsonProperty("canTurnOnAccessLogs")]
        public bool CanTurnOnAccessLogs;

        /// <summary>
        /// Json.NET creates instances through this public parameterless constructor when
        /// Deserialize parses into a new UserInfo, so the JSON-taking constructor is not
        /// re-entered.
        /// </summary>
        public UserInfo()
        {

        }

        /// <summary>
        /// Builds a filled object in one step; the call reaches the override below. Text that is
        /// not valid JSON makes Json.NET throw out of the constructor.
        /// </summary>
        public UserInfo(string serializedObj)
        {
            Deserialize(serializedObj);
        }

        public override void Deserialize(string obj)
        {
            // Parsing into a separate UserInfo and copying each field is how this existing object
            // gets filled. A field added to the class must also be copied here or it keeps its
            // previous value. obj must hold a JSON object; the literal null yields a null ui.
            UserInfo ui = JsonConvert.DeserializeObject<UserInfo>(obj);
            this.UserName = ui.UserName;
            this.UserEmail = ui.UserEmail;
            this.CanCreatePasswordProtected = ui.CanCreatePasswordProtected;
            this.MaximumExpirationDays = ui.MaximumExpirationDays;
            this.MaximumDownloadLimit = ui.MaximumDownloadLimit;
            this.UserType = ui.UserType;
            this.DefaultExpirationDays = ui.DefaultExpirationDays;
            this.DefaultDownloadLimit = ui.DefaultDownloadLimit;
            this.DefaultExpirationToggleState = ui.DefaultExpirationToggleState;
            this.CanModifyExpirationDays = ui.CanModifyExpirationDays;
            this.DefaultDownloadToggleState = ui.DefaultDownloadToggleState;
            this.CanChangeExpirationToggle = ui.CanChangeExpirationToggle;
            this.CanChangeDownloadToggle = ui.CanChangeDownloadToggle;
            this.CanModifyOpenCount = ui.CanModifyOpenCount;
            this.DefaultLiveLinkTrackingStateIsDetailed = ui.DefaultLiveLinkTrackingStateIsDetailed;
            this.CanTurnOnAccessLogs = ui.CanTurnOnAccessLogs;
        }

    }

    /// <summary>
    /// Carries only a file name under the fileName key.
    /// </summary>
    public class PrepareEncryptedLinkRequest : Message
    {

        [JsonProperty("fileName")]
        public string FileName;

        public PrepareEncryptedLinkRequest()
        {

        }

        public PrepareEncryptedLinkRequest(string serializedObj)
        {
            Deserialize(serializedObj);
        }

        public override void Deserialize(string obj)
        {
            var con = JsonConvert.DeserializeObject<PrepareEncryptedLinkRequest>(obj);
            this.FileName = con.FileName;
        }
    }


    /// <summary>
    /// Shared shape for per-file results: a file name, a success flag, a URL, and an error title
    /// and message. Three classes below derive from it without adding fields.
    /// </summary>
    public class StatusMessage : Message
    {
        [JsonProperty("fileName")]
        public string FileName;

        [JsonProperty("success")]
        public bool Success;

        [JsonProperty("url")]
        public string Url;

        [JsonProperty("errorTitle")]
        public string ErrorTitle;

        [JsonProperty("errorMessage")]
        public string ErrorMessage;

        public StatusMessage()
        {

        }

        public StatusMessage(string serializedObj)
        {
            Deserialize(serializedObj);
        }

        public override void Deserialize(string obj)
        {
            // The derived status classes repeat this five-field copy in their own overrides
            // because each parses into its own type. A field added here must be copied in all four
            // places.
            var con = JsonConvert.DeserializeObject<StatusMessage>(obj);
            this.FileName = con.FileName;
            this.Success = con.Success;
            this.Url = con.Url;
            this.ErrorTitle = con.ErrorTitle;
            this.ErrorMessage = con.ErrorMessage;
        }
    }

    /// <summary>
    /// Unlike StatusMessage, this reply names no file and carries no URL: only the success flag and
    /// the error texts.
    /// </summary>
    public class GetEncryptedLinkResponse : Message
    {
       
        [JsonProperty("success")]
        public bool Success;

   
        [JsonProperty("errorTitle")]
        public string ErrorTitle;

        [JsonProperty("errorMessage")]
        public string ErrorMessage;

        public GetEncryptedLinkResponse()
        {

        }

        public GetEncryptedLinkResponse(string serializedObj)
        {
            Deserialize(serializedObj);
        }

        public override void Deserialize(string obj)
        {
            var con = JsonConvert.DeserializeObject<GetEncryptedLinkResponse>(obj);
            this.Success = con.Success;
            this.ErrorTitle = con.ErrorTitle;
            this.ErrorMessage = con.ErrorMessage;
        }
    }

    /// <summary>
    /// Adds no fields, so its JSON is identical to that of StatusMessage and the other derived
    /// status types. Only the class chosen by the reader tells them apart.
    /// </summary>
    public class PrepareEncryptedLinkResponse : StatusMessage
    {
        public PrepareEncryptedLinkResponse()
        {

        }

        public PrepareEncryptedLinkResponse(string serializedObj)
        {
            Deserialize(serializedObj);
        }

        public override void Deserialize(string obj)
        {
            // Parses into this subclass rather than calling the base override, which would build a
            // StatusMessage instead.
            var con = JsonConvert.DeserializeObject<PrepareEncryptedLinkResponse>(obj);
            this.FileName = con.FileName;
            this.Success = con.Success;
            this.Url = con.Url;
            this.ErrorTitle = con.ErrorTitle;
            this.ErrorMessage = con.ErrorMessage;
        }

    }


    public class UploadEncryptedLinkStatus : StatusMessage
    {
        public UploadEncryptedLinkStatus()
        {

        }

        public UploadEncryptedLinkStatus(string serializedObj)
        {
            Deserialize(serializedObj);
        }

        public override void Deserialize(string obj)
        {
            var con = JsonConvert.DeserializeObject<UploadEncryptedLinkStatus>(obj);
            this.FileName = con.FileName;
            this.Success = con.Success;
            this.Url = con.Url;
            this.ErrorTitle = con.ErrorTitle;
            this.ErrorMessage = con.ErrorMessage;
        }
    }

    /// <summary>
    /// Progress report for one file. Progress is a double and TotalBytes an unsigned 64-bit count;
    /// the code applies no range to either, so their scale is whatever the sender uses.
    /// </summary>
    public class UploadProgress : Message
    {
        [JsonProperty("fileName")]
        public string FileName;

        [JsonProperty("progress")]
        public double Progress;

        [JsonProperty("totalBytes")]
        public ulong TotalBytes;

        [JsonProperty("url")]
        public string Url;


        public UploadProgress()
        {

        }

        public UploadProgress(string serializedObj)
        {
            Deserialize(serializedObj);
        }

        public override void Deserialize(string obj)
        {
            var con = JsonConvert.DeserializeObject<UploadProgress>(obj);
            this.FileName = con.FileName;
            this.Progress = con.Progress;
            this.TotalBytes = con.TotalBytes;
            this.Url = con.Url;
        }

    }

    /// <summary>
    /// Carries a single fileName key, the same key the other per-file messages use.
    /// </summary>
    public class CancelRequest : Message
    {
        [JsonProperty("fileName")]
        public string FileName;

        public CancelRequest()
        {

        }

        public CancelRequest(string serializedObj)
        {
            Deserialize(serializedObj);
        }

        public override void Deserialize(string obj)
        {
            var con = JsonConvert.DeserializeObject<CancelRequest>(obj);
            this.FileName = con.FileName;
        }
    }


    /// <summary>
    /// Carries the options for one link: file name, expiration in days, download limit, password
    /// and a tracking flag. It has only the implicit parameterless constructor, so reading JSON
    /// into it takes a call to Deserialize on an existing instance.
    /// </summary>
    public class CreateEncryptedLinkRequest : Message
    {
        [JsonProperty("fileName")]
        public string FileName;

        [JsonProperty("expirationDays")]
        public uint ExpirationDays;

        [JsonProperty("downloadLimit")]
        public uint DownloadLimit;

        /// <summary>
        /// Serialize writes the password as plain text in the JSON, like any other string field.
        /// </summary>
        [JsonProperty("password")]
        public string Password;

        [JsonProperty("isDetailedTracking")]
        public bool IsDetailedTracking;


        public override void Deserialize(string obj)
        {
            var con = JsonConvert.DeserializeObject<CreateEncryptedLinkRequest>(obj);
            this.FileName = con.FileName;
            this.ExpirationDays = con.ExpirationDays;
            this.DownloadLimit = con.DownloadLimit;
            this.Password = con.Password;
            this.IsDetailedTracking = con.IsDetailedTracking;
        }
    }

    public class CreateEncryptedLinkResponse : StatusMessage
    {
        public CreateEncryptedLinkResponse()
        {

        }

        public CreateEncryptedLinkResponse(string serializedObj)
        {
            Deserialize(serializedObj);
        }

        public override void Deserialize(string obj)
        {
            var con = JsonConvert.DeserializeObject<CreateEncryptedLinkResponse>(obj);
            this.FileName = con.FileName;
            this.Success = con.Success;
            this.Url = con.Url;
            this.ErrorTitle = con.ErrorTitle;
            this.ErrorMessage = con.ErrorMessage;
        }
    }

    public class PrepareSaveAttachmentsResponse : Message
    {
        [JsonProperty("tempPath")]
        public string TempPath; //where to save attachments to

        public PrepareSaveAttachmentsResponse()
        {

        }

        public PrepareSaveAttachmentsResponse(string serializedObj)
        {
            Deserialize(serializedObj);
        }

        public override void Deserialize(string obj)
        {
            var con = JsonConvert.DeserializeObject<PrepareSaveAttachmentsResponse>(obj);
            this.TempPath = con.TempPath;
        }

    }


    /// <summary>
    /// TempPaths may hold any number of paths, including none.
    /// </summary>
    public class SaveAttachmentsRequest : Message
    {
        [JsonProperty("tempPaths")]
        public string[] TempPaths; //the attachments' temporary paths

        public SaveAttachmentsRequest()
        {

        }

        public SaveAttachmentsRequest(string serializedObj)
        {
            Deserialize(serializedObj);
        }

        public override void Deserialize(string obj)
        {
            var con = JsonConvert.DeserializeObject<SaveAttachmentsRequest>(obj);
            // Clone gives this object its own array, separate from the parsed instance. The JSON
            // must contain a tempPaths array, since that value is cloned directly.
            this.TempPaths = (string[])con.TempPaths.Clone();
        }

    }

    /// <summary>
    /// Carries a single string under the info key.
    /// </summary>
    public class VersionInfo : Message
    {
        [JsonProperty("info")]
        public string Info;

        public VersionInfo()
        {

        }
        public VersionInfo(string serializedObj)
        {
            Deserialize(serializedObj);
        }

        public override void Deserialize(string obj)
        {
            var con = JsonConvert.DeserializeObject<VersionInfo>(obj);
            this.Info = con.Info;
        }
    }
}
