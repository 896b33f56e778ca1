using System.Management;

namespace WinGuiV5.Utilities
{
	// Used for the secret storage; data stored, when user requests it
	public class SecureStoreData
	{
		/// <summary>
		/// Public mutable fields; the class itself adds no protection to the secret.
		/// </summary>
		public string UserEmail;
		public byte[] LoginSecret;
	}
}
