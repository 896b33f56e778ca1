using System;
using System.Collections.Generic;
using WinGuiV5.ViewModel;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public interface IShareViewModel
    {
        /// <summary>
        /// Setting CurrentShareState switches between the ShareState screens, ErrorState among
        /// them.
        /// </summary>
        ShareState CurrentShareState { get; set; }

        /// <summary>
        /// Property to identify the metric of the share viewmodel.
        /// </summary>
        ExtendedMetricsType Metric { get; set; }

        /// <summary>
        /// Current permission of the share-menu' user.
        /// </summary>
        Roles YourRole { get; }

        /// <summary>
        /// Function to close the window when the share-menu close attempts raised.
        /// </summary>
        bool CanClose();

        void LinkCreationFinished();

        /// <summary>
        /// ShowErrorState takes texts and callbacks for both buttons; ShowErrorStateSharing has
        /// only an OK path and adds the list of members who were not invited.
        /// </summary>
        void ShowErrorState(String header, String text, bool hasOk, String okText, String cancelText, Action<bool> okAction, Action<bool> cancelAction);

        void ShowErrorStateSharing(String header, String text, String okText, Action<bool> okAction, List<String> notInvitedMembers);
    }
}
