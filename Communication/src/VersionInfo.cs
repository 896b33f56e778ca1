using Newtonsoft.Json;

namespace Communication
{
    /// <summary>
    /// Represents the state of the version of the server compared to the client on startup
    /// </summary>
    public class VersionInfo : MessageRequestBase
    {
        /// <summary>
        /// "Unsupported", "Deprecated", or "Uptodate"
        /// </summary>
        [JsonProperty("info")] public string Info;

        public VersionInfo()
        {
        }

        public VersionInfo(string serializedObj)
        {
            Deserialize(serializedObj);
        }

        public sealed override void Deserialize(string obj)
        {
            var u = JsonConvert.DeserializeObject<VersionInfo>(obj);
            Info = u.Info;
        }

        /// <summary>
        /// Compared lowercased, so any casing from the server matches. A null Info, as when the key
        /// is absent, throws NullReferenceException; any other string makes all three checks false.
        /// </summary>
        public bool IsUnsupported()
        {
            return Info.ToLower() == "unsupported";
        }

        public bool IsDeprecated()
        {
            return Info.ToLower() == "deprecated";
        }

        public bool IsUpToDate()
        {
            return Info.ToLower() == "uptodate";
        }
    }
}
