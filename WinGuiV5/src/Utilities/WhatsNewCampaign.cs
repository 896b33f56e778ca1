/*
 * One campaign entry of the what's-new data, deserialized with Json.NET; the JsonProperty names
 * fix the JSON keys, so renaming a property does not change the expected input.
 */
using Newtonsoft.Json;

namespace WinGuiV5.Utilities
{
  public class WhatsNewCampaign
  {
    [JsonProperty("Title")]
    public string Title { get; set; }

    [JsonProperty("Description")]
    public string Description { get; set; }

    [JsonProperty("ImageUri")]
    public string ImageUri { get; set; }

    [JsonProperty("LinkUrl")]
    public string LinkUrl { get; set; }

    [JsonProperty("LinkText")]
    public string LinkText { get; set; }

    [JsonProperty("CustomButtonCode")]
    public string CustomButtonCode { get; set; }

    [JsonProperty("CustomButtonText")]
    public string CustomButtonText { get; set; }
  }
}
