namespace WinGuiV5.Utilities
{
    public static class MetricsSourceUtils
    {
        /// <summary>
        /// Any argument that is not a MetricsSource, including null, gives fallbackSource.
        /// </summary>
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
