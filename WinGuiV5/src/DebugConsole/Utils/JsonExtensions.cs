using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WinGuiV5.DebugConsole
{
    public static class JsonExtensions
    {
        /// <summary>
        /// The JSON text re-written indented, one member per line.
        /// </summary>
        public static string ToFormattedJson(this string json)
        {
            return JToken.Parse(json).ToString(Formatting.Indented);
        }
    }
}
