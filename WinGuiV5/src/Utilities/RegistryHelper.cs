/*
 * Runs callbacks against a registry key named by a full path such as
 * "HKEY_LOCAL_MACHINE\Software\X", and builds existence checks and value reads on top, reporting
 * each result through a replaceable log callback.
 */
using System;
using Microsoft.Win32;

namespace WinGuiV5.Utilities
{
	/// <summary>
	/// Static class containing a bunch of static methods for registry interactions
	/// </summary>
	public static class RegistryHelper
	{
		static Action<string> log = _ => { };
		public static Action<string> Log
		{
			get => log;
			// Assigning null installs a no-op, so log can be called without a null check.
			set => log = value ?? (_ => { });
		}

		
		public static void KeyAction(string keyName, Action<RegistryKey> action, RegistryView regView = RegistryView.Registry64)
		{
			// Splits only at the first backslash, so "HKEY_LOCAL_MACHINE\Software\X" gives the
			// hive name and "Software\X"; a name without a backslash makes the method return
			// without calling action.
			var elements = keyName.Split(new[] { '\\' }, 2);

			if (elements.Length < 2)
				return;

			// Only "HKEY_LOCAL_MACHINE", in any letter case, selects LocalMachine, and every other
			// hive name falls back to CurrentUser. The key is opened read-only, and action is
			// skipped when it does not exist.
			using (var hive = RegistryKey.OpenBaseKey(elements[0].ToUpper() == "HKEY_LOCAL_MACHINE" ? RegistryHive.LocalMachine : RegistryHive.CurrentUser, regView))
			using (var key = hive.OpenSubKey(elements[1]))
				if (key != null)
					action(key);
		}

		public static void KeyWriteAction(string keyName, Action<RegistryKey> action, RegistryView regView = RegistryView.Registry64)
		{
			var elements = keyName.Split(new[] { '\\' }, 2);

			if (elements.Length < 2)
				return;

			// Unlike KeyAction, the subkey is created if missing and opened for writing, so action
			// gets a key.
			using (var hive = RegistryKey.OpenBaseKey(elements[0].ToUpper() == "HKEY_LOCAL_MACHINE" ? RegistryHive.LocalMachine : RegistryHive.CurrentUser, regView))
			using (var key = hive.CreateSubKey(elements[1]))
				action(key);
		}

		public static bool IsKeyExist(string keyName, RegistryView regView = RegistryView.Registry64)
		{
			bool exists = false;
			KeyAction(keyName, key => { exists = key != null; }, regView);
			log($"RegistryHelper.IsKeyExist: {keyName} = {exists}");
			return exists;
		}

		public static object GetValue(string keyName, string valueName, RegistryView regView = RegistryView.Registry64, object nonExistingValue = null)
		{
			// The fallback is returned both when the key is missing and when the value is missing.
			object resultValue = nonExistingValue;
			KeyAction(keyName, key =>
			{
				resultValue = key.GetValue(valueName, nonExistingValue);
			}, regView);
			log($"RegistryHelper.GetValue: {keyName}\\{valueName} = {resultValue ?? "<null>"}");
			return resultValue;
		}

		/// <summary>
		/// Same as GetValue, but this one doesn't throw
		/// </summary>
		public static object GetValueSafe(string keyName, string valueName, RegistryView regView = RegistryView.Registry64, object nonExistingValue = null)
		{
			try
			{
				return RegistryHelper.GetValue(keyName, valueName, regView, nonExistingValue);
			}
			catch
			{
				return nonExistingValue;
			}
		}
	}
}
