/*
 * Builds the per-user pipe name, a fixed prefix plus the user name cut to 255 characters, and the
 * bare legacy name.
 */
using System;

namespace WinGuiV5.NamedPipe
{
    public static class Utils
    {
        public static string GetPipename()
        {
            var name = "ZenlavoGui2" + Environment.UserName;
            return name.Length > 255 ? name.Substring(0, 255) : name;
        }
        public static string GetLegacyPipename()
        {
            return "ZenlavoGui2";
        }
    }
}
