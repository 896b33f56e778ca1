/*
 * View model for a tresor in an invitation state. It turns the tresor's state item into the
 * invitation text, the inviter details and the flags that decide whether accept and decline are
 * offered. The accept, decline and more-info commands are built once in the constructor and pass
 * this tresor's Id to ITresorService. New state arrives through UpdateInnerItem, which replaces
 * the state item and announces a change for every property so the derived getters are re-read.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Input;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.Commands;
using WinGuiV5.Model.Rights;
using WinGuiV5.Model.Widget;
using WinGuiV5.Services;
using WinGuiV5.Windows;

namespace WinGuiV5.ViewModel.TresorViewModels
{
    public class InvitationTresorViewModel : CommonTresorViewModel
    {
        public override TresorVmType TresorVmType
        {
            get { return TresorVmType.Invitation; }
        }

        private ICommand _acceptInvitationCommand;

        public ICommand AcceptInvitationCommand
        {
            get { return _acceptInvitationCommand; }
            set
            {
                if (Equals(_acceptInvitationCommand, value)) return;
                _acceptInvitationCommand = value;
                NotifyPropertyChanged(() => AcceptInvitationCommand);
            }
        }

        private ICommand _declineInvitationCommand;

        public ICommand DeclineInvitationCommand
        {
            get { return _declineInvitationCommand; }
            set
            {
                if (Equals(_declineInvitationCommand, value)) return;
                _declineInvitationCommand = value;
                NotifyPropertyChanged(() => DeclineInvitationCommand);
            }
        }

        private ICommand _moreInvitationInfoCommand;

        public ICommand MoreInvitationInfoCommand
        {
            get { return _moreInvitationInfoCommand; }
            set
            {
                if (Equals(_moreInvitationInfoCommand, value)) return;
                _moreInvitationInfoCommand = value;
                NotifyPropertyChanged(() => MoreInvitationInfoCommand);
            }
        }

        public string InvitationText
        {
            get
            {
                // Only three states produce text. Invited names the inviter, and the revoked and
                // expired states use their own resource strings. Every other state gives an empty
                // string, which makes HasShareMessage false.
                switch (TresorStateItem.State)
                {
                    case TresorState.Types.State.Invited:
                    {
                        // InviterName always contains the joining space, so with both names
                        // missing it is " ". This whitespace test catches that case and returns an
                        // empty string.
                        if (string.IsNullOrWhiteSpace(InviterName))
                            return "";
                        return Properties.Resources.Tresor_State_Invitation_Default + " " + InviterName;
                    }
                    case TresorState.Types.State.InvitationRevoked:
                    {
                        return Properties.Resources.InvitationTresor_Revoked;
                    }
                    case TresorState.Types.State.InvitationExpired:
                    {
                        return Properties.Resources.InvitationTresor_Expired;
                    }
                }
                return "";
            }
        }

        public string InviterName
        {
            get
            {
                // The parts are joined with one space even when one is empty, so a missing last
                // name leaves a trailing space; null parts concatenate as empty strings.
                return TresorStateItem.InviterFirstName + " " + TresorStateItem.InviterLastName;
            }
        }

        public string InviterEmail
        {
            get
            {
                return TresorStateItem.InviterEmail;
            }
        }

        public bool CanAccept => TresorStateItem.State == TresorState.Types.State.Invited;

        public bool CanAcceptGui
        {
            get { return CanAccept; }
        }

        public bool IsRevoked => TresorStateItem.State == TresorState.Types.State.InvitationRevoked;
        public bool IsExpired => TresorStateItem.State == TresorState.Types.State.InvitationExpired;
        public bool IsExpiredOrRevoked => IsExpired || IsRevoked;

        /// <summary>
        /// Accept is offered only for Invited, while decline is blocked only for InvitationRevoked.
        /// An expired invitation can therefore still be declined.
        /// </summary>
        public bool CannotDecline => TresorStateItem.State == TresorState.Types.State.InvitationRevoked;


        public bool CannotDeclineGui
        {
            get { return CannotDecline; }
        }

        public bool HasShareMessage => !string.IsNullOrEmpty(InvitationText);

        public override TresorIconTypes IconTypeGui =>
            TresorIconTypes.Invitation;

        public override bool IsNormalIconType => false;

        public InvitationTresorViewModel(TresorId id, TresorState state, TresorsViewModel host)
            : base(id, state, host)
        {
            // The service is taken from the SimpleIoc default container rather than injected, and
            // all three commands capture it.
            var tresorService = SimpleIoc.Default.GetInstance<ITresorService>();

            AcceptInvitationCommand = new AsyncDelegateCommand(async a => await tresorService.AcceptInvitationAsync(Id));
            DeclineInvitationCommand =
                new AsyncDelegateCommand(async a => await tresorService.DeclinePendingInvitationAsync(Id));
            MoreInvitationInfoCommand =
                new AsyncDelegateCommand(async a => await tresorService.ShowMoreInvitationInfoDialogAsync(Id, true));
        }

        public override void UpdateInnerItem(TresorState newItem)
        {
            TresorStateItem = newItem;

            // update related properties too
            this.NotifyPropertyChanged(() => TresorStateItem);
            // An empty property name is the INotifyPropertyChanged signal that all properties
            // changed. Bindings therefore re-read InvitationText, the state flags and the inviter
            // fields, none of which raise their own notifications.
            NotifyPropertyChanged(string.Empty);
        }

        public override void Dispose()
        {
            // Only the host reference is cleared; the commands stay in place.
            Host = null;
        }
    }
}
