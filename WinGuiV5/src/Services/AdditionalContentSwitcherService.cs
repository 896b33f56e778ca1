using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Messaging;
using WinGuiV5.MessengerMessages;
using WinGuiV5.Utilities;

namespace WinGuiV5.Services
{
    /// <summary>
    /// Holds the switcher handed over in Initialize; Selectioner stays null until then.
    /// </summary>
    public class AdditionalContentSwitcherService : IAdditionalContentSwitcherService
    {
        public AdditionalContentSwitcher Selectioner { get; private set; }
        public void Initialize(AdditionalContentSwitcher selectioner)
        {
            // A new main window (login after logout) brings a new switcher: the old one stops taking
            // selections and lets go of its panel, so a page's lasting skeleton can be shown again.
            if (Selectioner != null)
            {
                Messenger.Default.Unregister<SelectionChanged>(Selectioner);
                Selectioner.ChangeSelected(null);
            }
            Selectioner = selectioner;
        }
    }
}
