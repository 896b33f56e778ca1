/*
 * Represents a group header row in the cloud browser list, identified only by its group type. It
 * gives every base sort key an empty or zero value and cannot be selected. Its localized header
 * text is computed once, when the header is constructed. A visibility flag notifies only when its
 * value changes, double-click does nothing, and the header reports no content type.
 */
using System;
using System.Globalization;
using System.Windows;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Converters;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public class TresorListGroupHeaderViewModel : CloudBrowserItemViewModelBase
    {
        private bool _isVisible;

        public override string Name => string.Empty;

        public override CloudBrowserGroupType GroupType { get; }

        public string Header { get; }

        /// <summary>
        /// Every header returns the same constant key on each of these columns.
        /// </summary>
        public override string NameSorting => string.Empty;
        public override long ModificationDateSorting => 0L;
        public override uint SharingSorting => 0u;
        public override ulong SizeSorting => 0uL;

        /// <summary>
        /// Because this returns false, the base IsSelected setter turns any attempt to select a
        /// header into false.
        /// </summary>
        public override bool CanBeSelected => false;

        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }

            set
            {
                var viewModel = this;
                if (!(_isVisible == value))
                {
                    _isVisible = value;
                    viewModel.NotifyPropertyChanged(nameof (IsVisible));
                }
            }
        }


        /// <summary>
        /// A header belongs to no tresor or path, so the base receives id 0, an empty path and a
        /// non-trash flag.
        /// </summary>
        public TresorListGroupHeaderViewModel(CloudBrowserGroupType groupType) : base((TresorId)0uL, string.Empty, false)
        {
            GroupType = groupType;
            // The converter receives the enum value one above groupType, not groupType itself. For
            // example, a group type with underlying value 2 is converted as the member with value
            // 3. When no translation is available, the converter returns the enum description.
            Header = (string) new LocalizedEnumConverter
            {
                IsReturningDescriptionIfNoTranslationIsAvailable = true
            }.Convert(groupType + 1, typeof(string), null, CultureInfo.CurrentUICulture);
        }

        public override void HandleDoubleClick()
        {
        }

        public override SelectedContentType GetContentType() => SelectedContentType.None;
    }
}
