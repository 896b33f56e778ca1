namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Defines the possible filetype names for filetypes that are needed by the UI
    /// </summary>
    /// <seealso cref="FileContentViewModel.FileTypeCategory"/>
    public enum KnownFileTypes
    {
        /// <summary>
        /// Values 0 to 15 are concrete file categories, with Unknown at 15. Members from 16 on are
        /// virtual or platform categories, so any new concrete type should take a fresh number
        /// rather than renumber these.
        /// </summary>
        Bitmap   = 0,
        Tiff     = 1,
        Jpeg     = 2,
        Image    = 3,
        Pdf      = 4,
        Ppdf     = 5,
        Excel    = 6,
        Word     = 7,
        Presentation = 8,
        Textfile = 9,
        Zipped   = 10,
        Video    = 11,
        Music    = 12,
        Runnable = 13,
        Code     = 14,
        Unknown  = 15,
        /* virtual categories */
        More = 16,
        Bat = 17,
        Dmg = 18,
        Directory = 19,

        /* macOS ext */
        Keynote = 20,
        Numbers = 21,
        Pages = 22,
        UnresolvedActivityGroup = 23,
        UnresolvedActivity = 24
    }
}
