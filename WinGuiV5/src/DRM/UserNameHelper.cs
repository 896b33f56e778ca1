/*
 * Resolves a name to show for the current user. It first asks secur32's GetUserNameEx for the
 * display-name format. When that call fails or yields only blank text, it falls back to
 * Environment.UserName.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace WinGuiV5.DRM
{
    public static class UserNameHelper
    {
        static class WinApi
        {
            [DllImportAttribute("secur32.dll", CharSet = CharSet.Auto, SetLastError = true)]
            public static extern int GetUserNameEx(

                    ExtendedNameFormat nameFormat,
                    StringBuilder userName,
                    ref int userNameSize);

            public enum ExtendedNameFormat
            {
                NameUnknown = 0x00,
                NameFullyQualifiedDN = 0x01,
                NameSamCompatible = 0x02,
                NameDisplay = 0x03,
                NameUniqueId = 0x06,
                NameCanonical = 0x07,
                NameUserPrincipal = 0x08,
                NameCanonicalEx = 0x09,
                NameServicePrincipal = 0x0A,
                NameDnsDomain = 0x0C
            }
        }

        private static string GetUserAdDisplayName()
        {
            var sb = new StringBuilder(256);
            var size = sb.Capacity;

            // A display name longer than the 256-character buffer makes the call fail. The method
            // then returns null and the caller uses the account name instead.
            if (WinApi.GetUserNameEx(WinApi.ExtendedNameFormat.NameDisplay, sb, ref size) != 0)
                return sb.ToString();
            else
                return null;
        }

        public static string GetUserDisplayName()
        {
            var name = GetUserAdDisplayName();
            if (!string.IsNullOrWhiteSpace(name))
                return name;
            else
                return Environment.UserName;
        }
    }
}
