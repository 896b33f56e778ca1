/*
 * Abstract base for activity view models that adds a Timestamp taken from the group's EndDate.
 * Both constructors pass the group to ActivityBaseViewModel first and then set Timestamp through
 * the property. One reads the proto inside a wrapper, the other reads the bare group.
 */
using System;
using Zenlavo.AsyncCore.Interface;
using Zenlavo.AsyncCore.ManagedWrapper;

using Garrimex.Asyncapi;
using Garrimex.Asyncapi.Messages;

using WinGuiV5.Utilities;

using WinGuiV5.Properties;

namespace WinGuiV5.ViewModel
{
    using WinGuiV5.Utilities;

    public abstract class ActivityOccurenceViewModel : ActivityBaseViewModel
    {
        private DateTime timestamp;
        public DateTime Timestamp
        {
            get { return this.timestamp; }
            set
            {
                // An unchanged value returns early, so no change notice is raised.
                if (Equals(this.timestamp, value))
                {
                    return;
                }
                this.timestamp = value;
                this.NotifyPropertyChanged("Timestamp");
            }
        }

        protected ActivityOccurenceViewModel(ProtoWrapper<ActivityGroup> group)
            : base(group)
        {
            this.Timestamp = group.Proto.EndDate.ToDateTime();
        }

        protected ActivityOccurenceViewModel(ActivityGroup group, Id groupId)
            : base(group, groupId)
        {
            this.Timestamp = group.EndDate.ToDateTime();
        }
    }
}
