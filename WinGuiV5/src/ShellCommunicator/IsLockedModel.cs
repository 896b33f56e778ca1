/*
 * JSON models for a file lock query: the request names a file path, and the response echoes that
 * request along with two lock flags, the lock's expiry time and who holds it.
 */
using System;
using Newtonsoft.Json;

namespace WinGuiV5.ShellCommunicator
{
    public class IsLockedRequest
    {
        [JsonProperty("filePath")]
        public string FilePath { get; set; }
    }

    public class IsLockedResponse
    {
        [JsonProperty("request")]
        public IsLockedRequest Request { get; set; }

        [JsonProperty("isLocked")]
        public bool IsLocked { get; set; }

        [JsonProperty("isLockedByMe")]
        public bool IsLockedByMe { get; set; }

        [JsonProperty("lockedUntil")]
        public DateTime LockedUntil { get; set; }

        [JsonProperty("lockedBy")]
        public string LockedBy { get; set; }
    }
}
