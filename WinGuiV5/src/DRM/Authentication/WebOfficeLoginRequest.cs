/*
 * Data contract for a login request that serializes RmsUserName, EncryptedRmsPassword and
 * EncryptionSalt in that fixed member order.
 */
using System.Runtime.Serialization;
using WinGuiV5;

namespace WinGuiV5.DRM.Authentication
{
    [DataContract]
    public class WebOfficeLoginRequest
    {
        [DataMember(Order = 1)] public string RmsUserName { get; set; }
        [DataMember(Order = 2)] public string EncryptedRmsPassword { get; set; }

        [DataMember(Order = 3)] public string EncryptionSalt { get; set; }
        /// <summary>
        /// Not a DataMember, so it is left out of serialization; its setter is private.
        /// </summary>
        public byte[] EncryptionSaltBytes { get; private set; }
    }
}
