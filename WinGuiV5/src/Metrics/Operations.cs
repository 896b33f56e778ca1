/*
 * Holds operation metrics that describe their fields with JSON attributes and log through
 * MetricBase2.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace WinGuiV5.Metrics
{
    public class Operations
    {
        public static class Types
        {
            /// <summary>
            /// Logged under the event name Delete. Each JsonProperty name becomes a key, and
            /// StringEnumConverter writes both enums as member names that Log then lowercases, so a
            /// Source of ContextMenu is sent as contextmenu.
            /// </summary>
            public class Delete : MetricBase2
            {
                [JsonProperty("delete_permanently")]
                public bool DeletePermanently { get; set; }

                [JsonProperty("source"), JsonConverter(typeof(StringEnumConverter))]
                public Source Source { get; set; }

                [JsonProperty("files")]
                public long Files { get; set; }

                [JsonProperty("folders")]
                public long Folders { get; set; }

                [JsonProperty("time")]
                public long Time { get; set; }

                [JsonProperty("result"), JsonConverter(typeof(StringEnumConverter))]
                public Result Result { get; set; }
            }
        }
    }
}
