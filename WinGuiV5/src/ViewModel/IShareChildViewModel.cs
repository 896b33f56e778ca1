namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// Shared interface in all the share-menu views to use the shared host viewmodel properties, and functions.
    /// </summary>
    internal interface IShareChildViewModel
    {
        /// <summary>
        /// Settable, so a child view model can be attached to its host after it is created.
        /// </summary>
        IShareViewModel HostVm { get; set; }
    }
}
