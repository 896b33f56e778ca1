/*
 * Loads the per-user startup approval values, one block per value name, and writes back only the
 * blocks whose mode was changed.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using WinGuiV5;

namespace WinGuiV5.Utilities
{
	internal class StartupEnabledSettings
	{
		public const string RegKeyName = @"Software\Microsoft\Windows\CurrentVersion\Explorer\StartupApproved\Run";

		public RegistryKey RegKey { get; protected set; }
		public StartupSettingsWindowsEight[] Items { get; set; }

		StartupEnabledSettings()
		{
		}

		public static StartupEnabledSettings GetCurrent()
		{
			var regKey = Registry.CurrentUser.OpenSubKey(RegKeyName, true);
			if (regKey == null)
				return null;

			var note = new StartupEnabledSettings { RegKey = regKey };
			try
			{
				// The array is sized from ValueCount before the names are read; any exception
				// while reading makes GetCurrent return null.
				var currentResult = new StartupSettingsWindowsEight[regKey.ValueCount];
				note.Items = currentResult;
				int counter = 0;
				foreach (var element in regKey.GetValueNames())
				{
					var block = new StartupSettingsWindowsEight(regKey.GetValue(element) as byte[], element);
					currentResult[counter++] = block;
				}
			}
			catch (Exception)
			{
				return null;
			}

			return note;
		}

		public static bool QuickStartupSet(string programSubString, StartupSettingsWindowsEight.Modes newMode = StartupSettingsWindowsEight.Modes.Enabled)
		{
			var currentSettings = GetCurrent();
			if (currentSettings == null)
				return false;

			var candidates = currentSettings.Items.Where(x => x.Name.ToLower().Contains(programSubString.ToLower())).ToArray();
			if (candidates.Length == 0)
				return false;


			foreach (var currentResult in candidates)
			{
				try
				{
					// Items already in the wanted mode are not written; a failed save is logged
					// and the loop moves on to the next item.
					if (currentResult.Mode == newMode) continue;
					currentResult.Mode = newMode;
					currentSettings.Save(currentResult);
				}
				catch (Exception e)
				{
					App.Current.Logger.LogErrorAsync("QuickStartupSet error", e).FireAndForgetQuietAsync();
				}
			}
			// True means at least one name matched, even if some saves failed.
			return true;
		}

		void Save(StartupSettingsWindowsEight setting)
		{
			// Writes the block array that the item's Mode setter changed in place, under the
			// item's own value name.
			RegKey.SetValue(setting.Name, setting.BlockData);
		}

		public void Dispose()
		{
			RegKey.Dispose();
		}
	}
}
