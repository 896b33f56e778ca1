using System;

namespace WinGuiV5.WebDAV.WebDAV
{
    /// <summary>
    /// The drive's file store. Here only the reporters through which a drive operation shows its
    /// progress to the user (DriveUiService creates them, CbfsProgressService feeds them).
    /// </summary>
    public partial class ZenlavoWebDavStore
    {
        /// <summary>
        /// Progress of one operation, 0 to 1; OnCancel runs when the user cancels it.
        /// </summary>
        public interface IProgressReporter : IDisposable
        {
            void SetProgress(double progress);

            Action OnCancel { get; set; }
        }

        /// <summary>
        /// A message about one operation; OnCancel runs when the user cancels it.
        /// </summary>
        public interface ITextReporter : IDisposable
        {
            void SetText(string text);

            Action OnCancel { get; set; }
        }
    }
}
