using System.Windows;
using System.Windows.Controls;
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
            Selectioner = selectioner;
        }
    }
}
