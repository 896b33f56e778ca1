/*
 * Holds an allow list plus directory and edit-mode flags; isEditMode is false unless given.
 */
using System.Collections.Generic;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel.Share.Refactor.Params
{
    public class UpdateAllowListParameter
    {
        /// <summary>
        /// A public field rather than a get-only property, so callers can replace it; the list is
        /// held by reference, so changes to it are seen here.
        /// </summary>
        public List<string> Whitelist;
        public bool IsDirectory { get; }
        public bool IsEditMode { get; }
        public UpdateAllowListParameter(List<string> whitelist, bool isDirectory, bool isEditMode = false)
        {
            Whitelist = whitelist;
            IsDirectory = isDirectory;
            IsEditMode = isEditMode;
        }
    }
}
