/*
 * Fills Items with four sample rows and preselects the TresorCreated row. SelectedRow is
 * redeclared with new and stores its value in this class's own field, not the base class's. Code
 * that reads SelectedRow through a GamificationViewModel reference therefore does not see this
 * value. Each row's title, section name and number come from the GamificationExtensions helpers,
 * except where a literal is passed.
 */
using WinGuiV5.Utilities.AsyncApiExtensions;

using static WinGuiV5.Utilities.AsyncApiExtensions.GamificationExtensions;

namespace WinGuiV5.ViewModel.Gamification
{
  public class GamificationViewModelDesignTime : GamificationViewModel
  {
    private GamificationRowViewModel _selectedRow;

    public new GamificationRowViewModel SelectedRow
    {
      get
      {
        return this._selectedRow;
      }
      set
      {
        // object.Equals reaches the overridden row Equals, so assigning a different row with the
        // same Type and IsDone is ignored and raises no notification.
        if (object.Equals(this._selectedRow, value))
          return;
        this._selectedRow = value;
        this.NotifyPropertyChanged("SelectedRow");
      }
    }

    public GamificationViewModelDesignTime()
    {
      this.Items.Add(new GamificationRowViewModel(GamificationEvent.DesktopAppInstalled, GamificationExtensions.ConvertEventToNameString(GamificationEvent.DesktopAppInstalled), GamificationExtensions.GetSectionName(GamificationEvent.DesktopAppInstalled), GamificationExtensions.ConvertEventToItemNo(GamificationEvent.DesktopAppInstalled), 0, true));
      // Kept in a local so the same instance can be both added to Items and selected below.
      GamificationRowViewModel tresorCreatedRow = new GamificationRowViewModel(GamificationEvent.TresorCreated, GamificationExtensions.ConvertEventToNameString(GamificationEvent.TresorCreated), GamificationExtensions.GetSectionName(GamificationEvent.TresorCreated), GamificationExtensions.ConvertEventToItemNo(GamificationEvent.TresorCreated), 0, false);
      this.Items.Add(tresorCreatedRow);
      this.Items.Add(new GamificationRowViewModel(GamificationEvent.AdminCenterVisited, GamificationExtensions.ConvertEventToNameString(GamificationEvent.AdminCenterVisited), GamificationExtensions.GetSectionName(GamificationEvent.AdminCenterVisited), GamificationExtensions.ConvertEventToItemNo(GamificationEvent.AdminCenterVisited), 0, false));
      this.Items.Add(new GamificationRowViewModel(GamificationEvent.EncryptedLinkCreated, "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX", GamificationExtensions.GetSectionName(GamificationEvent.AdminCenterVisited), GamificationExtensions.ConvertEventToItemNo(GamificationEvent.AdminCenterVisited), 0, false));
      // Runs after the rows are added, so the selected row is already in Items when the
      // notification fires.
      this.SelectedRow = tresorCreatedRow;
    }
  }
}
