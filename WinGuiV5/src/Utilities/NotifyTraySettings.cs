/*
 * Reads the current user's tray notification registry value as raw bytes, splits it into a fixed
 * header and fixed-size icon blocks, lets callers change icon modes, and writes the blocks back.
 * GetCurrent must come first, because Save and Dispose use the key it opens for writing.
 */
using System;
using System.Linq;
using Microsoft.Win32;

namespace WinGuiV5.Utilities
{
	public class NotifyTraySettings : IDisposable
	{
		public const string RegKeyName = @"Software\Classes\Local Settings\Software\Microsoft\Windows\CurrentVersion\TrayNotify";
		public const string RegValueName = "IconStreams";

		public RegistryKey RegKey { get; protected set; }
		public byte[] Header { get; protected set; }
		public NotifyIconData[] Items { get; protected set; }

		NotifyTraySettings()
		{
		}

		public static NotifyTraySettings GetCurrent()
		{
			var regKey = Registry.CurrentUser.OpenSubKey(RegKeyName, true);
			if (regKey == null)
				return null;
			var rawData = (byte[])regKey.GetValue(RegValueName);
			if (rawData == null)
				return null;

			var note = new NotifyTraySettings
			{
				RegKey = regKey,
				Header = rawData.Take(20).ToArray()
			};
			// Everything after the 20-byte header is cut into 1640-byte blocks, so a 3300-byte
			// value gives (3300 - 20) / 1640 = 2 items; bytes past the last whole block are kept
			// neither in Items nor by Save.
			int count = (rawData.Length - 20) / 1640;
			note.Items = new NotifyIconData[count];
			for (int i = 0; i < count; i++)
				note.Items[i] = new NotifyIconData(rawData.SubArray(20 + i * 1640, 1640));

			return note;
		}

		public static bool QuickProgramSet(string programSubString, NotifyIconData.Modes newMode = NotifyIconData.Modes.ShowIconAndNotifications)
		{
			try
			{
				var currentSettings = GetCurrent();
				if (currentSettings == null)
					return false;

				// Matching is a case-insensitive substring test, so every item whose name contains
				// the text is changed, and all of them are written back by one Save.
				var candidates = currentSettings.Items.Where(x => x.Name.ToLower().Contains(programSubString.ToLower())).ToArray();
				if (candidates.Length == 0)
					return false;

				foreach (var currentResult in candidates)
					currentResult.Mode = newMode;
				currentSettings.Save();
			}
			catch
			{
				return false;
			}
			return true;
		}

		public void Save()
		{
			var binaryData = Enumerable.SelectMany(new[] { Header, Items.SelectMany(x => x.BlockData) }, x => x).ToArray();
			RegKey.SetValue(RegValueName, binaryData);
		}

		public void Dispose()
		{
			RegKey.Dispose();
		}
	}
}
