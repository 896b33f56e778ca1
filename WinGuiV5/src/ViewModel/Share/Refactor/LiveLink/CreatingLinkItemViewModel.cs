namespace WinGuiV5.ViewModel.Share.Refactor.LiveLink
{
    /// <summary>
    /// One item a live link is being created for (LinkSettingsViewModel.CreatingLinkItems); its
    /// Name decides whether the video watermark applies.
    /// </summary>
    public class CreatingLinkItemViewModel : ViewModelBase
    {
        public string Name { get; set; }
    }
}
