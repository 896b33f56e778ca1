namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Marks the view model of a dialog that pops up on its own (what's new, add-in notices), not
    /// at the user's request: DialogService shows it only while popups are allowed (CanShowPopup).
    /// </summary>
    public interface IPopup
    {
    }
}
