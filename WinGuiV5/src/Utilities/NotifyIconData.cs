using System;
using System.Text;

namespace WinGuiV5.Utilities
{
	/// <summary>
	/// One 1640-byte block of the TrayNotify IconStreams value (see NotifyTraySettings): the
	/// program path (528 bytes, UTF-16, ROT13 as Windows stores it) followed by the display mode.
	/// </summary>
	public class NotifyIconData
	{
		private const int NameLength = 528;

		public enum Modes
		{
			HideIconAndNotifications = 0,
			OnlyShowNotifications = 1,
			ShowIconAndNotifications = 2
		}

		public NotifyIconData(byte[] blockData)
		{
			BlockData = blockData;
		}

		public byte[] BlockData { get; }

		public string Name => Rot13(Encoding.Unicode.GetString(BlockData, 0, NameLength).TrimEnd('\0'));

		public Modes Mode
		{
			get => (Modes)BitConverter.ToInt32(BlockData, NameLength);
			set => Array.Copy(BitConverter.GetBytes((int)value), 0, BlockData, NameLength, 4);
		}

		private static string Rot13(string text)
		{
			var chars = text.ToCharArray();
			for (var i = 0; i < chars.Length; i++)
			{
				var c = chars[i];
				if (c >= 'a' && c <= 'z') chars[i] = (char)('a' + (c - 'a' + 13) % 26);
				else if (c >= 'A' && c <= 'Z') chars[i] = (char)('A' + (c - 'A' + 13) % 26);
			}

			return new string(chars);
		}
	}

	internal static class ArrayExtensions
	{
		public static T[] SubArray<T>(this T[] data, int index, int length)
		{
			var result = new T[length];
			Array.Copy(data, index, result, 0, length);
			return result;
		}
	}
}
