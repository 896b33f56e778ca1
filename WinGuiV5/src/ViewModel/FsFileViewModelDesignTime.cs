/*
 * Supplies a file view model whose four flags (locked by me, manual email notification, see
 * versions and active link) start as true and can be changed with change notification. Each hides
 * the FsFileViewModel member of the same name with new, so the values here are read through a
 * reference of this class's type, while a FsFileViewModel reference reaches the base members.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using WinGuiV5.Services;

namespace WinGuiV5.ViewModel
{
    internal class FsFileViewModelDesignTime : FsFileViewModel, WinGuiV5.ViewModel.CloudItemViewModels.ICloudBrowserItemViewModel, ISelectedContentOperator
    {
        /// <summary>
        /// The setter returns early on an unchanged value, so setting true over the initial true
        /// raises no notification; the other three properties follow this pattern.
        /// </summary>
        public new bool IsLockedByMe
        {
            get => _isLockedByMe;

            set
            {
                if (_isLockedByMe == value)
                {
                    return;
                }

                _isLockedByMe = value;
                NotifyPropertyChanged(nameof(IsLockedByMe));
            }
        }

        public new bool IsManualEmailNotificationVisible
        {
            get => _isManualEmailNotificationVisible;
            set
            {
                if (_isManualEmailNotificationVisible == value)
                {
                    return;
                }

                _isManualEmailNotificationVisible = value;
                NotifyPropertyChanged(nameof(IsManualEmailNotificationVisible));
            }
        }

        public new bool IsSeeVersionsVisible
        {
            get => _isSeeVersionsVisible;
            set
            {
                if (_isSeeVersionsVisible == value)
                {
                    return;
                }

                _isSeeVersionsVisible = value;
                NotifyPropertyChanged(nameof(IsSeeVersionsVisible));
            }
        }
        public new bool HasActiveLink
        {
            get => _hasActiveLink;
            set
            {
                if (_hasActiveLink == value)
                {
                    return;
                }

                _hasActiveLink = value;
                NotifyPropertyChanged(nameof(HasActiveLink));
            }
        }

        /// <summary>
        /// All four backing fields start true, so every flag reads as set until a setter changes
        /// it.
        /// </summary>
        private bool _isLockedByMe = true;
        private bool _isManualEmailNotificationVisible = true;
        private bool _isSeeVersionsVisible = true;
        private bool _hasActiveLink = true;
    }
}
