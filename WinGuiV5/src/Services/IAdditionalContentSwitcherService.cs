/*
 * Declares a service that receives an AdditionalContentSwitcher through Initialize and exposes it
 * read-only as Selectioner.
 */
using WinGuiV5.Utilities;

namespace WinGuiV5.Services
{
    public interface IAdditionalContentSwitcherService
    {
        AdditionalContentSwitcher Selectioner { get; }
        void Initialize(AdditionalContentSwitcher selectioner);
    }
}
