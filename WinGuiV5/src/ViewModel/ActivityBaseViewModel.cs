using System;
using System.Collections.Generic;
using System.Linq;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Data.FormattableText;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Base of every row of the activity wall and of the file version list: the activity group
    /// the row comes from, who did it, which action it was and the time frame it is listed under.
    /// </summary>
    public abstract class ActivityBaseViewModel : ViewModelBase
    {
        protected ActivityBaseViewModel(ProtoWrapper<ActivityGroup> group, bool isGroupMemberItem)
            : this(group.Proto, group.Id, isGroupMemberItem)
        {
        }

        protected ActivityBaseViewModel(ActivityGroup group, Id groupId, bool isGroupMemberItem)
        {
            GroupData = group;
            GroupId = groupId;
            IsGroupMemberItem = isGroupMemberItem;
            ModifierUser = group?.SubjectUser;
        }

        public ActivityGroup GroupData { get; protected set; }

        public Id GroupId { get; protected set; }

        /// <summary>
        /// A row listed inside an expanded group; such a row cannot be expanded itself.
        /// </summary>
        public bool IsGroupMemberItem { get; }

        public bool CanBeExpanded => !IsGroupMemberItem;

        public ActivityGroup.Types.Action ActivityActionType => GroupData.Action;

        public User ModifierUser { get; protected set; }

        public string ModifierUserName => ModifierUser?.GetName();

        public string ModifierUserEmail => ModifierUser?.Email;

        private TimeFrame timeFrameValue;

        public TimeFrame TimeFrameValue
        {
            get => timeFrameValue;
            set
            {
                if (timeFrameValue == value)
                {
                    return;
                }

                timeFrameValue = value;
                NotifyPropertyChanged();
            }
        }

        public virtual ActivityWallIconTypes FileOverlay { get; protected set; }

        public virtual void UpdateGroup(ProtoWrapper<ActivityGroup> group)
        {
            GroupData = group.Proto;
            GroupId = group.Id;
            NotifyPropertyChanged(nameof(GroupData));
        }

        /// <summary>
        /// The row text, in pieces; a row without one has no pieces.
        /// </summary>
        protected virtual IEnumerable<TextElement> GetTextElements() => Enumerable.Empty<TextElement>();

        /// <summary>
        /// The year is shown only for a date outside the current year, as in the file version list.
        /// </summary>
        protected TextElement GetTimestampTextElement(DateTime date)
        {
            return new PlainTextElement(DateTime.Now.Year != date.Year
                ? DateTimeFormatter.ToYearMonthDayHourMinuteWithShortStringButWithoutDayName(date)
                : DateTimeFormatter.ToMonthDayHourMinuteWithShortString(date));
        }
    }
}
