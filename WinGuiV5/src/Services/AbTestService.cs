/*
 * Decides whether the simplified UI is on, with one implementation fixed to true and one that
 * follows the core. The fixed one ignores writes and only maps the Tresors page to TresorsView2.
 * The other starts from the persisted IsSimpleView value, then follows the simple-view feature
 * flag in the core's userspace state until the user sets the value by hand; after that, core
 * events are ignored. Every change goes through UpdateValue, and each change asks the drive
 * service to remount if needed.
 */
using System;
using GalaSoft.MvvmLight.Ioc;
using WinGuiV5.Services.Drive;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.View;

namespace WinGuiV5.Services
{
    public class AbTestServiceAlwaysSimpleUI : IAbTestService
    {
        /// <summary>
        /// The setter drops every write, so the value stays true.
        /// </summary>
        public bool IsAbTestSimpleUi { get => true; set { } }

        public event Action<bool> IsAbTestSimpleUiChanged;

        public void Initialize()
        {
            Pages.PageKeys[Pages.Tresors] = typeof(TresorsView2);
        }

        public bool ShouldCreateRootTresor() => true;
    }

    public class AbTestService : IAbTestService
    {
        private bool _isAbTestSimpleUi;
        public bool IsAbTestSimpleUi
        {
            get => _isAbTestSimpleUi;
            set
            {
                // An unchanged value returns here, so it neither marks a manual choice nor
                // requests a remount.
                if (_isAbTestSimpleUi == value)
                {
                    return;
                }

                UpdateValue(value);

                // Core_UserspaceStateEvent checks this flag, so from now on the feature flag no
                // longer overrides the user's choice.
                App.Current.Global.GlobalSpecificData.IsSimpleViewSetManually = true;
                TaskUtilities.FireAndForgetQuietAsync(SimpleIoc.Default.GetInstance<IDriveService>().RemountCbfsIfNeededAsync());
            }
        }

        public event Action<bool> IsAbTestSimpleUiChanged;

        private void Core_UserspaceStateEvent(Zenlavo.AsyncCore.ManagedWrapper.CoreBase core, Zenlavo.AsyncCore.ManagedWrapper.ProtoWrapper<Zenlavo.AsyncApi.Messages.UserspaceState> arg)
        {
            if (App.Current.Global.GlobalSpecificData.IsSimpleViewSetManually)
            {
                return;
            }
            // When the flag already matches the current value, nothing is updated and no remount
            // is requested.
            if (arg.Proto.HasSimpleViewFeatureFlag() == IsAbTestSimpleUi)
            {
                return;
            }

            DispatcherExtensions.RunOnGui(() =>
            {
                UpdateValue(arg.Proto.HasSimpleViewFeatureFlag());
            });

            TaskUtilities.FireAndForgetQuietAsync(SimpleIoc.Default.GetInstance<IDriveService>().RemountCbfsIfNeededAsync());
        }

        public void Initialize()
        {
            // Reads the persisted value before subscribing, so the first core event is compared
            // against it.
            UpdateValue(App.Current.Global.GlobalSpecificData.IsSimpleView);
            SimpleIoc.Default.GetInstance<ICoreService>().Core.UserspaceStateEvent += Core_UserspaceStateEvent;
        }

        public bool ShouldCreateRootTresor()
        {
            if (App.Current.Global.GlobalSpecificData.IsSimpleView)
            {
                return true;
            }

            // Without a persisted simple view, the answer comes from the cached userspace state's
            // feature flag.
            return SimpleIoc.Default.GetInstance<ICoreService>().Cache.UserspaceState.HasSimpleViewFeatureFlag();
        }

        private void UpdateValue(bool newValue)
        {
            // The field, resources and global data are all written before the event fires, so
            // handlers read the new value everywhere.
            _isAbTestSimpleUi = newValue;
            Properties.Resources.IsSimpleView = newValue;
            App.Current.Global.GlobalSpecificData.IsSimpleView = newValue;
            // The classic TresorsView page is not built, so both views use the TresorsView2 page.
            Pages.PageKeys[Pages.Tresors] = typeof(TresorsView2);
            IsAbTestSimpleUiChanged?.Invoke(newValue);
            LocalizedStrings.Current.InvokePropertyChanged();
        }
    }
}
