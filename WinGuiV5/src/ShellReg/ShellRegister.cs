/*
 * Registers and unregisters a shell extension COM server for the current user by running regsvr32,
 * reports whether its registration can be read back, and removes keys, approval values and DLL
 * files left by earlier handler registrations. InstallShellServer first decides whether
 * registration is already in place. It compares the file named under one CLSID's InprocServer32
 * key with the given DLL names and looks for that CLSID under the Shell Extensions Approved key.
 * Only when that check fails, or when unregistering, does it hand the paths to CallRegsvrExe. The
 * cleanup methods share no state, open their own keys and work under HKEY_CURRENT_USER.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using Microsoft.Win32;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.ShellReg
{
    public class ShellRegister
    {
        /// <summary>
        /// Runs regsvr32 silently (/s, plus /u when unregistering), first from the system directory
        /// and then by bare name so the process search path resolves it. Within one location the
        /// paths are tried in order, and the first one that exits with 0 ends the whole method, so
        /// later paths are not run. A path whose process does not start, or that returns nonzero,
        /// is logged and the next path is tried. The next location is used only when no path
        /// succeeded or something threw.
        /// </summary>
        private void CallRegsvrExe(string[] dllPaths, bool isUnregister)
        {
            foreach (var current in new[]
                     {
                         Environment.SystemDirectory + "\\",
                         ""
                     })
            {
                // An exception, such as Process.Start not finding the executable, abandons the
                // remaining paths for this location and moves on to the next one.
                try
                {
                    var success = false;
                    foreach (var dllPath in dllPaths)
                    {
                        // Example: dllPath C:\x\a.dll with isUnregister true gives the arguments
                        // /s /u "C:\x\a.dll"; the quotes keep a path with spaces as one argument.
                        var arguments = string.Format(" /s " + (isUnregister ? "/u " : "") + "\"{0}\"", dllPath);
                        var process = Process.Start(current + "regsvr32.exe", arguments);
                        if (process == null)
                        {
                            Logger.LogException("ShellExtension: Failed to start regsvr32 process");
                            continue;
                        }

                        // Blocks until regsvr32 ends; ExitCode can only be read after the process
                        // has exited.
                        process.WaitForExit();
                        // Reinterpreted as unsigned, so a negative result such as -1 is logged as
                        // 4294967295.
                        var exitCode = (uint) process.ExitCode;
                        if (exitCode == 0U)
                        {
                            success = true;
                            break;
                        }

                        Logger.LogException(string.Format("ShellExtension: regsvr32 returned {0}, FAILURE", exitCode));
                    }

                    if (success)
                    {
                        break;
                    }
                }
                catch (Exception exception)
                {
                    Logger.LogException("ShellExtension: Failed to run regsvr32", exception);
                }
            }
        }

        /// <summary>
        /// When registering, returns without running regsvr32 if the server already looks
        /// registered. That requires two things: the CLSID's InprocServer32 default value names a
        /// file whose name, per MyPath.GetFileName, matches one of dllPaths, and the Approved key
        /// holds a value named after that CLSID. Unregistering skips the check and always runs
        /// regsvr32.
        /// </summary>
        public void InstallShellServer(string[] dllPaths, bool isUnregister)
        {
            if (!isUnregister)
            {
                // A null value name reads the key's default value; a missing key or value, or a
                // non-string value, leaves defaultPath null and forces registration.
                var defaultPath = Registry.GetValue(
                        "HKEY_CURRENT_USER\\Software\\Classes\\CLSID\\{822B4859-CCDD-476C-ABDF-7F7A894A3CB7}\\InprocServer32",
                        null, null) as
                    string;
                if (defaultPath != null && dllPaths.Any(x => MyPath.GetFileName(defaultPath, true) == MyPath.GetFileName(x, true)))
                {
                    // Uses the 64-bit registry view on a 64-bit OS whatever the bitness of the
                    // process, and the 32-bit view otherwise.
                    using (var registryKeyLocal = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32))
                    using (var registryApproved = registryKeyLocal.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Shell Extensions\\Approved", false))
                    {
                        // A missing Approved key counts as not approved and falls through to
                        // regsvr32.
                        if (registryApproved != null)
                        {
                            // An ordinal, case-sensitive comparison with the single CLSID, so a
                            // value name that differs only in letter case does not count as
                            // approved.
                            if (registryApproved.GetValueNames().Any(x => new[] {"{822B4859-CCDD-476C-ABDF-7F7A894A3CB7}"}.Contains(x)))
                            {
                                return;
                            }
                        }
                    }
                }
            }

            CallRegsvrExe(dllPaths, isUnregister);
        }

        /// <summary>
        /// Each step has its own try with an empty catch, so a key, value or file that is missing
        /// or cannot be removed is skipped, the remaining steps still run, and the method reports
        /// nothing.
        /// </summary>
        public void TryUninstallShellServer(string dllFile, bool is64Bit)
        {
            try
            {
                // DeleteSubKeyTree throws when the key does not exist, which is why every deletion
                // is guarded separately.
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Classes\\CLSID\\{A7B2153C-CFF9-3790-B480-861E3981C886}");
            }
            catch
            {
            }

            try
            {
                // The Wow6432Node path is the 32-bit registry view's copy of the same CLSID key.
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Classes\\Wow6432Node\\CLSID\\{A7B2153C-CFF9-3790-B480-861E3981C886}");
            }
            catch
            {
            }

            try
            {
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Classes\\CLSID\\{5E7D49FA-BA80-3EAB-891D-F43EB124ACAA}");
            }
            catch
            {
            }

            try
            {
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Classes\\Wow6432Node\\CLSID\\{5E7D49FA-BA80-3EAB-891D-F43EB124ACAA}");
            }
            catch
            {
            }

            // Try earlier context menu handler paths.
            try
            {
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Classes\\*\\shellex\\ContextMenuHandlers\\ZenlavoShellExtension");
            }
            catch
            {
            }

            try
            {
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Classes\\Directory\\shellex\\ContextMenuHandlers\\ZenlavoShellExtension");
            }
            catch
            {
            }

            try
            {
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Classes\\Directory\\Background\\shellex\\ContextMenuHandlers\\ZenlavoShellExtension");
            }
            catch
            {
            }

            try
            {
                Registry.CurrentUser.DeleteSubKeyTree("Software\\Classes\\lnkfile\\shellex\\ContextMenuHandlers\\ZenlavoShelnkExt");
            }
            catch
            {
            }

            try
            {
                // Opened writable, with SetValue among the rights, because DeleteValue below needs
                // write access; the view is chosen as in InstallShellServer.
                using (var registryKeyLocal = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32))
                using (var registryApproved = registryKeyLocal.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Shell Extensions\\Approved", RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.QueryValues | RegistryRights.SetValue | RegistryRights.CreateSubKey | RegistryRights.EnumerateSubKeys | RegistryRights.Notify | RegistryRights.CreateLink | RegistryRights.ReadPermissions))
                {
                    if (registryApproved != null)
                    {
                        try
                        {
                            // DeleteValue throws when the value is absent, so each of the two
                            // deletions is guarded on its own.
                            registryApproved.DeleteValue("{A7B2153C-CFF9-3790-B480-861E3981C886}");
                        }
                        catch
                        {
                        }

                        try
                        {
                            registryApproved.DeleteValue("{5E7D49FA-BA80-3EAB-891D-F43EB124ACAA}");
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }

            // Try earlier file locations.
            try
            {
                // Matches on the lowercased full path, directory included, plus an extension from
                // CommonUtils.GetTrueExtension that contains dll. The try encloses the whole loop,
                // so one file that cannot be deleted ends this pass and leaves any later matches
                // in place.
                foreach (var file in Directory.GetFiles(ContextEnvironment.DefaultZenlavoDirectory))
                {
                    if (file.ToLower().Contains("zenlavoshellext") && CommonUtils.GetTrueExtension(file).ToLower().Contains("dll"))
                    {
                        File.Delete(file);
                    }
                }
            }
            catch
            {
            }

            try
            {
                // A second pass with another marker; it runs even when the first pass stopped
                // early.
                foreach (var file in Directory.GetFiles(ContextEnvironment.DefaultZenlavoDirectory))
                {
                    if (file.ToLower().Contains("sharpshell") && CommonUtils.GetTrueExtension(file).ToLower().Contains("dll"))
                    {
                        File.Delete(file);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deletes each value under the current user's Approved key whose data, lowercased,
        /// contains one of three markers, whatever CLSID it is named after. GetValueNames returns
        /// an array, so deleting inside the loop does not disturb the enumeration. A value with
        /// null data throws inside the try and is skipped, while a failure to open the key
        /// propagates to the caller.
        /// </summary>
        internal void RemoveMightEarlierApproved()
        {
            using (var registryKeyLocal = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser,
                       Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32))
            using (var registryApproved = registryKeyLocal.OpenSubKey(
                       "Software\\Microsoft\\Windows\\CurrentVersion\\Shell Extensions\\Approved",
                       RegistryKeyPermissionCheck.ReadWriteSubTree,
                       RegistryRights.QueryValues | RegistryRights.SetValue | RegistryRights.CreateSubKey |
                       RegistryRights.EnumerateSubKeys | RegistryRights.Notify | RegistryRights.CreateLink |
                       RegistryRights.ReadPermissions))
            {
                if (registryApproved != null)
                {
                    foreach (var registryValueName in registryApproved.GetValueNames())
                    {
                        var value = registryApproved.GetValue(registryValueName);
                        try
                        {
                            if (value.ToString().ToLower().Contains("zenlavoshelnkext") ||
                                value.ToString().ToLower().Contains("zenlavoshellext") ||
                                value.ToString().ToLower().Contains("zenlavoext"))
                            {
                                registryApproved.DeleteValue(registryValueName);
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
        /// Deletes a CLSID key's whole tree when any value stored directly on that key has data
        /// containing one of two markers. Values of its subkeys, such as InprocServer32, are not
        /// examined, so a key whose marker appears only below it is kept.
        /// </summary>
        internal void RemoveMightEarlierClsid()
        {
            using (var registryKeyLocal = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser,
                       Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32))
            using (var registryClsid = registryKeyLocal.OpenSubKey("Software\\Classes\\CLSID",
                       RegistryKeyPermissionCheck.ReadWriteSubTree,
                       RegistryRights.QueryValues | RegistryRights.SetValue | RegistryRights.CreateSubKey |
                       RegistryRights.EnumerateSubKeys | RegistryRights.Notify | RegistryRights.CreateLink |
                       RegistryRights.ReadPermissions))
            {
                if (registryClsid != null)
                {
                    foreach (var subKeyName in registryClsid.GetSubKeyNames())
                    {
                        // A subkey that does not open, returning null, is skipped; one that throws
                        // while opening propagates out of the method.
                        using (var registrySub = registryClsid.OpenSubKey(subKeyName, RegistryKeyPermissionCheck.ReadWriteSubTree))
                        {
                            if (registrySub == null)
                            {
                                continue;
                            }

                            foreach (var valueName in registrySub.GetValueNames())
                            {
                                var value = registrySub.GetValue(valueName);
                                try
                                {
                                    if (value.ToString().ToLower().Contains("zenlavoshelnkext") ||
                                        value.ToString().ToLower().Contains("zenlavoshellext"))
                                    {
                                        // The tree is deleted through the parent while registrySub
                                        // is still open; the break stops reading values of the
                                        // removed key, and the using then disposes registrySub.
                                        registryClsid.DeleteSubKeyTree(subKeyName);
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
        /// Returns true when the CLSID's InprocServer32 default value cannot be read as a string: a
        /// missing key, a missing value, a non-string value or any exception all count as missing.
        /// </summary>
        public bool IsRegistryEntryIsMissing()
        {
            try
            {
                return Registry.GetValue("HKEY_CURRENT_USER\\Software\\Classes\\CLSID\\{822B4859-CCDD-476C-ABDF-7F7A894A3CB7}\\InprocServer32", null, null) as string == null;
            }
            catch
            {
                return true;
            }
        }
    }
}
