/*
 * Wraps a COM internet security manager, created from a fixed CLSID, to add, remove and list URL
 * patterns in security zones. SetTrust records in ChangesToNotify whether any mapping call has
 * succeeded. NotifyIfChanged then sends a single INTERNET_OPTION_SETTINGS_CHANGED through
 * wininet's InternetSetOption and resets the flag, so callers can batch several SetTrust calls
 * behind one notification. GetZoneMappings reads a zone's patterns through the returned string
 * enumerator, and Dispose releases the COM object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace WinGuiV5.WebDAV
{
    public class InternetTrustManager : IDisposable
    {
        readonly IInternetSecurityManager ism;

        [DllImport("wininet.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern bool InternetSetOption(IntPtr hInternet, int dwOption, IntPtr lpBuffer, int dwBufferLength);

        public bool ChangesToNotify { get; protected set; }

        public InternetTrustManager()
        {
            // The "as" cast yields null if the created object lacks the interface. Dispose checks
            // for null, but the other members use ism directly.
            ism = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("7b8a2d94-0ac9-11d1-896c-00c04fb6bfc4"))) as IInternetSecurityManager;
        }

        public void Dispose()
        {
            if (ism != null)
                Marshal.ReleaseComObject(ism);
        }

        public bool SetTrust(UrlZone zone, string url, bool isTrusted)
        {
            // An HRESULT of 0 (S_OK) counts as success. isTrusted picks between adding the pattern
            // and removing it from the zone.
            var ret = ism.SetZoneMapping(zone, url, isTrusted ? SzmFlags.Create : SzmFlags.Delete) == 0;
            // The OR keeps the flag set once any call has succeeded, until NotifyIfChanged clears
            // it.
            ChangesToNotify |= ret;
            return ret;
        }

        public static void NotifyChanges()
        {
            // A null handle with no buffer sends a process-wide notice that internet settings have
            // changed.
            InternetSetOption(IntPtr.Zero, INTERNET_OPTION_SETTINGS_CHANGED, IntPtr.Zero, 0);
        }

        public void NotifyIfChanged()
        {
            if (ChangesToNotify)
                NotifyChanges();
            // Cleared even when nothing was sent, so every call leaves the flag false.
            ChangesToNotify = false;
        }

        public string[] GetZoneMappings(UrlZone zone)
        {
            var mappings = new List<string>();
            UCOMIEnumString enumMapppings;
            // A failing HRESULT returns null rather than an empty array.
            if (ism.GetZoneMappings(zone, out enumMapppings, 0) != 0)
                return null;

            {
                var res = new string[1];
                int fetched = 0;
                int hres;
                do
                {
                    // Asks for one string per call. The loop ends when nothing was fetched or when
                    // Next returns 1 (S_FALSE, fewer items than requested).
                    hres = enumMapppings.Next(res.Length, res, out fetched);
                    for (int i = 0; i < fetched; i++)
                        mappings.Add(res[i]);
                } while (fetched != 0 && hres != 1);
            }
            return mappings.ToArray();
        }

        /// <summary>
        /// These values are passed unchanged as the native zone index.
        /// </summary>
        public enum UrlZone
        {
            Invalid = -1,
            LocalMachine = 0,
            Intranet = 1,
            Trusted = 2,
            Internet = 3,
            Untrusted = 4
        }

        /// <summary>
        /// Create is 0 and Delete is 1, passed as the native mapping flag.
        /// </summary>
        enum SzmFlags
        {
            Create,
            Delete
        }

        /// <summary>
        /// Methods must stay in the native vtable order because COM calls them by slot, even though
        /// only SetZoneMapping and GetZoneMappings are used here. PreserveSig returns HRESULTs as
        /// int instead of throwing.
        /// </summary>
        [ComImport, Guid("79EAC9EE-BAF9-11CE-8C82-00AA004BA90B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        interface IInternetSecurityManager
        {
            [return: MarshalAs(UnmanagedType.I4)]
            [PreserveSig]
            int SetSecuritySite([In] IntPtr pSite);

            [return: MarshalAs(UnmanagedType.I4)]
            [PreserveSig]
            int GetSecuritySite([Out] IntPtr pSite);

            [return: MarshalAs(UnmanagedType.I4)]
            [PreserveSig]
            int MapUrlToZone(
                [In, MarshalAs(UnmanagedType.LPWStr)] string pwszUrl,
                ref UInt32 pdwZone,
                UInt32 dwFlags);

            [return: MarshalAs(UnmanagedType.I4)]
            [PreserveSig]
            int GetSecurityId(
                [MarshalAs(UnmanagedType.LPWStr)] string pwszUrl,
                [MarshalAs(UnmanagedType.LPArray)]
                byte[] pbSecurityId, ref UInt32 pcbSecurityId, UInt32 dwReserved);

            [return: MarshalAs(UnmanagedType.I4)]
            [PreserveSig]
            int ProcessUrlAction(
                [In, MarshalAs(UnmanagedType.LPWStr)] string pwszUrl,
                UInt32 dwAction, out byte pPolicy, UInt32 cbPolicy, byte pContext, UInt32 cbContext, UInt32 dwFlags, UInt32 dwReserved);

            [return: MarshalAs(UnmanagedType.I4)]
            [PreserveSig]
            int QueryCustomPolicy(
                [In, MarshalAs(UnmanagedType.LPWStr)] string pwszUrl,
                ref Guid guidKey,
                ref byte ppPolicy,
                ref UInt32 pcbPolicy,
                ref byte pContext, UInt32 cbContext, UInt32 dwReserved);

            [return: MarshalAs(UnmanagedType.I4)]
            [PreserveSig]
            int SetZoneMapping(
                UrlZone dwZone,
                [In, MarshalAs(UnmanagedType.LPWStr)] string lpszPattern,
                SzmFlags dwFlags);

            [return: MarshalAs(UnmanagedType.I4)]
            [PreserveSig]
            int GetZoneMappings(UrlZone dwZone, out UCOMIEnumString ppenumString, UInt32 dwFlags);
        }

        private const Int32 INTERNET_OPTION_SETTINGS_CHANGED = 39;

    }
}
