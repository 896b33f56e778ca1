/*
 * Declares the share dialog contract: a settable ShareState and ExtendedMetricsType, the user's
 * Roles value, and child view models for main sharing, emailing and link editing. It also has a
 * CanClose check, a link-creation callback, and calls that show error states with texts and
 * callbacks the caller supplies.
 */
using Google.Protobuf.Collections;
using System;
using System.Collections.Generic;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.Model;
using WinGuiV5.Utilities.ExtendMetric;
using WinGuiV5.Services.Share;
using WinGuiV5.ViewModel.CloudItemViewModels.Interfaces;

namespace WinGuiV5.ViewModel
{
    public interface IShareViewModel
    {
        ShareState CurrentShareState { get; set; }

        ShareMainViewModel ShareMainVm { get; }

        ExtendedMetricsType Metric { get; set; }

        Roles YourRole { get; }

        SendLinkInEmailViewModel SendLinkInEmailVm { get; set; }

        CreateLiveLinksViewModel EditLiveLinksVm { get; set; }

        bool CanClose();

        void LinkCreationFinished();

        /// <summary>
        /// okAction and cancelAction are Action&lt;bool&gt;, so each callback receives a bool when
        /// invoked. hasOk is a separate flag passed alongside the texts.
        /// </summary>
        void ShowErrorState(string header, string text, bool hasOk, string okText, string cancelText, Action<bool> okAction, Action<bool> cancelAction);

        /// <summary>
        /// Unlike ShowErrorState, this variant has no hasOk flag, cancel text or cancel action, and
        /// adds a list of member strings.
        /// </summary>
        void ShowErrorStateSharing(string header, string text, string okText, Action<bool> okAction, List<string> notInvitedMembers);
    }
}
