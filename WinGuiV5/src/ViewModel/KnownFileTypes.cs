/*
 * The type of IFsFileViewModel.FileType; values are implicit in order, so Unknown is 15, not 0,
 * and default(KnownFileTypes) is Bitmap.
 */
namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// List of known file types
    /// </summary>
    public enum KnownFileTypes
    {
        Bitmap,
        Tiff,
        Jpeg,
        Image,
        Pdf,
        Ppdf,
        Excel,
        Word,
        Presentation,
        Textfile,
        Zipped,
        Video,
        Music,
        Runnable,
        Code,
        Unknown,
        More,
        Bat,
        Dmg,
        Directory,
        Keynote,
        Numbers,
        Pages
    }
}
