namespace WinGuiV5.Utilities
{
	using System;
	using System.Runtime.InteropServices;
	using System.Security;
	using System.Text;

	/// <summary>
	///   Extension class, adding extension functions to the secureString type
	/// </summary>
	internal static class SecureStringer
	{
		/// <summary>
		///   Converts the given secure string to byte array (internally allocated)
		/// </summary>
		/// <param name="secure">The securestring to be converted.</param>
		/// <param name="encodingFormat">The encoding to be used during the conversion</param>
		/// <returns>A reference to the converted byte array</returns>
		internal static byte[] ToByteArray(this SecureString secure, Encoding encodingFormat = null)
		{
			if (secure == null)
				throw new ArgumentNullException(nameof(secure));
			if (encodingFormat == null)
				encodingFormat = Encoding.UTF8; // Tresor uses this

			// Sized from the SecureString length, counted in UTF-16 chars.
			var charArray = new char[secure.Length];
			var iPtr = IntPtr.Zero;

			try
			{
				// Copies the secret to unmanaged memory. The finally block zeroes and frees it
				// even when the copy fails.
				iPtr = Marshal.SecureStringToCoTaskMemUnicode(secure);
				Marshal.Copy(iPtr, charArray, 0, secure.Length);
			}
			finally
			{
				Marshal.ZeroFreeCoTaskMemUnicode(iPtr);
			}

			// The encoded bytes are returned as they are; clearing them is up to the caller.
			var retVal = encodingFormat.GetBytes(charArray);

			//Zero the reference to refresh the memory, to not leave the data in the memory
			for (var i = 0; i < charArray.Length; ++i)
				charArray[i] = '\0';

			return retVal;
		}

		/// <summary>
		///   Converts the given byte array to securestring. (Marks the new securestring readonly as well)
		/// </summary>
		/// <param name="bytes">The byte array to be converted</param>
		/// <param name="encodingFormat">The encoding to be used during the conversion</param>
		/// <returns>The converted byte array</returns>
		internal static SecureString ToSecureString(this byte[] bytes, Encoding encodingFormat = null)
		{
			// With the default UTF8, invalid byte sequences decode to replacement characters
			// instead of throwing.
			if (encodingFormat == null)
				encodingFormat = Encoding.UTF8; // Tresor uses this

			var charArray = encodingFormat.GetChars(bytes);

			var secure = new SecureString();

			foreach (var item in charArray)
				secure.AppendChar(item);

			// Marking the securestring as read-only for security reasons
			secure.MakeReadOnly();

			return secure;
		}
	}
}
