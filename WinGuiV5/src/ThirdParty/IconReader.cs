using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Threading;

namespace WinGuiV5.ThirdParty
{
    /// <summary>
    /// Contains static methods that retrieve icons (simple bitmap images) associated with
    /// system-known file types, such as .txt, .jpg, etc.
    /// </summary>
    public static class IconReader
    {
        /// <summary>
        /// Options to specify the size of icons to return.
        /// </summary>
        public enum IconSize
        {
            /// <summary>
            /// Specify a large icon - 32 pixels by 32 pixels.
            /// </summary>
            Large = 0,
            /// <summary>
            /// Specify a small icon - 16 pixels by 16 pixels.
            /// </summary>
            Small = 1,
            /// <summary>
            /// Specify a jumbo icon if possible. Vista 48pix    256x256 
            /// </summary>
            Jumbo = 2,

            /// <summary>
            /// GetLargeFileIcon maps this to SHIL_EXTRALARGE, and its jumbo fallback requests it.
            /// </summary>
            ExtraLarge = 3
        }

        /// <summary>
        /// Options to specify whether folder icons should be open or closed.
        /// </summary>
        public enum FolderType
        {
            /// <summary>
            /// Specify open folder.
            /// </summary>
            Open = 0,
            /// <summary>
            /// Specify closed folder.
            /// </summary>
            Closed = 1
        }

        /// <summary>
        /// Returns an icon for a given file extension - indicated by the name parameter.
        /// </summary>
        /// <param name="name">Filename.</param>
        /// <param name="size">Large or small.</param>
        /// <param name="linkOverlay">Whether to include the link icon.</param>
        /// <returns>System.Drawing.Icon</returns>
        public static Icon GetFileIconDeprecated(string name, IconSize size, bool linkOverlay)
        {
            // Unknown extensions share one cache entry under "file". The key holds only extension
            // and size, so a cached icon is returned whatever linkOverlay is.
            string ext = CommonUtils.GetTrueExtension(name);
            if (!ContextEnvironment.IsKnownExtension(ext))
                ext = "file";
            var key = new IconIdentifier() { Extension = ext, Size = size };
            if (ext != null && masterDict.ContainsKey(key))
            {
                // Each caller gets its own clone, so disposing it leaves the cached icon intact.
                return masterDict[key].Clone() as Icon;
            }

            Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
            uint flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;

            // check the size specified for return.
            if (linkOverlay)
                flags += Shell32.SHGFI_LINKOVERLAY;
            if (IconSize.Small == size)
            {
                flags += Shell32.SHGFI_SMALLICON; // include the small icon flag
            }
            else if (size == IconSize.Large)
            {
                flags += Shell32.SHGFI_LARGEICON; // include the large icon flag
            }
            else if (size == IconSize.ExtraLarge)
            {
                flags += 2;
            }
            else if (size == IconSize.Jumbo)
            {
                flags += 4;
            }

            try
            {
                // The shell call is capped at 6 seconds; a TimeoutException is logged and null is
                // returned.
                TimeLimitedAction.RunTimeLimitedAction(
                    () =>
                        Shell32.SHGetFileInfo(name, Shell32.FILE_ATTRIBUTE_NORMAL, ref shfi,
                            (uint) Marshal.SizeOf(shfi),
                            flags), TimeSpan.FromMilliseconds(6000));

                // The clone owns its own copy, so the shell handle can be destroyed right after.
                Icon icon = (Icon) Icon.FromHandle(shfi.hIcon).Clone();
                User32.DestroyIcon(shfi.hIcon); // Cleanup
                if (ext != null)
                {
                    Icon clonedIcon = (Icon) icon.Clone();
                    // Add throws if the key is already present; the general catch then logs and
                    // returns null.
                    masterDict.Add(new IconIdentifier() {Extension = ext, Size = size}, clonedIcon);
                }

                return icon;
            }
            catch (TimeoutException ex)
            {
                App.Current.Logger.LogErrorAsync("Timeout hit when trying to get icon handle ref for a file.", ex);
                return null;
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogErrorAsync("Cannot request icon for a file", ex);
                return null;
            }
            finally
            {
                try { User32.DestroyIcon(shfi.hIcon); // Cleanup
                  } catch { }
            }
        }

        #region Get Icon for files

        /// <summary>
        /// Value-type equality compares both fields, so equal extension and size find the same
        /// cache entry.
        /// </summary>
        private struct IconIdentifier
        {
            public string Extension;
            public IconSize Size;
        }

        /// <summary>
        /// master dictionary
        /// </summary>
        private static readonly Dictionary<IconIdentifier, Icon> masterDict =
            new Dictionary<IconIdentifier, Icon>();

        /// <summary>
        /// A separate key type and dictionary keep these icons apart from those cached by
        /// GetFileIconDeprecated.
        /// </summary>
        private struct LargeIconIdentifier
        {
            public string Extension;
            public IconSize Size;
        }

        /// <summary>
        /// master dictionary
        /// </summary>
        private static readonly Dictionary<LargeIconIdentifier, Icon> masterLargeDict =
            new Dictionary<LargeIconIdentifier, Icon>();

        /// <summary>
        /// Gets a large Icon for a named file.
        /// </summary>
        /// <param name="name">Filename.</param>
        /// <param name="iconSize">More or less granualar choice of shell icon sizes.</param>
        /// <param name="linkOverlay">The appearance of the link overlay.</param>
        /// <returns>Icon</returns>  
        public static Icon GetLargeFileIcon(string name, IconSize iconSize, bool linkOverlay)
        {
            var sName = name;
            try
            {
                // Lowercasing makes the cache key case-insensitive; if normalizing throws, the
                // name is used unchanged.
                sName = name.ToLower();
                 sName = Utilities.MyPath.ReplaceInvalidCharactersForWebDAV(sName);

            }
            catch
            {
            }
            string ext = CommonUtils.GetTrueExtension(sName);
            if (!ContextEnvironment.IsKnownExtension(ext))
                ext = "file";
            // return large file icon if the OS is less then Vista
            if (ContextEnvironment.IsXp())
            {
                if (iconSize == IconSize.Jumbo || iconSize == IconSize.ExtraLarge)
                    iconSize = IconSize.Large;
            }
            var key = new LargeIconIdentifier() {Extension = ext.ToLower(), Size = iconSize};
            if (ext != null && masterLargeDict.ContainsKey(key))
            {
                return masterLargeDict[key].Clone() as Icon;
            }

            Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
            // This call returns an index into the system image list, not an icon handle, so
            // nothing needs destroying here. A zero result throws FileNotFoundException to the
            // caller, since this method has no catch.
            uint shgfi = Shell32.SHGFI_SYSICONINDEX;
            uint sizeFlag = Shell32.SHGFI_USEFILEATTRIBUTES;
            var flag = sizeFlag | shgfi;
            if (Shell32.SHGetFileInfo(sName,
                    Shell32.FILE_ATTRIBUTE_NORMAL, ref shfi, (uint) Marshal.SizeOf(shfi),
                    flag) == IntPtr.Zero)
            {
                throw new FileNotFoundException();
            }


            int iconIndex = shfi.iIcon;

            // Get the System IImageList object from the Shell: 
            Guid iidImageList = new Guid("46EB5926-582E-4017-9FDF-E8998DAA0950");

            int listSize = 0;
            // Selects the shell image list matching the requested size; any other value throws.
            switch (iconSize)
            {
                case IconSize.Large:
                    listSize = Shell32.SHIL_LARGE;
                    break;
                case IconSize.Small:
                    listSize = Shell32.SHIL_SMALL;
                    break;
                case IconSize.Jumbo:
                    listSize = Shell32.SHIL_JUMBO;
                    break;
                case IconSize.ExtraLarge:
                    listSize = Shell32.SHIL_EXTRALARGE;
                    break;
                default:
                    throw new ArgumentOutOfRangeException("iconSize", iconSize, null);
            }
            IImageList il;
            Shell32.SHGetImageList(listSize, ref iidImageList, out il);
            int cur = 0;
            il.GetImageCount(ref cur);

            RECT rect = new RECT();
            il.GetImageRect(iconIndex, ref rect);
            var imageListHandle = IntPtr.Zero;
            var flags = 1;
            il.GetIcon(iconIndex, flags, ref imageListHandle);


            try
            {
                // Cloned so the handle from GetIcon can be destroyed right away.
                Icon icon = (Icon) Icon.FromHandle(imageListHandle).Clone();

                User32.DestroyIcon(imageListHandle);

                // If four sample pixels are all fully transparent, the jumbo image is not used and
                // the call retries at ExtraLarge. That result is cached under ExtraLarge only, so
                // Jumbo requests for this extension keep missing the cache.
                if (iconSize == IconSize.Jumbo)
                {
                    var bmp = icon.ToBitmap();
                    if (bmp.GetPixel(100, 100) == empty &&
                        bmp.GetPixel(100, 200) == empty &&
                        bmp.GetPixel(200, 100) == empty &&
                        bmp.GetPixel(200, 200) == empty)
                    {
                        bmp.Dispose();
                        return GetLargeFileIcon(sName, IconSize.ExtraLarge, linkOverlay);
                    }
                }
                if (ext != null)
                {
                    Icon clonedIcon = (Icon) icon.Clone();
                    // Add throws on a duplicate key, and nothing in this method catches it.
                    masterLargeDict.Add(new LargeIconIdentifier() {Extension = ext.ToLower(), Size = iconSize},
                        clonedIcon);
                }
                return icon;
            }
            finally
            {
                try
                {
                    User32.DestroyIcon(imageListHandle);
                }
                catch
                {
                }
                finally
                {
                    il = null;
                }
            }
        }

        /// <summary>
        /// Compared with GetPixel results built from raw ARGB values, so all four channels must be
        /// zero to match.
        /// </summary>
        private static Color empty = Color.FromArgb(0, 0, 0, 0);

        #endregion

        /// <summary>
        /// Gets an icon for a folder or special folder
        /// </summary>
        /// <param name="size">The size of the icon</param>
        /// <param name="folderType">The type of the folder</param>
        /// <param name="path">For special folders: System.Environment.SpecialFolder, e.g. System.Environment.SpecialFolder.MyComputer.ToString()
        /// To make it simple both for developer and end user this function is changed to use the default icons from the shell
        /// for special folders instead of using the icons from specific files
        /// For none special folders: Path to the folder</param>
        /// <returns>Icon</returns> 
        public static Icon GetFolderIconDeprecated(IconSize size, FolderType folderType, string path=null)
        {
            // With no path given, the icon of the Windows folder is requested.
            if (path == null)
                path = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            uint flags = Shell32.SHGFI_ICON;
            if (folderType == FolderType.Open)
            {
                flags += Shell32.SHGFI_OPENICON;
            }
            // check the size specified for return.
            if (IconSize.Small == size)
            {
                flags += Shell32.SHGFI_SMALLICON; // include the small icon flag
            }
            else
            {
                // include the large icon flag
                flags += Shell32.SHGFI_LARGEICON;
            }
            Shell32.SHFILEINFO shfi= new Shell32.SHFILEINFO();

            try
            {
                // The folder lookup is capped at 300 ms, far shorter than the 6 seconds used for
                // files.
                TimeLimitedAction.RunTimeLimitedAction(
                    () =>
                        Shell32.SHGetFileInfo(path,
                            16, // directory attribute
                            ref shfi,
                            (uint) Marshal.SizeOf(shfi),
                            flags), TimeSpan.FromMilliseconds(300));

                int iIndex = shfi.iIcon;
                var iidImageList = new Guid("46EB5926-582E-4017-9FDF-E8998DAA0950");
                // The image list matches the requested size; sizes above Large use the extra-large list.
                int listSize = IconSize.Small == size ? Shell32.SHIL_SMALL
                    : IconSize.Large == size ? Shell32.SHIL_LARGE : Shell32.SHIL_EXTRALARGE;
                if (Shell32.SHGetImageList(listSize, ref iidImageList,
                        out IImageList addr) != 0)
                {
                    Icon shellIcon = (Icon) Icon.FromHandle(shfi.hIcon).Clone();
                    User32.DestroyIcon(shfi.hIcon);
                    return shellIcon;
                }
                IntPtr hIcon = IntPtr.Zero;
                if (addr.GetIcon(iIndex, Shell32.ILD_TRANSPARENT, ref hIcon) != 0)
                {
                    Icon shellIcon = (Icon) Icon.FromHandle(shfi.hIcon).Clone();
                    User32.DestroyIcon(shfi.hIcon);
                    return shellIcon;
                }

                // The returned Icon is a clone, so both hIcon and the handle from SHGetFileInfo are
                // destroyed here.
                Icon imageListIcon = (Icon) Icon.FromHandle(hIcon).Clone();
                User32.DestroyIcon(hIcon);
                User32.DestroyIcon(shfi.hIcon); // Cleanup
                return imageListIcon;
            }
            catch (TimeoutException ex)
            {
                App.Current.Logger.LogErrorAsync("Timeout hit when trying to get icon handle ref for a folder.", ex);
                return null;                
            }
            catch (Exception ex)
            {
                App.Current.Logger.LogErrorAsync("Cannot request icon for a folder", ex);
                return null;
            }
            finally
            {
                try
                {
                    User32.DestroyIcon(shfi.hIcon); // Cleanup
                }
                catch
                {
                }
            }
        }



        #region EmbeddedIconInfo
        
        /// <summary>
        ///To extract icon from given fiel and param
        /// </summary>
        /// <param name="fileAndParam">File and param e.g.  d:\setup.exe,5</param>
        /// <returns>Contains file and icon ads</returns>        
        public struct EmbeddedIconInfo
        {
            /// <summary>
            /// File name
            /// </summary>
           public string FileName;
            /// <summary>
            /// To stroe icon index to extract specifc icon.
            /// </summary>
            public int IconIndex;
        }
        #region GetEmbeddedIconInfo Method

        /// <summary>
        /// Splits "file,index" at the first comma. A missing or leading comma keeps the whole
        /// string as the file name with index 0; a negative index becomes 0. Example: "tool.dll,-3"
        /// gives "tool.dll" and 0. Empty input returns a null file name and index 0.
        /// </summary>
        private static EmbeddedIconInfo getEmbeddedIconInfo(string fileAndParam)
        {
            var embeddedIconInfo = new EmbeddedIconInfo();
            if (string.IsNullOrEmpty(fileAndParam)) return embeddedIconInfo;
            // To store File Name portion
            var fileName = string.Empty;
            // To store Icon Index portion
            int iconIndex = 0;
            string iconIndexString = string.Empty;

            //Seperate Filename and index xxx.dll,1

            //Get first ","
            int indexOfComma = fileAndParam.IndexOf(",");
            if (indexOfComma > 0)
            {
                fileName = fileAndParam.Substring(0, indexOfComma);
                iconIndexString = fileAndParam.Substring(indexOfComma + 1);
            }
            else
            {
                fileName = fileAndParam;
            }
            // int.Parse throws on a non-numeric index such as "a.dll,x"; ExtractIconFromFile wraps
            // that in an ApplicationException.
            if (!string.IsNullOrEmpty(iconIndexString))
            {
                //Icon Index specifide. Convert index to integer
                iconIndex = int.Parse(iconIndexString);
                if (iconIndex < 0) iconIndex = 0;//Unsigned
            }
            embeddedIconInfo.FileName = fileName;
            embeddedIconInfo.IconIndex = iconIndex;
            return embeddedIconInfo;
        }

        #endregion

        #endregion
        #region Get Icon for application, document

        /// <summary>
        /// To extract icon from EXE, DLL, ICO files.
        /// </summary>
        /// <param name="fileAndParam">File name abc.exe, abc.dll, abc.ico</param>
        /// <param name="isLarge">Tru for Large 32X32, false for small 16x16</param>
        /// <returns></returns>
        public static Icon ExtractIconFromFile(string fileAndParam, bool isLarge)
        {
            // One-slot buffers: the requested size is read into hIconEx and the other size into
            // hDummy by swapping argument order; both are destroyed in finally.
            IntPtr[] hDummy = new IntPtr[1] { IntPtr.Zero };
            IntPtr[] hIconEx = new IntPtr[1] { IntPtr.Zero };
            try
            {
                var embeddedIconInfo = getEmbeddedIconInfo(fileAndParam);
                uint readIconCount = 0;
                if (isLarge)
                    readIconCount = ExtractIconEx(embeddedIconInfo.FileName, embeddedIconInfo.IconIndex, hIconEx, hDummy, 1);
                else
                    readIconCount = ExtractIconEx(embeddedIconInfo.FileName, embeddedIconInfo.IconIndex, hDummy, hIconEx, 1);
                // Returning a clone lets finally destroy the extracted handle.
                if (readIconCount > 0 && hIconEx[0] != IntPtr.Zero)
                {
                    // Get first icon.
                    Icon extractedIcon = (Icon)Icon.FromHandle(hIconEx[0]).Clone();
         
                    return extractedIcon;
                }
                else // No icon read
                    return null;
            }
            catch (Exception ex)
            {
                // Unlike the other readers, failures here are rethrown wrapped rather than turned
                // into null; a null return means no icon was found.
                throw new ApplicationException("Could not extract icon", ex);
            }
            finally
            {
                // Release resources.
                foreach (IntPtr ptr in hIconEx)
                {
                    if (ptr != IntPtr.Zero)
                        User32.DestroyIcon(ptr);
                }

                foreach (IntPtr ptr in hDummy)
                {
                    if (ptr != IntPtr.Zero)
                        User32.DestroyIcon(ptr);
                }
            }
        }

        [DllImport("shell32.dll", CharSet = CharSet.Auto)]

        private static extern UInt32 ExtractIconEx(string szFileName, int nIconIndex, IntPtr[] phiconLarge, IntPtr[] phiconSmall, UInt32 nIcons);

        #endregion

    }


}
