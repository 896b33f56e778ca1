/*
 * Markup extension that yields an image for a relative resource path, chosen by the current
 * language and screen DPI. It falls back to the default language and to the standard resolution.
 * The constructor precomputes four pack URIs. MyProvideValue tries them in a fixed order and keeps
 * each frozen bitmap it loads in a static cache shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CSharpExtensions;

namespace WinGuiV5.MarkupExtensions
{
    [MarkupExtensionReturnType(typeof(ImageSource))]
    public class MultiDpiMultilanguageExtension : MarkupExtension
    {
        /// <summary>
        /// Default-language image at standard resolution; the last candidate.
        /// </summary>
        private readonly Uri localOriginalImageUri;
        private readonly Uri localImageUri;

        /// <summary>
        /// Current-language image at standard resolution.
        /// </summary>
        private readonly Uri localOriginalImageUriRegional;
        private readonly Uri localImageUriRegional;

        /// <summary>
        /// Keyed by full pack URI, so a loaded image is reused by every instance and is never
        /// removed.
        /// </summary>
        private static readonly Dictionary<Uri, BitmapImage> CachedImages = new Dictionary<Uri, BitmapImage>();

        /// <summary>
        /// Relativ elérési útvonal alapján kiválasztja a megfelelő erőforrást. Megállapítja a kijelző felbontását
        /// És ennek megfelelően tölt be képet ({kép}@2x.png vagy {kép}.png).
        /// Ha nem tölthető be a megfelelő fájl, akkor az alapértelmezett nyelvű, illetve a nem @2x-es képet tölti be.
        /// Használat:
        /// Name="{em:MultiDpiMultilanguage HelpImage.png}"
        /// </summary>
        /// <param name="path"></param>
        public MultiDpiMultilanguageExtension(string path)
        {
            // az alapértelmezett nyelvi kód alapján kreálja meg az uri-kat:
            string localOriginalImageUriRegionalString = RegionalExtender(path, App.Current.Global.LanguageHandler.DefaultZenlavoAppLanguageImageCode);
            // Example: path "HelpImage.png" with default code {code} gives "HelpImage-{code}.png"
            // and, above 100 percent DPI, "HelpImage-{code}@2x.png".
            string localImageUriRegionalString = Extender(localOriginalImageUriRegionalString);

            // az aktuális nyelvi kód alapján kreálja meg a regional uri-kat:
            string localOriginalImageUriString = RegionalExtender(path);
            // Language and DPI are read here, once per instance, so later changes do not alter
            // URIs already built.
            string localImageUriString = Extender(RegionalExtender(path));

            localOriginalImageUri = new Uri("pack://application:,,,/" + localOriginalImageUriRegionalString);
            localImageUri = new Uri("pack://application:,,,/" + localImageUriRegionalString);

            localOriginalImageUriRegional = new Uri("pack://application:,,,/" + localOriginalImageUriString);
            localImageUriRegional = new Uri("pack://application:,,,/" + localImageUriString);
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // When the target is a Style Setter, the extension object itself is handed back
            // instead of an image.
            IProvideValueTarget provideValueTarget = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            Setter setter = provideValueTarget?.TargetObject as Setter;

            if (setter != null)
            {
                return this;
            }

            return MyProvideValue();
        }

        private string Extender(string path)
        {
            // Splits at the last dot so the suffix goes before the extension; a path without a dot
            // makes Substring throw. At 100 percent DPI or below the path is unchanged, so the
            // first and third candidates are then the same URI.
            string firstPart = path.Substring(0, path.LastIndexOf('.'));
            string secondPart = path.Substring(path.LastIndexOf('.'));
            return firstPart + (ContextEnvironment.GetDpiPercent() > 100 ? "@2x" : "") + secondPart;
        }

        private string RegionalExtender(string path, string overrideLangCode = null)
        {
            string firstPart = path.Substring(0, path.LastIndexOf('.'));
            string secondPart = path.Substring(path.LastIndexOf('.'));
            // A null override means the current language's image code; the constructor passes the
            // default code for the fallback URIs.
            string regionalPart = overrideLangCode ?? App.Current.Global.LanguageHandler.GetCurrentZenlavoAppLanguageImageCode();
            return firstPart + "-" + regionalPart + secondPart;
        }

        internal ImageSource MyProvideValue()
        {
            try
            {
                // Each nested catch moves on to the next candidate: current language at high DPI,
                // default language at high DPI, current language at standard resolution, default
                // language at standard resolution. Any exception from loading triggers the
                // fallback.
                try
                {
                    if (CachedImages.ContainsKey(localImageUriRegional))
                    {
                        return CachedImages[localImageUriRegional];
                    }

                    BitmapImage croppedBitmap = new BitmapImage(localImageUriRegional);
                    if (croppedBitmap == null)
                    {
                        throw new MissingImageFileException();
                    }

                    // Freezing makes the bitmap read-only, so the single cached instance can be
                    // shared by many elements.
                    croppedBitmap.Freeze();
                    CachedImages.Add(localImageUriRegional, croppedBitmap);
                    return croppedBitmap;
                }
                catch
                {
                    try
                    {
                        if (CachedImages.ContainsKey(localImageUri))
                        {
                            return CachedImages[localImageUri];
                        }

                        BitmapImage croppedBitmap = new BitmapImage(localImageUri);
                        if (croppedBitmap == null)
                        {
                            throw new MissingImageFileException();
                        }

                        croppedBitmap.Freeze();
                        CachedImages.Add(localImageUri, croppedBitmap);
                        return croppedBitmap;
                    }
                    catch
                    {
                        try
                        {
                            if (CachedImages.ContainsKey(localOriginalImageUriRegional))
                            {
                                return CachedImages[localOriginalImageUriRegional];
                            }

                            BitmapImage croppedBitmap = new BitmapImage(localOriginalImageUriRegional);
                            if (croppedBitmap == null)
                            {
                                throw new MissingImageFileException();
                            }

                            croppedBitmap.Freeze();
                            CachedImages.Add(localOriginalImageUriRegional, croppedBitmap);
                            return croppedBitmap;
                        }
                        catch
                        {
                            // The last candidate has no further fallback here; if it fails, the
                            // outer catch tries it once more and lets that failure reach the
                            // caller.
                            if (CachedImages.ContainsKey(localOriginalImageUri))
                            {
                                return CachedImages[localOriginalImageUri];
                            }

                            BitmapImage croppedBitmap = new BitmapImage(localOriginalImageUri);

                            croppedBitmap.Freeze();
                            CachedImages.Add(localOriginalImageUri, croppedBitmap);
                            return croppedBitmap;
                        }
                    }
                }
            }
            catch
            {
                if (CachedImages.ContainsKey(localOriginalImageUri))
                {
                    return CachedImages[localOriginalImageUri];
                }

                BitmapImage croppedBitmap = new BitmapImage(localOriginalImageUri);
                croppedBitmap.Freeze();
                CachedImages.Add(localOriginalImageUri, croppedBitmap);
                return croppedBitmap;
            }
        }

    }
}
