/*
 * Resolves a XAML image path to a frozen bitmap as MultiDpiExtension does, but also tries a "_w10"
 * variant of the file when the operating system reports Windows 10 or later. The constructor
 * builds four pack URIs. ProvideValue and MyProvideValue try them through nested catch blocks in
 * this order: the scaled Windows 10 variant, the scaled plain file, the unscaled Windows 10
 * variant, then the path as written. Any exception moves on to the next candidate. Each successful
 * load is frozen and stored in a static cache shared by all instances of this class, separate from
 * MultiDpiExtension's cache. No failed URIs are recorded, so a missing variant is tried again on
 * every request that misses the cache.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WinGuiV5.Utilities;

namespace WinGuiV5.MarkupExtensions
{
    /// <summary>
    /// All candidate URIs are derived once, at construction, so the scale and operating-system
    /// checks reflect the moment the extension was created.
    /// </summary>
    [MarkupExtensionReturnType(typeof(System.Windows.Media.ImageSource))]
    public class MultiDpiWin10Extension : MarkupExtension
    {
        /// <summary>
        /// The path as written, the last fallback.
        /// </summary>
        private readonly Uri localOriginalImageUri;
        private readonly Uri localImageUri;
        /// <summary>
        /// The path with "_w10" only; on systems older than Windows 10 this equals
        /// localOriginalImageUri.
        /// </summary>
        private readonly Uri localOriginalImageUriWin10;
        private readonly Uri localImageUriWin10;
        private readonly string original;
        /// <summary>
        /// Keyed by URI and shared by all instances; because of the try order, the first candidate
        /// that loads is the one cached and returned.
        /// </summary>
        private static readonly Dictionary<Uri, BitmapImage> cachedImages = new Dictionary<Uri, BitmapImage>();
        /// <summary>
        /// Returns itself for Setter targets as MultiDpiExtension does; otherwise it walks the four
        /// candidates from most specific to least.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // At design time the Windows 10 variants are ignored, and the helper is given the
            // original path.
            if (App.IsDesignTime) { return MultiDpiExtensionHelper.GetDesignTimeImage(original, localImageUri); }
            IProvideValueTarget ipvt = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (ipvt != null && ipvt.TargetObject is Setter)
            {
                return this;
            }
            try
            {
                try
                {
                    // A cache hit returns without touching the resource.
                    if (cachedImages.ContainsKey(localImageUriWin10))
                    { return cachedImages[localImageUriWin10]; }
                    // A load that throws, for example for a missing resource, lands in the catch
                    // below and moves on to localImageUri.
                    BitmapImage image = new BitmapImage(localImageUriWin10);
                    if (image == null) { throw new MissingImageFileException(); }
                    image.Freeze();
                    cachedImages.Add(localImageUriWin10, image);
                    return image;
                }
                catch
                {
                    try
                    {
                        if (cachedImages.ContainsKey(localImageUri)) { return cachedImages[localImageUri]; }
                        // Second candidate: the scaled file without the Windows 10 suffix.
                        BitmapImage image = new BitmapImage(localImageUri);
                        if (image == null) { throw new MissingImageFileException(); }
                        image.Freeze();
                        cachedImages.Add(localImageUri, image);
                        return image;
                    }
                    catch
                    {
                        try
                        {
                            if (cachedImages.ContainsKey(localOriginalImageUriWin10)) { return cachedImages[localOriginalImageUriWin10]; }
                            // Third candidate: the Windows 10 variant at normal scale.
                            BitmapImage image = new BitmapImage(localOriginalImageUriWin10);
                            if (image == null) { throw new MissingImageFileException(); }
                            image.Freeze();
                            cachedImages.Add(localOriginalImageUriWin10, image);
                            return image;
                        }
                        catch
                        {
                            if (cachedImages.ContainsKey(localOriginalImageUri)) { return cachedImages[localOriginalImageUri]; }
                            // Last candidate. If this throws too, the outer catch tries the same
                            // original URI once more and lets that failure propagate.
                            BitmapImage image = new BitmapImage(localOriginalImageUri);
                            image.Freeze();
                            cachedImages.Add(localOriginalImageUri, image);
                            return image;
                        }
                    }
                }
            }
            catch
            {
                if (cachedImages.ContainsKey(localOriginalImageUri)) { return cachedImages[localOriginalImageUri]; }
                BitmapImage image = new BitmapImage(localOriginalImageUri);
                image.Freeze();
                cachedImages.Add(localOriginalImageUri, image);
                return image;
            }
        }
        public MultiDpiWin10Extension(string path) {
            original = path;
            string localCopy = extender(path);
            string localCopyWin10 = win10extender(path);
            string localCopyWin10_2 = extender(win10extender(path));
            localOriginalImageUri = new Uri("pack://application:,,,/" + path);
            localImageUri = new Uri("pack://application:,,,/" + localCopy);
            localOriginalImageUriWin10 = new Uri("pack://application:,,,/" + localCopyWin10);
            localImageUriWin10 = new Uri("pack://application:,,,/" + localCopyWin10_2);
        }

        private string extender(string path) {
            string beginning = path.Substring(0, path.LastIndexOf('.'));
            string ending = path.Substring(path.LastIndexOf('.'));
            return beginning + (ContextEnvironment.GetDpiPercent() > 100 ? "@2x" : "") + ending;
        }

        /// <summary>
        /// Rules out the pre-NT platform IDs first, then requires Win32NT with a major version of
        /// at least 10. Any other platform, or any exception, yields false.
        /// </summary>
        internal static bool IsWindows10OrAbove()
        {
            try
            {
                OperatingSystem os = Environment.OSVersion;
                if (os.Platform == PlatformID.Win32S || os.Platform == PlatformID.WinCE || os.Platform == PlatformID.Win32Windows)
                {
                    return false;
                }
                if (os.Platform == PlatformID.Win32NT && os.Version.Major >= 10)
                {
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Uses the same last-dot split as extender but inserts "_w10"; it checks the operating
        /// system on every call.
        /// </summary>
        private string win10extender(string path) {
            string ending = path.Substring(path.LastIndexOf('.'));
            string beginning = path.Substring(0, path.LastIndexOf('.'));
            return beginning + (IsWindows10OrAbove() ? "_w10" : "") + ending;
        }

        /// <summary>
        /// Runs the same four-step fallback as ProvideValue without the Setter check, for code that
        /// holds the extension and wants the image directly.
        /// </summary>
        internal ImageSource MyProvideValue()
        {
            if (App.IsDesignTime) { return MultiDpiExtensionHelper.GetDesignTimeImage(original, localImageUri); }
            try
            {
                try
                {
                    if (cachedImages.ContainsKey(localImageUriWin10))
                    { return cachedImages[localImageUriWin10]; }
                    BitmapImage image = new BitmapImage(localImageUriWin10);
                    if (image == null) { throw new MissingImageFileException(); }
                    image.Freeze();
                    cachedImages.Add(localImageUriWin10, image);
                    return image;
                }
                catch
                {
                    try
                    {
                        if (cachedImages.ContainsKey(localImageUri)) { return cachedImages[localImageUri]; }
                        BitmapImage image = new BitmapImage(localImageUri);
                        if (image == null) { throw new MissingImageFileException(); }
                        image.Freeze();
                        cachedImages.Add(localImageUri, image);
                        return image;
                    }
                    catch
                    {
                        try
                        {
                            if (cachedImages.ContainsKey(localOriginalImageUriWin10)) { return cachedImages[localOriginalImageUriWin10]; }
                            BitmapImage image = new BitmapImage(localOriginalImageUriWin10);
                            if (image == null) { throw new MissingImageFileException(); }
                            image.Freeze();
                            cachedImages.Add(localOriginalImageUriWin10, image);
                            return image;
                        }
                        catch
                        {
                            if (cachedImages.ContainsKey(localOriginalImageUri)) { return cachedImages[localOriginalImageUri]; }
                            BitmapImage image = new BitmapImage(localOriginalImageUri);
                            image.Freeze();
                            cachedImages.Add(localOriginalImageUri, image);
                            return image;
                        }
                    }
                }
            }
            catch
            {
                if (cachedImages.ContainsKey(localOriginalImageUri)) { return cachedImages[localOriginalImageUri]; }
                BitmapImage image = new BitmapImage(localOriginalImageUri);
                image.Freeze();
                cachedImages.Add(localOriginalImageUri, image);
                return image;
            }
        }
    }
}
