/*
 * Reads a bundled JSON resource of release announcements into a small object tree: a root holding
 * an array of events, each with version, date, type and campaigns that carry display text, an
 * image, a link and custom button fields. Callers get either the whole parsed tree or just the
 * version and date of the first event. A test-only method writes a tree back out as JSON. The
 * resource is parsed again on every call, with nothing cached.
 */
using System;
using System.Windows;
using System.Linq;

using Newtonsoft.Json;
using System.IO;
using System.Reflection;

using WinGuiV5.Properties;
using WinGuiV5.Utilities;

namespace WinGuiV5
{
    public static class GenericWhatsNewHelper
    {
        public static WhatsNewObject GetWhatsNewConfig()
        {
            var str = FileResources.GenericWhatsNewObject;
            return JsonConvert.DeserializeObject<WhatsNewObject>(str);
        }

        /// <summary>
        /// The first array entry is taken as the latest, so the resource must list events newest
        /// first. A parse error, a null root from empty JSON, or a missing or empty array all
        /// return null instead of throwing.
        /// </summary>
        internal static Tuple<string, string> GetLatestWhatsNewVersionAndDateString()
        {
            try
            {
                var str = FileResources.GenericWhatsNewObject;
                var obj = JsonConvert.DeserializeObject<WhatsNewObject>(str);
                if (obj.WhatsNewEvents != null && obj.WhatsNewEvents.Any())
                {
                    return new Tuple<string, string>(obj.WhatsNewEvents.First().Version, obj.WhatsNewEvents.First().Date);
                }
            }
            catch
            {
            }

            return null;
        }

        [Obsolete("Test only")]
        public static void TestSaveWhatsNewConfig(WhatsNewObject objToSave)
        {
            var str = JsonConvert.SerializeObject(objToSave);
            // The JSON goes into the directory of the executing assembly and replaces any file of
            // that name already there.
            File.WriteAllText(MyPath.Combine(true, MyPath.GetDirectoryName(Assembly.GetExecutingAssembly().Location, true), "probaWN.txt"), str);
        }
    }

    public class WhatsNewObject
    {
        [JsonProperty("WhatsNewEvents")]
        public WhatsNewEvent[] WhatsNewEvents { get; set; }
    }
    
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
