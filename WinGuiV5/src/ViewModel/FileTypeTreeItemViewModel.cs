using System;
using System.IO;
using System.Windows.Media;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.MarkupExtensions;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// This viewmodel is equivalent to ClassicTreeItemViewModel except that the images for folder nodes 
    /// depend on the node's IsDirectory parameter. In addition, in the case of non-directory nodes it 
    /// does not initialize empty children.
    /// </summary>
    public class FileTypeTreeItemViewModel : ClassicTreeItemViewModel
    {
        public bool IsDirectory { get; }

        public FileTypeTreeItemViewModel(
            ClassicTreeItemViewModel parent,
            TresorId tresorId,
            string name,
            string relPath,
            Action doubleClickHandler,
            bool isDirectory,
            bool isEnabled = true,
            bool isSelected = false) : base(parent, tresorId, name, relPath, doubleClickHandler, isEnabled, isSelected)
        {
            IsDirectory = isDirectory;
            // Lazy defers loading the image until FolderImageSource first needs it, and only file
            // nodes ever read it.
            _iconSmallFileType = new Lazy<ImageSource>(() => new MultiDpiExtension(ImagePathSmall(IconFromName(name))).MyProvideValue());
            if (!isDirectory) {
                InitEmptyChildren();
            }

        }

        /// <summary>
        /// Directories use the base class icon, and files use the file-type icon.
        /// </summary>
        public override ImageSource FolderImageSource => IsDirectory ? _iconSmall.Value : _iconSmallFileType.Value;

        private static string ImagePathSmall(string name) => @"../Images/cloudbrowsericons/" + name + ".png";

        /// <summary>
        /// The match is exact and case-sensitive. "a.pdf" gives
        /// "../Images/cloudbrowsericons/pdf.png". "A.PDF", "notes.txt" and names without an
        /// extension all give the text icon.
        /// </summary>
        private static string IconFromName(string name)
        {
            string ext = Path.GetExtension(name);

            if (ext == ".pdf") {
                return @"pdf"; 
            } else {
                return @"text";
            }
        }

        private readonly Lazy<ImageSource> _iconSmallFileType;
    }
}
