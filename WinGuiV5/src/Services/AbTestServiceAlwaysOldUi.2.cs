/*
 * Fixed A/B test service: the simple-UI flag always reads false, setting it and Initialize do
 * nothing, and no root tresor is requested.
 */
using System;
using WinGuiV5.Utilities;

namespace WinGuiV5.Services
{
    public class AbTestServiceAlwaysOldUi : IAbTestService
    {
        public bool IsAbTestSimpleUi
        {
            get { return false; }
            set {  }
        }
        public event Action<bool> IsAbTestSimpleUiChanged;

        public void Initialize()
        {

        }

        public bool ShouldCreateRootTresor()
        {
            return false;
        }
    }
}
