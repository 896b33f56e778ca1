using System;
using System.Runtime.InteropServices;
using System.Text;
using WinGuiV5.DRM.Entities;

namespace WinGuiV5.DRM.Helpers
{
    /// <summary>
    /// The user's Office sign-in kept as a generic credential in the Windows Credential Manager
    /// (advapi32 CredWriteW/CredReadW/CredDeleteW), where Office looks it up for RMS.
    /// </summary>
    public static class CredentialManager
    {
        private const int CRED_TYPE_GENERIC = 1;
        private const int CRED_PERSIST_LOCAL_MACHINE = 2;
        private const int ERROR_NOT_FOUND = 1168;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct CREDENTIAL
        {
            public int Flags;
            public int Type;
            public string TargetName;
            public string Comment;
            public System.Runtime.InteropServices.ComTypes.FILETIME LastWritten;
            public int CredentialBlobSize;
            public IntPtr CredentialBlob;
            public int Persist;
            public int AttributeCount;
            public IntPtr Attributes;
            public string TargetAlias;
            public string UserName;
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool CredWriteW(ref CREDENTIAL credential, int flags);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool CredReadW(string target, int type, int flags, out IntPtr credential);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool CredDeleteW(string target, int type, int flags);

        [DllImport("advapi32.dll")]
        private static extern void CredFree(IntPtr buffer);

        /// <summary>
        /// The credential target Office of the given version reads the sign-in of email from.
        /// </summary>
        private static string TargetName(string email, OfficeType officeType)
        {
            switch (officeType)
            {
                case OfficeType.Office2013:
                    return "MicrosoftOffice15_Data:orgid:" + email;
                default:
                    throw new ArgumentOutOfRangeException(nameof(officeType), officeType, null);
            }
        }

        public static void AddOfficeCredential(string email, string password, OfficeType officeType)
        {
            var blob = Encoding.Unicode.GetBytes(password ?? string.Empty);
            var blobPtr = Marshal.AllocHGlobal(Math.Max(blob.Length, 1));
            try
            {
                Marshal.Copy(blob, 0, blobPtr, blob.Length);
                var credential = new CREDENTIAL
                {
                    Type = CRED_TYPE_GENERIC,
                    TargetName = TargetName(email, officeType),
                    CredentialBlobSize = blob.Length,
                    CredentialBlob = blobPtr,
                    Persist = CRED_PERSIST_LOCAL_MACHINE,
                    UserName = email,
                };
                if (!CredWriteW(ref credential, 0))
                {
                    throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
                }
            }
            finally
            {
                Marshal.FreeHGlobal(blobPtr);
            }
        }

        /// <summary>
        /// Removes the credential; one that is not there is no error.
        /// </summary>
        public static void DeleteOfficeCredential(string email, OfficeType officeType)
        {
            if (!CredDeleteW(TargetName(email, officeType), CRED_TYPE_GENERIC, 0))
            {
                var error = Marshal.GetLastWin32Error();
                if (error != ERROR_NOT_FOUND)
                {
                    throw new System.ComponentModel.Win32Exception(error);
                }
            }
        }

        /// <summary>
        /// True when the credential of email is stored.
        /// </summary>
        public static bool CheckOfficeCredential(string email, OfficeType officeType)
        {
            if (!CredReadW(TargetName(email, officeType), CRED_TYPE_GENERIC, 0, out var credential))
            {
                var error = Marshal.GetLastWin32Error();
                if (error != ERROR_NOT_FOUND)
                {
                    throw new System.ComponentModel.Win32Exception(error);
                }
                return false;
            }

            CredFree(credential);
            return true;
        }
    }
}
