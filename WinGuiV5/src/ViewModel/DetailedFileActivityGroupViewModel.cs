/*
 * File-activity view model for a group. It unwraps the group into proto and id for the base
 * constructor, starts with an empty Occurences list and sets CanGetLink to false.
 */
namespace WinGuiV5.ViewModel
{
    using Zenlavo.AsyncCore.ManagedWrapper;

    using Garrimex.Asyncapi.Messages;

    using System.Collections.Generic;
    public class DetailedFileActivityGroupViewModel : DetailedFileActivityViewModel
    {
        internal DetailedFileActivityGroupViewModel(string tresorFullPath, ActivityWallViewModel host,
            ProtoWrapper<ActivityGroup> group)
            : base(tresorFullPath, host, group.Proto, group.Id)
        {

            this.Occurences = new List<ActivityOccurenceViewModel>();
            this.CanGetLink = false;
        }

        private List<ActivityOccurenceViewModel> occurences;
        public List<ActivityOccurenceViewModel> Occurences
        {
            get { return this.occurences; }
            set
            {
                // List does not override Equals, so this compares references: adding items to the
                // current list raises no notice, and only assigning a different list does.
                if (Equals(this.occurences, value))
                {
                    return;
                }
                this.occurences = value;
                this.NotifyPropertyChanged("Occurences");
            }
        }
    }
}
