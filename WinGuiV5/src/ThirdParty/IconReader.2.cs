/*
 * Turns file names, folder paths and "file,index" resource strings into System.Drawing.Icon
 * objects through the Windows shell. File icons come either straight from SHGetFileInfo or, by
 * their system icon index, from a shell image list chosen by size. Both file-icon methods keep a
 * static cache keyed by extension and size, and hand out clones of the cached icon. Folder icons
 * are looked up the same way but are not cached, and ExtractIconFromFile reads an icon embedded in
 * a module. In each path the shell's icon is cloned before its native handle is released with
 * DestroyIcon.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.Timed;

namespace WinGuiV5.ThirdParty
{
    public static class IconReader
    {
        /// <summary>
        /// Cache for GetFileIconDeprecated; the dictionary keeps its own Icon instances and only
        /// clones of them are returned.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<IconIdentifier, Icon> masterDict = new System.Collections.Generic.Dictionary<IconIdentifier, Icon>();
        /// <summary>
        /// Cache for GetLargeFileIcon, keyed by the lowercased extension and the size as requested
        /// by the caller.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<LargeIconIdentifier, Icon> masterLargeDict = new System.Collections.Generic.Dictionary<LargeIconIdentifier, Icon>();
        /// <summary>
        /// Fully transparent black; GetLargeFileIcon compares sampled jumbo pixels against it to
        /// judge the image blank.
        /// </summary>
        private static Color empty = Color.FromArgb(0, 0, 0, 0);

        public enum FolderType
        {
            Open = 0x0,
            Closed = 0x1
        }

        public enum IconSize
        {
            Large = 0x0,
            Small = 0x1,
            Jumbo = 0x2,
            ExtraLarge = 0x3
        }

        public static Icon GetFileIconDeprecated(string name, IconSize size, bool linkOverlay)
        {
            string ext = CommonUtils.GetTrueExtension(name);
            // Unknown extensions share the "file" key, so they all get one cached icon per size.
            if (!ContextEnvironment.IsKnownExtension(ext)) ext = "file";
            var iid = new IconIdentifier()
            {
                Extension = ext,
                Size = size
            };

            // A hit returns a clone so the cached Icon stays with the dictionary; the key keeps
            // the extension's case as GetTrueExtension returned it.
            if (ext != null && masterDict.ContainsKey(iid)) return masterDict[iid].Clone() as Icon;

            var shfi = new Shell32.SHFILEINFO();

            // USEFILEATTRIBUTES with FILE_ATTRIBUTE_NORMAL below makes the shell pick the icon
            // from the name and attributes rather than from the file on disk.
            uint flags = Shell32.SHGFI_ICON + Shell32.SHGFI_USEFILEATTRIBUTES;
            if (linkOverlay) flags += Shell32.SHGFI_LINKOVERLAY;

            /* Check the size specified for return. */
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
                // The call runs through TimeLimitedAction with a 6000 ms limit; a TimeoutException
                // is caught below and turns into null.
                TimeLimitedAction.RunTimeLimitedAction(() => Shell32.SHGetFileInfo(name, Shell32.FILE_ATTRIBUTE_NORMAL, ref shfi, (uint)Marshal.SizeOf(shfi), flags), TimeSpan.FromMilliseconds(6000));

                // The clone is taken before the shell's handle is destroyed on the next line.
                var iconToReturn = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
                User32.DestroyIcon(shfi.hIcon); // Cleanup

                if (ext != null)
                {
                    var tRet = (Icon)iconToReturn.Clone();
                    // A second clone goes into the cache, so the caller's icon and the cached
                    // entry are separate objects.
                    masterDict.Add(new IconIdentifier() { Extension = ext, Size = size }, tRet);
                }

                return iconToReturn;
            }
            catch (TimeoutException te)
            {
                App.Current.Logger.LogError("Timeout hit when trying to get icon handle ref for a file.", te);
                return null;
            }
            catch (Exception x)
            {
                App.Current.Logger.LogError("Cannot request icon for a file", x);
                return null;
            }
            finally
            {
                try
                {
                    // Runs after every return path, including the catches; any exception from
                    // DestroyIcon is swallowed.
                    User32.DestroyIcon(shfi.hIcon);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Key for masterDict; default struct equality compares both fields by value.
        /// </summary>
        private struct IconIdentifier
        {
            public string Extension;
            public IconSize Size;
        }

        /// <summary>
        /// Same fields as IconIdentifier, used as a separate key type for masterLargeDict.
        /// </summary>
        private struct LargeIconIdentifier
        {
            public string Extension;
            public IconSize Size;
        }

        /// <summary>
        /// Looks up the system image index for the name, then takes the icon from the shell image
        /// list for the requested size. For example, a Jumbo request reads from SHIL_JUMBO and, if
        /// the sampled pixels are blank, recurses once with ExtraLarge. Throws
        /// FileNotFoundException when the index lookup fails.
        /// </summary>
        public static Icon GetLargeFileIcon(string name, IconSize iconSize, bool linkOverlay)
        {
            string cext = CommonUtils.GetTrueExtension(name);
            if (!ContextEnvironment.IsKnownExtension(cext)) cext = "file";
            // The key is built before the XP downgrade below, so on XP a Jumbo request is cached
            // under Jumbo while the stored icon comes from the Large list.
            var iid = new LargeIconIdentifier()
            {
                Extension = cext.ToLower(),
                Size = iconSize
            };
    
            if (cext != null && masterLargeDict.ContainsKey(iid)) return masterLargeDict[iid].Clone() as Icon;
            
          
            // On XP, Jumbo and ExtraLarge requests are read from the Large list instead.
            if (ContextEnvironment.IsXp())
            {
                if (iconSize == IconSize.Jumbo || iconSize == IconSize.ExtraLarge) iconSize = IconSize.Large;
            }

            var shfi = new Shell32.SHFILEINFO();

            // SYSICONINDEX makes SHGetFileInfo fill iIcon, an index into the system image list,
            // instead of creating an icon handle.
            uint flags = Shell32.SHGFI_SYSICONINDEX;
            uint size = Shell32.SHGFI_USEFILEATTRIBUTES;
            const int attributes = Shell32.FILE_ATTRIBUTE_NORMAL;
            flags |= size;

            // A zero return means the lookup failed; this method throws here instead of returning
            // null.
            if (Shell32.SHGetFileInfo(name, attributes, ref shfi, (uint)Marshal.SizeOf(shfi), flags) == new IntPtr(0))
            {
                throw new System.IO.FileNotFoundException();
            }

            int index = shfi.iIcon;


            var iidImageList = new Guid("46EB5926-582E-4017-9FDF-E8998DAA0950");  //copy from Shell32 Interface in SDK
            int listType = 0;

            // Only the four IconSize members map to a list; a value cast from outside the enum
            // throws.
            switch (iconSize)
            {
                case IconSize.Large:
                    listType = Shell32.SHIL_LARGE;
                    break;
                case IconSize.Small:
                    listType = Shell32.SHIL_SMALL;
                    break;
                case IconSize.Jumbo:
                    listType = Shell32.SHIL_JUMBO;
                    break;
                case IconSize.ExtraLarge:
                    listType = Shell32.SHIL_EXTRALARGE;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(iconSize), iconSize, null);
            }
            Shell32.SHGetImageList(listType, ref iidImageList,
                out var iml);
            int gicon = 0;
            iml.GetImageCount(ref gicon);
            var rect = new RECT();
            iml.GetImageRect(index, ref rect);
            var hicon = IntPtr.Zero;
            const int ilsNormal = 1;
            // GetIcon with ilsNormal writes a new handle into hicon, which starts at zero; the
            // handle is destroyed here and again in the finally.
            iml.GetIcon(index, ilsNormal, ref hicon);
                   
            try
            {
                
                var toRet = (Icon)Icon.FromHandle(hicon).Clone();
                User32.DestroyIcon(hicon);
                if (iconSize == IconSize.Jumbo)
                {
                    // Four pixels are sampled: (100,100), (100,200), (200,100) and (200,200). If
                    // all four equal the empty color, the ExtraLarge result is returned and no
                    // Jumbo entry is added to the cache.
                    Bitmap bm = toRet.ToBitmap();
                    if (bm.GetPixel(100, 100) == empty && bm.GetPixel(100, 200) == empty && bm.GetPixel(200, 100) == empty && bm.GetPixel(200, 200) == empty)
                    {
                        bm.Dispose();
                        return GetLargeFileIcon(name, IconSize.ExtraLarge, linkOverlay);
                    }
                }

                if (cext != null)
                {
                    var tRet = (Icon)toRet.Clone();
                    masterLargeDict.Add(iid, tRet);
                }

                return toRet;

            }
            finally
            {
                try
                {
                    User32.DestroyIcon(hicon);
                    iml = null;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Gets icons for folder type and size.
        /// </summary>
        /// <param name="size">The size of the icon, specified by members of IconSize enum.</param>
        /// <param name="folderType">The folder type of the icon returned. This parameter can be either
        /// Open or Closed as defined in the FolderType enum.</param>
        /// <param name="path">The path to the folder we want the icon for.</param>
        /// <returns>An object of type System.Drawing.Icon.</returns>
        public static Icon GetFolderIcon(IconSize size, FolderType folderType, string path = null)
        {
            // A null path falls back to the Windows folder, so by default the icon is that
            // folder's.
            if (path == null)
                path = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
         
            uint flags = Shell32.SHGFI_ICON;


            if (FolderType.Open == folderType)
            {
                flags += Shell32.SHGFI_OPENICON;
            }

            if (IconSize.Small == size)
            {
                flags += Shell32.SHGFI_SMALLICON; // include the small icon flag
            }
            else
            {
                flags += Shell32.SHGFI_LARGEICON; // include the large icon flag 
            }
          
            var shfi = new Shell32.SHFILEINFO();
            try
            {
                // Runs with a 300 ms limit; a timeout or any other exception is logged and yields
                // null.
                TimeLimitedAction.RunTimeLimitedAction(() => Shell32.SHGetFileInfo(path, Shell32.FILE_ATTRIBUTE_DIRECTORY, ref shfi, (uint)Marshal.SizeOf(shfi), flags), TimeSpan.FromMilliseconds(300));

                // SHGFI_ICON fills both iIcon and hIcon; the index picks the image-list entry, and
                // hIcon is the fallback when that route fails.
                int index = shfi.iIcon;
                var iidImageList = new Guid("46EB5926-582E-4017-9FDF-E8998DAA0950");  //copy from Shell32 Interface in SDK
                // The list matches the requested size; sizes above Large use the extra-large list.
                // A nonzero HRESULT means that list is unavailable.
                var listType = IconSize.Small == size ? Shell32.SHIL_SMALL
                    : IconSize.Large == size ? Shell32.SHIL_LARGE : Shell32.SHIL_EXTRALARGE;
                if (Shell32.SHGetImageList(listType, ref iidImageList, out var iml) != 0)
                {
                    // Fallback to the icon SHGetFileInfo made, small or large according to the
                    // flags set above.
                    var fallback = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
                    User32.DestroyIcon(shfi.hIcon);
                    return fallback;
                }

                var hicon = IntPtr.Zero;
                // Same fallback when the list cannot produce an icon for this index.
                if (iml.GetIcon(index, 1, ref hicon) != 0)
                {
                    var fallback = (Icon)Icon.FromHandle(shfi.hIcon).Clone();
                    User32.DestroyIcon(shfi.hIcon);
                    return fallback;
                }

                var toRet = (Icon)Icon.FromHandle(hicon).Clone();
                User32.DestroyIcon(hicon);
                // Both handles are released; the finally calls DestroyIcon on shfi.hIcon again
                // after every path.
                User32.DestroyIcon(shfi.hIcon); // Cleanup
                return toRet;
            }
            catch (TimeoutException te)
            {
                App.Current.Logger.LogError("Timeout hit when trying to get icon handle ref for a folder.", te);
                return null;
            }
            catch (Exception x)
            {
                App.Current.Logger.LogError("Cannot request icon for a folder", x);
                return null;
            }
            finally{
                try
                {
                    User32.DestroyIcon(shfi.hIcon);
                }
                catch
                {
                }
            }
        }



        /// <summary>
        /// Fills the two arrays with large and small icon handles from the module's icon resources
        /// and returns how many icons it extracted.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern uint ExtractIconEx(string szFileName,
          int nIconIndex, IntPtr[] phiconLarge, IntPtr[] phiconSmall, uint nIcons);

        public struct EmbeddedIconInfo
        {
            public string FileName;
            public int IconIndex;
        }

        /// <summary>
        /// Splits "file,index" at the first comma and parses the rest as the index. For example,
        /// "shell32.dll,-3" gives shell32.dll with index 0, because negatives clamp to 0, and
        /// "a.exe" gets index 0. In ",5" the comma is at position 0, so the whole string is the
        /// file name. Null or empty input returns a null FileName with index 0, and a non-numeric
        /// index makes int.Parse throw.
        /// </summary>
        private static EmbeddedIconInfo getEmbeddedIconInfo(string fileAndParam)
        {
            EmbeddedIconInfo embInfo = new EmbeddedIconInfo();

            if (string.IsNullOrEmpty(fileAndParam))
            {
                return embInfo;
            }

            string fileName = string.Empty;
            string sIconIndex = string.Empty;
            int iconIndex = 0;

            int separator = fileAndParam.IndexOf(","); // for Shell processed icons, like "progman.exe,0"
            if (separator > 0)
            {
                fileName = fileAndParam.Substring(0, separator);
                sIconIndex = fileAndParam.Substring(separator + 1);
            }
            else
            {
                fileName = fileAndParam;
            }

            if (!string.IsNullOrEmpty(sIconIndex))
            {
                iconIndex = int.Parse(sIconIndex);
                if (iconIndex < 0) iconIndex = 0;
            }

            embInfo.FileName = fileName;
            embInfo.IconIndex = iconIndex;

            return embInfo;
        }

        /// <summary>
        /// hIconEx takes the slot for the requested size and hDummy the other, so one handle is
        /// returned while both arrays are released in the finally. Any exception, including a parse
        /// failure, is rethrown as ApplicationException, and no icon gives null.
        /// </summary>
        public static Icon ExtractIconFromFile(string fileAndParam, bool isLarge)
        {
            IntPtr[] hDummy = new IntPtr[1] { IntPtr.Zero };
            IntPtr[] hIconEx = new IntPtr[1] { IntPtr.Zero };

            try
            {
                EmbeddedIconInfo embInfo = getEmbeddedIconInfo(fileAndParam);

                uint readIconCount = 0;
                if (isLarge) // Get large icon
                {
                    readIconCount = ExtractIconEx(embInfo.FileName, embInfo.IconIndex, hIconEx, hDummy, 1);
                }
                else // Get small icon
                {
                    readIconCount = ExtractIconEx(embInfo.FileName, embInfo.IconIndex, hDummy, hIconEx, 1);
                }

                if (readIconCount > 0 && hIconEx[0] != IntPtr.Zero)
                {
                    // The clone is made before the finally destroys hIconEx[0].
                    return (Icon)Icon.FromHandle(hIconEx[0]).Clone();
                } else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Could not extract icon", ex);
            }
            finally
            {
                // Release resources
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
    }
}
