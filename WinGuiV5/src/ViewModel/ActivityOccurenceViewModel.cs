/*
 * Stamps an activity view model with the moment its activity group ended: both constructors take
 * the group's EndDate as Timestamp and pass that same date to RecentsViewModel.GetTimeFrame to set
 * TimeFrameValue.
 */
using System;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Data.FormattableText;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public abstract class ActivityOccurenceViewModel : ActivityBaseViewModel
    {
        private DateTime m_Timestamp;

        public DateTime Timestamp
        {
            get { return m_Timestamp; }
            // An equal value returns early, so assigning an unchanged timestamp raises no
            // PropertyChanged.
            set { if (m_Timestamp.Equals(value)) return; m_Timestamp = value; NotifyPropertyChanged("Timestamp"); }
        }

        protected ActivityOccurenceViewModel(Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<Zenlavo.AsyncApi.Messages.ActivityGroup> group, bool isGroupMemberItem) : base(group, isGroupMemberItem)
        {
            // EndDate is converted a second time on the next line instead of reusing Timestamp, so
            // both values come from the same source date.
            Timestamp = group.Proto.EndDate.ToDateTime(false);
            TimeFrameValue = RecentsViewModel.GetTimeFrame(group.Proto.EndDate.ToDateTime(false));
        }

        protected ActivityOccurenceViewModel(ActivityGroup group, Zenlavo.AsyncCore.ManagedWrapper.Id groupId, bool isGroupMemberItem) : base(group, groupId, isGroupMemberItem)
        {
            Timestamp = group.EndDate.ToDateTime(false);
            TimeFrameValue = RecentsViewModel.GetTimeFrame(group.EndDate.ToDateTime(false));
        }
    }
}
