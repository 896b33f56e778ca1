/*
 * Registers and removes a COM shell extension for the current user. Registration runs regsvr32
 * silently on a list of candidate DLLs. InstallShellServer first skips that work when the per-user
 * InprocServer32 entry already names a file matching a candidate and the CLSID is listed under
 * Shell Extensions\Approved. Removal can go through regsvr32 /u, or work directly on
 * HKEY_CURRENT_USER. TryUninstallShellServer deletes fixed CLSID, context-menu handler and
 * Approved entries and the extension DLLs in the default folder. The two RemoveMightEarlier
 * methods scan Approved values and CLSID keys for data containing fixed name fragments.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.ShellReg
{
    public class ShellRegister
    {
        /// <summary>
        /// Runs regsvr32 over dllPaths as alternatives, not as a batch: the first DLL whose run
        /// exits with code 0 ends all work, and later DLLs are not run. Failures are only logged,
        /// so the caller gets no result. Example with A and B from the system directory: A exits
        /// with 5 and is logged, B exits with 0, and the bare regsvr32 name is never tried. If
        /// every DLL fails, the whole list runs again from the second location.
        /// </summary>
        private void callRegsvrExe(string[] dllPaths, bool isUnregister)
        {
            // The first entry is the full system directory path. The empty entry leaves
            // regsvr32.exe to Process.Start's normal search, and it is only reached when the first
            // pass ends with no success.
            foreach (var regSvrPath in new string[] { Environment.SystemDirectory + "\\", "" })
            {
                try
                {
                    var isCorrectInstalled = false;

                    foreach (var dll in dllPaths)
                    {
                        // /s suppresses regsvr32's message boxes and /u switches it to
                        // unregistering. The DLL path is quoted so a path with spaces stays one
                        // argument.
                        string arguments = string.Format(" /s " + (isUnregister ? "/u " : "") + "\"{0}\"", dll);
                        var exe = Process.Start(regSvrPath + "regsvr32.exe", arguments);
                        if (exe == null)
                        {
                            Logger.LogException("ShellExtension: Failed to start regsvr32 process");
                        }
                        else
                        {
                            // Blocks the calling thread until regsvr32 exits, so runs never
                            // overlap and the exit code is available.
                            exe.WaitForExit();
                            // Cast to uint so exit codes with the high bit set are logged as large
                            // positive numbers rather than negative ones.
                            var errcode = (uint)exe.ExitCode;
                            if (errcode == 0)
                            {
                                isCorrectInstalled = true;
                                break;

                            }
                            Logger.LogException(string.Format("ShellExtension: regsvr32 returned {0}, FAILURE", errcode));
                        }                        
                    }
                    if (isCorrectInstalled)
                    {
                        break;
                    }
                }
                catch (Exception e)
                {
                    // An exception, for example when regsvr32 cannot be started from this
                    // location, abandons the rest of the list for this location and moves on to
                    // the next one.
                    Logger.LogException("ShellExtension: Failed to run regsvr32", e);
                }
            }
        }


        /// <summary>
        /// With isUnregister false, the regsvr32 run is skipped when the extension already looks
        /// installed for this user. With isUnregister true, regsvr32 /u always runs on the list.
        /// </summary>
        public void InstallShellServer(string[] dllPaths, bool isUnregister)
        {
            if (!isUnregister)
            {
                // A null value name reads the key's default value. The result is null when the key
                // is missing or the value is not a string.
                string registeredDllPath = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Classes\CLSID\{822B4859-CCDD-476C-ABDF-7F7A894A3CB7}\InprocServer32", null, null) as string;

                // Only file names are compared, so a registered DLL with the same name in another
                // folder still counts as installed.
                if (registeredDllPath != null && dllPaths.Any(x => MyPath.GetFileName(registeredDllPath, true) == MyPath.GetFileName(x, true)))
                {
                    // The view follows the operating system's bitness, so a 32-bit process on
                    // 64-bit Windows still reads the 64-bit view. The key is opened read-only; if
                    // it is missing, approved is null and registration goes ahead.
                    using (RegistryKey approved = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Shell Extensions\Approved", false))
                    {
                        if (approved != null)
                        {
                            if (approved.GetValueNames().Any(x => x == "{822B4859-CCDD-476C-ABDF-7F7A894A3CB7}"))
                            {
                                return;
                            }
                        }
                    }

                }
            }
            // Reached for every unregister request and for any register request where the checks
            // above did not all pass.
            callRegsvrExe(dllPaths, isUnregister);
        }

        /// <summary>
        /// Each step sits in its own try with an empty catch. A missing key, a locked file or
        /// missing rights therefore skips only that step, and the method never throws.
        /// </summary>
        public void TryUninstallShellServer(string dllFile, bool is64bit)
        {
            // Unregister dll, even without admin rights
            try { Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\CLSID\{A7B2153C-CFF9-3790-B480-861E3981C886}"); }
            catch { }
            // Removes the same CLSIDs from the 32-bit class view as well, so entries written under
            // either view are cleared.
            try { Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\Wow6432Node\CLSID\{A7B2153C-CFF9-3790-B480-861E3981C886}"); }
            catch { }
            try { Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\CLSID\{5E7D49FA-BA80-3EAB-891D-F43EB124ACAA}"); }
            catch { }
            try { Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\Wow6432Node\CLSID\{5E7D49FA-BA80-3EAB-891D-F43EB124ACAA}"); }
            catch { }
            // Removes the context-menu handler registrations for all file types, folders, folder
            // backgrounds and shortcut (.lnk) files.
            try { Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\*\shellex\ContextMenuHandlers\ZenlavoShellExtension"); }
            catch { }
            try { Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\Directory\shellex\ContextMenuHandlers\ZenlavoShellExtension"); }
            catch { }
            try { Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\Directory\Background\shellex\ContextMenuHandlers\ZenlavoShellExtension"); }
            catch { }
            try { Registry.CurrentUser.DeleteSubKeyTree(@"Software\Classes\lnkfile\shellex\ContextMenuHandlers\ZenlavoShelnkExt"); }
            catch { }


            try
            {
                // Opens Approved writable so the two CLSID values can be deleted. DeleteValue
                // throws when a value is absent, hence a separate try for each.
                using (RegistryKey approved = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Shell Extensions\Approved", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.QueryValues | RegistryRights.SetValue | RegistryRights.CreateSubKey | RegistryRights.EnumerateSubKeys | RegistryRights.Notify | RegistryRights.CreateLink | RegistryRights.ReadPermissions))
                {
                    if (approved != null)
                    {
                        try { approved.DeleteValue("{A7B2153C-CFF9-3790-B480-861E3981C886}"); }
                        catch { }
                        try { approved.DeleteValue("{5E7D49FA-BA80-3EAB-891D-F43EB124ACAA}"); }
                        catch { }
                    }
                }
            }
            catch { }

            try
            {
                // Deletes files in the default folder whose lower-cased full path contains a fixed
                // name fragment and whose true extension contains dll. Matching runs on the whole
                // path, folder names included.
                foreach (var item in Directory.GetFiles(ContextEnvironment.DefaultZenlavoDirectory))
                {
                    if (item.ToLower().Contains("zenlavoshellext") && CommonUtils.GetTrueExtension(item).ToLower().Contains("dll"))
                    {
                        File.Delete(item);
                    }
                }

            }
            catch { }

            try
            {
                // A second, separate loop for DLLs matching another fragment, so a failure in the
                // first loop does not stop this one.
                foreach (var item in Directory.GetFiles(ContextEnvironment.DefaultZenlavoDirectory))
                {
                    if (item.ToLower().Contains("sharpshell") && CommonUtils.GetTrueExtension(item).ToLower().Contains("dll"))
                    {
                        File.Delete(item);
                    }
                }
            }
            catch { }

        }

        /// <summary>
        /// Deletes every Approved value whose data, lower-cased, contains any of three fixed name
        /// fragments, whatever its CLSID. Only the per-value work is guarded; an exception while
        /// opening the key or listing names reaches the caller.
        /// </summary>
        internal void RemoveMightEarlierApproved()
        {
            using (RegistryKey approved = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Shell Extensions\Approved", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.QueryValues | RegistryRights.SetValue | RegistryRights.CreateSubKey | RegistryRights.EnumerateSubKeys | RegistryRights.Notify | RegistryRights.CreateLink | RegistryRights.ReadPermissions))
            {
                if (approved != null)
                {
                    // GetValueNames returns an array built before the loop, so deleting values
                    // inside the loop does not disturb the iteration.
                    foreach (var valueName in approved.GetValueNames())
                    {
                        var value = approved.GetValue(valueName);
                        // A value with null data makes ToString throw; the empty catch skips that
                        // value and keeps scanning.
                        try
                        {
                            if (value.ToString().ToLower().Contains("zenlavoshelnkext") || value.ToString().ToLower().Contains("zenlavoshellext") || value.ToString().ToLower().Contains("zenlavoext"))
                            {
                                approved.DeleteValue(valueName);
                            }
                        }
                        catch
                        {

                        }
                    }
                }

            }
        }

        /// <summary>
        /// Deletes each per-user CLSID key whose own values contain a fixed name fragment, catching
        /// earlier registrations under any CLSID. The variable named approved here holds the CLSID
        /// key.
        /// </summary>
        internal void RemoveMightEarlierClsid()
        {
            using (RegistryKey approved = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(@"Software\Classes\CLSID", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.QueryValues | RegistryRights.SetValue | RegistryRights.CreateSubKey | RegistryRights.EnumerateSubKeys | RegistryRights.Notify | RegistryRights.CreateLink | RegistryRights.ReadPermissions))
            {
                if (approved != null)
                {
                    foreach (var subKeyName in approved.GetSubKeyNames())
                    {
                        using (var currentKey = approved.OpenSubKey(subKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
                        {
                            // A subkey that cannot be opened, or has vanished since the names were
                            // listed, is skipped.
                            if (currentKey == null)
                            {
                                continue;
                            }
                            // Only values stored directly on the CLSID key are checked; values in
                            // its subkeys, such as InprocServer32, are not read.
                            foreach (var valueName in currentKey.GetValueNames())
                            {
                                var value = currentKey.GetValue(valueName);
                                try
                                {
                                    if (value.ToString().ToLower().Contains("zenlavoshelnkext") || value.ToString().ToLower().Contains("zenlavoshellext"))
                                    {
                                        // The whole CLSID tree is deleted at the first matching
                                        // value, and break stops scanning the now deleted key.
                                        approved.DeleteSubKeyTree(subKeyName);
                                        break;
                                    }
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Returns true when the per-user InprocServer32 default value for the extension's CLSID is
        /// absent, is not a string, or cannot be read. It returns false only when a string path is
        /// registered.
        /// </summary>
        public bool IsRegistryEntryIsMissing()
        {
            try
            {
                string registeredDllPath = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Classes\CLSID\{822B4859-CCDD-476C-ABDF-7F7A894A3CB7}\InprocServer32", null, null) as string;
                return (registeredDllPath == null);
            }
            catch
            {

            }
            return true;
        }
    }
}
