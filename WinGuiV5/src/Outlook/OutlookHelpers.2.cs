/*
 * Detects, repairs, installs and removes the Outlook add-in for the current user, and reports
 * which Office editions are present. Detection combines the add-in DLL under the local application
 * data folder with its registration under the per-user Outlook Addins key. The DLL's file version
 * drives the version state and picks the msiexec product code from versionAndGuid for removal.
 * CheckAndUpdatePlugin is the main flow: it repairs LoadBehavior and the disabled-items list,
 * removes old builds through UninstallOutlook, then writes the embedded installer to disk,
 * verifies it and runs it silently after PrepareOutlookInstall has added the VSTO inclusion entry.
 * GetOfficeVersions stands apart and merges file probes, InstallRoot keys and Windows Installer
 * product records into one OfficeVersions object.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using System.Windows.Forms;
using WinGuiV5.Model;
using WinGuiV5.ShellCommunicator;
using WinGuiV5.Updater;
using WinGuiV5.Utilities;

namespace WinGuiV5.Outlook
{
    public static class OutlookHelpers
    {
        private static Dictionary<string, string> versionAndGuid =
            new Dictionary<string, string>
            {
                { "0.1.6.6", "{BA49AB47-69CA-4540-B13E-79A83EEC3F59}" },
                { "0.1.7.7", "{03708CBE-D6D4-486E-B2C7-BC21DFC6496B}" },
                { "0.1.8.8", "{F0B9C75E-5A99-4805-966F-5690EE915D5D}" },
                { "0.1.9.9", "{F5D4DF37-4428-434A-84AC-F54FB28FCE12}" },
                { "0.1.10.10", "{8DE0087D-D0B8-463F-88FE-F6B73F50227D}" },
                { "0.1.11.11", "{821835C1-E2F7-43CE-A12F-C1EDE31D2B93}" },
                { "0.1.12.12", "{715C7D5A-1F5D-4F10-A485-C08EA00B336B}" },
                { "0.1.13.13", "{CC6E29D8-1F23-4066-84B8-8462DB6683CC}" },
                { "0.1.14.14", "{7E266B61-EA16-474C-9B38-3B960621D848}" },
                { "0.1.15.15", "{2573C020-B555-4424-8A92-BEBCA848238A}" },
                { "0.1.16.16", "{AB5FEA2D-A241-4ADF-BC62-DFA2D223D992}" },
                { "1.0.17.17", "{1486C891-34E9-493E-996E-589658C644DF}" },
                { "1.0.18.18", "{D6B6EA72-0500-477A-91F9-83204EB3AABC}" },
                { "1.0.19.19", "{9358DEE2-BCDA-4957-AA47-B69B86A3A027}" },
                { "1.0.20.20", "{915F34F5-F59D-467C-AC86-1D67B89069FA}" },
                { "1.0.21.21", "{D2D3D1C4-1C29-445E-8250-447CAB0A2851}" },
                { "1.0.22.22", "{F11D1995-D2EA-4304-81D2-0277F829B357}" },
                { "1.0.23.23", "{0C85BC53-EFEC-4016-AA50-DC30B2B6D482}" },
                { "1.0.24.24", "{B48CC63F-A0AF-4333-8812-09DDDB633E34}" },
                { "1.0.25.25", "{7A6151C5-670E-4A99-8B28-33E373749010}" },
                { "1.0.26.26", "{806E608C-3910-443F-A460-B040F025A13B}" },
                { "1.0.27.27", "{E2A25538-7DB9-40C3-A9F0-987A436C15EB}" },
                { "1.0.28.28", "{FDA13817-D2E0-4764-A1AD-DD5EBD622FA9}" },
                { "1.0.29.29", "{FD9C77FE-7DE2-42DD-A424-04806E7E27B6}" },
                { "1.0.30.30", "{55153D2A-FB22-40CD-AC12-8DE473F74A85}" },
                { "1.0.31.31", "{FAB18A81-6893-4713-A5B2-F7DD3D168E31}" },
                { "1.0.32.32", "{5984B5E3-F12C-435F-BE50-85741A1D8690}" },
                { "1.0.33.33", "{CE59A1B0-57E8-4B62-A047-AC26E1E69C35}" },
                { "1.0.34.34", "{B75DB331-45D5-4948-BCCF-930739FDD6DB}" },
                { "1.0.35.35", "{0A3B09BF-F4E0-42E1-B53A-40D269886A2C}" },
                { "1.0.36.36", "{A3E8A9CA-4B5B-4F84-AB57-905D41E0EBE8}" },
                { "1.0.37.37", "{ACF9886A-D709-4A22-9CA3-A60FBEFC65ED}" },
                { "1.0.38.38", "{E8D910B4-9A1C-468A-9B14-CA1A73D01650}" },
            };

        /// <summary>
        /// Name of the subkey that PrepareOutlookInstall creates under the VSTO security inclusion
        /// key and CleanOutlookInstall deletes; both compare subkey names to it with exact string
        /// equality, case included.
        /// </summary>
        private const string securityInclusionGuid = "37a18be4-5e8e-4335-a4de-8b5e12707fea";
        /// <summary>
        /// Only LoadBehavior 3 passes. IsOutlookPluginInstalled reports any other readable value as
        /// a problem, and fixValuesIfNeeded rewrites it to 3.
        /// </summary>
        private static readonly int[] acceptedLoadBehaviorValues = { 3 };

        /// <summary>
        /// Both DLL and registration present gives Installed, unless LoadBehavior is readable and
        /// not 3: a value of 2 gives InstalledButZettingLevelIsTooHigh and e.g. 0 gives
        /// InstalledButDisabledSomehow. DLL only gives InstalledButNotAdded. Registration without
        /// DLL, neither, or any exception gives NotInstalled.
        /// </summary>
        public static OutlookInstallationResult IsOutlookPluginInstalled()
        {
            try
            {
                bool dllExists = File.Exists(MyPath.Combine(true, new[] { Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zenlavo\\Zenlavo for Outlook\\ZenlavoOutlookAddIn.dll" }));
                // Either add-in key name counts as registered; the check only tests that the key
                // opens, not what values it holds.
                bool registered = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Office\\Outlook\\Addins\\ZenlavoOutlookAddIn") != null ||
                                  Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Office\\Outlook\\Addins\\Zenlavo") != null;

                if (dllExists && registered)
                {
                    int loadBehavior = getLoadBehavior();

                    // -1 means the value could not be read, which is treated as installed rather
                    // than as disabled.
                    if (loadBehavior != -1 && !acceptedLoadBehaviorValues.Contains(loadBehavior))
                    {
                        return loadBehavior == 2 ? OutlookInstallationResult.InstalledButZettingLevelIsTooHigh : OutlookInstallationResult.InstalledButDisabledSomehow;
                    }

                    return OutlookInstallationResult.Installed;
                }

                return dllExists ? OutlookInstallationResult.InstalledButNotAdded : OutlookInstallationResult.NotInstalled;
            }
            catch (Exception e)
            {
                App.Current.Logger.LogError("Failed to detect outlook addin install!", e);
                return OutlookInstallationResult.NotInstalled;
            }
        }

        /// <summary>
        /// Returns -1 when the "Zenlavo" key or its LoadBehavior value cannot be read. Only that key
        /// name is read, even though registration also accepts "ZenlavoOutlookAddIn". Callers treat
        /// -1 as nothing to check or repair.
        /// </summary>
        private static int getLoadBehavior()
        {
            try
            {
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Office\\Outlook\\Addins\\Zenlavo");

                if (regKey != null)
                {
                    // A missing value makes GetValue return null and the cast throw, and a
                    // non-integer value type throws too; the empty catch turns both into -1.
                    return (int)regKey.GetValue("LoadBehavior");
                }
            }
            catch
            {
            }

            return -1;
        }

        /// <summary>
        /// Clears every value under Outlook's Resiliency\DisabledItems key for Office 14.0 through
        /// 17.0, not only the entries for this add-in.
        /// </summary>
        private static void checkAndDeleteDisabledItems()
        {
            // delete outlook disabled itemlist

            string[] officeVersions = { "14.0", "15.0", "16.0", "17.0" };

            // Each version has its own try, so a missing key or permission on one version does not
            // stop the others.
            foreach (var version in officeVersions)
            {
                try
                {
                    // Opened writable because DeleteValue needs write access; a null key means
                    // that Office version has no list and is skipped.
                    RegistryKey disabledItemsRegKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Office\" + version + @"\Outlook\Resiliency\DisabledItems", true);
                    if (disabledItemsRegKey != null)
                    {
                        foreach (var valueName in disabledItemsRegKey.GetValueNames())
                        {
                            disabledItemsRegKey.DeleteValue(valueName);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Returns true only when the same key getLoadBehavior reads exists and the write succeeds.
        /// The key is not created here, so an add-in registered only under the other key name is
        /// left unchanged.
        /// </summary>
        private static bool setLoadBehavior(int newBehavior)
        {
            try
            {
                RegistryKey regKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Office\\Outlook\\Addins\\Zenlavo", true);
                if (regKey != null)
                {
                    // An int argument is stored as a DWORD value.
                    regKey.SetValue("LoadBehavior", newBehavior);

                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }

        /// <summary>
        /// Creates security guid in client setup, so that zenlavo addin gets accepted for installation.
        /// </summary>
        public static void PrepareOutlookInstall(bool called = false)
        {
            try
            {
                // Opened writable so the inclusion subkey can be added under it.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\VSTO\Security\Inclusion", true))
                {
                    if (key == null)
                    {
                        // When the inclusion key is absent it is created, and the method calls
                        // itself once with called set so the second pass finds the key and adds
                        // the entry. The called flag stops any further recursion if the key still
                        // cannot be opened.
                        RegistryKey key2 = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\VSTO\Security\Inclusion", RegistryKeyPermissionCheck.ReadWriteSubTree);
                        if (called == false)
                        {
                            PrepareOutlookInstall(true);
                        }
                        return;
                    }
                    // An existing entry is left as it is, so its PublicKey and Url are not
                    // rewritten on later calls.
                    if (key.GetSubKeyNames().All(x => x != securityInclusionGuid))
                    {
                        RegistryKey guid = key.CreateSubKey(securityInclusionGuid);
                        if (guid != null)
                        {
                            // The entry pairs a public key with the manifest URL written below;
                            // the key string is stored exactly as given.
                            guid.SetValue("PublicKey",
                                          "<RSAKeyValue><Modulus>uX6R9nmNuIU8L7PU1cdD92+HuOB0v8fDSK/lnu2/PdeB8gRxUCCKkH9nmXz9OrqqqR6CCGoSkeVxQZ7cUBOVzgAy7tMmuHwhHG7CrxRDNmM7WEKKe9Oyn8pZtUBwoR2lEm+mZNulV0GSYk9UFcK2cRn0I3csTFI3laxpU6tWcvx1FkYVcOuWuCcyt7j2ogr00p3HsvX8PfV10Y9jiBEHL96ODrmLK9EPxJ+iTlRR978JfAorpV2VFs0RYGbWuR5vLw6w3Qbar8whabtgo8r6oFxHI+t5OMwBdieBshVzi1Utus06ofPepYR+wkByzwjMmoOHHhkizAAHaFFDyzx+mw==</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>",
                                          RegistryValueKind.String);

                            string url = string.Format("file:///{0}", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"Zenlavo/Zenlavo for Outlook//ZenlavoOutlookAddIn.vsto").Replace('\\', '/'));

                            guid.SetValue("Url", url, RegistryValueKind.String);
                        }
                        else
                        {
                            // Thrown inside the try, so it ends up only as a logged error.
                            throw new Exception("Cannot create own security inclusion!");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // All failures are logged and swallowed; callers cannot tell whether the entry was
                // written.
                App.Current.Logger.LogError("Failed to add security inclusion guid! ", e);
            }
        }

        /// <summary>
        /// Undoes PrepareOutlookInstall by deleting the inclusion subkey and everything under it. A
        /// missing inclusion key or entry does nothing, and errors are only logged.
        /// </summary>
        public static void CleanOutlookInstall()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\VSTO\Security\Inclusion", true))
                {
                    if (key == null)
                    {
                        return;
                    }
                    if (key.GetSubKeyNames().Any(x => x == securityInclusionGuid))
                    {
                        key.DeleteSubKeyTree(securityInclusionGuid);
                    }
                }
            }
            catch (Exception e)
            {
                App.Current.Logger.LogError("Failed to remove security inclusion guid! " + e.Message, e);
            }
        }

        /// <summary>
        /// Wraps the state's name, such as "Deprecated", as the Info text.
        /// </summary>
        internal static VersionInfo GetOutlookAddinVersionMessage()
        {
            return new VersionInfo() { Info = GetOutlookAddinVersionState().ToString() };
        }

        /// <summary>
        /// Checks run from lowest to highest: no readable DLL version gives NotInstalled, below the
        /// minimum gives Unsupported, below the latest gives Deprecated. Anything else, including
        /// versions above the latest, gives UpToDate.
        /// </summary>
        internal static OutlookVersionStates GetOutlookAddinVersionState()
        {
            Version version = getOutlookVersion();
            if (version == null)
            {
                return OutlookVersionStates.NotInstalled;
            }
            if (version < Consts.MinimumOutlookVersion)
            {
                return OutlookVersionStates.Unsupported;
            }
            if (version < Consts.LatestOutlookVersion)
            {
                return OutlookVersionStates.Deprecated;
            }
            return OutlookVersionStates.UpToDate;
        }

        /// <summary>
        /// Reads the add-in DLL's FileVersion. A missing file, a null FileVersion or text that
        /// Version.Parse rejects all land in the catch and give null, which callers read as not
        /// installed.
        /// </summary>
        private static Version getOutlookVersion()
        {
            try
            {
                return Version.Parse(FileVersionInfo.GetVersionInfo(MyPath.Combine(true, new[] { Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zenlavo\\Zenlavo for Outlook\\ZenlavoOutlookAddIn.dll" })).FileVersion);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Uninstall the currently installed version of outlook addin.
        /// Call this only when the addin is in the "Deprecated", "Unsupported" or "UpToDate" state.
        /// </summary>
        public static int UninstallOutlook(bool onlyOldAdmin)
        {
            if (GetOutlookAddinVersionState() == OutlookVersionStates.NotInstalled)
            {
                return 0;
            }
            Version version = getOutlookVersion();
            // Only versions listed in versionAndGuid can be removed; an unknown version returns
            // before any msiexec call.
            if (version == null || !versionAndGuid.ContainsKey(version.ToString()))
            {
                return 0;
            }
            // Removes the two builds clean1516 targets first; if one of them was the installed
            // add-in, the DLL is gone and the next check returns 0.
            clean1516();

            // if it worked
            if (GetOutlookAddinVersionState() == OutlookVersionStates.NotInstalled)
            {
                return 0;
            }

            // Read again because clean1516 may have changed what is installed.
            version = getOutlookVersion();
            if (version == null || !versionAndGuid.ContainsKey(version.ToString()))
            {
                return 0;
            }

            if (onlyOldAdmin)
            {
                // dont delete admin install, if it is newer
                if (version.Build >= 18 || version.Revision >= 18)
                {
                    return 0;
                }
            }

            // This lookup cannot miss, because the key was checked just above.
            string guid = versionAndGuid[version.ToString()];

            // /quiet runs the removal without UI, and the call below blocks until msiexec exits.
            ProcessStartInfo psi = new ProcessStartInfo
            {
                FileName = "msiexec.exe",
                UseShellExecute = false,
                CreateNoWindow = true,
                Arguments = "/X " + guid + " /quiet",
                Verb = "runas",
            };

            Process proc = new Process { StartInfo = psi };
            proc.Start();
            proc.WaitForExit();
            int exitCode = proc.ExitCode;

            // A nonzero exit is only logged; the code is handed back for callers to act on.
            if (exitCode != 0)
            {
                App.Current.Logger.LogError("Failed to uninstall older outlook addin version " + version + " because of exit code " + exitCode + "!");
            }

            return exitCode;
        }

        private static void clean1516()
        {
            int i = 15;
            while (i < 17)
            {
                // First throws if no key contains the number; the table holds keys containing 15
                // and 16, so both passes find a product code.
                ProcessStartInfo psi = new ProcessStartInfo
                {
                    FileName = "msiexec.exe",
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    Arguments = "/q /X" + versionAndGuid.First(x => x.Key.Contains(i.ToString())).Value,
                    Verb = "runas",
                };

                Process proc = new Process { StartInfo = psi };
                proc.Start();
                proc.WaitForExit();
                i++;
            }
        }

        /// <summary>
        /// Checks the addin version and installs / updates if needed
        /// </summary>
        /// <param name="forced">
        /// Runs installer even if the addin is not installed.
        /// </param>
        internal static void CheckAndUpdatePlugin(bool forced)
        {
            // The DLL version decides every branch below; null means no add-in DLL could be read.
            Version version = getOutlookVersion();
            if (version != null)
            {
                // Repairs run before the version check, so an up-to-date add-in still gets its
                // LoadBehavior and disabled list corrected.
                fixValuesIfNeeded();
            }

            // Returns when not forced and nothing is installed, or when the installed version is
            // at or above the latest. With forced set and no DLL, the null version does not
            // compare as at or above the latest, so the method goes on to a fresh install.
            if ((!forced && version == null) || version >= Consts.LatestOutlookVersion)
            {
                return;
            }

            if (version != null) // uninstall if newer version is available but cant get autoupdated 
            {
                if (version.Build < 17 || version.Revision < 17)
                {
                    // Dispatcher.Invoke runs the removal on the UI thread and blocks this call
                    // until it finishes, so the install below starts only after msiexec has
                    // exited.
                    App.Current.Dispatcher.Invoke(() =>
                        {
                            UninstallOutlook(true);
                        });
                }
            }

            // isUpdate is true when an older add-in was present, which enables the balloon tip if
            // the installer fails.
            installOrUpdate(version != null);
        }

        /// <summary>
        /// Runs only when IsOutlookPluginInstalled reports an installed and registered add-in,
        /// including the two states for a wrong LoadBehavior.
        /// </summary>
        private static void fixValuesIfNeeded()
        {
            var result = IsOutlookPluginInstalled();
            if ((result != OutlookInstallationResult.InstalledButNotAdded) && (result != OutlookInstallationResult.NotInstalled))
            {
                try
                {
                    int loadBehavior = getLoadBehavior();
                    // Only a readable value other than 3 is rewritten; -1 leaves the registry
                    // untouched.
                    if (loadBehavior != -1 && !acceptedLoadBehaviorValues.Contains(loadBehavior))
                    {
                        App.Current.Logger.LogError("LoadBehavior was incorrect value (" + loadBehavior + "). Setting to 3...");
                        setLoadBehavior(3);
                    }
                }
                catch
                {
                }

                // Separate try blocks let the disabled-items cleanup run even if the LoadBehavior
                // repair throws.
                try
                {
                    checkAndDeleteDisabledItems();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Writes the installer bytes embedded as a resource into the default directory, verifies
        /// the file, runs it silently and waits for it. Failures inside the try are logged and end
        /// the method without throwing; a failure deleting an old file happens before the try and
        /// reaches the caller.
        /// </summary>
        private static void installOrUpdate(bool isUpdate)
        {
            var outlookBuffer = Properties.FileResources.ZenlavoForOutlookInstaller;
            string outlookPath = CommonUtils.FixPath(ContextEnvironment.DefaultZenlavoDirectory) + "ZenlavoForOutlookInstaller.exe";

            // Deleting first matters because OpenOrCreate does not truncate: a shorter buffer
            // written over an older, longer file would leave its trailing bytes behind.
            if (File.Exists(outlookPath))
            {
                File.Delete(outlookPath);
            }

            try
            {
                // Creates the VSTO inclusion entry before the installer starts.
                PrepareOutlookInstall(false);

                using (FileStream fs = new FileStream(outlookPath, FileMode.OpenOrCreate))
                {
                    fs.Write(outlookBuffer, 0, outlookBuffer.Length);
                }

                if (File.Exists(outlookPath))
                {
                    UpdateVerificationResult res = UpdateVerificationResult.UnknownError;

                    // Verification is tried up to 10 times with a 3 second pause after each
                    // failure. A file that never verifies delays the method by about 30 seconds,
                    // after which it logs and returns without running the installer.
                    for (int i = 0; i < 10; i++)
                    {
                        res = UpdateHelpers.VerifyUpdate(outlookPath, false, false);
                        if (res == UpdateVerificationResult.NoError)
                        {
                            break;
                        }
                        System.Threading.Thread.Sleep(3000);
                    }

                    if (res != UpdateVerificationResult.NoError)
                    {
                        App.Current.Logger.LogError("Failed to verify add-in: " + res + "!");
                        return;
                    }

                    // The path is quoted so spaces in it do not split it; the arguments request a
                    // silent run without UI.
                    Process process = Process.Start("\"" + outlookPath + "\"", "/s /v\"/quiet /qn\"");

                    // Process.Start can return null when no new process is started; that case is
                    // logged below.
                    if (process != null)
                    {
                        process.WaitForExit();

                        int retVal = process.ExitCode;

                        if (retVal != 0)
                        {
                            App.Current.Logger.LogError("Failed to update outlook add-in, return value is " + retVal + "!");

                            // The balloon tip is shown only when an older add-in was being
                            // replaced; a failed fresh install is only logged.
                            if (isUpdate)
                            {
                                if (System.Windows.Application.Current.Resources["mainModel"] is MainModel)
                                {
                                    NotifyIconManager.Instance.ShowBalloonTip(Properties.Resources.Outlook_NewVersionTooltipHeader,
                                                                              Properties.Resources.Outlook_NewVersionTooltipDescription,
                                                                              null,
                                                                              -1,
                                                                              false,
                                                                              BalloonIcon.Info);
                                }
                                else
                                {
                                    NotifyIconManager.Instance.ShowBalloonTip(Properties.Resources.Outlook_NewVersionTooltipHeader,
                                                                              Properties.Resources.Outlook_NewVersionTooltipDescription,
                                                                              null,
                                                                              -1,
                                                                              false,
                                                                              BalloonIcon.Info);
                                }
                            }
                        }
                        else
                        {                            
                            // After a successful install, the add-in is excluded from Outlook's
                            // disabling of slow-loading add-ins.
                            AddLoadSlownessExclusion();
                        }
                    }
                    else
                    {
                        App.Current.Logger.LogError("Failed to start outlook update, process is null!");
                    }
                }
                else
                {
                    App.Current.Logger.LogError("Failed to unpack outlook installer, file not found!");
                }
            }
            catch (Exception e)
            {
                // The log call has its own try so a failure while logging cannot escape this
                // method.
                try
                {
                    App.Current.Logger.LogError("Failed to unpack outlook installer!", e);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Zenlavo for Outlook add-in could be slow to load.
        /// Adding it to the list of add-ins that should not be disabled
        /// for slow loading speeds.
        /// </summary>
        internal static void AddLoadSlownessExclusion()
        {
            // Covers Office 14.0, 15.0 and 16.0. Registry.SetValue creates the
            // DoNotDisableAddinList key when it is missing and stores a DWORD 1 under the add-in's
            // name.
            for (int i = 14; i < 17; i++)
            {
                // Each version is tried separately, so one failure is logged and the remaining
                // versions still run.
                try
                {
                    Registry.SetValue(string.Format(
                        "HKEY_CURRENT_USER\\SOFTWARE\\Microsoft\\Office\\{0}.0\\Outlook\\Resiliency\\DoNotDisableAddinList", i), "ZenlavoOutlookAddIn", 1, RegistryValueKind.DWord);
                }
                catch (Exception ex)
                {
                    App.Current.Logger.LogError(string.Format("Failed to add resiliency exception for outlook {0}.0! ", i), ex);
                }
            }
        }

        /// <summary>
        /// True when any process named outlook exists on the machine; GetProcessesByName takes the
        /// name without the .exe extension.
        /// </summary>
        internal static bool IsOutlookRunning()
        {
            if (Process.GetProcessesByName("outlook").Length > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Collects information about office installations.
        /// </summary>
        public static List<string> GetOfficeVersions()
        {
            // Each flag starts false and the later probes only OR it upward, so any one source is
            // enough to mark an edition present; only the 32-bit OS step at the end clears flags.
            var version = new OfficeVersions();

            var files = new Dictionary<OfficeApp, string>
            {
                {OfficeApp.Word, "WINWORD.EXE"},
                {OfficeApp.Excel, "EXCEL.EXE"},
                {OfficeApp.PowerPoint, "POWERPNT.EXE"},
            };

            // File probes: the (x86) folder marks 32-bit and the plain Program Files folder marks
            // 64-bit. For example, c:\Program Files (x86)\Microsoft Office\Office15\EXCEL.EXE sets
            // Excel2013X86 and with it Office2013X86. The drive letter is fixed to c:.
            version.Word2010X86 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\Office{1}\\{2}", " (x86)", "14", files[OfficeApp.Word]));
            version.Excel2010X86 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\Office{1}\\{2}", " (x86)", "14", files[OfficeApp.Excel]));
            version.PowerPoint2010X86 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\Office{1}\\{2}", " (x86)", "14", files[OfficeApp.PowerPoint]));
            version.Office2010X86 = version.Word2010X86 || version.Excel2010X86 || version.PowerPoint2010X86;
            version.Word2010X64 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\Office{1}\\{2}", "", "14", files[OfficeApp.Word]));
            version.Excel2010X64 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\Office{1}\\{2}", "", "14", files[OfficeApp.Excel]));
            version.PowerPoint2010X64 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\Office{1}\\{2}", "", "14", files[OfficeApp.PowerPoint]));
            version.Office2010X64 = version.Word2010X64 || version.Excel2010X64 || version.PowerPoint2010X64;

            version.Word2013X86 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\Office{1}\\{2}", " (x86)", "15", files[OfficeApp.Word]));
            version.Excel2013X86 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\Office{1}\\{2}", " (x86)", "15", files[OfficeApp.Excel]));
            version.PowerPoint2013X86 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\Office{1}\\{2}", " (x86)", "15", files[OfficeApp.PowerPoint]));
            version.Office2013X86 = version.Word2013X86 || version.Excel2013X86 || version.PowerPoint2013X86;
            version.Word2013X64 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\Office{1}\\{2}", "", "15", files[OfficeApp.Word]));
            version.Excel2013X64 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\Office{1}\\{2}", "", "15", files[OfficeApp.Excel]));
            version.PowerPoint2013X64 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\Office{1}\\{2}", "", "15", files[OfficeApp.PowerPoint]));
            version.Office2013X64 = version.Word2013X64 || version.Excel2013X64 || version.PowerPoint2013X64;

            // The 16 probes look under a root subfolder, unlike the 14 and 15 probes.
            version.Word2016X86 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\root\\Office{1}\\{2}", " (x86)", "16", files[OfficeApp.Word]));
            version.Excel2016X86 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\root\\Office{1}\\{2}", " (x86)", "16", files[OfficeApp.Excel]));
            version.PowerPoint2016X86 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\root\\Office{1}\\{2}", " (x86)", "16", files[OfficeApp.PowerPoint]));
            version.Office2016X86 = version.Word2016X86 || version.Excel2016X86 || version.PowerPoint2016X86;
            version.Word2016X64 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\root\\Office{1}\\{2}", "", "16", files[OfficeApp.Word]));
            version.Excel2016X64 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\root\\Office{1}\\{2}", "", "16", files[OfficeApp.Excel]));
            version.PowerPoint2016X64 = IsFileExists(String.Format("c:\\Program Files{0}\\Microsoft Office\\root\\Office{1}\\{2}", "", "16", files[OfficeApp.PowerPoint]));
            version.Office2016X64 = version.Word2016X64 || version.Excel2016X64 || version.PowerPoint2016X64;

            // Reads InstallRoot Path values through the 64-bit view. Prefixing Wow6432Node reads
            // the 32-bit hive explicitly, so the X86 flags come from there. Any non-null Path
            // marks the edition.
            version.Office2010X86 |= RegistryHelper.GetValueSafe(String.Format("HKEY_LOCAL_MACHINE\\SOFTWARE\\{0}Microsoft\\Office\\{1}.0\\Common\\InstallRoot", "Wow6432Node\\", "14"), "Path", RegistryView.Registry64) != null;
            version.Office2010X64 |= RegistryHelper.GetValueSafe(String.Format("HKEY_LOCAL_MACHINE\\SOFTWARE\\{0}Microsoft\\Office\\{1}.0\\Common\\InstallRoot", "", "14"), "Path", RegistryView.Registry64) != null;
            version.Office2013X86 |= RegistryHelper.GetValueSafe(String.Format("HKEY_LOCAL_MACHINE\\SOFTWARE\\{0}Microsoft\\Office\\{1}.0\\Common\\InstallRoot", "Wow6432Node\\", "15"), "Path", RegistryView.Registry64) != null;
            version.Office2013X64 |= RegistryHelper.GetValueSafe(String.Format("HKEY_LOCAL_MACHINE\\SOFTWARE\\{0}Microsoft\\Office\\{1}.0\\Common\\InstallRoot", "", "15"), "Path", RegistryView.Registry64) != null;
            version.Office2016X86 |= RegistryHelper.GetValueSafe(String.Format("HKEY_LOCAL_MACHINE\\SOFTWARE\\{0}Microsoft\\Office\\{1}.0\\Common\\InstallRoot", "Wow6432Node\\", "16"), "Path", RegistryView.Registry64) != null;
            version.Office2016X64 |= RegistryHelper.GetValueSafe(String.Format("HKEY_LOCAL_MACHINE\\SOFTWARE\\{0}Microsoft\\Office\\{1}.0\\Common\\InstallRoot", "", "16"), "Path", RegistryView.Registry64) != null;

            // A Virtual subkey under InstallRoot also counts, even without a Path value.
            version.Office2010X86 |= RegistryHelper.IsKeyExist(String.Format("HKEY_LOCAL_MACHINE\\SOFTWARE\\{0}Microsoft\\Office\\{1}.0\\Common\\InstallRoot\\Virtual", "Wow6432Node\\", "14"), RegistryView.Registry64);
            version.Office2010X64 |= RegistryHelper.IsKeyExist(String.Format("HKEY_LOCAL_MACHINE\\SOFTWARE\\{0}Microsoft\\Office\\{1}.0\\Common\\InstallRoot\\Virtual", "", "14"), RegistryView.Registry64);
            version.Office2013X86 |= RegistryHelper.IsKeyExist(String.Format("HKEY_LOCAL_MACHINE\\SOFTWARE\\{0}Microsoft\\Office\\{1}.0\\Common\\InstallRoot\\Virtual", "Wow6432Node\\", "15"), RegistryView.Registry64);
            version.Office2013X64 |= RegistryHelper.IsKeyExist(String.Format("HKEY_LOCAL_MACHINE\\SOFTWARE\\{0}Microsoft\\Office\\{1}.0\\Common\\InstallRoot\\Virtual", "", "15"), RegistryView.Registry64);
            version.Office2016X86 |= RegistryHelper.IsKeyExist(String.Format("HKEY_LOCAL_MACHINE\\SOFTWARE\\{0}Microsoft\\Office\\{1}.0\\Common\\InstallRoot\\Virtual", "Wow6432Node\\", "16"), RegistryView.Registry64);
            version.Office2016X64 |= RegistryHelper.IsKeyExist(String.Format("HKEY_LOCAL_MACHINE\\SOFTWARE\\{0}Microsoft\\Office\\{1}.0\\Common\\InstallRoot\\Virtual", "", "16"), RegistryView.Registry64);

            // Stays empty if the callback never runs, so the product scan below then finds
            // nothing.
            string[] officeKeys = { };

            RegistryHelper.KeyAction(
                @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData\S-1-5-18\Products\",
                (key) =>
                {
                    // Keeps Windows Installer product keys whose names end with F01FEC; names are
                    // upper-cased before the comparison so case does not matter.
                    officeKeys =
                        key.GetSubKeyNames().Where(x => x.ToUpper().EndsWith("F01FEC")).ToArray() /* Office */;                    
                }, 
                RegistryView.Registry64);

            // Reads DisplayName, DisplayVersion and InstallLocation for each product. Only entries
            // with all three present and a name starting with Microsoft Office, ignoring case, are
            // kept, so the later StartsWith and Contains calls never see null.
            var officeApps = officeKeys.Select(officeKey =>
            {
                string officeKeyPath = string.Format(
                        @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\UserData\S-1-5-18\Products\{0}\InstallProperties",
                        officeKey);

                var value = RegistryHelper.GetValueSafe(officeKeyPath, "DisplayVersion", RegistryView.Registry64) as string;
                var location = RegistryHelper.GetValueSafe(officeKeyPath, "InstallLocation", RegistryView.Registry64) as string;

                return new
                {
                    name = RegistryHelper.GetValueSafe(officeKeyPath, "DisplayName", RegistryView.Registry64) as string,
                    version = value,
                    location = location,
                };
            }).Where(x => x.name != null && x.version != null && x.location != null && x.name.StartsWith("Microsoft Office", StringComparison.InvariantCultureIgnoreCase)).ToArray();

            // The version prefix picks the edition and the location picks the bitness. \Program
            // Files\ does not match a path under \Program Files (x86)\ because a space follows
            // Files there, so one location sets only one of each pair.
            version.Office2010X86 |= officeApps.Any(x => x.version.StartsWith("14.0") && x.location.Contains(@"\Program Files (x86)\"));
            version.Office2010X64 |= officeApps.Any(x => x.version.StartsWith("14.0") && x.location.Contains(@"\Program Files\"));
            version.Office2013X86 |= officeApps.Any(x => x.version.StartsWith("15.0") && x.location.Contains(@"\Program Files (x86)\"));
            version.Office2013X64 |= officeApps.Any(x => x.version.StartsWith("15.0") && x.location.Contains(@"\Program Files\"));
            version.Office2016X86 |= officeApps.Any(x => x.version.StartsWith("16.0") && x.location.Contains(@"\Program Files (x86)\"));
            version.Office2016X64 |= officeApps.Any(x => x.version.StartsWith("16.0") && x.location.Contains(@"\Program Files\"));

            // A 32-bit OS has no separate 32-bit program folder, so everything found under the
            // plain paths is 32-bit. Each X64 flag is therefore folded into its X86 twin and then
            // cleared.
            if (!Environment.Is64BitOperatingSystem)
            {
                version.Word2010X86 |= version.Word2010X64;
                version.Excel2010X86 |= version.Excel2010X64;
                version.PowerPoint2010X86 |= version.PowerPoint2010X64;
                version.Office2010X86 |= version.Office2010X64;
                version.Word2013X86 |= version.Word2013X64;
                version.Excel2013X86 |= version.Excel2013X64;
                version.PowerPoint2013X86 |= version.PowerPoint2013X64;
                version.Office2013X86 |= version.Office2013X64;
                version.Word2016X86 |= version.Word2016X64;
                version.Excel2016X86 |= version.Excel2016X64;
                version.PowerPoint2016X86 |= version.PowerPoint2016X64;
                version.Office2016X86 |= version.Office2016X64;

                version.Word2010X64 = false;
                version.Excel2010X64 = false;
                version.PowerPoint2010X64 = false;
                version.Office2010X64 = false;
                version.Word2013X64 = false;
                version.Excel2013X64 = false;
                version.PowerPoint2013X64 = false;
                version.Office2013X64 = false;
                version.Word2016X64 = false;
                version.Excel2016X64 = false;
                version.PowerPoint2016X64 = false;
                version.Office2016X64 = false;
            }

            // GetResult turns the collected flags into the returned list.
            return version.GetResult();
        }

        /// <summary>
        /// Logs every probe with its path and a yes/no result; any exception is logged and reported
        /// as false.
        /// </summary>
        public static bool IsFileExists(string fn)
        {
            try
            {
                bool re = File.Exists(fn);
                App.Current.Logger.Log("IsFileExists: " + fn + " => " + (re ? "yes" : "no"));
                return re;
            }
            catch (Exception e)
            {
                App.Current.Logger.Log("Exception while checking file existence: " + e);
                return false;
            }
        }

        #region Enums

        /// <summary>
        /// Keys for the executable names that GetOfficeVersions probes for.
        /// </summary>
        private enum OfficeApp
        {
            Word,
            Excel,
            PowerPoint,
        }

        /// <summary>
        /// Returned by GetOutlookAddinVersionState. GetOutlookAddinVersionMessage sends the member
        /// name as text, so renaming a member changes that message.
        /// </summary>
        internal enum OutlookVersionStates
        {
            UpToDate,
            Deprecated,
            Unsupported,
            NotInstalled
        }

        #endregion Enums
    }
}
