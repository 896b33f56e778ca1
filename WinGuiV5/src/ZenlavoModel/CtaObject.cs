/*
 * Carries a person's first name, last name, email and promotion id, which Newtonsoft.Json
 * serializes under the same camelCase keys.
 */
using Newtonsoft.Json;

namespace WinGuiV5.ZenlavoModel
{
    public class CtaObject
    {
        [JsonProperty("firstName")]
        public string firstName { get; set; }

        [JsonProperty("lastName")]
        public string lastName { get; set; }

        [JsonProperty("email")]
        public string email { get; set; }

        [JsonProperty("promotionId")]
        public string promotionId { get; set; }
    }
}
