using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Win32;
using WinGuiV5.Controls;
using WinGuiV5.Model;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Properties;
using WinGuiV5.ShellReg;

namespace WinGuiV5.Utilities
{
    public class ContextEnvironment
    {
        #region Fields

        private static string defaultTresorPath = "";
        private static string profilesDirectory;
        private static string logsDirectory;
        private static string defaultOpenSaveItemsLastPath;
        private static string defaultZenlavoDirectory;
        private static readonly string SecureLoginFile = ProfilesDirectory + "securelogin";
        private static readonly string CoreSecureLoginFileName = "login.secret";
        private static readonly string ProxyCredentialsFile = DefaultProfilesDirectory + "secureproxy";

        public static Action<string> SavePath = null;

        #endregion

        #region Debug settings
#if DEBUG
        internal static bool IsDebug => true;
#else
        internal static bool IsDebug => false;
#endif

        #endregion

        #region Setup

        public static string ProfilesDirectory
        {
            get { return profilesDirectory ?? CommonUtils.FixPath(DefaultZenlavoDirectory) + "Profiles\\"; }
            set
            {
                if (!string.IsNullOrEmpty(value)) profilesDirectory = CommonUtils.FixPath(value);
            }
        }

        public static string LogsDirectory
        {
            get { return logsDirectory ?? CommonUtils.FixPath(DefaultZenlavoDirectory) + "Logs\\"; }
            set
            {
                if (!string.IsNullOrEmpty(value)) logsDirectory = CommonUtils.FixPath(value);
            }
        }

        public static string DefaultProfilesDirectory => MyPath.Combine(true, DefaultZenlavoDirectory, "Profiles");

        public static string OriginalDefaultTresorPath
        {
            get
            {
                var path = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                var myTresors = Path.Combine(path, "My Tresors");
                if (!Directory.Exists(myTresors))
                {
                    return Path.Combine(path, "Zenlavo");
                }
                else
                {
                    return myTresors;
                }
            }
        }

        public static string DefaultTresorPath
        {
            get
            {
                if (defaultTresorPath == "")
                {
                    var dtr = OriginalDefaultTresorPath;
                    try
                    {
                        if(!Directory.Exists(dtr))
                            Directory.CreateDirectory(dtr);
                        defaultTresorPath = dtr;
                        return dtr;
                    }
                    catch (Exception)
                    {
                        defaultTresorPath = OriginalDefaultTresorPath;
                        return OriginalDefaultTresorPath;
                    }
                }
                else
                {
                    if (defaultTresorPath == AppDomain.CurrentDomain.BaseDirectory)
                    {
                        defaultTresorPath = OriginalDefaultTresorPath;
                        return OriginalDefaultTresorPath;
                    }

                    return defaultTresorPath;
                }
            }
            set { defaultTresorPath = value; }
        }

        public static string DefaultOpenSaveItemsLastPath
        {
            get
            {
                if (defaultOpenSaveItemsLastPath == null) return DefaultTresorPath;
                return defaultOpenSaveItemsLastPath;
            }
            set
            {
                if (value == null) defaultOpenSaveItemsLastPath = DefaultTresorPath;
                defaultOpenSaveItemsLastPath = value;
                try
                {
                    var save = SavePath;
                    save?.Invoke(defaultOpenSaveItemsLastPath);
                }
                catch
                {
                }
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
            }
        }

        public static bool IsRunningFromProgramFiles
        {
            get
            {
                var path = MyPath.GetContainingDirectoryName(Assembly.GetExecutingAssembly().Location,true);
                return path.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86))
                       || path.StartsWith(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles));
            }
        }

        public static string DefaultZenlavoDirectory
        {
            get
            {
                if (IsRunningFromProgramFiles)
                    return ZenlavoLocalAppDataDirectory;
                return defaultZenlavoDirectory ?? ZenlavoInstallDirectory;
            }
            set
            {
                if (!string.IsNullOrEmpty(value)) defaultZenlavoDirectory = CommonUtils.FixPath(value);
            }
        }

        public static string ZenlavoInstallDirectory
            => CommonUtils.FixPath(MyPath.GetContainingDirectoryName(Assembly.GetExecutingAssembly().Location, true));

        public static string ZenlavoLocalAppDataDirectory
            =>
                CommonUtils.FixPath(MyPath.Combine(true,
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zenlavo", "v0.8"));

        public static string ZenlavoNativeResourcesDirectory
        {
            get
            {
                var platformPath = Environment.Is64BitProcess ? "x64" : "x86";
                return MyPath.Combine(true, ZenlavoInstallDirectory, platformPath);
            }
        }

        public static bool DisableUpdateCheck => File.Exists(MyPath.Combine(true, DefaultZenlavoDirectory, "DisableUpdateCheck"))
                                                 || File.Exists(MyPath.Combine(true, DefaultZenlavoDirectory, "DisableUpdateCheck.txt"));

        private static async Task GetKnownFileTypesAsync()
        {
            try
            {
                RegistryKey rkRoot = Registry.ClassesRoot;
                await Task.Run(() =>
                {
                    var extensions = rkRoot.GetSubKeyNames().Where(x => x.StartsWith(".")).Select(x => x.Substring(1).ToLower()).ToArray();
                    knownExtensions = new HashSet<string>();
                    knownExtensions.UnionWith(extensions);
                }) ;

            }
            catch (Exception)
            {
                knownExtensions = new HashSet<string>();
            }
        }



        private static HashSet<string> knownExtensions;

        public static void InitKnownExtensions()
        {
            TaskUtilities.FireAndForgetUnsafeAsync(GetKnownFileTypesAsync());
        }

        public static bool IsKnownExtension(string ext)
        {
            var lext = ext?.ToLower();

            if (string.IsNullOrEmpty(lext)) return false;
            if (lext.StartsWith(".")) return false;
            if (knownExtensions == null)
            {
                TaskUtilities.FireAndForgetQuietAsync(GetKnownFileTypesAsync());
                return true;
            }

            if (knownExtensions.Count == 0) return true;

            return knownExtensions.Contains(lext);
        }

        internal static double GetDpiX()
        {
            try
            {
                // to get nearest value, we need to add epsilon because of float representations

                var f = typeof(SystemParameters).GetProperty("DpiX",
                    BindingFlags.Static | BindingFlags.NonPublic);
                var s = typeof(SystemParameters).GetProperty("Dpi",
                    BindingFlags.Static | BindingFlags.NonPublic);
                return ((int)f.GetValue(null, null)) / 96.0 + 1e-9;
            }
            catch
            {
                return 1.0;
            }
        }

        /// <summary>
        /// True on a Full HD (1920x1080) primary screen scaled to 175%.
        /// </summary>
        public static bool IsFullHD175Percent =>
            GetDpiPercent() == 175 && System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width == 1920 && System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height == 1080;

        internal static int GetDpiPercent()
        {
            try
            {
                var xProperty = typeof(SystemParameters).GetProperty("DpiX", BindingFlags.Static | BindingFlags.NonPublic);
                var yProperty = typeof(SystemParameters).GetProperty("Dpi", BindingFlags.Static | BindingFlags.NonPublic);

                int xDpi = (int)xProperty.GetValue(null, null);
                int yDpi = (int)yProperty.GetValue(null, null);

                if (xDpi != yDpi) return 100;
                return (int)Math.Round(xDpi / 96.0 * 100 + 1e-9, 0);
            }
            catch
            {
                return 100;
            }
        }

        #region AutologinData

        public static string GetSystem32DirectoryPath()
        {
            var winPath = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            var system32Path = MyPath.Combine(true, winPath, "system32");
            if (Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess)
            {
                system32Path = MyPath.Combine(true, winPath, "sysnative");
            }
            return system32Path;
        }

        public static SecureStoreData GetSecureLoginData()
        {
            if (!File.Exists(SecureLoginFile)) return null;
            try
            {
                return CommonUtils.Deserialize<SecureStoreData>(ProtectData.Unprotect(File.ReadAllBytes(SecureLoginFile)));
            }
            catch (Exception e)
            {
                App.Current.Logger.LogErrorAsync("Unable to retrieve autologin data! ", e);
                return null;
            }
        }

        public static void SetSecureLoginData(SecureStoreData data)
        {
            File.WriteAllBytes(SecureLoginFile, ProtectData.Protect(CommonUtils.Serialize(data)));
        }

        public static void SetCoreLoginSecret(string pathToUserProfileDir, byte[] data)
        {
            File.WriteAllBytes(MyPath.Combine(true, pathToUserProfileDir, CoreSecureLoginFileName), ProtectData.Protect(data));
        }

        public static byte[] GetCoreLoginSecret(string pathToFolder)
        {
            var filename = MyPath.Combine(true, pathToFolder, CoreSecureLoginFileName);
            if (!File.Exists(filename)) return null;
            try
            {
                return ProtectData.Unprotect(File.ReadAllBytes(filename));
            }
            catch (Exception e)
            {
                App.Current.Logger.LogErrorAsync("Unable to retrieve autologin data! ", e);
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

        #endregion

        public static string FindFile(string fileName, string baseFolder)
        {
            var path = "";
            switch (MultiDpiExtensionHelper.Developer)
            {
                case MultiDpiExtensionHelper.DeveloperType.WBalazs:
                    {
                        path = @"c:\Users\dev.one\gitdevel\WinAsyncGUI\ZenlavoApp\WinGuiV5\Images\error.png";
                        break;
                    }
                case MultiDpiExtensionHelper.DeveloperType.Balazs:
                    {
                        path = @"c:\Users\dev.two\git\WinAsyncGUI\ZenlavoApp\WinGuiV5\Images\error.png";
                        break;
                    }
                case MultiDpiExtensionHelper.DeveloperType.Angeli:
                    {
                        path = @"c:\Users\dev.three\git\Work\winasyncgui\ZenlavoApp\WinGuiV5\Images\error.png";
                        break;
                    }
            }

            return FindFileInner(fileName, baseFolder) ?? path;
        }

        private static string FindFileInner(string fileName, string baseFolder)
        {
            // search files in this folder
            var files = Directory.GetFiles(baseFolder);
            if (files.Any(x => MyPath.GetFileName(x, true) == fileName))
            {
                return files.First(x => MyPath.GetFileName(x, true) == fileName);
            }

            // recursive search
            string path = null;
            var folders = Directory.GetDirectories(baseFolder);
            foreach (var folder in folders)
            {
                var p = FindFileInner(fileName, folder);
                if (p != null) path = p;
            }

            return path;
        }

        internal static void SetAlignmentForced()
        {
            try
            {
                if (SystemParameters.MenuDropAlignment)
                {
                    var fi = typeof(SystemParameters).GetField("_menuDropAlignment", BindingFlags.NonPublic | BindingFlags.Static);
                    if (fi != null)
                        fi.SetValue(null, false);
                    var x = SystemParameters.MenuDropAlignment;
                }
            }
            catch
            {
            }
        }

        public static bool IsDeprecatedOs()
        {
            return Environment.OSVersion.Version.Major < 10;
        }

        public static string GetUserProfilePath()
        {
            var profilePath = Directory.GetParent(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)).FullName; // for Windows XP
            if (Environment.OSVersion.Version.Major >= 6)
            {
                profilePath = Directory.GetParent(profilePath).FullName;
            }

            return profilePath;
        }

        private const uint FcsRead = 1;
        private const uint FcsForceWrite = 2;
        private const uint FcsmIconFile = 0x10;

        public static async Task SetFolderIconAsync(string folderPath, string icoPath)
        {
            await Task.Run(() =>
            {
                if (folderPath == null || !Directory.Exists(folderPath)) return;
                try
                {
                    WinApi.LPSHFOLDERCUSTOMSETTINGS structFsCSettings = new WinApi.LPSHFOLDERCUSTOMSETTINGS();
                    var path = folderPath;
                    WinApi.SHGetSetFolderCustomSettings(ref structFsCSettings, path, FcsRead);
                    structFsCSettings.dwMask |= FcsmIconFile;
                    structFsCSettings.pszIconFile = icoPath;
                    int retval = WinApi.SHGetSetFolderCustomSettings(ref structFsCSettings, path, FcsForceWrite);

                    try
                    {
                        var di = new DirectoryInfo(folderPath);
                        if (icoPath == null && (di.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                        {
                            di.Attributes &= ~FileAttributes.ReadOnly;
                        }
                    }
                    catch
                    {
                        try
                        {
                            var di = new DirectoryInfo(CommonUtils.FromUnc(folderPath));
                            if (icoPath == null && (di.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                            {
                                di.Attributes &= ~FileAttributes.ReadOnly;
                            }
                        }
                        catch
                        {
                        }
                    }
                }
                catch (Exception)
                {
                    App.Current.Logger.LogAsync("Failed to create folder icon on folder.");
                }
            }).ConfigureAwait(false);
        }

        #endregion

        #region File explorer sidebar registry settings


        internal static bool IsFavoriteTresor(string path)
        {
            try
            {
                var normPath = ContextEnvironment.NormalizePath(path);
                if (normPath == NormalizePath(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic)) ||
                    normPath == NormalizePath(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures)) ||
                    normPath == NormalizePath(Environment.GetFolderPath(Environment.SpecialFolder.Personal)))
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
            {
                return
                    Path.GetFullPath(new Uri(path).LocalPath)
                        .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                        .ToUpperInvariant();
            }
            else
            {
                return
                    Path.GetFullPath(new Uri(path).LocalPath)
                        .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            }
        }

        public static string ProvidePathFromString(string filename)
        {
            filename = Path.GetFullPath(filename);
            var di = new DirectoryInfo(filename ?? "");
            di.Create();
            return filename;
        }

        #region Favorites

        private const string FavouritesGuid = "d6eb3938-8cbe-4cc5-8cfa-c89750619193";
        private const string DriveGuid = "1b8deaa1-e192-429b-89a7-89bd19183a67";
        private const int FolderAttributesForFavorites = 1887436812;

        internal static string GetUserProfileTempPath()
        {
            return GetUserProfilePath() + @"\.zenlavo\";
        }

        internal static bool IsXpSp3OrAbove()
        {
            try
            {
                var os = Environment.OSVersion;
                if (os.Platform == PlatformID.Win32NT)
                {
                    if (os.Version.Major < 5) return false;
                    if (os.Version.Major == 5 && os.Version.Minor < 1) return false;
                    if (os.Version.Major == 5 && os.Version.Minor == 1)
                    {
                        if (BelowSp3(os.ServicePack)) return false;
                        return true;
                    }
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return true;
            }
        }

        private static bool BelowSp3(string servicePack)
        {
            if (string.IsNullOrEmpty(servicePack)) return true;
            if (servicePack.ToLower() == "service pack 1" || servicePack.ToLower() == "service pack 2") return true;
            if (servicePack == "1" || servicePack == "2" || servicePack == "0") return true;
            if (servicePack.ToLower().EndsWith("1") || servicePack.ToLower().EndsWith("2") ||
                servicePack.ToLower().EndsWith("0")) return true;
            return false;
        }

        internal static bool IsDotNet45UnsupportedOnThisPatform()
        {
            try
            {
                var os = Environment.OSVersion;
                if (os.Platform == PlatformID.Win32S || os.Platform == PlatformID.WinCE || os.Platform == PlatformID.Win32Windows) return true;
                if (os.Platform == PlatformID.Win32NT)
                {
                    if (os.Version.Major < 5) return true;
                    if (os.Version.Major == 5 && os.Version.Minor < 1) return true; //Windows 2000
                    if (os.Version.Major == 5 && os.Version.Minor == 1) return true; //Windows XP
                    if (os.Version.Major == 6 && os.Version.Minor == 0) //Vista 6.0 - Windows 2012 6.1 / Win7
                    {
                        var sp = os.ServicePack;
                        if (!string.IsNullOrEmpty(sp))
                        {
                            if (sp.Contains('1')) return true; // Vista sp1, Win2008 Sp1
                            return false;     // Win2008 Sp2
                        }
                        return false;
                    }
                    if (os.Version.Major == 6 && os.Version.Minor == 1)
                    {
                        var sp = os.ServicePack;
                        return false;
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

        internal static bool IsXp()
        {
            try
            {
                var os = Environment.OSVersion;
                if (os.Platform == PlatformID.Win32NT)
                {
                    if (os.Version.Major < 5) return true;
                    if (os.Version.Major == 5 && os.Version.Minor < 1) return true;
                    if (os.Version.Major == 5 && os.Version.Minor == 1) return true;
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
            return Environment.OSVersion.ToString();
        }

        internal static bool Is64Bit()
        {
            return (Environment.Is64BitOperatingSystem);
        }

        public static string GetDotNetVersion()
        {
            try
            {
                return GetDotNetFrameworkVersionFromRegistry() +  " (" + FileVersionInfo.GetVersionInfo(typeof(int).Assembly.Location).ProductVersion + ")";
            }
            catch (Exception ex)
            {
                TaskUtilities.FireAndForgetBackgroundAsync(SimpleIoc.Default.GetInstance<ILogger>().LogErrorAsync("Failed to get .NET Framework version", ex));
                return ".NET detection error";
            }
        }

        private static string GetDotNetFrameworkVersionFromRegistry()
        {
            using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
            {
                if (key != null)
                    return ".NET " + CheckFor45PlusVersion(Convert.ToInt32(key.GetValue("Release")));
                throw new Exception("Failed to find .NET Framework version in registry");
            }
        }

        private static string CheckFor45PlusVersion(int releaseKey)
        {
            // https://docs.microsoft.com/hu-hu/dotnet/framework/migration-guide/how-to-determine-which-versions-are-installed
            if (releaseKey >= 528040)
                return "4.8.0 or later";
            if (releaseKey >= 461808)
                return "4.7.2";
            if (releaseKey >= 461308)
                return "4.7.1";
            if (releaseKey >= 460798)
                return "4.7.0";
            if (releaseKey >= 394802)
                return "4.6.2";
            if (releaseKey >= 394254)
                return "4.6.1";
            if (releaseKey >= 393295)
                return "4.6.0";
            if (releaseKey >= 379893)
                return "4.5.2";
            if (releaseKey >= 378675)
                return "4.5.1";
            if (releaseKey >= 378389)
                return "4.5.0";
            return "No 4.5.0 or later version detected";
        }

        private static void SetFileExplorerSidebarLink(
            Guid guid,
            string name,
            string nameSpace,
            string targetPath,
            int order,
            Action<string> log)
        {
            try
            {
                string path = MyPath.Combine(true, Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), @".zenlavo\Tresors");
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
            }
            catch
            {
            }

            foreach (RegistryView view in new RegistryView[] { RegistryView.Registry32, RegistryView.Registry64 })
            {
                RegistryKey clsid =
                RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, view)
                            .OpenSubKey("SOFTWARE\\Classes\\CLSID", true);

                if (clsid == null)
                {
                    log("[Favourites] CLSID cannot be opened to write!");
                    return;
                }

                try
                {
                    InsertClsid(name, order, clsid, guid, log, targetPath);
                }
                catch (Exception e)
                {
                    log("Failed to insert CLSID for " + view + "! Exiting... " + e);
                    return;
                }
            }

            RegistryKey rkRoot = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser,
                                                         Is64Bit() ? RegistryView.Registry64 : RegistryView.Registry32);
            // refer: http://blogs.technet.com/b/fdcc/archive/2009/02/18/adding-items-under-favorites-in-windows-explorer.aspx
            // refer: http://stackoverflow.com/questions/5864920/remove-or-add-custom-folder-from-explorers-sidebar-in-win7

            RegistryKey nameSpaces = rkRoot.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Desktop\\NameSpace", true);

            if (nameSpaces == null)
            {
                log("[Favourites] Cannot open NameSpaces!");
                return;
            }

            var namesetrkey = nameSpaces.CreateSubKey(guid.ToString("B").ToUpper(), RegistryKeyPermissionCheck.ReadWriteSubTree);
            if (namesetrkey == null)
            {
                log("[Favourites] Cannot create Zenlavo namespace!");
                return;
            }
            namesetrkey.SetValue("", nameSpace, RegistryValueKind.String);

            RegistryKey namespaceEveryApp = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\HideDesktopIcons\\NewStartPanel", true);
            if (namespaceEveryApp == null)
            {
                log("[Favourites] Cannot open hidedesktopicons newstartpanel!");
                return;
            }

            namespaceEveryApp.SetValue(guid.ToString("B").ToUpper(), 1, RegistryValueKind.DWord);

            RegistryKey desktopClsid = rkRoot.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\CLSID", true);

            if (desktopClsid == null)
                return;

            if (desktopClsid.GetSubKeyNames().Contains(guid.ToString("B").ToUpper()))
                desktopClsid.DeleteSubKeyTree(guid.ToString("B").ToUpper());
        }

        public static void SetFavorites()
        {
            string targetPath = @"%USERPROFILE%\.zenlavo\Tresors";

            SetFileExplorerSidebarLink(
                        Guid.Parse(FavouritesGuid),
                        Resources.QuickAccess_Synced_Folders,
                        "Zenlavo",
                        targetPath,
                        3,
                        (x) => App.Current.Logger.LogErrorAsync(x));
        }

        public static void SetLinkToDrive(Action<string> log, string target)
        {
            SetFileExplorerSidebarLink(
                        Guid.Parse(DriveGuid),
                        Resources.QuickAccess_ZenlavoDrive,
                        "Zenlavo",
                        target,
                        2, (x) => log(x));
        }

        private static void UnsetFileExplorerSidebarLink(string guid)
        {
            string guidName = guid.ToUpper();

            try
            {
                foreach (var r in new[] { RegistryView.Registry32, RegistryView.Registry64 })
                {
                    var okey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, r);

                    try
                    {
                        okey.DeleteSubKeyTree(@"Software\Classes\CLSID\{" + guidName + "}");
                    }
                    catch
                    {
                    }
                    try
                    {
                        okey.DeleteSubKeyTree(@"Software\Classes\Wow6432Node\CLSID\{" + guidName + "}");
                    }
                    catch
                    {
                    }
                    try
                    {
                        okey.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\Desktop\NameSpace\{" + guidName + "}");
                    }
                    catch
                    {
                    }
                    try
                    {
                        okey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Explorer\HideDesktopIcons\NewStartPanel", true)?.DeleteValue("{" + guidName + "}");
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        public static void UnsetLinkToDrive()
        {
            UnsetFileExplorerSidebarLink(DriveGuid);
        }

        public static void DeleteFavourites()
        {
            UnsetFileExplorerSidebarLink(FavouritesGuid);
        }

        private static bool FavouritesAlreadyInstalled(string navName)
        {
            Guid navGuid =
                Guid.Parse(FavouritesGuid);

            RegistryKey clsid =
                Registry.CurrentUser
                        .OpenSubKey("SOFTWARE\\Classes\\CLSID", true);

            if (clsid == null)
            {
                return false;
            }

            var navKey = clsid.OpenSubKey((navGuid.ToString("B").ToUpper()), RegistryKeyPermissionCheck.Default);

            if (navKey == null)
            {
                return false;
            }

            if ((navKey.GetValue("") as string) != navName)
            {
                return false;
            }

            var navKeyShellFolder = navKey.OpenSubKey("ShellFolder");
            if (navKeyShellFolder == null)
            {
                return false;
            }

            var attributes = navKeyShellFolder.GetValue("Attributes");
            if (attributes is int)
            {
                var attInt = (int)attributes;
                if (attInt != FolderAttributesForFavorites)
                {
                    return false;
                }
            }
            else return false;

            var ns = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\Desktop\\NameSpace", true);
            if (ns != null)
            {
                var nk = ns.OpenSubKey(navGuid.ToString("B").ToUpper(), RegistryKeyPermissionCheck.ReadSubTree);
                if (nk == null)
                {
                    return false;
                }
            }

            var namespaceEveryApp = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\HideDesktopIcons\\NewStartPanel", true);
            if (namespaceEveryApp != null)
            {
                var toMine = namespaceEveryApp.GetValue(navGuid.ToString("B").ToUpper());

                if (toMine == null)
                {
                    return false;
                }
            }

            var rkRoot = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser,
                                     Is64Bit() ? RegistryView.Registry64 : RegistryView.Registry32);

            if (rkRoot != null)
            {
                var desktopClsid = rkRoot.OpenSubKey("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Explorer\\CLSID", true);

                if (desktopClsid != null && desktopClsid.GetSubKeyNames().Contains(navGuid.ToString("B").ToUpper()))
                {
                    return false;
                }
            }

            return true;
        }




        private static void InsertClsid(string name, int order, RegistryKey clsid, Guid navGuid, Action<string> log, string targetfolderpath)
        {
            var navKey = clsid.CreateSubKey((navGuid.ToString("B").ToUpper()), RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (navKey == null)
            {
                log("[ExeFavourites] Cannot create CLSID subkey to add zenlavo!");
                return;
            }

            navKey.SetValue("", name, RegistryValueKind.String);
            navKey.SetValue("SortOrderIndex", order, RegistryValueKind.DWord);
            navKey.SetValue("System.IsPinnedToNamespaceTree", 1, RegistryValueKind.DWord);

            var navKeyDefaultIcon = navKey.CreateSubKey("DefaultIcon", RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (navKeyDefaultIcon == null)
            {
                log("[ExeFavourites] Cannot set icon key!");
                return;
            }

            navKeyDefaultIcon.SetValue("", @"%LOCALAPPDATA%\Zenlavo\v0.8\Zenlavo.exe,0", RegistryValueKind.ExpandString);
            var navKeyInproc = navKey.CreateSubKey("InProcServer32", RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (navKeyInproc == null)
            {
                log("[ExeFavourites] Cannot set server key!");
                return;
            }

            navKeyInproc.SetValue("", @"%SYSTEMROOT%\system32\shell32.dll", RegistryValueKind.ExpandString);

            var navKeyInstance = navKey.CreateSubKey("Instance", RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (navKeyInstance == null)
            {
                log("[ExeFavourites] Cannot set instance key!");
                return;
            }

            navKeyInstance.SetValue("", "", RegistryValueKind.String);
            navKeyInstance.SetValue("CLSID", "{0E5AAE11-A475-4c5b-AB00-C66DE400274E}");
            var navKeyInstanceKeyInitprop = navKeyInstance.CreateSubKey("InitPropertyBag", RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (navKeyInstanceKeyInitprop == null)
            {
                log("[ExeFavourites] Cannot add initBag to instance!");
                return;
            }

            navKeyInstanceKeyInitprop.SetValue("", "", RegistryValueKind.String);
            navKeyInstanceKeyInitprop.SetValue("Attributes", (17), RegistryValueKind.DWord);
            navKeyInstanceKeyInitprop.SetValue("TargetFolderPath", targetfolderpath, RegistryValueKind.ExpandString);

            var navKeyShellFolder = navKey.CreateSubKey("ShellFolder", RegistryKeyPermissionCheck.ReadWriteSubTree);

            if (navKeyShellFolder == null)
            {
                log("[ExeFavourites] Cannot set shellfolder key!");
                return;
            }

            navKeyShellFolder.SetValue("", "", RegistryValueKind.String);
            navKeyShellFolder.SetValue("Attributes", FolderAttributesForFavorites, RegistryValueKind.DWord);
            navKeyShellFolder.SetValue("FolderValueFlags", (40), RegistryValueKind.DWord);
            navKeyShellFolder.SetValue("PinToNameSpaceTree", "", RegistryValueKind.String);
        }

        #endregion

        #endregion

        #region Install check

        internal static bool IsProcessRunning(string proc)
        {
            try
            {
                return Process.GetProcessesByName(proc).Length > 0;
            }
            catch
            {
                return false;
            }
        }

        internal static InstallerData GetDataFromInstallerName(string installerName)
        {
            try
            {
                if (installerName == null || !installerName.ToLower().EndsWith(".exe")) return null;
                var service = MyPath.GetFileNameWithoutExtension(installerName, false);
                var service2 = service.ToLower();
                if (service2.Equals("zenlavo_basic")) return new InstallerData()
                {
                    IsBasic = true,
                    ScreenStartInfo = StartScreen.Registration
                };
                var s1 = "Zenlavo_for_";
                if (service2.ToLower().StartsWith(s1.ToLower()) && (service2.ToLower().EndsWith("_1") || service2.ToLower().EndsWith("_0")))
                {
                    var service3 = service.Substring(s1.Length);
                    var char4 = service[service.Length - 1];
                    var startscreen = char4 == '1' ? StartScreen.Registration : StartScreen.Login;
                    service3 = service3.Substring(0, service3.Length - "_X".Length);
                    if (service3.Contains("(") && service3.Contains(")") && service3.EndsWith(")"))
                    {
                        var email = service3.Substring(service3.IndexOf('(') + 1); // +email)
                        email = email.Substring(0, email.Length - 1);
                        email = Uri.UnescapeDataString(email);
                        var nev = service3.Substring(0, service3.IndexOf('(') - 1);
                        var words = nev.Split('_');
                        var fullName = "";
                        for (var i = 0; i < words.Length - 1; i++)
                        {
                            fullName += words[i];
                            if (i < words.Length - 2) fullName += " ";
                        }

                        var lastName = words.Last();
                        return new InstallerData()
                        {
                            FirstName = fullName,
                            LastName = lastName,
                            Email = email,
                            ScreenStartInfo = startscreen
                        };
                    }

                    return new InstallerData()
                    {
                        Email = service3,
                        FirstName = null,
                        LastName = null,
                        ScreenStartInfo = startscreen
                    };
                }

                return GetOldEmailAndNameFromBase64FromInstallerName(installerName);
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
                if (!installerName.ToLower().EndsWith(".exe") && !installerName.ToLower().EndsWith(".msi")) return null;

                var split = MyPath.GetFileNameWithoutExtension(installerName, true).Replace('-', '/')
                    .Split(new[] { "_" }, StringSplitOptions.RemoveEmptyEntries);
                if (split.Length < 2) return null;

                if (!split[0].ToLower().Contains("zenlavo")) return null;

                var email64 = Base64DecodeString(split[1]);
                if (email64 != null && email64.Contains('@') && email64.Contains('.'))
                {
                    var result = new InstallerData()
                    {
                        Email = email64,
                        ScreenStartInfo = StartScreen.Login
                    };

                    if (split.Length > 2)
                    {
                        try
                        {
                            switch (int.Parse(split[2]))
                            {
                                case 0:
                                    result.ScreenStartInfo = StartScreen.Registration;
                                    break;
                                case 1:
                                    result.ScreenStartInfo = StartScreen.Login;
                                    break;
                                default:
                                    result.ScreenStartInfo = StartScreen.Login;
                                    break;
                            }
                        }
                        catch
                        {
                            result.ScreenStartInfo = StartScreen.Login;
                        }

                        if (split.Length > 3)
                        {
                            try
                            {
                                var fname = Base64DecodeString(split[3]);
                                result.FirstName = fname;
                            }
                            catch
                            {
                                result.FirstName = null;
                            }

                            if (split.Length > 4)
                            {
                                try
                                {
                                    var lname = Base64DecodeString(split[4]);
                                    result.LastName = lname;
                                }
                                catch
                                {
                                    result.LastName = null;
                                }
                            }
                        }
                    }

                    return result;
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
                var base64EncodedBytes = Convert.FromBase64String(p);
                return Encoding.UTF8.GetString(base64EncodedBytes);
            }
            catch (Exception e)
            {
                App.Current.Logger.LogErrorAsync("Email decoding from Base64 failed!", e);
                return null;
            }
        }

        #region Systray icons

        internal static Stream GetSystrayNormal(bool isBell)
        {
            if (isBell) return Bell();

            if (GetDpiPercent() == 100)
                return Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_norm.ico"))?.Stream;

            return Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_norm@2x.ico"))?.Stream;
        }

        internal static Stream GetSystrayLoggedOut(bool isBell)
        {
            if (isBell) return Bell();

            if (GetDpiPercent() == 100)
                return
                    Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_logout.ico"))?.Stream;

            return Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_logout@2x.ico"))?.Stream;
        }

        private static Stream Bell()
        {
            if (GetDpiPercent() == 100)
                return
                    Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_invite.ico"))?.Stream;
            return
                Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_invite@2x.ico"))?.Stream;
        }

        internal static Stream GetSystrayPaused(bool isBell)
        {
            if (GetDpiPercent() == 100)
                return
                    Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_paus.ico"))?.Stream;
            return
                Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_paus@2x.ico"))?.Stream;
        }

        internal static Stream GetSystraySyncing(bool isBell)
        {
            if (GetDpiPercent() == 100)
                return Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_sync.ico"))?.Stream;
            return Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_sync@2x.ico"))?.Stream;
        }

        internal static Stream GetSystrayNoInternet()
        {
            if (GetDpiPercent() == 100)
                return
                    Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_nonet.ico"))?.Stream;

            return
                Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_nonet@2x.ico"))?.Stream;
        }

        internal static Stream GetSystrayWarning()
        {
            if (GetDpiPercent() == 100)
                return
                    Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_warn.ico"))?.Stream;
            return
                Application.GetResourceStream(new Uri("pack://application:,,,/Images/sysicon/tres_warn@2x.ico"))?.Stream;
        }

        #endregion

        #region Outlook stuff

        public static bool IsOutlookConfigured()
        {
            try
            {
                using (RegistryKey oRegKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows NT\CurrentVersion\Windows Messaging Subsystem\Profiles"))
                {
                    if (oRegKey != null && oRegKey.GetSubKeyNames().Length > 0)
                    {
                        return true;
                    }
                }
                
                // Outlook 2013 registry check
                using (RegistryKey oRegKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\15.0\Outlook\Profiles"))
                {
                    if (oRegKey != null && oRegKey.GetSubKeyNames().Length > 0)
                    {
                        return true;
                    }
                }
                
                // Outlook 2016 registry check
                using (RegistryKey oRegKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\16.0\Outlook\Profiles"))
                {
                    if (oRegKey != null && oRegKey.GetSubKeyNames().Length > 0)
                    {
                        return true;
                    }
                }
                
                return false;
            }
            catch
            {
                return true;
            }
        }

        #endregion

        #endregion

        #region ProxyCredentials

        public static SecureStoreData GetProxyCredentialsData()
        {

            try
            {
                if (!File.Exists(ProxyCredentialsFile)) return null;
                return CommonUtils.Deserialize<SecureStoreData>(ProtectData.Unprotect(File.ReadAllBytes(ProxyCredentialsFile)));
            }
            catch (Exception e)
            {
                App.Current.Logger.LogErrorAsync("Failed to retrieve proxy credentials data!", e);
                return null;
            }
        }

        public static void SetProxyCredentialsData(SecureStoreData proxyData)
        {
            File.WriteAllBytes(ProxyCredentialsFile, ProtectData.Protect(CommonUtils.Serialize(proxyData)));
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

        #region PasswordBox handling

        public static SecureString GetPasswordFromPasswordBox(object watermarkedPasswordBox)
        {
            if (watermarkedPasswordBox == null) return null;

            if (!(watermarkedPasswordBox is WatermarkPasswordBox)
                && !(watermarkedPasswordBox is DarkWatermarkPasswordBox)
                && !(watermarkedPasswordBox is BorderedRegTextbox))
            {
                var argException =
                    new ArgumentNullException("watermarkedPasswordBox",
                        "Password holder is not provided for login command handler!");
                App.Current.Logger.LogErrorAsync("Password holder is not provided for login command handler!", argException);
                throw argException;
            }

            SecureString password = null;

            if (watermarkedPasswordBox is WatermarkPasswordBox)
            {
                password =
                    (watermarkedPasswordBox as WatermarkPasswordBox).ContentPasswordBox.SecurePassword;
            }
            else if (watermarkedPasswordBox is DarkWatermarkPasswordBox)
            {
                password =
                    (watermarkedPasswordBox as DarkWatermarkPasswordBox)
                        .ContentPasswordBox.SecurePassword;
            }
            else
            {
                password =
                    (watermarkedPasswordBox as BorderedRegTextbox).GetPassword();
            }

            return password;
        }

        #endregion

        public static ulong GetSizeOfFilesAndDirs(IEnumerable<string> filesAndDirs)
        {
            ulong sum = 0;

            foreach (var path in filesAndDirs)
            {
                if (File.Exists(path))
                {
                    sum += (ulong)new FileInfo(path).Length;
                }
                else if (Directory.Exists(path))
                {
                    sum += GetSizeOfFilesAndDirs(Directory.GetFileSystemEntries(path));
                }
            }

            return sum;
        }

        public static int GetCountOfFilesInFilesAndDirs(string[] filesAndDirs)
        {
            int count = 0;

            foreach (var path in filesAndDirs)
            {
                if (File.Exists(path))
                {
                    count++;
                }
                else if (Directory.Exists(path))
                {
                    count += GetCountOfFilesInFilesAndDirs(Directory.GetFileSystemEntries(path));
                }
            }

            return count;
        }

        #region First start settings

        public static bool CreateFirstStart()
        {
            return CreateCustomFile("firstStart.txt");
        }

        private static bool CreateCustomFile(string fileName)
        {
            var path = GetFileNearExePath(fileName);

            if (!File.Exists(path))
            {
                try
                {
                    File.Create(path);
                }
                catch (Exception e)
                {
                    try
                    {
					    App.Current.Logger.LogErrorAsync("Failed to create custom file (" + fileName + ").", e);
                    }
                    catch (Exception)
                    { }
                }
                return false;
            }
            return true;
        }

        private static string GetFileNearExePath(string fileName)
        {
            return (MyPath.Combine(true, DefaultZenlavoDirectory, fileName));
        }

        #endregion

        #region PermanentfIles

        internal static string[] GetAvailableProfileList()
        {
            var profileList = Directory.GetDirectories(ProfilesDirectory).Select(dir =>
                dir.Contains(@"\") ? dir.Substring(dir.LastIndexOf(@"\", StringComparison.Ordinal) + 1) : dir).ToArray();
            return profileList;
        }
        
        #endregion

        #region Protocol Handling

        private static void ProtocolRemoveWarningsForIe()
        {
            try
            {
                using (var ke = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Internet Explorer\\ProtocolExecute\\zenlavo"))
                {
                    if (ke != null)
                    {
                        ke.SetValue("WarnOnOpen", 0);
                    }
                }
            }
            catch
            {
            }
        }

        public static void SetZenlavoProtocolHandler(bool force = false)
        {
            try
            {
                if (!force)
                {
                    using (var ckey =
                        Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Internet Explorer\\ProtocolExecute\\zenlavo"))
                    {
                        if (ckey != null)
                        {
                            return;
                        }
                        else
                        {
                            ProtocolRemoveWarningsForIe();
                        }
                    }

                    try
                    {
                        using (var ckey =
                            Registry.CurrentUser.OpenSubKey("Software\\Classes\\zenlavo"))
                        {
                            if (ckey != null)
                            {
                                return;
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                using (var key = Registry.CurrentUser.CreateSubKey("Software\\Classes\\zenlavo"))
                {

                    if (key == null) throw new InvalidOperationException("Failed to create Software\\Classes\\zenlavo!");

                    using (var skcommand = key.CreateSubKey(@"shell\open\command"))
                    {
                        if (skcommand == null) throw new InvalidOperationException("Failed to create shell\\open\\command!");

                        key.SetValue("", "URL:Zenlavo protocol (Zenlavo%20protocol)");
                        key.SetValue("URL Protocol", "");
                        skcommand.SetValue("", "\"" + ZenlavoInstallDirectory + "Zenlavo.exe\" \"%1\"");
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    Logger.LogException("Unable to set protocol handler! Reason: " + ex.Message +
                                     Environment.NewLine);
                }
                catch
                {
                }
            }
        }

        #endregion

        #region Shell Extension Handling

        internal static void HandleShellExtensions()
        {
            try
            {
                var list = new List<string>();


                foreach (var file in Directory.GetFiles(ContextEnvironment.DefaultZenlavoDirectory, "ZenlavoExt*.dll"))
                {
                    list.Add(file);
                }

                foreach (var file in Directory.GetFiles(ContextEnvironment.DefaultZenlavoDirectory, "ZenlavoShellExt*.dll"))
                {
                    list.Add(file);
                }

                var currentShellEx32 = CommonUtils.FixPath(ContextEnvironment.DefaultZenlavoDirectory) + "ZenlavoExt86_5.dll";
                var currentShellEx64 = CommonUtils.FixPath(ContextEnvironment.DefaultZenlavoDirectory) + "ZenlavoExt64_5.dll";

                list.Remove(currentShellEx32);
                list.Remove(currentShellEx64);

                #region Resource extraction

                var shellRes32 = FileResources.ZenlavoExt86_5;
                var shellPath32 = CommonUtils.FixPath(ContextEnvironment.DefaultZenlavoDirectory) + "ZenlavoExt86_5.dll";
                var shellRes64 = FileResources.ZenlavoExt64_5;
                var shellPath64 = CommonUtils.FixPath(ContextEnvironment.DefaultZenlavoDirectory) + "ZenlavoExt64_5.dll";
                bool unpacked = false;
                Func<string, byte[], bool> CreateShellResource = (shPth, shRes) =>
                {
                    if (!File.Exists(shPth))
                    {
                        try
                        {
                            using (var fs = new FileStream(shPth, FileMode.OpenOrCreate))
                            {
                                fs.Write(shRes, 0, shRes.Length);
                                return true;
                            }
                        }
                        catch (Exception e)
                        {
                            if (!ContextEnvironment.IsDebug)
                            {
                                try
                                {
                                    Logger.LogException("Failed to unpack shell extension dll!", e);
                                }
                                catch
                                {
                                }
                            }
                            return false;
                        }
                    }

                    return false;
                };
                if (CreateShellResource(shellPath32, shellRes32))
                    unpacked = true;
                if (CreateShellResource(shellPath64, shellRes64))
                    unpacked = true;


                #endregion

                bool hasAny = true;
                ShellRegister regger = new ShellRegister();
                if (!unpacked)
                {
                    unpacked = regger.IsRegistryEntryIsMissing();
                }

                #region This must be separated, because if we fail to load an OLD shell extension (27572), then we cannot even install a new one. THIS SHOULD BE IT

                try
                {
                    regger.InstallShellServer(list.ToArray(), true);

                    foreach (var oldShellEx in list)
                    {
                        File.Delete(oldShellEx);
                    }

                    list.ForEach(oldShellEx =>
                                        {
                                            if (oldShellEx.ToLower().Contains("zenlavoshellext"))
                                            {
                                                try
                                                {
                                                    regger.TryUninstallShellServer(oldShellEx, Environment.Is64BitOperatingSystem);
                                                }
                                                catch (Exception e)
                                                {
                                                    Logger.LogException("Failed to unregister and uninstall a shell extension!!!", e);
                                                }
                                            }
                                        });
                }
                catch
                {
                }

                #endregion

                if (unpacked || ContextEnvironment.UpdateShellEx("3.0.4.0", out hasAny))
                {
                    ContextEnvironment.RemoveShellEx();

                    try
                    {
                        regger.RemoveMightEarlierApproved();
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            Logger.LogException("Failed to RemoveMightEarlierApproved()!!!", e);
                        }
                        catch
                        {
                        }
                    }
                    try
                    {
                        regger.RemoveMightEarlierClsid();
                    }
                    catch (Exception e)
                    {
                        try
                        {
                            Logger.LogException("Failed to RemoveMightEarlierClsid()!!!", e);
                        }
                        catch
                        {
                        }
                    }

                    regger.InstallShellServer(
                        new[] { shellPath64, shellPath32 }, false);
                    ContextEnvironment.CreateShellEx("3.0.4.0");
                }
            }
            catch (Exception e)
            {
                Logger.LogException("Failed to install and register shell extension!!!", e);
            }
        }

        internal static void CreateShellEx(string versionString)
        {
            File.WriteAllText(GetFileNearExePath("shellReg"), versionString);
        }

        internal static bool UpdateShellEx(string versionString, out bool brandNew)
        {
            brandNew = false;
            if (CheckCustomFile("shellReg"))
            {
                try
                {
                    var previousVersion = File.ReadAllText(GetFileNearExePath("shellReg"));
                    if (previousVersion != versionString)
                    {
                        File.WriteAllText(GetFileNearExePath("shellReg"), versionString);
                        return true;
                    }

                    return false;
                }
                catch
                {
                    return true;
                }
            }

            brandNew = true;
            File.WriteAllText(GetFileNearExePath("shellReg"), versionString);
            return true;
        }

        internal static void RemoveShellEx()
        {
            RemoveCustomFile("shellReg");
        }

        #endregion

        private static void RemoveCustomFile(string fileName)
        {
            var path = GetFileNearExePath(fileName);
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch (Exception e)
            {
                App.Current.Logger.LogErrorAsync("Failed to remove custom file (" + fileName + ").", e);
            }
        }

        private static bool CheckCustomFile(string fileName)
        {
            try
            {
                var path = GetFileNearExePath(fileName);
                return File.Exists(path);
            }
            catch
            {
                return false;
            }
        }
    }
}
