/*
 * Placeholder row in the cloud browser whose group type marks it as a new-type or old-type folder
 * placeholder. Copy and move checks always report it as a fake item.
 */
using WinGuiV5.Enums;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public class PlaceHolderCloudBrowserItemViewModel : EmptyCloudBrowserItemViewModel
    {
        public override CloudBrowserGroupType GroupType { get; }

        public PlaceHolderCloudBrowserItemViewModel(bool isNew)
        {
            GroupType = isNew ? CloudBrowserGroupType.FolderNewTypePlaceholder : CloudBrowserGroupType.FolderOldTypePlaceholder;
        }

        public override CanCopyResult CanCopy()
        {
            return CanCopyResult.IsFakeItem;
        }

        public override CanMoveResult CanMove()
        {
            return CanMoveResult.IsFakeItem;
        }
    }
}
