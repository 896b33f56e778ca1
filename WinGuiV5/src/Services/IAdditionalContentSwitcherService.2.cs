/*
 * Declares an Initialize step that takes an AdditionalContentSwitcher, and a Selectioner property
 * of the same type.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.Services
{
    public interface IAdditionalContentSwitcherService
    {
        AdditionalContentSwitcher Selectioner { get; }

        void Initialize(AdditionalContentSwitcher selectioner);
    }
}
