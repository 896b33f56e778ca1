/*
 * Dialog view model for a what's-new notice whose close button is hidden.
 */
using WinGuiV5.Model;

namespace WinGuiV5.ViewModel.Share.Subfolder
{
    public class SubfolderShareWhatsNewViewModel : DialogViewModel
    {
        public SubfolderShareWhatsNewViewModel()
        {
            IsCloseVisible = false;
        }
    }
}
