/*
 * Builds an activity-wall entry that is always marked unresolved and carries a count of files. The
 * constructor takes its timestamp, modifying user and time frame from the activity group it is
 * given. The icon overlay is picked from the group's action, and the member description is a
 * resource string formatted with the file count.
 */
namespace WinGuiV5.ViewModel
{
   using System;
   using Zenlavo.AsyncCore.ManagedWrapper;
   using static Utilities.ExtensionMethods;
   using Utilities;

   public class UnresolvedActivityViewModel : DetailedFileActivityViewModel
   {
      /// <summary>
      /// Only the private setter writes this, and only the constructor calls that setter.
      /// </summary>
      private int unresolvedFileCount;
      private Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Activity @base;

      public int UnresolvedFileCount
      {
         get => this.unresolvedFileCount;
         private set
         {
            // An unchanged count returns early, so no PropertyChanged event is raised for it.
            if (this.unresolvedFileCount == value)
            {
               return;
            }

            this.unresolvedFileCount = value;
            this.NotifyPropertyChanged();
         }
      }

      public override bool Unresolved => true;

      public bool IsResolvedItem => false;

      public Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Activity Base
      {
         get => this.@base;
         set
         {
            // The static Equals copes with null on either side, so clearing or setting a null
            // value raises no exception and a repeated value raises no event.
            if (Equals(this.@base, value))
            {
               return;
            }

            this.@base = value;
            this.NotifyPropertyChanged();
         }
      }

      /// <summary>
      /// Tsharepoint variants share the icon of their plain action, Upload shows as Added, and the
      /// four Chain actions show FileRequest. Any action not listed, for example Rename's
      /// neighbours outside this list, falls to None.
      /// </summary>
      public override ActivityWallIconTypes FileOverlay => this.GroupData.Action switch
      {
         Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action.TsharepointRemove or Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action.Remove => ActivityWallIconTypes.Deleted,
         Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action.TsharepointModify or Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action.Modify => ActivityWallIconTypes.Edited,
         Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action.Add or Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action.TsharepointAdd => ActivityWallIconTypes.Added,
         Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action.Upload => ActivityWallIconTypes.Added,
         Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action.Move => ActivityWallIconTypes.Moved,
         Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action.Rename => ActivityWallIconTypes.Renamed,
         Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action.RestoreFromTrash => ActivityWallIconTypes.MovedFromTrash,
         Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action.MoveToTrash => ActivityWallIconTypes.MovedToTrash,
         Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action.ChainEdit or Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action.ChainExpire or Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action.ChainFinish or Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Action.ChainOpen => ActivityWallIconTypes.FileRequest,
         _ => ActivityWallIconTypes.None,
      };

      internal UnresolvedActivityViewModel(int unresolvedFileCount, Zenlavo.AsyncApi.Messages.ActivityGroup group, Id groupId, IActivityWallViewModel host, Zenlavo.AsyncApi.Messages.ActivityGroup.Types.Activity onlyActivity, bool isGroupMemberItem)
         : base(null, host, group, groupId, onlyActivity, isGroupMemberItem)
      {
         this.UnresolvedFileCount = unresolvedFileCount;
         this.Timestamp = group.EndDate.ToDateTime(false);
         this.ModifierUser = group.SubjectUser;
         // This runs after Timestamp is assigned because GetTimeFrame reads it.
         this.TimeFrameValue = RecentsViewModel.GetTimeFrame(this.Timestamp);
      }

      protected override string GetGroupMemberDescription()
      {
         // The count is the only format argument, so the resource refers to it as index 0.
         return SmartFormat.Smart.Format(
             Properties.Resources.ActivityWall_UnresolvedFile,
             this.UnresolvedFileCount);
      }
   }
}
