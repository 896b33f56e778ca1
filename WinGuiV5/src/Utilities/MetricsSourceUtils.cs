/*
 * Gets a MetricsSource out of an untyped argument: a boxed MetricsSource is returned as it is, and
 * null or any other value yields the fallback, which is Unknown by default.
 */
namespace WinGuiV5.Utilities
{
    public static class MetricsSourceUtils
    {
        /// <summary>
        /// The metrics text of the source (MetricsHelper.SourceToString).
        /// </summary>
        internal static string SourceToString(this MetricsSource source)
        {
            return MetricsHelper.SourceToString(source);
        }

        public static MetricsSource FromObject(object arg, MetricsSource fallbackSource = MetricsSource.Unknown)
        {
            if (arg is MetricsSource source)
            {
                return source;
            }

            return fallbackSource;
        }
    }
}
