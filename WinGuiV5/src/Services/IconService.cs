/*
 * Turns file names into WPF icon images. GetSmallIcon maps a relative path to a known file type
 * and loads that type's icon resource through MultiDpiExtension. GetIconAsync reads a shell icon
 * on the app's STA task scheduler, turns the native handle into a frozen BitmapSource, and then
 * destroys the handle.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using WinGuiV5.MarkupExtensions;
using WinGuiV5.ThirdParty;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.PathUtilities;
using WinGuiV5.ViewModel;
using WinGuiV5.Windows.Parts;

namespace WinGuiV5.Services
{
    public class IconService : IIconService
    {
        public System.Windows.Media.ImageSource GetSmallIcon(string relPath)
        {
            string fileName = RelPathUtils.GetFileName(relPath);
            string extension = CommonUtils.GetTrueExtension(fileName);
            // The enum value's name is the key that picks the icon URL, so an unmapped extension
            // still resolves to whatever icon that type name has.
            KnownFileTypes fileType = CommonUtils.ConvertToFileType(extension);
            var iconUri = FiletypeIcon.GetUrlFromFileType(fileType.ToString());

            var icon = new MultiDpiExtension(iconUri);
            return icon.MyProvideValue();
        }

        public async Task<System.Windows.Media.ImageSource> GetIconAsync(string fileName, IconReader.IconSize iconSize, bool hdpi)
        {
            // The extension is only used in the error log text, so a failed lookup just falls back
            // to empty.
            string extension;
            try
            {
                extension = CommonUtils.GetTrueExtension(fileName);
            }
            catch
            {
                extension = string.Empty;
            }


            if(string.IsNullOrEmpty(extension))
            {
                extension = string.Empty;
            }

            // Without an STA scheduler the icon is never read and the caller gets null.
            if (App.Current.StaTaskScheduler?.TaskScheduler == null)
            {
                return null;
            }

            System.Windows.Media.ImageSource imageSource = null;
            Icon ico = null;

            // The icon read runs on the STA scheduler and stores into the captured ico, which is
            // checked after the await.
            await Task.Factory.StartNew(async () =>
            {
                try
                {
                    ico = IconReader.GetLargeFileIcon(fileName, iconSize, false);

                }
                catch (Exception e)
                {
                    await App.Current.Logger.LogErrorAsync("Failed to get small icon for extension of " + extension, e);
                }
            }, System.Threading.CancellationToken.None, TaskCreationOptions.DenyChildAttach, App.Current.StaTaskScheduler.TaskScheduler);


            try
            {

                System.Windows.Media.Imaging.BitmapSource bs = null;
                // Without hdpi the icon keeps its native pixel size.
                if (ico != null && !hdpi)
                {
     
                    bs = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(ico.Handle, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                }
                else if (ico != null)
                {
                    // Make the icon 56x56 if on hdpi (so that there will be no scaling issue when set into an image in a listview item), can be taken from all sizes
                    var bitmapSizeOptions = System.Windows.Media.Imaging.BitmapSizeOptions.FromWidthAndHeight(56, 56);
                  
                    bs = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(ico.Handle, System.Windows.Int32Rect.Empty, bitmapSizeOptions);
                
                }

                // Freezing lets the bitmap be used from threads other than the one that created
                // it.
                bs?.Freeze();
                imageSource = bs;
            }
            catch
            {
                // in case the icon handle is evil
            }
            finally
            {
                if (ico != null)
                {
                    // Runs in finally, so the native handle is released even when conversion
                    // throws.
                    User32.DestroyIcon(ico.Handle);
                }

                ico.SafeDispose();
            }

            // Null when no icon was read or the conversion failed.
            return imageSource;
        }
    }
}
