// Stand-in for the WPFFolderBrowser library (namespace WPFFolderBrowser): WPFFolderBrowserDialog with the members
// WinGuiV5 calls. Picks folders (or files when FileBrowse is set) with the framework's own dialogs.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using Forms = System.Windows.Forms;

namespace WPFFolderBrowser
{
    public class WPFFolderBrowserDialog
    {
        private List<string> fileNames = new List<string>();

        /// <summary>Pick files instead of folders.</summary>
        public bool FileBrowse { get; set; }

        public bool AllowMultiSelect { get; set; }

        public string InitialDirectory { get; set; }

        public string FileName => fileNames.Count > 0 ? fileNames[0] : string.Empty;

        public IEnumerable<string> FileNames => fileNames;

        public bool? ShowDialog(Window owner)
        {
            fileNames = new List<string>();
            if (FileBrowse)
            {
                var dialog = new Microsoft.Win32.OpenFileDialog
                {
                    Multiselect = AllowMultiSelect,
                    InitialDirectory = InitialDirectory,
                    CheckFileExists = true
                };
                var result = owner != null ? dialog.ShowDialog(owner) : dialog.ShowDialog();
                if (result == true)
                    fileNames.AddRange(dialog.FileNames);
                return result;
            }

            // This stub shows the Windows Forms folder dialog, unlike the library, which shows the
            // Vista common item dialog.
            using (var dialog = new Forms.FolderBrowserDialog { SelectedPath = InitialDirectory ?? string.Empty })
            {
                var ownerHandle = owner != null ? new Win32Window(new WindowInteropHelper(owner).Handle) : null;
                var result = ownerHandle != null ? dialog.ShowDialog(ownerHandle) : dialog.ShowDialog();
                if (result != Forms.DialogResult.OK)
                    return false;
                fileNames.Add(dialog.SelectedPath);
                return true;
            }
        }

        private class Win32Window : Forms.IWin32Window
        {
            public Win32Window(System.IntPtr handle)
            {
                Handle = handle;
            }

            public System.IntPtr Handle { get; }
        }
    }
}
