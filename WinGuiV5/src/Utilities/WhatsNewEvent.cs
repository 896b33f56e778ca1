/*
 * One what's-new event from the same JSON, holding its version, date, type and campaigns.
 */
using Newtonsoft.Json;
using System;

namespace WinGuiV5.Utilities
{
  public class WhatsNewEvent
  {
    [JsonProperty("Version")]
    public string Version { get; set; }

    [JsonProperty("Date")]
    public string Date { get; set; }

    [JsonProperty("Type")]
    public WhatsNewEventType Type { get; set; }

    [JsonProperty("Campaigns")]
    public WhatsNewCampaign[] Campaigns { get; set; }
  }
}
