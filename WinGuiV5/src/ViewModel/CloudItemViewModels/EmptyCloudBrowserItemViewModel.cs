/*
 * Base for fake cloud browser rows that carry no data. These rows have an empty name and sort
 * keys, zero size, date and sharing, no content type and no double-click action. CanBeSelected is
 * false, so IsSelected stays false.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Enums;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public abstract class EmptyCloudBrowserItemViewModel : CloudBrowserItemViewModelBase
    {
        public override string Name => string.Empty;

        public override string NameSorting => string.Empty;

        public override long ModificationDateSorting => 0L;

        public override uint SharingSorting => 0U;

        public override ulong SizeSorting => 0UL;

        public override bool CanBeSelected => false;

        public override SelectedContentType GetContentType()
        {
            return SelectedContentType.None;
        }

        public override CloudBrowserGroupType GroupType { get; }

        public override void HandleDoubleClick()
        {
        }

        /// <summary>
        /// Uses a default tresor id and an empty path because these rows stand for no real item.
        /// </summary>
        protected EmptyCloudBrowserItemViewModel() : base(default(TresorId), string.Empty, false)
        {
        }
    }
}
