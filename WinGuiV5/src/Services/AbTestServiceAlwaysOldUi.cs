/*
 * Implements IAbTestService with fixed answers: both flags always read false and ignore
 * assignment, Initialize does nothing, ShouldCreateRootTresor returns false, and
 * IsAbTestSimpleUiChanged is never raised.
 */
using System;
using Zenlavo.AsyncApi;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Utilities;

namespace WinGuiV5.Services
{
    public class AbTestServiceAlwaysOldUi : IAbTestService
    {
        public Boolean IsAbTestSimpleUi { get => false; set { } }

        public Boolean IsNewShare { get => false; set { } }

        public event Action<Boolean> IsAbTestSimpleUiChanged;

        public void Initialize()
        {
            //do nothing
        }

        public Boolean ShouldCreateRootTresor()
        {
            return false;
        }
    }
}
