/*
 * Builds the activity-wall description text for a group of file request activities and raises a
 * change notification when that text changes. The constructor stores the title and then calls
 * UpdateGroup, which replaces GroupData and recomputes Description; the proto-wrapper override
 * unwraps the group and takes the same path. GetDescription picks one of four formatters from two
 * facts: whether ModifierUser.IsMe, and whether the group holds exactly one resolved activity.
 * Each formatter switches on GroupData.Action, handles only create-response, modify and revoke,
 * and throws ArgumentOutOfRangeException for any other action.
 */
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using SmartFormat;
using static WinGuiV5.Controls.ParamTextBlockHelpers;
using static WinGuiV5.Properties.Resources;
using static WinGuiV5.ExtensionMethods;

namespace WinGuiV5.ViewModel.ActivityViewModels
{
    public class FileRequestLinkActivityViewModel : ActivityOccurenceViewModel
    {
        #region Properties

        /// <summary>
        /// Backing field for Description; it stays null until the constructor's first UpdateGroup
        /// call.
        /// </summary>
        private string descriptionText;

        public string Title { get; }

        public string Description
        {
            get => descriptionText;
            private set
            {
                // Ordinal string comparison, so assigning the same text raises no PropertyChanged.
                if (string.Equals(descriptionText, value))
                {
                    return;
                }

                descriptionText = value;
                NotifyPropertyChanged(nameof(Description));
            }
        }

        #endregion

        public FileRequestLinkActivityViewModel(ActivityGroup group, Id groupId, string title, bool isGroupMemberItem)
            : base(group, groupId, isGroupMemberItem)
        {
            // Title must be set before UpdateGroup, because the one-item descriptions insert Title
            // and would otherwise receive null.
            Title = title;
            UpdateGroup(group);
        }

        public void UpdateGroup(ActivityGroup group)
        {
            // GroupData is assigned first because GetDescription reads its Action and Activity
            // list.
            GroupData = group;
            Description = GetDescription();
        }

        public override void UpdateGroup(ProtoWrapper<ActivityGroup> group)
        {
            UpdateGroup(group.Proto);
        }

        private string GetDescription()
        {
            // Only a group of exactly one activity that IsResolved counts as one item. A single
            // unresolved activity, or an empty list, takes the count-based wording; for example,
            // Count 1 unresolved yields the unresolved template with count 1.
            var aresolved = GroupData.Activity.Count == 1 && GroupData.Activity[0].IsResolved();

            // The combined check comes first, so each of the two single checks below only sees
            // cases where the other fact is false.
            if (ModifierUser.IsMe && aresolved)
            {
                return GetDescriptionYouOneItem();
            }

            if (ModifierUser.IsMe)
            {
                return GetDescriptionYouModeItems();
            }

            if (aresolved)
            {
                return GetDescriptionOtherOneItem();
            }

            return GetDescriptionOtherMoreItems();
        }

        private string GetDescriptionOtherMoreItems()
        {
            switch (GroupData.Action)
            {
                case ActivityGroup.Types.Action.FilerequestCreateresponse:
                    // The template is passed through SurroundIndexedParameterWithZenlavoBlue(1)
                    // before formatting, and index 1 is the activity count; for a modify group of
                    // 3 activities by another user, that second argument is 3.
                    return Smart.Format(ActivityWall_FileRequest_Create_Unresolved.SurroundIndexedParameterWithZenlavoBlue(1),
                        ModifierUserName, GroupData.Activity.Count);
                case ActivityGroup.Types.Action.FilerequestModify:
                    return Smart.Format(ActivityWall_FileRequest_Modify_Unresolved.SurroundIndexedParameterWithZenlavoBlue(1),
                        ModifierUserName, GroupData.Activity.Count);
                case ActivityGroup.Types.Action.FilerequestRevoke:
                    return Smart.Format(ActivityWall_FileRequest_Revoke_Unresolved.SurroundIndexedParameterWithZenlavoBlue(1),
                        ModifierUserName, GroupData.Activity.Count);
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(GroupData.Action));
            }
        }

        private string GetDescriptionOtherOneItem()
        {
            switch (GroupData.Action)
            {
                case ActivityGroup.Types.Action.FilerequestCreateresponse:
                    // The arguments are the modifier name and the title wrapped by
                    // SurroundWithBlue.
                    return ActivityWall_FileRequest_Create.FormatSmart(ModifierUserName, Title.SurroundWithBlue());
                case ActivityGroup.Types.Action.FilerequestModify:
                    return ActivityWall_FileRequest_Modify.FormatSmart(ModifierUserName, Title.SurroundWithBlue());
                case ActivityGroup.Types.Action.FilerequestRevoke:
                    return ActivityWall_FileRequest_Revoke.FormatSmart(ModifierUserName, Title.SurroundWithBlue());
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(GroupData.Action));
            }
        }

        private string GetDescriptionYouModeItems()
        {
            switch (GroupData.Action)
            {
                case ActivityGroup.Types.Action.FilerequestCreateresponse:
                    // No modifier name is passed on this path, so the template has one parameter,
                    // the count, and that parameter is wrapped by SurroundOnlyParameterWithBold.
                    return Smart.Format(ActivityWall_FileRequest_Create_Unresolved_You
                        .SurroundOnlyParameterWithBold(),
                        GroupData.Activity.Count);
                case ActivityGroup.Types.Action.FilerequestModify:
                    return Smart.Format(ActivityWall_FileRequest_Modify_Unresolved_You
                        .SurroundOnlyParameterWithBold(),
                        GroupData.Activity.Count);
                case ActivityGroup.Types.Action.FilerequestRevoke:
                    return Smart.Format(ActivityWall_FileRequest_Revoke_Unresolved_You.SurroundOnlyParameterWithBold(),
                        GroupData.Activity.Count);
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(GroupData.Action));
            }
        }

        private string GetDescriptionYouOneItem()
        {
            switch (GroupData.Action)
            {
                case ActivityGroup.Types.Action.FilerequestCreateresponse:
                    // Takes only the title, wrapped by SurroundWithBlue.
                    return ActivityWall_FileRequest_Create_You.FormatSmart(Title.SurroundWithBlue());
                case ActivityGroup.Types.Action.FilerequestModify:
                    return ActivityWall_FileRequest_Modify_You.FormatSmart(Title.SurroundWithBlue());
                case ActivityGroup.Types.Action.FilerequestRevoke:
                    return ActivityWall_FileRequest_Revoke_You.FormatSmart(Title.SurroundWithBlue());
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(GroupData.Action));
            }
        }
    }
}
