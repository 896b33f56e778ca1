using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// TresorVm may be null, in which case the dialog looks the tresor state up by TresorId.
    /// </summary>
    public class TresorIssuesViewModelNavigationParameter
    {
        public TresorId TresorId { get; set; }
        public Zenlavo.AsyncApi.Messages.TresorState TresorVm { get; set; }
    }
}
