/*
 * Turns an image path written in XAML into a frozen bitmap, preferring an "@2x" variant of the
 * file when the display scale is above 100 percent and falling back to the file as written when
 * that variant cannot be loaded. MultiDpiExtension builds both pack URIs in its constructor, and
 * both ProvideValue and MyProvideValue go through one loader. The loader consults a static cache
 * of loaded images and a static set of URIs that already failed, so a loaded image is reused and a
 * failed variant is not tried again. At design time the loading is handed to
 * MultiDpiExtensionHelper, which searches a local images folder chosen from the assembly's
 * location.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WinGuiV5.Utilities;

namespace WinGuiV5.MarkupExtensions
{
    /// <summary>
    /// Thrown by the loaders in MultiDpiWin10Extension to move a load attempt on to the next
    /// fallback candidate.
    /// </summary>
    public class MissingImageFileException : Exception { }
    public static class MultiDpiExtensionHelper
    {
        public enum Developer { DeveloperA, DeveloperB, DeveloperC, DeveloperD};
        /// <summary>
        /// Computed once, when the class is first used; GetDesignTimeImage switches on it to pick
        /// the folder to search.
        /// </summary>
        public static Developer developer = getDeveloper();
        /// <summary>
        /// Checks the executing assembly's location for each known folder fragment in turn and
        /// returns the first match. If none matches, or reading the location throws, the value
        /// comes from Dummies.R.Next(0, 3) cast to Developer.
        /// </summary>
        private static Developer getDeveloper()
        {
            try
            {
                string location = Assembly.GetExecutingAssembly().Location;
                if (location.Contains(@"dev.one"))
                {
                    return Developer.DeveloperA;
                }
                if (location.Contains(@"dev.two"))
                {
                    return Developer.DeveloperB;
                }
                if (location.Contains(@"dev.three"))
                {
                    return Developer.DeveloperC;
                }
                if (location.Contains(@"dev.four"))
                {
                    return Developer.DeveloperD;
                }
            }
            catch { }
            return (Developer)(Dummies.R.Next(0, 3));
        }

        /// <summary>
        /// Maps the developer value to an absolute images folder, asks ContextEnvironment.FindFile
        /// to locate the file name derived from path inside it, and wraps the result in a
        /// BitmapImage.
        /// </summary>
        public static BitmapImage GetDesignTimeImage(string path, Uri localImageUri = null)
        {
            string Directory = "";
            switch (developer)
            {

                case (Developer.DeveloperA):
                    Directory = @"c:\Users\dev.one\gitdevel\WinAsyncGUI\ZenlavoApp\WinGuiV5\Images\";
                    break;
                case (Developer.DeveloperB):
                    Directory = @"c:\Users\dev.two\git\WinAsyncGUI\ZenlavoApp\WinGuiV5\Images\";
                    break;
                case (Developer.DeveloperC):
                    Directory = @"c:\Users\dev.three\git\winasyncgui\ZenlavoApp\WinGuiV5\Images\";
                    break;
                case (Developer.DeveloperD):
                    Directory = @"c:\jenkins\git\winasyncgui\ZenlavoApp\WinGuiV5\Images\";
                    break;
            }
            // Uri needs an absolute path here, so FindFile must return a full path for the
            // design-time image to load.
            string fullPath = ContextEnvironment.FindFile(MyPath.GetFileName(path, true), Directory);
            return new BitmapImage(new Uri(fullPath));
        }
    }

    /// <summary>
    /// Markup extension that takes an image path relative to the application package; the
    /// constructor derives the scaled and original pack URIs, and the images come from the shared
    /// static cache.
    /// </summary>
    [MarkupExtensionReturnType(typeof(System.Windows.Media.ImageSource))]
    public class MultiDpiExtension : MarkupExtension
    {
        /// <summary>
        /// The path exactly as written, used when the scaled variant fails to load.
        /// </summary>
        private readonly Uri localOriginalImageUri;
        private readonly Uri localImageUri;
        /// <summary>
        /// The raw constructor argument, kept for the design-time lookup.
        /// </summary>
        private readonly string original;

        /// <summary>
        /// Shared by all instances and keyed by pack URI, so an image used in many places becomes
        /// one frozen BitmapImage.
        /// </summary>
        private static readonly Dictionary<Uri, BitmapImage> cachedImages = new Dictionary<Uri, BitmapImage>();
        /// <summary>
        /// URIs whose load threw; provideValueInner goes straight to the original for these.
        /// </summary>
        private static readonly HashSet<Uri> blacklistedImages = new HashSet<Uri>();
        /// <summary>
        /// When the target is a Setter, the extension returns itself instead of an image; in every
        /// other case it loads through provideValueInner.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (App.IsDesignTime) { return MultiDpiExtensionHelper.GetDesignTimeImage(original, localImageUri); }
            IProvideValueTarget ipvt = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (ipvt != null && ipvt.TargetObject is Setter)
            {
                return this;
            }
            return provideValueInner();
        }

        /// <summary>
        /// Tries the scaled URI first unless it is blacklisted: a cached copy is returned, or a new
        /// bitmap is loaded, frozen and cached. If loading fails, the URI is recorded and the
        /// original URI is loaded and cached in the same way. A failure to load the original is not
        /// caught and propagates to the caller.
        /// </summary>
        private ImageSource provideValueInner()
        {
            if (!blacklistedImages.Contains(localImageUri))
            {
                if (cachedImages.ContainsKey(localImageUri))
                {
                    return cachedImages[localImageUri];
                }
                BitmapImage image = null;
                bool failed = false;
                try
                {
                    image = new BitmapImage(localImageUri);
                }
                catch
                {
                    failed = true;
                }
                if (image == null)
                {
                    failed = true;
                }
                if (!failed)
                {
                    // Freezing makes the bitmap immutable and usable from any thread, which lets
                    // one cached instance be shared by every consumer.
                    image.Freeze();
                    cachedImages.Add(localImageUri, image);
                    return image;
                }
                else
                {
                    // Recorded so later requests for the same image skip the attempt that failed.
                    blacklistedImages.Add(localImageUri);
                }
            }

            if (cachedImages.ContainsKey(localOriginalImageUri))
            {
                return cachedImages[localOriginalImageUri];
            }


            // Not wrapped in a try, so a missing original surfaces as an exception to the XAML
            // loader or other caller.
            BitmapImage originalImage = new BitmapImage(localOriginalImageUri);
            originalImage.Freeze();
            cachedImages.Add(localOriginalImageUri, originalImage);
            return originalImage;
        }

        public MultiDpiExtension(string path) {
            original = path;
            string localCopy = extender(path);
            localOriginalImageUri = new Uri("pack://application:,,,/" + path);
            localImageUri = new Uri("pack://application:,,,/" + localCopy);
        }

        /// <summary>
        /// Splits at the last dot, so "a.b/c.png" becomes "a.b/c" and ".png". A path with no dot
        /// makes LastIndexOf return -1, and Substring then throws ArgumentOutOfRangeException. The
        /// scale is read when the extension is constructed.
        /// </summary>
        private string extender(string path) {
            string beginning = path.Substring(0, path.LastIndexOf('.'));
            string ending = path.Substring(path.LastIndexOf('.'));
            return beginning + (ContextEnvironment.GetDpiPercent() > 100 ? "@2x" : "") + ending;
        }

        /// <summary>
        /// Gives the same result as ProvideValue but skips the Setter check, for code that holds
        /// the extension object directly.
        /// </summary>
        internal ImageSource MyProvideValue()
        {
            if (App.IsDesignTime) { return MultiDpiExtensionHelper.GetDesignTimeImage(original, localImageUri); }
            return provideValueInner();
        }
    }
}
