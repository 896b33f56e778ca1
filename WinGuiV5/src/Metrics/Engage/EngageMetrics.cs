/*
 * Defines the JSON shapes of cloud-browser analytics events about rooms and their members,
 * serialized with Newtonsoft.Json under the keys the attributes give. Enum properties are written
 * as strings through StringEnumConverter. Every string identifier starts as "unset", so an event
 * whose caller never fills it still sends a value.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace WinGuiV5.Metrics.Engage;

public class EngageMetrics
{
    public static class Types
    {

        /// <summary>
        /// StringEnumConverter honours EnumMember, so the Variant properties below are written as
        /// these lowercase strings. Unset becomes "unset", matching the string defaults.
        /// </summary>
        public enum Variant
        {
            [EnumMember(Value = "unset")]
            Unset,
            [EnumMember(Value = "members")]
            Members,
            [EnumMember(Value = "invite")]
            Invite,
        }

        public class CloudBrowser_NavigateToRoomInEngage : MetricBase2
        {

            [JsonProperty("source")]
            [JsonConverter(typeof(StringEnumConverter))]
            public Source Source { get; set; }

            [JsonProperty("container_id")]
            public string ContainerId { get; set; } = "unset";

            /// <summary>
            /// This key is camelCase "fileId", unlike the snake_case container_id beside it, so
            /// this exact spelling is what the JSON carries.
            /// </summary>
            [JsonProperty("fileId")]
            public string FileId { get; set; } = "unset";
        }

        public class CloudBrowser_OpenEngageRooms : MetricBase2
        {
            [JsonProperty("container_id")]
            public string ContainerId { get; set; } = "unset";
        }

        public class CloudBrowser_EngageMembersModal : MetricBase2
        {
            [JsonProperty("variant")]
            [JsonConverter(typeof(StringEnumConverter))]
            public Variant Variant { get; set; }

            [JsonProperty("container_id")]
            public string ContainerId { get; set; } = "unset";
        }

        public class CloudBrowser_ExpandEngageRoom : MetricBase2
        {
            [JsonProperty("container_id")]
            public string ContainerId { get; set; } = "unset";

            [JsonProperty("fileId")]
            public string FileId { get; set; } = "unset";
        }

        public class CloudBrowser_OpenEngageMembersModalInWeb : MetricBase2
        {
            [JsonProperty("variant")]
            [JsonConverter(typeof(StringEnumConverter))]
            public Variant Variant { get; set; }

            [JsonProperty("container_id")]
            public string ContainerId { get; set; } = "unset";
        }
    }
}
