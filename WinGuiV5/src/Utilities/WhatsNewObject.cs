/*
 * Root object of the what's-new JSON, holding the event array.
 */
namespace WinGuiV5.Utilities
{
  public class WhatsNewObject
  {
    [Newtonsoft.Json.JsonProperty("WhatsNewEvents")]
    public WhatsNewEvent[] WhatsNewEvents { get; set; }
  }
}
