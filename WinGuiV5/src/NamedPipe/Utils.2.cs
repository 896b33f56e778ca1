/*
 * Builds a per-user pipe name from a fixed prefix plus the current user name, and separately
 * returns the prefix alone as the legacy name.
 */
namespace WinGuiV5.NamedPipe
{
    using System;

    public static class Utils
    {
        public static string GetPipename()
        {
            var userName = Environment.UserName;

            var pipeName = $"ZenlavoGui2{userName}";

            // The name is cut to at most 255 characters.
            if (pipeName.Length > 255)
            {
                pipeName = pipeName.Substring(0, 255);
            }

            return pipeName;
        }

        public static string GetLegacyPipename()
        {
            return "ZenlavoGui2";
        }
    }
}
