/*
 * Supplies WPF image sources that depend on screen scaling and UI language, caching each loaded
 * bitmap in a dictionary shared by every instance. The constructor resolves four pack URIs from
 * one resource path: scaled German, scaled, German and plain. On each lookup, ProvideValue and
 * MyProvideValue try them in that order and return the first that is cached or loads without
 * throwing. Language and scaling are read only in the constructor, so an instance keeps the URIs
 * it built even if either later changes.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Markup;
using WinGuiV5.Utilities;

namespace WinGuiV5.MarkupExtensions
{
    [MarkupExtensionReturnType(typeof(ImageSource))]
    public class MultiDpiGermanExtension : System.Windows.Markup.MarkupExtension
    {
        #region Static

        /// <summary>
        /// Keyed by the fully resolved URI, so instances built from the same path and settings
        /// share one frozen bitmap; entries are added but never removed.
        /// </summary>
        private static readonly Dictionary<Uri, BitmapImage> cachedImages = new Dictionary<Uri, BitmapImage>();

        #endregion

        #region Members

        /// <summary>
        /// When scaling is at most 100 percent and the language is not German, all four URIs are
        /// equal and every fallback step hits the same image.
        /// </summary>
        private readonly Uri localOriginalImageUri, localImageUri, localOriginalImageUriGerman,localImageUriGerman;

        #endregion

        #region Public members

        /// <summary>
        /// Each fallback step is a nested try; when loading a candidate throws, its catch moves on
        /// to the next one, ending with the plain path.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            
            var service = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            // Inside a style setter the extension object itself is returned, so no image is loaded
            // or cached on this path.
            if (service != null && service.TargetObject is Setter)
            {
                return this;
            }
            try
            {
                try
                {
                    // A hit returns the shared instance without touching the resource again.
                    if (cachedImages.ContainsKey(localImageUriGerman))
                    {
                        return cachedImages[localImageUriGerman];
                    }
                    var bi = new BitmapImage(localImageUriGerman);
                    if (bi == null)
                    {
                        throw new MissingImageFileException();
                    }
                    // Freezing makes the bitmap read-only, which lets the one cached instance be
                    // shared across elements and threads.
                    bi.Freeze();
                    cachedImages.Add(localImageUriGerman, bi);
                    return bi;
                }
                catch
                {
                    // Reached when the scaled German image could not be loaded; the scaled image
                    // in the current language is tried next.
                    try
                    {
                        if (cachedImages.ContainsKey(localImageUri))
                        {
                            return cachedImages[localImageUri];
                        }
                        var bi = new BitmapImage(localImageUri);
                        if (bi == null)
                        {
                            throw new MissingImageFileException();
                        }
                        bi.Freeze();
                        cachedImages.Add(localImageUri, bi);
                        return bi;
                    }
                    catch
                    {
                        // Third choice: the German image at normal scale.
                        try
                        {
                            if (cachedImages.ContainsKey(localOriginalImageUriGerman))
                            {
                                return cachedImages[localOriginalImageUriGerman];
                            }
                            var bi = new BitmapImage(localOriginalImageUriGerman);
                            if (bi == null)
                            {
                                throw new MissingImageFileException();
                            }
                            bi.Freeze();
                            cachedImages.Add(localOriginalImageUriGerman, bi);
                            return bi;
                        }
                        catch
                        {
                            // Last choice, the path exactly as given; nothing catches inside this
                            // step, so its failure falls through to the outer catch.
                            if (cachedImages.ContainsKey(localOriginalImageUri))
                            {
                                return cachedImages[localOriginalImageUri];
                            }
                            var bi = new BitmapImage(localOriginalImageUri);
                            bi.Freeze();
                            cachedImages.Add(localOriginalImageUri, bi);
                            return bi;
                        }
                    }
                }                
                
            }
            catch
            {
                // Reached only when loading the plain path already failed inside; it is attempted
                // once more, and a second failure propagates to the caller.
                if (cachedImages.ContainsKey(localOriginalImageUri))
                {
                    return cachedImages[localOriginalImageUri];
                }
                var bi = new BitmapImage(localOriginalImageUri);
                bi.Freeze();
                cachedImages.Add(localOriginalImageUri, bi);
                return bi;
            }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when the path has no '.', because both helpers cut
        /// the path at its last dot.
        /// </summary>
        public MultiDpiGermanExtension(string path)
        {
            var extendedPath = extender(path);
            var germanPath = germanextender(path);
            var extendedGermanPath = extender(germanextender(path));

            // Paths are relative to the application's own resources and must not start with a
            // slash or the pack URI would get an empty segment.
            localOriginalImageUri = new Uri("pack://application:,,,/" + path);
            localImageUri = new Uri("pack://application:,,,/" + extendedPath);
            localOriginalImageUriGerman = new Uri("pack://application:,,,/" + germanPath);
            localImageUriGerman = new Uri("pack://application:,,,/" + extendedGermanPath);
        }

        #endregion

        #region Privates

        private string extender(string path)
        {
            // The last dot decides the extension, so "a.b/c" would split inside the folder name.
            var fileName = path.Substring(0, path.LastIndexOf('.'));
            var suffix = path.Substring(path.LastIndexOf('.'));
            return fileName + (ContextEnvironment.GetDpiPercent() > 100 ? "@2x" : "") + suffix;
        }
        private string germanextender(string path)
        {
            var fileName = path.Substring(0, path.LastIndexOf('.'));
            var suffix = path.Substring(path.LastIndexOf('.'));
            // Example: "Help.png" becomes "Help-de.png" while the language is German, as the
            // localised images are named; otherwise the path stays as it is.
            return fileName + (App.Current.Global.LanguageHandler.CurrentZenlavoAppLanguage == SelectableLanguage.German ? "-de" : "") + suffix;
        }

        #endregion

        #region internals

        /// <summary>
        /// Same fallback chain as ProvideValue without the setter check, returning an ImageSource
        /// for callers outside XAML; it shares the same cache.
        /// </summary>
        internal ImageSource MyProvideValue()
        {
            try
            {
                try
                {
                    if (cachedImages.ContainsKey(localImageUriGerman))
                    {
                        return cachedImages[localImageUriGerman];
                    }
                    var bi = new BitmapImage(localImageUriGerman);
                    if (bi == null)
                    {
                        throw new MissingImageFileException();
                    }
                    bi.Freeze();
                    cachedImages.Add(localImageUriGerman, bi);
                    return bi;
                }
                catch
                {
                    try
                    {
                        if (cachedImages.ContainsKey(localImageUri))
                        {
                            return cachedImages[localImageUri];
                        }
                        var bi = new BitmapImage(localImageUri);
                        if (bi == null)
                        {
                            throw new MissingImageFileException();
                        }
                        bi.Freeze();
                        cachedImages.Add(localImageUri, bi);
                        return bi;
                    }
                    catch
                    {
                        try
                        {
                            if (cachedImages.ContainsKey(localOriginalImageUriGerman))
                            {
                                return cachedImages[localOriginalImageUriGerman];
                            }
                            var bi = new BitmapImage(localOriginalImageUriGerman);
                            if (bi == null)
                            {
                                throw new MissingImageFileException();
                            }
                            bi.Freeze();
                            cachedImages.Add(localOriginalImageUriGerman, bi);
                            return bi;
                        }
                        catch
                        {
                            // As in ProvideValue, the plain path is the last candidate, and its
                            // failure reaches the outer catch.
                            if (cachedImages.ContainsKey(localOriginalImageUri))
                            {
                                return cachedImages[localOriginalImageUri];
                            }
                            var bi = new BitmapImage(localOriginalImageUri);
                            bi.Freeze();
                            cachedImages.Add(localOriginalImageUri, bi);
                            return bi;
                        }
                    }
                }

            }
            catch
            {
                if (cachedImages.ContainsKey(localOriginalImageUri))
                {
                    return cachedImages[localOriginalImageUri];
                }
                var bi = new BitmapImage(localOriginalImageUri);
                bi.Freeze();
                cachedImages.Add(localOriginalImageUri, bi);
                return bi;
            }
        }
        #endregion
    }
}
