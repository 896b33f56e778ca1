/*
 * Actions on one sign request item from its list: email or copy the link, sign, view logs, signers
 * or details, open the destination, close, download, delete or revoke.
 */
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.SignRequest
{
    public interface ISignRequestHost
    {
        void EmailLinkAction( SignRequestItemViewModel item );

        void CopyLinkAction( SignRequestItemViewModel item );

        void SignRequestAction( SignRequestItemViewModel item );

        void ShowDetailedAccessLogsAction( SignRequestItemViewModel item );

        void GoToDestinationFolderAction( SignRequestItemViewModel item );

        void ShowSignersAction( SignRequestItemViewModel item );

        void CloseSignRequestAction( SignRequestItemViewModel item );

        void ShowDetailsAction( SignRequestItemViewModel item );

        void DownloadAction( SignRequestItemViewModel item );

        void DeleteAction( SignRequestItemViewModel item );
        void RevokeAction( SignRequestItemViewModel item );
        /// <summary>
        /// ContextMenuAction passes a Usage from WinGuiV5.Utilities along with the item.
        /// </summary>
        void ContextMenuAction(SignRequestItemViewModel item, Usage usage );
        bool CanDeletePermanently { get; }
    }
}
