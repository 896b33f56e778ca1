/*
 * Supplies WPF image sources from XAML by turning one relative image path into a ranked list of
 * application pack URIs and loading the first that works. Each of the three markup extensions
 * builds its candidate URIs once in its constructor. All three add an "@2x" suffix when the
 * display scale is above 100 percent, and two of them also add a language code or a "_w10" suffix
 * before the file extension. ProvideValue returns the extension itself when the target is a style
 * Setter; otherwise it walks the fallbacks, freezes the bitmap and keeps it in a per-class static
 * cache keyed by URI, so repeated requests share one object. MyProvideValue gives code outside
 * XAML the same result. In design mode the Win10 and plain extensions read a file from a local
 * Images folder through MultiDpiExtensionHelper instead.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design.Serialization;
using System.Linq;
using System.Reflection;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.Utilities;

namespace WinGuiV5.MarkupExtensions
{
    /// <summary>
    /// Thrown inside the loading chains to drop to the next candidate URI; every throw sits inside
    /// a try whose catch absorbs it, so it does not reach callers.
    /// </summary>
    public class MissingImageFileException: System.Exception
    {
        public MissingImageFileException()
        {

        }
    }

    /// <summary>
    /// Holds design-time image lookup and splash screen path selection, used alongside the markup
    /// extensions below.
    /// </summary>
    public static class MultiDpiExtensionHelper
    {
        /// <summary>
        /// Selects one of several fixed local folder layouts in GetDesignTimeImage; the member is
        /// matched from the assembly location.
        /// </summary>
        public enum DeveloperType
        {
            WBalazs,
            Balazs,
            Angeli,
            Gyuszi,
            SzPeti
        }

        /// <summary>
        /// Evaluated once, when the class is first used, so the choice stays fixed for the rest of
        /// the process.
        /// </summary>
        public static DeveloperType Developer = GetDeveloper();

        /// <summary>
        /// Returns the member whose fragment appears in the executing assembly's location. An
        /// exception while reading the location is swallowed, and the method then reaches the
        /// fallback below.
        /// </summary>
        private static DeveloperType GetDeveloper()
        {
            try
            {
                string loc = Assembly.GetExecutingAssembly().Location;
                // Fragments are tested in this order, so when a location contains more than one,
                // the first match wins.
                if (loc.Contains("alex.smith"))
                    return DeveloperType.WBalazs;
                if (loc.Contains("ben.jones"))
                    return DeveloperType.Balazs;
                if (loc.Contains("carol"))
                    return DeveloperType.Angeli;
                if (loc.Contains("dan.miller"))
                    return DeveloperType.Gyuszi;
                if (loc.Contains("erin.brown"))
                    return DeveloperType.SzPeti;
            }
            catch
            {

            }
            // Reached when no fragment matched or the lookup threw; the result then does not
            // depend on the location.
            return (DeveloperType)Dummies.R.Next(0, 3);
        }

        /// <summary>
        /// Design-time loader that picks a source Images folder for the current Developer value and
        /// asks ContextEnvironment.FindFile to locate the named file inside it.
        /// </summary>
        public static BitmapImage GetDesignTimeImage(string path, Uri localImageUri = null)
        {
            string mainPath = "";
            switch (Developer)
            {
                case DeveloperType.Balazs:
                    mainPath = "c:\\Users\\ben.jones\\git\\WinAsyncGUI\\ZenlavoApp\\WinGuiV5\\Images\\";
                    break;
                case DeveloperType.Angeli:
                    mainPath = "c:\\Users\\carol\\Work\\git\\winasyncgui\\ZenlavoApp\\WinGuiV5\\Images\\";
                    break;
                case DeveloperType.SzPeti:
                    mainPath = "c:\\Users\\erin.brown\\work\\winasyncgui\\ZenlavoApp\\WinGuiV5\\Images\\";
                    break;
                case DeveloperType.Gyuszi:
                    mainPath = "c:\\Users\\dan.miller\\git\\winasyncgui\\ZenlavoApp\\WinGuiV5\\Images\\";
                    break;
                // Covers the first enum member and any value without its own case; the folder is
                // built from the current Windows user name.
                default:
                    mainPath = "c:\\Users\\" + Environment.UserName + "\\git\\WinAsyncGUI\\ZenlavoApp\\WinGuiV5\\Images\\";
                    break;
            }
            // MyPath.GetFileName(path, true) reduces the path to a file name before FindFile
            // searches mainPath. Unlike the runtime paths, this bitmap is neither frozen nor
            // cached.
            return new BitmapImage(new Uri(ContextEnvironment.FindFile(MyPath.GetFileName(path, true), mainPath)));
        }

        /// <summary>
        /// Builds the relative splash image path for the current display scale.
        /// </summary>
        public static string GetSplashScreenImage()
        {
            var extender = "";
            var d = ContextEnvironment.GetDpiPercent();
            // Only these exact percentages get a variant; for example, 150 produces "@150x", while
            // 100 or an unlisted value such as 130 leaves the plain file name.
            if (new[] { 125, 150, 175, 200, 225, 250, 300, 350 }.Contains(d))
            {
                extender = "@" + d + "x";
            }

            return $"Images/login_splash_2_thesplash{extender}.png";
        }
    }


    /// <summary>
    /// Resolves a localized image that may also have a DPI variant, preferring the scaled file over
    /// the matching language when both cannot be found.
    /// </summary>
    [MarkupExtensionReturnType(typeof(ImageSource))]
    public class MultiDpiMultilanguageExtension : MarkupExtension
    {
        /// <summary>
        /// Default language, unscaled; this is the last fallback.
        /// </summary>
        private readonly Uri localOriginalImageUri;
        /// <summary>
        /// Default language with the DPI suffix.
        /// </summary>
        private readonly Uri localImageUri;
        /// <summary>
        /// Current language, unscaled.
        /// </summary>
        private readonly Uri localOriginalImageUriRegional;
        /// <summary>
        /// Current language with the DPI suffix; this is the first candidate tried.
        /// </summary>
        private readonly Uri localImageUriRegional;
        /// <summary>
        /// Shared by all instances of this class; only URIs that loaded successfully are stored.
        /// </summary>
        private static readonly Dictionary<Uri, BitmapImage> CachedImages = new Dictionary<Uri, BitmapImage>();

        #region overrided base methods

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            var provideValue = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            // When the target is a Setter, the extension is handed back in place of a bitmap, so
            // no load or cache entry happens here.
            if (provideValue != null && provideValue.TargetObject is System.Windows.Setter)
            {
                return this;
            }
            try
            {
                try
                {
                    // A cache hit returns the shared frozen object without loading again.
                    if (CachedImages.ContainsKey(localImageUriRegional))
                        return CachedImages[localImageUriRegional];
                    var overlayImage1 = new BitmapImage(localImageUriRegional);
                    if (overlayImage1 == null)
                    {
                        throw new MissingImageFileException();
                    }
                    // Freezing makes the bitmap read-only, so one instance can be handed to every
                    // element that reads this cache entry, across threads.
                    overlayImage1.Freeze();
                    // Stored under the URI that was requested, so the next request for this
                    // candidate hits the cache.
                    CachedImages.Add(localImageUriRegional, overlayImage1);
                    return overlayImage1;
                }
                catch
                {
                    try
                    {
                        if (CachedImages.ContainsKey(localImageUri))
                            return CachedImages[localImageUri];
                        var overlayImage2 = new BitmapImage(localImageUri);
                        if (overlayImage2 == null)
                        {
                            throw new MissingImageFileException();
                        }
                        overlayImage2.Freeze();
                        CachedImages.Add(localImageUri, overlayImage2);
                        return overlayImage2;
                    }
                    catch
                    {
                        try
                        {
                            if (CachedImages.ContainsKey(localOriginalImageUriRegional))
                                return CachedImages[localOriginalImageUriRegional];
                            var overlayImage3 = new BitmapImage(localOriginalImageUriRegional);
                            if (overlayImage3 == null)
                            {
                                throw new MissingImageFileException();
                            }
                            overlayImage3.Freeze();
                            CachedImages.Add(localOriginalImageUriRegional, overlayImage3);
                            return overlayImage3;
                        }
                        catch
                        {
                            // Last inner candidate, the default language unscaled; if it fails,
                            // the outer catch tries the same URI once more.
                            if (CachedImages.ContainsKey(localOriginalImageUri))
                                return CachedImages[localOriginalImageUri];
                            var overlayImage4 = new BitmapImage(localOriginalImageUri);
                            overlayImage4.Freeze();
                            CachedImages.Add(localOriginalImageUri, overlayImage4);
                            return overlayImage4;
                        }
                    }
                }
            }
            catch
            {

                // Second attempt at the default-language unscaled image; an exception here is not
                // caught and reaches the caller.
                if (CachedImages.ContainsKey(localOriginalImageUri))
                    return CachedImages[localOriginalImageUri];
                var overlayImage = new BitmapImage(localOriginalImageUri);
                overlayImage.Freeze();
                CachedImages.Add(localOriginalImageUri, overlayImage);
                return overlayImage;
            }



        }

        #endregion

        /// <summary>
        /// Reads the language codes and the DPI percent once, so later changes to either do not
        /// affect this instance. The path must contain a dot, because each helper splits at the
        /// last '.'.
        /// </summary>
        public MultiDpiMultilanguageExtension(string path)
        {
            // Default language, e.g. Images/logo.png with default code en gives
            // Images/logo-en.png.
            var localOriginalPath = RegionalExtender(path, App.Current.Global.LanguageHandler.DefaultZenlavoAppLanguageImageCode);
            var localPath = Extender(localOriginalPath);
            var localOriginalRegionalPath = RegionalExtender(path);
            var localRegionalPath = Extender(RegionalExtender(path));
            // The application pack prefix makes each path resolve against resources built into the
            // application.
            localOriginalImageUri = new Uri("pack://application:,,,/" + localOriginalPath);
            localImageUri = new Uri("pack://application:,,,/" + localPath);
            localOriginalImageUriRegional = new Uri("pack://application:,,,/" + localOriginalRegionalPath);
            localImageUriRegional = new Uri("pack://application:,,,/" + localRegionalPath);
        }

        private string Extender(string path)
        {
            var name = path.Substring(0, path.LastIndexOf('.'));
            var frag = path.Substring(path.LastIndexOf('.'));

            var midVal = (ContextEnvironment.GetDpiPercent() > 100 ? "@2x" : "");

            return name + midVal + frag;
        }

        /// <summary>
        /// Inserts a hyphen and a language code before the extension, using the override when one
        /// is given and the current code otherwise; Images/a.png with code fr gives
        /// Images/a-fr.png.
        /// </summary>
        private string RegionalExtender(string path, string overrideLangCode = null)
        {
            var name = path.Substring(0, path.LastIndexOf('.'));
            var frag = path.Substring(path.LastIndexOf('.'));
            var midVal = overrideLangCode ?? App.Current.Global.LanguageHandler.GetCurrentZenlavoAppLanguageImageCode();

            return name + "-" + midVal + frag;
        }

        /// <summary>
        /// Runs the same chain as ProvideValue and shares its cache, but skips the Setter check,
        /// for callers outside XAML.
        /// </summary>
        internal ImageSource MyProvideValue()
        {
            try
            {
                try
                {
                    if (CachedImages.ContainsKey(localImageUriRegional))
                        return CachedImages[localImageUriRegional];
                    var overlayImage1 = new BitmapImage(localImageUriRegional);
                    if (overlayImage1 == null)
                    {
                        throw new MissingImageFileException();
                    }
                    overlayImage1.Freeze();
                    CachedImages.Add(localImageUriRegional, overlayImage1);
                    return overlayImage1;
                }
                catch
                {
                    try
                    {
                        if (CachedImages.ContainsKey(localImageUri))
                            return CachedImages[localImageUri];
                        var overlayImage2 = new BitmapImage(localImageUri);
                        if (overlayImage2 == null)
                        {
                            throw new MissingImageFileException();
                        }
                        overlayImage2.Freeze();
                        CachedImages.Add(localImageUri, overlayImage2);
                        return overlayImage2;
                    }
                    catch
                    {
                        try
                        {
                            if (CachedImages.ContainsKey(localOriginalImageUriRegional))
                                return CachedImages[localOriginalImageUriRegional];
                            var overlayImage3 = new BitmapImage(localOriginalImageUriRegional);
                            if (overlayImage3 == null)
                            {
                                throw new MissingImageFileException();
                            }
                            overlayImage3.Freeze();
                            CachedImages.Add(localOriginalImageUriRegional, overlayImage3);
                            return overlayImage3;
                        }
                        catch
                        {
                            if (CachedImages.ContainsKey(localOriginalImageUri))
                                return CachedImages[localOriginalImageUri];
                            var overlayImage4 = new BitmapImage(localOriginalImageUri);
                            overlayImage4.Freeze();
                            CachedImages.Add(localOriginalImageUri, overlayImage4);
                            return overlayImage4;
                        }
                    }
                }
            }
            catch
            {

                if (CachedImages.ContainsKey(localOriginalImageUri))
                    return CachedImages[localOriginalImageUri];
                var overlayImage = new BitmapImage(localOriginalImageUri);
                overlayImage.Freeze();
                CachedImages.Add(localOriginalImageUri, overlayImage);
                return overlayImage;
            }
        }
    }


    /// <summary>
    /// Prefers a "_w10" image variant on Windows 10 or later, with the same DPI rule, and walks the
    /// candidates in a loop rather than in nested tries.
    /// </summary>
    [MarkupExtensionReturnType(typeof(ImageSource))]
    public class MultiDpiWin10Extension : MarkupExtension
    {
        /// <summary>
        /// Path exactly as given; this is the last fallback.
        /// </summary>
        private readonly Uri localOriginalImageUri;
        /// <summary>
        /// Given path with the DPI suffix.
        /// </summary>
        private readonly Uri localImageUri;
        /// <summary>
        /// Path with the Windows 10 suffix; equal to the original when the OS check is false.
        /// </summary>
        private readonly Uri localOriginalImageUriWin10;
        private readonly Uri localImageUriWin10;

        /// <summary>
        /// Kept apart from the other classes' caches; one loaded image may be stored here under
        /// several candidate URIs.
        /// </summary>
        private static readonly Dictionary<Uri, BitmapImage> CachedImages = new Dictionary<Uri, BitmapImage>();

        /// <summary>
        /// Raw constructor argument, passed to the design-time loader.
        /// </summary>
        private readonly string original;

        private ImageSource getImage()
        {
            

            try
            {
                // Candidate order: Windows 10 scaled, plain scaled, Windows 10 unscaled, then the
                // original path.
                List<Uri> tryList = new List<Uri>() { localImageUriWin10, localImageUri, localOriginalImageUriWin10, localOriginalImageUri };
                for (int tryCount = 0; tryCount < tryList.Count; tryCount++)
                {
                    try
                    {
                        if (CachedImages.ContainsKey(tryList[tryCount]))
                            return CachedImages[tryList[tryCount]];
                        var overlayImage = new BitmapImage(tryList[tryCount]);
                        if (overlayImage == null)
                        {
                            throw new MissingImageFileException();
                        }
                        overlayImage.Freeze();
                        // Stores the image under this candidate and every earlier one that failed,
                        // so the next call hits the cache on the first entry instead of retrying
                        // failed loads; for example, if index 2 loads, indexes 2, 1 and 0 all map
                        // to it.
                        for (; tryCount >= 0; tryCount--)
                        {
                            CachedImages.Add(tryList[tryCount], overlayImage);
                        }
                        return overlayImage;
                    }
                    catch
                    {
                    }

                }
            }
            catch { }
            
            
            // Reached when no candidate loaded; the original URI is tried once more, and an
            // exception here propagates to the caller.
            if (CachedImages.ContainsKey(localOriginalImageUri))
                return CachedImages[localOriginalImageUri];
            var overlayImage2 = new BitmapImage(localOriginalImageUri);
            overlayImage2.Freeze();
            CachedImages.Add(localOriginalImageUri, overlayImage2);
            return overlayImage2;
        }

#region overrided base methods

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // In the designer the image comes from disk through GetDesignTimeImage, before the
            // service provider is even queried.
            if (App.IsDesignTime)
            {
                return MultiDpiExtensionHelper.GetDesignTimeImage(original, localImageUri);
            }

            

            var provideValue = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (provideValue != null && provideValue.TargetObject is System.Windows.Setter)
            {
                return this;
            }
            return getImage();



        }

        #endregion

        /// <summary>
        /// Reads the OS check and the DPI percent once, at construction time; the path must contain
        /// a dot.
        /// </summary>
        public MultiDpiWin10Extension(string path)
        {
            original = path;
            var localPath = Extender(path);
            var localOriginalPathWin10 = Win10Extender(path);
            var localPathWin10 = Extender(Win10Extender(path));

            localOriginalImageUri = new Uri("pack://application:,,,/" + path);
            localImageUri = new Uri("pack://application:,,,/" + localPath);

            localOriginalImageUriWin10 = new Uri("pack://application:,,,/" + localOriginalPathWin10);
            localImageUriWin10 = new Uri("pack://application:,,,/" + localPathWin10);
        }

        private string Extender(string path)
        {
            var name = path.Substring(0, path.LastIndexOf('.'));
            var frag = path.Substring(path.LastIndexOf('.'));

            var midVal = (ContextEnvironment.GetDpiPercent() > 100 ? "@2x" : "");

            return name + midVal + frag;
        }

        /// <summary>
        /// Gets if the current OS is Windows 10 or newer.
        /// </summary>
        internal static bool IsWindows10OrAbove()
        {
            try
            {
                OperatingSystem os = Environment.OSVersion;

                //Windows 10 must be a 32-bit or 64-bit OS
                if (os.Platform == PlatformID.WinCE ||
                    os.Platform == PlatformID.Win32S ||
                    os.Platform == PlatformID.Win32Windows)
                {
                    return false;
                }

                //Windows 10 is version 10
                if (os.Platform == PlatformID.Win32NT && os.Version.Major >= 10)
                {
                    // Any Win32NT version of 10 or higher counts, so later releases that still
                    // report major version 10 also return true.
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                // Any failure while reading the version is treated as older than Windows 10.
                return false;
            }
        }
        
        /// <summary>
        /// Inserts "_w10" before the extension only when IsWindows10OrAbove is true; otherwise the
        /// path comes back unchanged and the Windows 10 candidates duplicate the plain ones.
        /// </summary>
        private string Win10Extender(string path)
        {
            var name = path.Substring(0, path.LastIndexOf('.'));
            var frag = path.Substring(path.LastIndexOf('.'));
            var midVal = ( IsWindows10OrAbove() ? "_w10" : "");

            return name + midVal + frag;
        }

        /// <summary>
        /// Entry point for code, with the design-time branch but without the Setter check.
        /// </summary>
        internal ImageSource MyProvideValue()
        {
            if (App.IsDesignTime)
            {
                return MultiDpiExtensionHelper.GetDesignTimeImage(original, localImageUri);
            }
            return getImage();
        }
    }
    /// <summary>
    /// Loads one image, trying the DPI-scaled file first and the given path as fallback. Scaled
    /// URIs that failed are remembered, and a failure is logged when even the fallback cannot load.
    /// </summary>
    [MarkupExtensionReturnType(typeof(ImageSource))]
    public class MultiDpiExtension : MarkupExtension
    {
        /// <summary>
        /// Path as given; this is the fallback, and its file name is the one logged on failure.
        /// </summary>
        private readonly Uri localOriginalImageUri;
        /// <summary>
        /// DPI-suffixed variant, tried first unless it is blacklisted.
        /// </summary>
        private readonly Uri localImageUri;
        /// <summary>
        /// Shared by all instances of this class.
        /// </summary>
        private static readonly Dictionary<Uri, BitmapImage> CachedImages = new Dictionary<Uri, BitmapImage>();
        /// <summary>
        /// Scaled URIs whose load failed, checked before the cache so that a known failure skips
        /// any new load attempt; entries are never removed.
        /// </summary>
        private static readonly HashSet<Uri> BlacklistedImages = new HashSet<Uri>();
        private readonly string original;

        #region overrided base methods

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (App.IsDesignTime)
            {
                return MultiDpiExtensionHelper.GetDesignTimeImage(original, localImageUri);
            }

            var provideValue = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (provideValue != null && provideValue.TargetObject is System.Windows.Setter)
            {
                return this;
            }
            return ProvideValueInner();



        }

        /// <summary>
        /// Returns null instead of throwing when neither the scaled nor the original image loads.
        /// </summary>
        private System.Windows.Media.ImageSource ProvideValueInner()
        {
            if (!BlacklistedImages.Contains(localImageUri))
            {
                if (CachedImages.ContainsKey(localImageUri))
                    return CachedImages[localImageUri];

                BitmapImage overlayImage = null;
                // A thrown exception and a null result both mark the attempt as failed.
                var unsuccesful = false;
                try
                {
                    overlayImage = new BitmapImage(localImageUri);
                }
                catch
                {
                    unsuccesful = true;
                }
                if (overlayImage == null)
                {
                    unsuccesful = true;
                }

                if (unsuccesful == false)
                {
                    overlayImage.Freeze();
                    CachedImages.Add(localImageUri, overlayImage);
                    return overlayImage;
                }
                else
                {
                    // Recorded so that later instances using the same scaled URI go straight to
                    // the original.
                    BlacklistedImages.Add(localImageUri);
                }
            }
            {
                // Runs both after a failed scaled load and when the scaled URI was already
                // blacklisted.
                try
                {
                    if (CachedImages.ContainsKey(localOriginalImageUri))
                        return CachedImages[localOriginalImageUri];
                    var overlayImage = new BitmapImage(localOriginalImageUri);
                    overlayImage.Freeze();
                    CachedImages.Add(localOriginalImageUri, overlayImage);
                    return overlayImage;
                }
                catch(Exception e)
                {
                    // Failures while logging are swallowed, so the method still ends by returning
                    // null.
                    try
                    {
                        // Only the text after the last '/' is logged, e.g. a URI ending in
                        // Images/logo.png logs logo.png.
                        string localOriginalImageUriString = localOriginalImageUri.ToString();
                        Model.Logger.LogException("Cannot find or load an image called " + localOriginalImageUriString.Substring(localOriginalImageUriString.LastIndexOf('/') + 1) + "!", e);
                    }
                    catch
                    {

                    }
                }
            }


            return null;
        }

        #endregion

        /// <summary>
        /// Reads the DPI percent once; a null or empty path skips the suffix logic in Extender
        /// instead of throwing.
        /// </summary>
        public MultiDpiExtension(string path)
        {
            original = path;
            var localPath = Extender(path);
            localOriginalImageUri = new Uri("pack://application:,,,/" + path);
            localImageUri = new Uri("pack://application:,,,/" + localPath);
        }

        /// <summary>
        /// Unlike the other classes' versions, this one accepts null or empty input, though a
        /// non-empty path without a dot still throws.
        /// </summary>
        private string Extender(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return string.Empty;
            }


            var name = path.Substring(0, path.LastIndexOf('.'));
            var frag = path.Substring(path.LastIndexOf('.'));

            var midVal = (ContextEnvironment.GetDpiPercent() > 100 ? "@2x" : "");

            return name + midVal + frag;
        }

        /// <summary>
        /// Entry point for code, with the design-time branch but without the Setter check.
        /// </summary>
        internal ImageSource MyProvideValue()
        {
            if (App.IsDesignTime)
            {
                return MultiDpiExtensionHelper.GetDesignTimeImage(original, localImageUri);
            }
            return ProvideValueInner();
        }
    }
}
