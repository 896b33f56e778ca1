/*
 * Message types exchanged with the shell as JSON. LiveLinkForFsPath carries a link's settings for
 * a file system path and serializes through the base class. It rebuilds itself either through the
 * constructor that takes a JSON string or by calling Deserialize, which parses a temporary
 * instance and copies every property across. IsLockedRequest and IsLockedResponse are plain JSON
 * shapes with camel-case names for asking whether a file is locked and by whom.
 */
using System;

namespace WinGuiV5.ShellCommunicator
{
    using Newtonsoft.Json;

    public class LiveLinkForFsPath  : MessageRequest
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

        public string DatabaseId { get; set; }

        /// <summary>
        /// The parameterless constructor lets JsonConvert build the temporary instance in
        /// Deserialize without going through the string constructor.
        /// </summary>
        public LiveLinkForFsPath() { }

        // ReSharper disable once InconsistentNaming
        public LiveLinkForFsPath(string serializedObj)
        {
            // Deserialize is sealed, so this call from the constructor cannot reach a subclass
            // override before the subclass is built.
            Deserialize(serializedObj);
        }

        public sealed override void Deserialize(string obj)
        {
            // Parses into a fresh instance and then copies; JSON that is the literal null gives a
            // null obj2, and the copy below throws.
            var obj2 = JsonConvert.DeserializeObject<LiveLinkForFsPath>(obj);
            
            FsPath                         = obj2.FsPath;
            IsDirectory                    = obj2.IsDirectory;
            Url                            = obj2.Url;
            CreationDate                   = obj2.CreationDate;
            CanModify                      = obj2.CanModify;
            IsExpirationDateSet            = obj2.IsExpirationDateSet;
            ExpirationDate                 = obj2.ExpirationDate;
            OpenCount                      = obj2.OpenCount;
            IsOpenLimitSet                 = obj2.IsOpenLimitSet;
            OpenLimit                      = obj2.OpenLimit;
            IsPasswordProtected            = obj2.IsPasswordProtected;
            IsAccessLogsChecked            = obj2.IsAccessLogsChecked;
            IsLinkEmailVerificationChecked = obj2.IsLinkEmailVerificationChecked;
            IsDownloadProtected            = obj2.IsDownloadProtected;
            IsEmailNotification            = obj2.IsEmailNotification;
            // DatabaseId is copied as well, so it takes the deserialized value.
            IsPageviewTracking             = obj2.IsPageviewTracking;
            DatabaseId                     = obj2.DatabaseId;
        }
    }

    // ReSharper disable once InconsistentNaming
    public class IsLockedRequest
    {
        /// <summary>
        /// JsonProperty fixes the camel-case wire names independently of the C# property names.
        /// </summary>
        [JsonProperty("filePath")]
        public string FilePath { get; set; }
    }
    
    // ReSharper disable once InconsistentNaming
    public class IsLockedResponse
    {
        [JsonProperty("request")]
        public IsLockedRequest Request { get; set; }

        [JsonProperty("isLocked")]
        public bool IsLocked { get; set; }
        
        [JsonProperty("isLockedByMe")]
        public bool IsLockedByMe { get; set; }
        
        /// <summary>
        /// Non-nullable, so a missing lockedUntil deserializes as DateTime.MinValue.
        /// </summary>
        [JsonProperty("lockedUntil")]
        public DateTime LockedUntil { get; set; }
        
        [JsonProperty("lockedBy")]
        public string LockedBy { get; set; }
    }
}
