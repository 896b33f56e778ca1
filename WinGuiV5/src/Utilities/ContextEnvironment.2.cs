using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.ServiceProcess;
using System.Threading.Tasks;
using WinGuiV5.Get;
using System.Windows;
using WinGuiV5.Controls;
using Microsoft.Win32;
using WinGuiV5.FactoryObjects;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Model;
using System.Text;
using WinGuiV5.Windows;
using DataProviderInterface;
using WinGuiV5.ShellReg;
using WinGuiV5.Fetch;
using WinGuiV5.Properties;
using MessageBox = System.Windows.MessageBox;
using WinGuiV5.Set;
using WinGuiV5.Core;

namespace WinGuiV5.Utilities
{
    public class ContextEnvironment
    {
        #region DEBUG
        internal static bool IsDebug
        {
            get
            {
#if DEBUG
                return true;
#endif
                return false;
            }
        }

        #endregion


        #region Properties

        private static string profilesDirectory = null;

        private static string logsDirectory = null;

        public static string ProfilesDirectory
        {
            get
            {
                if (profilesDirectory == null)
                    return CommonUtils.FixPath(DefaultZenlavoDirectory) + "Profiles\\";
                return profilesDirectory;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    profilesDirectory = CommonUtils.FixPath(value);
                }
            }
        }

        public static string LogsDirectory
        {
            get
            {
                if (logsDirectory == null)
                    return CommonUtils.FixPath(DefaultZenlavoDirectory) + "Logs\\";
                return logsDirectory;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    logsDirectory = CommonUtils.FixPath(value);
                }
            }
        }

        public static string DefaultProfilesDirectory
        {
            get { return MyPath.Combine(true, DefaultZenlavoDirectory, "Profiles"); }
        }

        public static string OriginalDefaultTresorPath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + @"\My Tresors";
            }
        }

        private static string defaultTresorPath = "";
        public static string DefaultTresorPath
        {
            get
            {
                if (defaultTresorPath == "")
                {
                    string selected = OriginalDefaultTresorPath;
                    try
                    {
                        if (!Directory.Exists(selected))
                        {
                            Directory.CreateDirectory(selected);
                        }
                        defaultTresorPath = selected;
                        return selected;
                    }
                    catch (Exception e)
                    {
                        defaultTresorPath = OriginalDefaultTresorPath;
                        return OriginalDefaultTresorPath;

                    }
                }
                else
                {
                    if(defaultTresorPath == System.AppDomain.CurrentDomain.BaseDirectory)
                    {
                        defaultTresorPath = OriginalDefaultTresorPath;
                        return OriginalDefaultTresorPath;
                    }
                    return defaultTresorPath;
                }
            }
            set
            {
                // path was validated earlier in the call stack
                defaultTresorPath = value;
            }
        }

        internal static void UpdateDefaultTresorPathFromMountPath(string path)
        {
            try
            {
                DefaultTresorPath = CommonUtils.GetDirectoryParentOrNull(path) ?? defaultTresorPath;
            }
            catch (NullReferenceException)
            {

            }
            catch
            {
                /* ignore */
            }    
        }

        public static string GetSystem32DirectoryPath()
        {
            var path = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            string system32Path = MyPath.Combine(true, path, "system32");
            if (Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess)
            {
                system32Path = MyPath.Combine(true, path, "sysnative");
            }
            return system32Path;
        }

        private static string defaultZenlavoDirectory = null;

        public static string DefaultZenlavoDirectory
        {
            get
            {
                if (defaultZenlavoDirectory == null)
                    return CommonUtils.FixPath(MyPath.GetDirectoryName(Assembly.GetExecutingAssembly().Location, true));
                return defaultZenlavoDirectory;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    defaultZenlavoDirectory = CommonUtils.FixPath(value);
                }
            }
        }

        private static HashSet<string> knownExtensions = null;

        private static async Task getKnownFileTypes()
        {
            try
            {
                RegistryKey rkRoot = Registry.ClassesRoot;
                await Task.Run(() =>
                {
                    string[] fileExtnsions = rkRoot.GetSubKeyNames().Where(x => x.StartsWith(".")).Select(x => x.Substring(1)).ToArray();
                    knownExtensions = new HashSet<string>(fileExtnsions);
                });
            }
            catch (Exception)
            {
                knownExtensions = new HashSet<string>();
            }
        }

        public static void InitKnownExtensions()
        {
            try
            {
                getKnownFileTypes();
            }
            catch
            {

            }
        }

        public static bool IsKnownExtension(string ext)
        {
            if (string.IsNullOrEmpty(ext)) { return false; }
            if (ext.StartsWith(".")) { return false; }
            if (knownExtensions == null) { getKnownFileTypes(); return true; /* better to show [x] extension icons than not to show any icon at all */}
            if (knownExtensions.Count == 0) { return true; /* better to show [x] extension icons than not to show any icon at all */ }
            return knownExtensions.Contains(ext);
        }
        #endregion

        #region chaos
        internal static int GetDpiPercent()
        {
            try
            {
                PropertyInfo pixelWidthProperty = typeof(SystemParameters).GetProperty("DpiX", BindingFlags.NonPublic | BindingFlags.Static);
                PropertyInfo pixelHeightProperty = typeof(SystemParameters).GetProperty("Dpi", BindingFlags.NonPublic | BindingFlags.Static);

                var dpiX = (int)pixelWidthProperty.GetValue(null, null);
                var dpiY = (int)pixelHeightProperty.GetValue(null, null);
                if (dpiX != dpiY) { return 100; }
                return (int)Math.Round(dpiX / 96.0 * 100.0 + 1e-09, 0);
            }
            catch
            {
                return 100;
            }
        }

        public static SecureStoreData GetSecureLoginData()
        {
            if (!File.Exists(SecureLoginFile))
                return null;
            try
            {
                return CommonUtils.Deserialize<SecureStoreData>(ProtectData.Unprotect(File.ReadAllBytes(SecureLoginFile)));
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Unable to retrieve autologin data! ", ex);
                return null;
            }
        }

        public static void SetSecureLoginData(SecureStoreData data)
        {
            File.WriteAllBytes(SecureLoginFile, ProtectData.Protect(CommonUtils.Serialize(data)));
        }

        public static void SetCoreLoginSecret(string pathToUserProfileDir, byte[] data)
        {
            File.WriteAllBytes(MyPath.Combine(true, pathToUserProfileDir, CoreSecureLoginFileName),
                             ProtectData.Protect(data));
        }
        static readonly string SecureLoginFile = ProfilesDirectory + "securelogin";
        static readonly string CoreSecureLoginFileName = "login.secret";

        public static byte[] GetCoreLoginSecret(string pathToFolder)
        {
            var path = MyPath.Combine(true, pathToFolder, CoreSecureLoginFileName);
            if (!File.Exists(path))
                return null;
            try
            {
                return ProtectData.Unprotect(File.ReadAllBytes(path));
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Unable to retrieve autologin data! ", ex);
                return null;
            }
        }

        public static void RemoveLoginData()
        {
            try
            {
                File.Delete(SecureLoginFile);
            }
            catch
            {
            }
        }

        public static string FindFile(string fileName, string baseFolder)
        {
            string fallbackPath = "";
            switch (MultiDpiExtensionHelper.developer)
            {
                case MultiDpiExtensionHelper.Developer.WValnomex:
                    fallbackPath = @"c:\Users\dev.one\gitdevel\WinAsyncGUI\ZenlavoApp\WinGuiV5\Images\error.png";
                    break;
                case MultiDpiExtensionHelper.Developer.IValnomex:
                    fallbackPath = @"c:\Users\dev.two\git\WinAsyncGUI\ZenlavoApp\WinGuiV5\Images\error.png";
                    break;
                case MultiDpiExtensionHelper.Developer.Misanix:
                    fallbackPath = @"c:\Users\dev.three\git\winasyncgui\ZenlavoApp\WinGuiV5\Images\error.png";
                    break;
            }
            return findFileInner(fileName, baseFolder) ?? fallbackPath;
        }

        private static string findFileInner(string fileName, string baseFolder)
        {
            var files = Directory.GetFiles(baseFolder);
            if (files.Any(x => MyPath.GetFileName(x, true) == fileName))
            {
                return files.First(x => MyPath.GetFileName(x, true) == fileName);
            }
            string found = null;
            foreach (var subFolder in Directory.GetDirectories(baseFolder))
            {
                var result = findFileInner(fileName, subFolder);
                if (result != null)
                {
                    found = result;
                }
            }
            return found;
        }

        internal static void SetAlignmentForced()
        {
            try
            {
                if (SystemParameters.MenuDropAlignment)
                {
                    FieldInfo menuDropAlignmentField = typeof(SystemParameters).GetField("_menuDropAlignment", BindingFlags.NonPublic | BindingFlags.Static);
                    if (menuDropAlignmentField != null)
                    {
                        menuDropAlignmentField.SetValue(null, false);
                    }
                    bool currentAlignment = SystemParameters.MenuDropAlignment;
                }
            }
            catch
            {
            }
        }

        #endregion

        #region Proxy Credentials

        static readonly string ProxyCredentialsFile = DefaultProfilesDirectory + "secureproxy";

        public static SecureStoreData GetProxyCredentialsData()
        {
            try
            {
                if (!File.Exists(ProxyCredentialsFile))
                    return null;
                return CommonUtils.Deserialize<SecureStoreData>(ProtectData.Unprotect(File.ReadAllBytes(ProxyCredentialsFile)));
            }
            catch (Exception e)
            {
                App.Current.Logger.LogError("Failed to retrieve proxy credentials data!", e);
                return null;
            }
        }

        public static void SetProxyCredentialsData(SecureStoreData proxyData)
        {
            File.WriteAllBytes(ProxyCredentialsFile,
                               ProtectData.Protect(CommonUtils.Serialize(proxyData)));
        }

        public static void RemoveProxyCredentialsData()
        {
            try
            {
                File.Delete(ProxyCredentialsFile);
            }
            catch
            {
            }
        }

        #endregion

        public static SecureString GetPasswordFromPasswordBox(object watermarkedPasswordBox)
        {
            if (watermarkedPasswordBox == null)
            {
                return null;
            }
            if (!(watermarkedPasswordBox is WatermarkPasswordBox ||
                watermarkedPasswordBox is DarkWatermarkPasswordBox ||
                watermarkedPasswordBox is BorderedRegTextbox))
            {
                var ex = new ArgumentNullException("watermarkedPasswordBox",
                        "Password holder is not provided for login command handler!");
                App.Current.Logger.LogError("Password holder is not provided for login command handler!", ex);
                throw ex;
            }
            SecureString pwd = null;
            if (watermarkedPasswordBox is WatermarkPasswordBox)
            {
                pwd = (watermarkedPasswordBox as WatermarkPasswordBox).ContentPasswordBox.SecurePassword;
            }
            else if (watermarkedPasswordBox is DarkWatermarkPasswordBox)
            {
                pwd = (watermarkedPasswordBox as DarkWatermarkPasswordBox).ContentPasswordBox.SecurePassword;
            }
            else
            {
                pwd = (watermarkedPasswordBox as BorderedRegTextbox).GetPassword();
            }
            return pwd;
        }


        #region Size and Count Calculators

        /// <summary>
        /// Gets the size of files and directories at once
        /// </summary>
        /// <param name="filesAndDirs">array of files and directories</param>
        public static ulong GetSizeOfFilesAndDirs(string[] filesAndDirs)
        {
            ulong size = 0;
            foreach (var fileOrDir in filesAndDirs)
            {
                if (File.Exists(fileOrDir)) // file
                {
                    var fsInfo = new FileInfo(fileOrDir);
                    size += (ulong)(fsInfo.Length);
                }
                else if (Directory.Exists(fileOrDir)) // dir
                {
                    size += GetSizeOfFilesAndDirs(Directory.GetFileSystemEntries(fileOrDir));
                }
            }
            return size;
        }

        /// <summary>
        /// Gets the number of files in files and directories at once.
        /// </summary>
        /// <param name="filesAndDirs">files and directories to get the number of files of.</param>
        public static int GetCountOfFilesInFilesAndDirs(string[] filesAndDirs)
        {
            int count = 0;
            foreach (var fileOrDir in filesAndDirs)
            {
                if (File.Exists(fileOrDir)) // file
                {
                    ++count;
                }
                else if (Directory.Exists(fileOrDir)) // dir
                {
                    count += GetCountOfFilesInFilesAndDirs(Directory.GetFileSystemEntries(fileOrDir));
                }
            }
            return count;
        }

        #endregion

        #region First start and Full Install

        public static bool CreateFirstStart()
        {
            return createCustomFile("firstStart.txt");
        }

        private static bool createCustomFile(string fileName)
        {
            string fullPath = getFileNearExePath(fileName);
            if (!File.Exists(fullPath))
            {
                try
                {
                    File.Create(fullPath);
                }
                catch (Exception e)
                {
                    try
                    {
                        App.Current.Logger.LogError("Failed to create custom file (" + fileName + ").", e);
                    }
                    catch (Exception ex) { }
                }
                return false;
            }
            return true;
        }

        private static string getFileNearExePath(string fileName)
        {
            return CommonUtils.FixPath(MyPath.GetDirectoryName(Assembly.GetExecutingAssembly().Location, true)) + fileName;
        }

        #endregion


        internal static string[] GetAvailableProfileList()
        {
            var dirs = Directory.GetDirectories(ProfilesDirectory);
            return dirs.Select(dir =>
            {
                return dir.Contains('\\') ? dir.Substring(dir.LastIndexOf(@"\", StringComparison.Ordinal) + 1) : dir;
            }).ToArray();
        }

        #region Zenlavo protocol setting

        private static void protocolRemoveWarningsForIE()
        {
            try
            {
                using (RegistryKey warningForTresKey = Registry.CurrentUser.CreateSubKey(
                     @"Software\Microsoft\Internet Explorer\ProtocolExecute\zenlavo"))
                {
                    if (warningForTresKey != null)
                        warningForTresKey.SetValue("WarnOnOpen", 0);
                }
            }
            catch { /* ignore error */}
        }

        public static void SetZenlavoProtocolHandler(bool force = false)
        {
            if (!force)
            {
                using (RegistryKey ieTresKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Internet Explorer\\ProtocolExecute\\zenlavo"))
                {
                    if (ieTresKey != null)
                    {
                        return; //IE's set
                    }
                    else
                    {
                        protocolRemoveWarningsForIE(); // IE's not set, but protocol warning flag might be left out from a wrong uninstall, which is safe to remote
                    }

                }
                try
                {
                    using (RegistryKey normalzenlavoprotocolkey = Registry.CurrentUser.OpenSubKey(@"Software\Classes\zenlavo"))
                    {
                        if (normalzenlavoprotocolkey != null)
                        {
                            return; //protocol handler exists, we don't want to fool someone's settings
                        }
                    }
                }
                catch { /* nasty hack */}
            }
            using (RegistryKey zenlavoprotocolkey = Registry.CurrentUser.CreateSubKey(@"Software\Classes\zenlavo"))
            {
                if (zenlavoprotocolkey == null)
                {
                    throw new InvalidOperationException(@"Failed to create Software\Classes\zenlavo!");
                }
                using (RegistryKey commandkey = zenlavoprotocolkey.CreateSubKey(@"shell\open\command"))
                {
                    if (commandkey == null)
                    {
                        throw new InvalidOperationException(@"Failed to create shell\open\command!");
                    }

                    zenlavoprotocolkey.SetValue("", "URL:Zenlavo protocol (Zenlavo%20protocol)");
                    zenlavoprotocolkey.SetValue("URL Protocol", "");
                    commandkey.SetValue("", "\"" + ContextEnvironment.DefaultZenlavoDirectory + "Zenlavo.exe\" \"%1\"");
                }
            }

        }
        #endregion

        #region Shell extensions manager
        internal static void HandleShellExtensions()
        {
            try
            {
                List<string> possibleOldShellExtension = new List<string>();
                foreach (var filename in Directory.GetFiles(MyPath.GetDirectoryName(Assembly.GetExecutingAssembly().Location, true), "ZenlavoExt*.dll"))
                {
                    // maybe ZenlavoExt64.dll's format [ZenlavoExt86_1.dll] preceding version [ZenlavoExt86.dll]
                    possibleOldShellExtension.Add(filename);
                }
                foreach (var filename in Directory.GetFiles(MyPath.GetDirectoryName(Assembly.GetExecutingAssembly().Location, true), "ZenlavoShellExt*.dll"))
                {
                    // maybe ZenlavoShellExt.dll [and the following if one install reoccurs: ZenlavoShellExt_1.dll and ZenlavoShellExt_1.dll ]
                    possibleOldShellExtension.Add(filename);
                }

                var current32Shell = CommonUtils.FixPath(MyPath.GetDirectoryName(Assembly.GetExecutingAssembly().Location, true)) + "ZenlavoExt86_3.dll";
                var current64Shell = CommonUtils.FixPath(MyPath.GetDirectoryName(Assembly.GetExecutingAssembly().Location, true)) + "ZenlavoExt64_3.dll";
                possibleOldShellExtension.Remove(current32Shell);
                possibleOldShellExtension.Remove(current64Shell);
                var shellBytes = FileResources.ZenlavoExt86_3;
                var shellPath = CommonUtils.FixPath(ContextEnvironment.DefaultZenlavoDirectory) + "ZenlavoExt86_3.dll";
                // MUST BE WRITTEN TO THE EXECDIRECTORY OR CRAAAAASH!
                var shellBytes64 = FileResources.ZenlavoExt64_3;
                var shellPath64 = CommonUtils.FixPath(ContextEnvironment.DefaultZenlavoDirectory) + "ZenlavoExt64_3.dll";
                // MUST BE WRITTEN TO THE EXECDIRECTORY OR CRAAAAASH!
                bool unpackNeeded = false;
                Func<string, byte[], bool> unpackShell = ((string shPth, byte[] shRes) =>
                {
                    if (!File.Exists(shPth))
                    {
                        try
                        {
                            using (FileStream fs = new FileStream(shPth, FileMode.OpenOrCreate))
                            {
                                fs.Write(shRes, 0, shRes.Length);
                            }
                            return true;
                        }
                        catch (Exception suc)
                        {
                            try { Logger.LogException("Failed to unpack shell extension dll!", suc); }
                            catch { /* Ignore*/ }
                            return false;
                        }
                    }
                    else
                        return false;
                });

                if (unpackShell(shellPath, shellBytes))
                {
                    unpackNeeded = true;
                }
                if (unpackShell(shellPath64, shellBytes64))
                {
                    unpackNeeded = true;
                }
                bool brandNew = true;

                ShellRegister regger = new ShellRegister();
                if (!unpackNeeded)
                {
                    unpackNeeded = regger.IsRegistryEntryIsMissing();
                }

                try
                {
                    regger.InstallShellServer(possibleOldShellExtension.ToArray(), true);
                    foreach (var oldShellExFile in possibleOldShellExtension)
                    {
                        File.Delete(oldShellExFile);
                    }
                    possibleOldShellExtension.ForEach((oldShellEx) =>
                    {
                        if (oldShellEx.ToLower().Contains("zenlavoshellext"))
                        {
                            try
                            {
                                regger.TryUninstallShellServer(oldShellEx, Environment.Is64BitOperatingSystem);
                            }
                            catch (Exception ex)
                            {
                                Logger.LogException("Failed to unregister and uninstall a shell extension!!!", ex);
                            }
                        }
                    });
                }
                catch
                {
                    //ignore errors...
                }

                if (unpackNeeded || UpdateShellEx("2.0.2.0", out brandNew))
                {
                    RemoveShellEx();
                    // remove might earlier approved form Windows\\system32 list, if they had the earlier user interaction need because installed in non-admin way
                    try
                    {
                        regger.RemoveMightEarlierApproved();
                    }
                    catch (Exception ex)
                    {
                        try { Logger.LogException("Failed to RemoveMightEarlierApproved()!!!", ex); }
                        catch (Exception ex2) { }
                    }
                    // remove old clsid-s that are registered for classes in the localapplicationdata\\zenlavo while these extensions 
                    //    were registered from this exe installer in the localapplicationdata\\zenlavo older path
                    try
                    {
                        regger.RemoveMightEarlierClsid();
                    }
                    catch (Exception ex)
                    {
                        try { Logger.LogException("Failed to RemoveMightEarlierClsid()!!!", ex); }
                        catch (Exception ex2) { }
                    }
                    // register it now only for this user
                    regger.InstallShellServer(new String[] { current64Shell, current32Shell }, false);

                    CreateShellEx("2.0.2.0");
                }
            }
            catch (Exception e)
            {
                try { Logger.LogException("Failed to install and register shell extension!!!", e); }
                catch { }
            }
        }

        internal static void CreateShellEx(string versionString)
        {
            File.WriteAllText(getFileNearExePath("shellReg"), versionString);
        }

        internal static bool UpdateShellEx(string versionString, out bool brandNew)
        {
            brandNew = false;
            if (checkCustomFile("shellReg"))
            {
                try
                {
                    if (File.ReadAllText(getFileNearExePath("shellReg")) == versionString)
                    {
                        return false;
                    }
                    else
                    {
                        File.WriteAllText(getFileNearExePath("shellReg"), versionString);
                        return true;
                    }
                }
                catch
                {
                    return true;
                }
            }
            else
            {
                brandNew = true;
                File.WriteAllText(getFileNearExePath("shellReg"), versionString);
                return true;
            }
        }

        internal static void RemoveShellEx()
        {
            removeCustomFile("shellReg");
        }

        private static void removeCustomFile(string fileName)
        {
            string fullPath = getFileNearExePath(fileName);
            try
            {
                if (File.Exists(fullPath))
                {
                    File.Delete(fullPath);
                }
            }
            catch (Exception e)
            {
                App.Current.Logger.LogError("Failed to remove custom file (" + fileName + ").", e);
            }
        }

        private static bool checkCustomFile(string fileName)
        {
            try
            {
                return File.Exists(getFileNearExePath(fileName));
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Folder icon with libini

        public static void SetFolderIcon(string folderPath, string icoPath) // "local\Zenlavo_v01\Zenlavo.exe,0"
        {
            if (folderPath == null) return;
            try
            {
                WinApi.LPSHFOLDERCUSTOMSETTINGS options = new WinApi.LPSHFOLDERCUSTOMSETTINGS();
                string pszPath = folderPath;
                WinApi.SHGetSetFolderCustomSettings(ref options, pszPath, WinApi.FCS_READ);
                options.dwMask |= WinApi.FCSM_ICONFILE;
                options.pszIconFile = icoPath;
                WinApi.SHGetSetFolderCustomSettings(ref options, pszPath, WinApi.FCS_FORCEWRITE);

                try
                {
                    var di = new DirectoryInfo(folderPath);
                    if (icoPath == null && (di.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    {
                        di.Attributes &= ~FileAttributes.ReadOnly;
                    }
                }
                catch { }
            }
            catch (Exception e)
            {
                App.Current.Logger.Log("Failed to create folder icon on folder.");
            }
        }
        #endregion

        #region Fast Access

        internal static bool IsFavoriteTresor(string path)
        {
            try
            {
                var fullPath = NormalizePath(path);
                if (NormalizePath(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic)) == fullPath)
                {
                    return true;
                }
                if (NormalizePath(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures)) == fullPath)
                {
                    return true;
                }
                if (NormalizePath(Environment.GetFolderPath(Environment.SpecialFolder.Personal)) == fullPath)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }

        }
        public static string NormalizePath(string path, bool toupper = true)
        {
            if (toupper)
                return Path.GetFullPath(new Uri(path).LocalPath)
                    .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                    .ToUpperInvariant();
            return Path.GetFullPath(new Uri(path).LocalPath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        public static string ProvidePathFromString(String filename)
        {

            filename = Path.GetFullPath(filename);
            var dir = new DirectoryInfo(filename);
            dir.Create();
            return filename;

        }


        #endregion

        #region OS Getters

        public static string GetUserProfilePath()
        {
            var userProfile = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)).FullName;
            if (Environment.OSVersion.Version.Major >= 6)
            {
                userProfile = Directory.GetParent(userProfile).FullName;
            }
            return userProfile;
        }

        internal static string GetUserProfileTempPath()
        {
            return GetUserProfilePath() + @"\.zenlavo\";
        }

        internal static bool IsXpSp3OrAbove()
        {
            try
            {
                OperatingSystem os = Environment.OSVersion;
                if (os.Platform == PlatformID.Win32Windows || os.Platform == PlatformID.WinCE ||
                    os.Platform == PlatformID.Win32S)
                    return false;
                if (os.Platform == PlatformID.Win32NT)
                {
                    if (os.Version.Major < 5)
                        return false;
                    if (os.Version.Major == 5 && os.Version.Minor < 1)
                        return false;
                    if ((os.Version.Major == 5 && os.Version.Minor == 1))
                    {
                        if (belowSP3(os.ServicePack))
                            return false;
                        else
                            return true;
                    }
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                return true;
            }
        }

        private static bool belowSP3(string servicePack)
        {
            if (string.IsNullOrEmpty(servicePack)) { return true; /* no service pack, not known os version */ }
            if (servicePack.ToLower() == "service pack 1" || servicePack.ToLower() == "service pack 2") { return true; }
            if (servicePack == "1" || servicePack == "2" || servicePack == "0") { return true; }
            if (servicePack.ToLower().EndsWith("1") || servicePack.ToLower().EndsWith("2") || servicePack.ToLower().EndsWith("0"))
            {
                // probably Service Pack 1 or Service Pack 2
                return true;
            }
            return false;
        }

        internal static bool IsDotNet45UnsupportedOnThisPatform()
        {
            try
            {
                OperatingSystem os = Environment.OSVersion;
                if (os.Platform == PlatformID.Win32Windows || os.Platform == PlatformID.WinCE ||
                    os.Platform == PlatformID.Win32S)
                {
                    return true;
                }
                if (os.Platform == PlatformID.Win32NT)
                {
                    if (os.Version.Major < 5)
                        return true;
                    if (os.Version.Major == 5 && os.Version.Minor < 1)
                        return true;
                    if ((os.Version.Major == 5 && os.Version.Minor == 1))
                        return true;
                    if (os.Version.Major == 6 && os.Version.Minor == 0)
                    {
                        var sp = os.ServicePack;
                        if (!string.IsNullOrEmpty(sp))
                        {
                            if (sp.Contains('1'))
                                return true;
                            else
                                return false;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    if (os.Version.Major == 6 && os.Version.Minor == 1)
                    {
                        var sp = os.ServicePack;
                        if (!string.IsNullOrEmpty(sp))
                        {
                            return false;
                        }
                        else
                        {
                            return false;
                        }

                    }
                    return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        internal static bool IsXp()
        {
            try
            {
                OperatingSystem os = Environment.OSVersion;
                if (os.Platform == PlatformID.Win32Windows || os.Platform == PlatformID.WinCE ||
                    os.Platform == PlatformID.Win32S)
                    return false;
                if (os.Platform == PlatformID.Win32NT)
                {
                    if (os.Version.Major < 5)
                        return true;
                    if (os.Version.Major == 5 && os.Version.Minor < 1)
                        return true;
                    if ((os.Version.Major == 5 && os.Version.Minor == 1))
                        return true;
                    return false;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal static bool IsWindows10OrAbove()
        {
            try
            {
                OperatingSystem os = Environment.OSVersion;
                if (os.Platform == PlatformID.Win32Windows || os.Platform == PlatformID.WinCE ||
                    os.Platform == PlatformID.Win32S)
                    return false;
                if (os.Platform == PlatformID.Win32NT)
                {
                    if (os.Version.Major >= 10)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }


        internal static string GetOsVersion()
        {
            string versionString = Environment.OSVersion.ToString();
            return versionString;
        }

        internal static bool Is64Bit()
        {
            return Environment.Is64BitOperatingSystem;
        }

        public static string GetDotNetVersion()
        {
            try
            {
                return Get45or451VersionStringFromRegistry() + " (" + FileVersionInfo.GetVersionInfo(typeof(int).Assembly.Location).ProductVersion + ")";
            }
            catch
            {
                return ".NET detection error";
            }
        }

        public static bool IsDotNet4()
        {
            try
            {
                if (Get45or451VersionStringFromRegistry() == ".NET Not4.5")
                {
                    if (FileVersionInfo.GetVersionInfo(typeof(int).Assembly.Location).ProductVersion.StartsWith("4.0"))
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        ///  Checking the version using >= enables forward compatibility.
        /// </summary>
        private static string Get45or451VersionStringFromRegistry()
        {
            try
            {
                using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32)
                    .OpenSubKey(@"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full\"))
                {
                    if (ndpKey != null)
                    {
                        int releaseKey = Convert.ToInt32(ndpKey.GetValue("Release"));
                        return ".NET " + CheckFor45DotVersion(releaseKey);
                    }
                }
            }
            catch
            {
                // treat as not found
            }
            return ".NET Not4.5";
        }

        /// <summary>
        ///  Checking the version using >= will enable forward compatibility, 
        ///  however you should always compile your code on newer versions of
        ///  the framework to ensure your app works the same.
        /// </summary>
        private static string CheckFor45DotVersion(int releaseKey)
        {
            if (releaseKey >= 393273)
            {
                return "4.6";
            }
            if (releaseKey >= 379893)
            {
                return "4.5.2";
            }
            if (releaseKey >= 378675)
            {
                return "4.5.1";
            }
            if (releaseKey >= 378389)
            {
                return "4.5";
            }
            // This code should never execute. A non-null release key should mean
            // that 4.5 or later is installed.
            return "Not4.5";
        }

        #endregion

        #region quick access chaos
        public static void SetFavourites(Action<string> log)
        {
            if (!IsWindows10OrAbove())
            {
                return;
            }
            #region              setup favs

            try
            {
                var targetFolder = MyPath.Combine(true, Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), @".zenlavo\Tresors");
                if (!Directory.Exists(targetFolder))
                {
                    Directory.CreateDirectory(targetFolder);
                }
            }
            catch { }
            try
            {
                if (favouritesAlreadyInstalled(WinGuiV5.Properties.Resources.Shell_SyncedTresors))
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                log("Failed to detect that favourites is already installed or not. Installing..." + ex);
            }
            var zenlavonav = Guid.Parse("{d6eb3938-8cbe-4cc5-8cfa-c89750619193}");
            var fileexplorernav = Guid.Parse("{34693592-b901-4106-840a-cafc3dd11281}");

            // registry in current user's hive -- CurrentUser, CreateSubKey
            foreach (var regview in new RegistryView[] { RegistryView.Registry32, RegistryView.Registry64 })
            {
                RegistryKey basekey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, regview);
                var clsidkey = basekey.OpenSubKey(@"SOFTWARE\Classes\CLSID", true);
                if (clsidkey == null)
                {
                    log("[Favourites] CLSID cannot be opened to write!");
                    return;
                }

                try
                {
                    insertClsid(WinGuiV5.Properties.Resources.Shell_SyncedTresors, 65, clsidkey, zenlavonav, log, @"%USERPROFILE%\.zenlavo\Tresors");
                }
                catch (Exception e)
                {
                    log("Failed to insert CLSID for " + regview + "! Exiting... " + e);
                    return;
                }
            }

            RegistryKey j64key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Is64Bit() ? RegistryView.Registry64 : RegistryView.Registry32);

            var j64winents = j64key.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Desktop\NameSpace", true);

            if (j64winents == null)
            {
                log("[Favourites] Cannot open NameSpaces!");
                return;
            }
            var target = j64winents.CreateSubKey(zenlavonav.ToString("B").ToUpper(), RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (target == null)
            {
                log("[Favourites] Cannot create Zenlavo namespace!");
                return;
            }
            target.SetValue("", @"Zenlavo", RegistryValueKind.String);

            var j64hidedeskicons = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\HideDesktopIcons\NewStartPanel", true);
            if (j64hidedeskicons == null)
            {
                log("[Favourites] Cannot open hidedesktopicons newstartpanel!");
                return;
            }
            j64hidedeskicons.SetValue(zenlavonav.ToString("B").ToUpper(), 1, RegistryValueKind.DWord);

            RegistryKey explorerclsidkey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Is64Bit() ? RegistryView.Registry64 : RegistryView.Registry32).OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\CLSID", true);

            if (explorerclsidkey != null && explorerclsidkey.GetSubKeyNames().Contains(zenlavonav.ToString("B").ToUpper()))
            {
                explorerclsidkey.DeleteSubKeyTree(zenlavonav.ToString("B").ToUpper());
            }

            #endregion
        }

        public static void DeleteFavourites()
        {
            //clear Registry32 view
            try
            {
                var basekey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry32);
                var zenlavo_idstring = "d6eb3938-8cbe-4cc5-8cfa-c89750619193".ToUpper();
                try
                {
                    basekey.DeleteSubKeyTree(@"Software\Classes\CLSID\{" + zenlavo_idstring + "}");
                }
                catch { }
                try
                {
                    basekey.DeleteSubKeyTree(@"Software\Classes\Wow6432Node\CLSID\{" + zenlavo_idstring + "}");
                }
                catch { }
                try
                {
                    basekey.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Desktop\NameSpace\{" + zenlavo_idstring + "}");
                }
                catch { }
                try
                {
                    var hidedesktopiconkey = basekey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\HideDesktopIcons\NewStartPanel", true);
                    if (hidedesktopiconkey != null)
                    {
                        hidedesktopiconkey.DeleteValue("{" + zenlavo_idstring + "}");
                    }
                }
                catch { }

            }
            catch { }

            // clear Registry64 view
            try
            {
                var basekey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, RegistryView.Registry64);
                var zenlavo_idstring = "d6eb3938-8cbe-4cc5-8cfa-c89750619193".ToUpper();
                try
                {
                    basekey.DeleteSubKeyTree(@"Software\Classes\CLSID\{" + zenlavo_idstring + "}");
                }
                catch { }
                try
                {
                    basekey.DeleteSubKeyTree(@"Software\Classes\Wow6432Node\CLSID\{" + zenlavo_idstring + "}");
                }
                catch { }
                try
                {
                    basekey.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Desktop\NameSpace\{" + zenlavo_idstring + "}");
                }
                catch { }
                try
                {
                    var hidedesktopiconkey = basekey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\HideDesktopIcons\NewStartPanel", true);
                    if (hidedesktopiconkey != null)
                    {
                        hidedesktopiconkey.DeleteValue("{" + zenlavo_idstring + "}");
                    }
                }
                catch { }

            }
            catch { }

        }

        private static bool favouritesAlreadyInstalled(string navName)
        {
            Guid zenlavoNavGuid = Guid.Parse("{d6eb3938-8cbe-4cc5-8cfa-c89750619193}");
            var clsidkey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Classes\CLSID", true);
            if (clsidkey == null)
            {
                return false;
            }
            var zenlavoKey = clsidkey.OpenSubKey(zenlavoNavGuid.ToString("B").ToUpper(), RegistryKeyPermissionCheck.Default);
            if (zenlavoKey == null)
            {
                return false;
            }
            if ((zenlavoKey.GetValue("") as string) != navName)
            {
                return false;
            }
            var desktopnamespacekey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Desktop\NameSpace", true);
            if (desktopnamespacekey != null)
            {
                if (desktopnamespacekey.OpenSubKey(zenlavoNavGuid.ToString("B").ToUpper(), RegistryKeyPermissionCheck.ReadSubTree) == null)
                {
                    return false;
                }
            }
            var hidedesktopiconskey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\HideDesktopIcons\NewStartPanel", true);
            if (hidedesktopiconskey != null)
            {
                if (hidedesktopiconskey.GetValue(zenlavoNavGuid.ToString("B").ToUpper()) == null)
                {
                    return false;
                }
            }
            var basekey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Is64Bit() ? RegistryView.Registry64 : RegistryView.Registry32);
            if (basekey != null)
            {
                var csidkey = basekey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\CLSID", true);
                if (csidkey != null)
                {
                    if (csidkey.GetSubKeyNames().Contains(zenlavoNavGuid.ToString("B").ToUpper())) { return false; }
                }
            }
            return true;
        }

        private static void insertClsid(string name, int order, RegistryKey clsid, Guid navGuid, Action<String> log, string targetfolderpath)
        {
            var rnavGuid = clsid.CreateSubKey(navGuid.ToString("B").ToUpper(), RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (rnavGuid == null)
            {
                log("[ExeFavourites] Cannot create CLSID subkey to add zenlavo!");
                return;
            }
            rnavGuid.SetValue("", name, RegistryValueKind.String);
            rnavGuid.SetValue("SortOrderIndex", order, RegistryValueKind.DWord);
            rnavGuid.SetValue("System.IsPinnedToNamespaceTree", 1, RegistryValueKind.DWord);

            var defaultIcon = rnavGuid.CreateSubKey("DefaultIcon", RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (defaultIcon == null)
            {
                log("[ExeFavourites] Cannot set icon key!");
                return;
            }
            defaultIcon.SetValue("", @"%LOCALAPPDATA%\Zenlavo\v0.8\Zenlavo.exe,0", RegistryValueKind.ExpandString); // IMPORTANT LINE


            var inprocserver = rnavGuid.CreateSubKey("InProcServer32", RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (inprocserver == null)
            {
                log("[ExeFavourites] Cannot set server key!");
                return;
            }
            inprocserver.SetValue("", @"%SYSTEMROOT%\system32\shell32.dll", RegistryValueKind.ExpandString); // IMPORTANT LINE

            var instance = rnavGuid.CreateSubKey("Instance", RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (instance == null)
            {
                log("[ExeFavourites] Cannot set instance key!");
                return;
            }
            instance.SetValue("", "", RegistryValueKind.String); // IMPORTANT LINE
            instance.SetValue("CLSID", "{0E5AAE11-A475-4c5b-AB00-C66DE400274E}", RegistryValueKind.String); // IMPORTANT LINE

            var initbag = instance.CreateSubKey("InitPropertyBag", RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (initbag == null)
            {
                log("[ExeFavourites] Cannot add initBag to instance!");
                return;
            }
            initbag.SetValue("", "", RegistryValueKind.String); // IMPORTANT LINE
            initbag.SetValue("Attributes", 17, RegistryValueKind.DWord); // IMPORTANT LINE
            initbag.SetValue("TargetFolderPath", targetfolderpath, RegistryValueKind.ExpandString); // IMPORTANT LINE


            var shellFolder = rnavGuid.CreateSubKey("ShellFolder", RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (shellFolder == null)
            {
                log("[ExeFavourites] Cannot set shellfolder key!");
                return;
            }
            shellFolder.SetValue("", "", RegistryValueKind.String); // IMPORTANT LINE
            shellFolder.SetValue("Attributes", unchecked((int)0xF084012D), RegistryValueKind.DWord); // IMPORTANT LINE
            shellFolder.SetValue("FolderValueFlags", 0x28, RegistryValueKind.DWord); // IMPORTANT LINE
            shellFolder.SetValue("PinToNameSpaceTree", "", RegistryValueKind.String); // IMPORTANT LINE
        }

        internal static bool IsProcessRunning(string proc)
        {
            try
            {
                return Process.GetProcessesByName(proc).Length != 0;
            }
            catch
            {
                return false;
            }
        }

        #endregion

        #region Installer Data loading

        internal static InstallerData GetDataFromInstallerName(string installerName)
        {
            try
            {
                if (installerName == null || !installerName.ToLower().EndsWith(".exe")) { return null; }
                string fileNamePart = MyPath.GetFileNameWithoutExtension(installerName, false);
                if (!fileNamePart.ToLower().StartsWith("zenlavo_for_"))
                    fileNamePart = fileNamePart.Replace('-', '/');
                string fileNamePartToLower = fileNamePart.ToLower();
                if (fileNamePartToLower.ToLower().StartsWith("zenlavo_for_") && (fileNamePartToLower.ToLower().EndsWith("_1") || fileNamePartToLower.ToLower().EndsWith("_0")))
                {
                    string userInteralPart = fileNamePart.Substring("Zenlavo_for_".Length);
                    StartScreen screenStartInfo;

                    char registerValueChar = fileNamePart[fileNamePart.Length - 1];
                    screenStartInfo = registerValueChar == '1' ? StartScreen.Login : (registerValueChar == '0' ? StartScreen.Registration : StartScreen.Login);
                    userInteralPart = userInteralPart.Substring(0, userInteralPart.Length - ("_X".Length));
                    
                    if (userInteralPart.Contains('(') && userInteralPart.Contains(')') && userInteralPart.EndsWith(")"))
                    {
                        string email = userInteralPart.Substring(userInteralPart.IndexOf('(') + 1); // throw IndexOfRange if ( can not be counted back!
                        email = email.Substring(0, email.Length - 1); // throw IndexOfRange if stirngtoolong
                        string[] fullNameSeparated = userInteralPart.Substring(0, userInteralPart.IndexOf('(') - 1).Split('_');
                        string firstname = "";
                        for (int i = 0; i < fullNameSeparated.Length - 1; i++)
                        {
                            firstname += fullNameSeparated[i];
                            if (i < fullNameSeparated.Length - 2)
                            {
                                firstname += " ";
                            }
                        }
                        return new InstallerData() { FirstName = firstname, LastName = fullNameSeparated.Last(), Email = email, ScreenStartInfo = screenStartInfo };
                    }
                    else
                    {
                        return new InstallerData() { Email = userInteralPart, FirstName = null, LastName = null, ScreenStartInfo = screenStartInfo };
                    }
                }
                else
                {
                    // check if has old tag email address and name can be extracted
                    return GetOldEmailAndNameFromBase64FromInstallerName(installerName);
                }
            }
            catch
            {
                return null;
            }


        }

        internal static InstallerData GetOldEmailAndNameFromBase64FromInstallerName(string installerName)
        {
            try
            {
                if (!installerName.ToLower().EndsWith(".exe")
                    && !installerName.ToLower().EndsWith(".msi"))
                {
                    return null;
                }

                var fileNamePart = MyPath.GetFileNameWithoutExtension(installerName, true);
                fileNamePart = fileNamePart.Replace('-', '/');
                var namePartDividedWith_ = fileNamePart.Split(new[] { "_" }, StringSplitOptions.RemoveEmptyEntries);
                if (namePartDividedWith_.Length < 2)
                {
                    return null;
                }
                //must be at least zenlavo_base64email_probablyfirstname_probablylastname.exe
                if (!namePartDividedWith_[0].ToLower().Contains("zenlavo"))
                {
                    return null;
                }
                var deCodedText = Base64DecodeString(namePartDividedWith_[1]);
                // must be an email address
                if (deCodedText != null && deCodedText.Contains('@') && deCodedText.Contains('.'))
                {
                    InstallerData retVal = new InstallerData() { Email = deCodedText, ScreenStartInfo = StartScreen.Login };
                    #region first name and last name
                    if (namePartDividedWith_.Length > 2)
                    {
                        try
                        {
                            switch (Int32.Parse(namePartDividedWith_[2]))
                            {
                                case 0: { retVal.ScreenStartInfo = StartScreen.Registration; } break;
                                case 1: { retVal.ScreenStartInfo = StartScreen.Login; } break;
                                default: { retVal.ScreenStartInfo = StartScreen.Login; } break;
                            }
                        }
                        catch
                        {
                            retVal.ScreenStartInfo = StartScreen.Login;
                        }
                        #region base64 firstname
                        if (namePartDividedWith_.Length > 3)
                        {
                            try
                            {
                                var firstname = Base64DecodeString(namePartDividedWith_[3]);
                                retVal.FirstName = firstname;
                            }
                            catch
                            {
                                retVal.FirstName = null;
                            }
                            #region base64 lastname
                            if (namePartDividedWith_.Length > 4)
                            {
                                try
                                {
                                    var lastname = Base64DecodeString(namePartDividedWith_[4]);
                                    retVal.LastName = lastname;
                                }
                                catch
                                {
                                    retVal.LastName = null;
                                }
                            }
                            #endregion
                        }

                        #endregion
                    }
                    #endregion
                    return retVal;
                }

                return null;
            }
            catch
            {
                return null;
            }
        }

        private static string Base64DecodeString(string p)
        {
            try
            {
                var bytes = Convert.FromBase64String(p);
                return Encoding.UTF8.GetString(bytes);
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogError("Email decoding from Base64 failed!", ex);
                return null;
            }
        }

        #endregion

        #region Application resources

        internal static System.IO.Stream GetSystrayNormal(bool isBell)
        {
            if (isBell)
            {
                return bell();
            }

            if (ContextEnvironment.GetDpiPercent() == 100)
            {
                var res = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_norm.ico"));
                if (res == null) { return null; }
                return res.Stream;
            }
            var res2 = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_norm@2x.ico"));
            if (res2 == null) { return null; }
            return res2.Stream;
        }

        private static System.IO.Stream bell()
        {

            if (ContextEnvironment.GetDpiPercent() == 100)
            {
                var res = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_invite.ico"));
                if (res == null) { return null; }
                return res.Stream;
            }
            var res2 = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_invite@2x.ico"));
            if (res2 == null) { return null; }
            return res2.Stream;
        }

        internal static System.IO.Stream GetSystrayPaused(bool isBell)
        {

            if (ContextEnvironment.GetDpiPercent() == 100)
            {
                var res = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_paus.ico"));
                if (res == null) { return null; }
                return res.Stream;
            }
            var res2 = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_paus@2x.ico"));
            if (res2 == null) { return null; }
            return res2.Stream;
        }

        internal static System.IO.Stream GetSystraySyncing(bool isBell)
        {

            if (ContextEnvironment.GetDpiPercent() == 100)
            {
                var res = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_sync.ico"));
                if (res == null) { return null; }
                return res.Stream;
            }
            var res2 = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_sync@2x.ico"));
            if (res2 == null) { return null; }
            return res2.Stream;
        }

        internal static System.IO.Stream GetSystrayNoInternet()
        {
            if (ContextEnvironment.GetDpiPercent() == 100)
            {
                var res = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_nonet.ico"));
                if (res == null) { return null; }
                return res.Stream;
            }
            var res2 = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_nonet@2x.ico"));
            if (res2 == null) { return null; }
            return res2.Stream;
        }

        internal static System.IO.Stream GetSystrayWarning()
        {
            if (ContextEnvironment.GetDpiPercent() == 100)
            {
                var res = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_warn.ico"));
                if (res == null) { return null; }
                return res.Stream;
            }
            var res2 = System.Windows.Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_warn@2x.ico"));
            if (res2 == null) { return null; }
            return res2.Stream;
        }
        #endregion

        #region Outlook working check
        public static bool IsOutlookConfigured()
        {
            try
            {
                // check this:
                // profiles in CurrentUser/Software/Microsoft/Windows NT/CurrentVersion/Windows Messaging Subsystem/Profiles
                using (RegistryKey profilesKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles"))
                {
                    if (profilesKey != null)
                    {
                        if (profilesKey.GetSubKeyNames().Length != 0)
                        {
                            return true;
                        }
                    }
                }

                // and this:
                // profiles in CurrentUser/Software/Microsoft/Office/15.0/Outlook/Profiles (Office 2013)
                using (RegistryKey outlook15key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\15.0\Outlook\Profiles"))
                {
                    if (outlook15key != null)
                    {
                        if (outlook15key.GetSubKeyNames().Length != 0)
                        {
                            return true;
                        }
                    }
                }

                // and this:
                // profiles in CurrentUser/Software/Microsoft/Office/16.0/Outlook/Profiles (Office > 2013)
                using (RegistryKey outlook16key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\16.0\Outlook\Profiles"))
                {
                    if (outlook16key != null)
                    {
                        if (outlook16key.GetSubKeyNames().Length != 0)
                        {
                            return true;
                        }
                    }
                }


                // No Profiles on CurrentUser for Outlook? No Outlook is installed or and Exchange has been configured. 
                // All of these checks exist since with good old Office 2010 and Outlook 2010 the Default mailer setting on
                //    the sharing popup became to be erased (defaultmailer was overwritten to be "" when it's ProgID was "Outlook.URL", 
                //    while Outlook 2007 has been able to tolerate this weird behaviour)
                return false;

            }
            catch
            {
                // for unknown Outlooks hope the best
                return true;
            }
        }
        #endregion
    }
}
