namespace WinGuiV5.Utilities
{
	using System;
	using System.Security.Cryptography;

	/// <summary>
	///   Class for encrypting and decrypting different binary block for secure storage.
	///   Basically a wrapper around DPAPI uses @CurrentUser scope, and a random salt.
	/// </summary>
	public static class ProtectData
	{
		/// <summary>
		/// One shared generator serves every Protect call.
		/// </summary>
		private static readonly RandomNumberGenerator Rng = new RNGCryptoServiceProvider();

		/// <summary>
		///   Encrypts the given block, using DPAPI (@CurrentUser scope).
		///   Prepend the block with a 128bit salt, and it is encrypted as well
		/// </summary>
		/// <param name="data">The block to be encrypted</param>
		/// <returns>The encrypted block</returns>
		public static byte[] Protect(byte[] data)
		{
			// 16 * 8 // 128bit
			var salt = new byte[16];
			Rng.GetBytes(salt);

			// The salt is passed as DPAPI entropy, so Unprotect must supply the same salt. Only
			// the same Windows user can decrypt.
			var result = ProtectedData.Protect(data, salt, DataProtectionScope.CurrentUser);

			// Output layout is the 16 salt bytes as generated, then the DPAPI blob; a 200-byte
			// blob becomes 216 bytes.
			var retVal = new byte[salt.Length + result.Length];
			Array.Copy(salt, retVal, salt.Length);
			Array.Copy(result, 0, retVal, salt.Length, result.Length);

			return retVal;
		}
		/// <summary>
		///   Decrypts the given block. The first 128bit will be the salt.
		///   Uses @CurrentUser scope
		/// </summary>
		/// <param name="data">The block to be decrypted</param>
		/// <returns>The decrypted block</returns>
		public static byte[] Unprotect(byte[] data)
		{
			// 16 * 8 // 128bit
			var salt = new byte[16];
			// The salt is read back from the prefix Protect wrote. Input shorter than 16 bytes
			// throws here.
			Array.Copy(data, salt, salt.Length);

			var protect = new byte[data.Length - salt.Length];
			Array.Copy(data, salt.Length, protect, 0, protect.Length);

			return ProtectedData.Unprotect(protect, salt, DataProtectionScope.CurrentUser);
		}
	}
}
