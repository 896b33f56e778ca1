/*
 * Declares the IsAbTestSimpleUi flag, which can be set and announces changes through an event,
 * together with Initialize and a check on whether to create a root tresor.
 */
using System;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Services
{
    public interface IAbTestService
    {
        bool IsAbTestSimpleUi { get; set; }

        event Action<bool> IsAbTestSimpleUiChanged;

        void Initialize();
        bool ShouldCreateRootTresor();
    }
}
