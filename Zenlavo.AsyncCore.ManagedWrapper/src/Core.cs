/*
 * Wraps the native userspace API in Core instances, each bound to one UserspaceId, and tracks them
 * in a static registry of one Master plus a read-only list of Slaves. Instances come from
 * CreateAsync, which makes one fresh userspace, or from AutoLoginAsync, which makes one per
 * logged-in userspace. Each instance follows its userspace through events: state updates set
 * UserspaceState, and removal clears it. Destroy detaches those handlers, raises OnDestroyInstance
 * and removes the instance from the registry, and the static OnDestroy handler empties Slaves.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper.Native;

namespace Zenlavo.AsyncCore.ManagedWrapper
{

    /// <summary>
    /// The null-conditional operators keep the debugger view working before any state has arrived
    /// or after the userspace was removed.
    /// </summary>
    [DebuggerDisplay("Email={UserspaceState?.Email}, RestrictionState={UserspaceState?.RestrictionState}, NetworkState={GlobalState?.NetworkState}")]
    public sealed class Core : CoreBase
    {
        /// <summary>
        /// Only the Master setter takes this lock; the other code that assigns Slaves does not.
        /// </summary>
        private static readonly object masterInstanceLockObject = new object();

        private static Core _master;

        /// <summary>
        /// This event is called after a new instance was created. Only AsyncCore is initialized, GlobalState verification did not succeed yet, and login was not performed yet.
        /// </summary>
        public static event CoreGlobalDelegate CoreCreated;

        /// <summary>
        /// The state handlers are attached before CoreCreated is raised, so a subscriber already
        /// sees an instance that follows its userspace events; the event fires for every instance
        /// built here, including those built by auto-login.
        /// </summary>
        private Core(UserspaceId userspace) : base(userspace)
        {
            UserspaceStateEvent += Core_UserspaceStateEvent;
            UserspaceRemovedEvent += Core_UserspaceRemovedEvent;
            CoreCreated?.Invoke(this);
        }

        /// <summary>
        /// When set, this library will not load the library residing locally next to the assemblies but from the path specified in this property.
        /// </summary>
        public static string AlternativeCoreDllLocation
        {
            get => NativeCore.AlternativeCoreDllLocation;
            set => NativeCore.AlternativeCoreDllLocation = value;
        }

        /// <summary>
        /// If Master is not explicitly set, then this will return the first instance created.
        /// </summary>
        public static Core Master
        {
            get => _master;
            // Setting Master to null promotes the first slave when one exists, otherwise Master
            // stays null; in both cases the old master is moved into Slaves. For example, with
            // Master A and Slaves [B, C], assigning null gives Master B and Slaves [C, A].
            set
            {
                lock (masterInstanceLockObject)
                {
                    if (value == _master)
                    {
                        return;
                    }
                    var instances = Slaves.AsEnumerable();
                    if (_master != null)
                    {
                        instances = instances.Concat(new[] { _master });
                    }
                    Core master;
                    if (value == null && Slaves.Any())
                    {
                        master = Slaves.First();
                    }
                    else
                    {
                        master = value;
                    }
                    _master = master;
                    // null will move Core._master to Slaves
                    // If set to null and no other instance exists, then Core._master will be assigned to a valid one.
                    Slaves = instances.Except(new[] { master }).Distinct().ToList().AsReadOnly();
                }
            }
        }

        /// <summary>
        /// Starts as an empty read-only list and is always replaced as a whole, never changed in
        /// place.
        /// </summary>
        public static IReadOnlyCollection<Core> Slaves { get; private set; } = new Core[] { }.ToList().AsReadOnly();

        public static CoreInstanceManager Instances { get; } = new CoreInstanceManager();

        /// <summary>
        /// Registers the static reset once per type, before any instance exists.
        /// </summary>
        static Core()
        {
            OnDestroy += Core_OnDestroy;
        }

        /// <summary>
        /// Master = null moves the old master into Slaves or promotes the first slave; Slaves is
        /// then emptied, so Master ends up null only when there were no slaves.
        /// </summary>
        private static void Core_OnDestroy()
        {
            Master = null;
            Slaves = new Core[] { }.ToList().AsReadOnly();
        }

        /// <summary>
        /// Creates a userspace in a new Core instance.
        /// </summary>
        public static async Task<Core> CreateAsync(CancellationToken cancellationToken = default)
        {
            // A null profile subdirectory is passed, and the cast picks the string overload.
            var userSpace = await CoreBase.CreateUserspaceAsync((string)null, cancellationToken).ConfigureAwait(false);
            // The global state is fetched only when it is not cached yet.
            if (GlobalState == null)
            {
                await GetGlobalStateAsync(cancellationToken).ConfigureAwait(false);
            }
            var coreInstance = new Core((UserspaceId)userSpace.Result);
            // The new instance becomes Master, and the previous master moves into Slaves.
            Master = coreInstance;
            return coreInstance;
        }

        private static async Task<bool> AutoLoginInternalAsync(CancellationToken cancellationToken = default)
        {
            var result = await CoreBase.AutoLoginAsync(cancellationToken);
            if (GlobalState == null)
            {
                await GetGlobalStateAsync(cancellationToken);
            }
            if (result.Result.LoggedIn.Any())
            {
                // Builds one instance per logged-in userspace and loads all their states in
                // parallel before they are registered.
                var cores = result.Result.LoggedIn.Select(f => new Core((UserspaceId)f)).ToList();
                await Task.WhenAll(cores.Select(f => f.GetUserspaceStateAsync(cancellationToken)));
                Master = cores.First();
                // This replaces the Slaves that the Master setter just built, so any earlier
                // master or slaves drop out of the registry.
                Slaves = cores.Skip(1).ToList().AsReadOnly();
                return true;
            }
            // When no one is logged in, a single instance for the not-logged-in userspace becomes
            // Master and the method returns false.
            Master = new Core(new UserspaceId(result.Result.UserspaceIdNotLoggedIn));
            return false;
        }

        public static async Task<bool> AutoLoginAsync(CancellationToken cancellationToken = default)
        {
            return await AutoLoginInternalAsync(cancellationToken).ConfigureAwait(false);
        }

        private static string GetDeviceName(string deviceName)
        {
            // Only null falls back to the machine name; an empty string is passed on unchanged.
            return deviceName ?? System.Environment.MachineName;
        }

        /// <summary>
        /// Set by the userspace state event and cleared to null by the userspace removed event.
        /// </summary>
        public UserspaceState UserspaceState { get; private set; }

        /// <summary>
        /// Called by CoreBase when a request of this instance ends; nothing reads the time.
        /// </summary>
        internal void LastActiveOperationEvent()
        {
        }

        private void Core_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg)
        {
            UserspaceState = arg.Proto;
        }

        private void Core_UserspaceRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            UserspaceState = null;
        }

        public override Task<LoginResult> LoginAsync(Login message, CancellationToken cancellationToken = default)
        {
            // A null message is passed to the base unchanged.
            if (message != null)
            {
                message.DeviceName = GetDeviceName(message.DeviceName);
            }
            return base.LoginAsync(message, cancellationToken);
        }

        public override Task<LoginResult> LoginAsync(Login.Types.LoginType loginType = Login.Types.LoginType.Password, string email = null, string password = null, bool increasedStretching = false, string deviceName = null, TwoFactorOption.Types.Type twoFactorType = TwoFactorOption.Types.Type.Invalid, string twoFactorResponse = null, bool? rememberMe = null, bool? shouldRegister = null, bool? shouldLogin = null, string firstName = null, string lastName = null, string invitationLinkUrl = null, string invitationLinkPassword = null, bool? doNotCreateDefaultTresor = null, Login.Types.DomainManagementLevel domainManagementLevel = Login.Types.DomainManagementLevel.Unspecified, bool ssoForceAuthentication = false, string ssoLandingPageMode = null, string ssoLandingPageRedirectUrl = null, string ssoResponse = null, string domainRecoveryFingerprint = null, bool? createAgreeCertificate = null, CancellationToken cancellationToken = default)
        {
            deviceName = GetDeviceName(deviceName);
            return base.LoginAsync(loginType, email, password, increasedStretching, deviceName, twoFactorType, twoFactorResponse, rememberMe, shouldRegister, shouldLogin, firstName, lastName, invitationLinkUrl, invitationLinkPassword, doNotCreateDefaultTresor, domainManagementLevel, ssoForceAuthentication, ssoLandingPageMode, ssoLandingPageRedirectUrl, ssoResponse, domainRecoveryFingerprint, createAgreeCertificate, cancellationToken);
        }

        public static Task DestroyAsync()
        {
            return CoreBase.DestroyAsync();
        }

        public static void Init(ZenlavoConfig config)
        {
            CoreBase.Init(config);
        }

        /// <summary>
        /// Returns a watcher that accepts only messages for this instance's current UserspaceId
        /// that also pass the predicate; a null predicate accepts every such message. Until a
        /// message is accepted, destroying this instance or removing its userspace disposes the
        /// watcher.
        /// </summary>
        public IMessageWatcher<ProtoWrapper<T>> WatchInUserspace<T>(Topic.Types.Type topic = Topic.Types.Type.Dummy, Predicate<ProtoWrapper<T>> predicate = null) where T : class, Google.Protobuf.IMessage, new()
        {
            IMessageWatcher<ProtoWrapper<T>> result = null;

            void Unsubscribe()
            {
                OnDestroyInstance -= OnInstanceDestroyed;
                UserspaceRemovedEvent -= OnUserspaceRemoved;
            }

            // A using block on null is allowed, so an event that fires before Watch returns only
            // unsubscribes; the handlers are detached before disposal.
            void Release()
            {
                using (result)
                {
                    Unsubscribe();
                }
            }

            void OnInstanceDestroyed(Core core) => Release();

            void OnUserspaceRemoved(CoreBase core, ProtoWrapper<Empty> arg) => Release();

            OnDestroyInstance += OnInstanceDestroyed;
            UserspaceRemovedEvent += OnUserspaceRemoved;
            result = Watch<T>(topic, wrapper =>
            {
                try
                {
                    // After the first accepted message, or after a predicate throws, the destroy
                    // and removal handlers are detached, so those events no longer dispose this
                    // watcher.
                    if (wrapper.UserspaceId == UserspaceId && (predicate?.Invoke(wrapper) ?? true))
                    {
                        Unsubscribe();
                        return true;
                    }
                    return false;
                }
                catch
                {
                    Unsubscribe();
                    throw;
                }
            });
            return result;
        }

        public async Task CreateUserspaceAsync(string profileSubdir = null, CancellationToken cancellationToken = default)
        {
            var result = await CoreBase.CreateUserspaceAsync(profileSubdir, cancellationToken).ConfigureAwait(false);
            // Rebinds this instance to the new userspace; the id it held before is no longer used.
            UserspaceId = (UserspaceId)result.Result;
        }

        public async Task CreateUserspaceAsync(CreateUserspace message = null, CancellationToken cancellationToken = default)
        {
            var result = await CoreBase.CreateUserspaceAsync(message, cancellationToken).ConfigureAwait(false);
            UserspaceId = (UserspaceId)result.Result;
        }

        public override async Task DestroyUserspaceAsync(CancellationToken cancellationToken = default)
        {
            await base.DestroyUserspaceAsync(cancellationToken).ConfigureAwait(false);
            // Cleared after the base call completes, so the old id stays in place while the
            // userspace is being destroyed.
            UserspaceId = null;
        }

        public async Task DestroyInstanceAsync(CancellationToken cancellationToken = default)
        {
            // Only an instance that still has a userspace destroys it first; Destroy runs in
            // either case.
            if (HasUserspace)
            {
                await DestroyUserspaceAsync(cancellationToken).ConfigureAwait(false);
            }
            Destroy();
        }

        /// <summary>
        /// This event is called after a Core().Destroy() invocation. The callback will get the destroyed instance as parameter.
        /// It is also possible to apply callback on static instance reference, that means getting notified before an already existing instance got destroyed.
        /// </summary>
        public event CoreGlobalDelegate OnDestroyInstance;

        protected sealed override void Destroy()
        {
            // The base teardown runs first; then the handlers are detached so no later state or
            // removal event touches this instance.
            base.Destroy();
            UserspaceStateEvent -= Core_UserspaceStateEvent;
            UserspaceRemovedEvent -= Core_UserspaceRemovedEvent;
            // Raised before the registry is updated, so watcher cleanup from WatchInUserspace runs
            // while this instance is still registered.
            OnDestroyInstance?.Invoke(this);
            if (Master == this)
            {
                // Assigning null moves this instance into Slaves or promotes the first slave,
                // which is why the removal from Slaves has to come next.
                Master = null;
            }
            Slaves = Slaves.Except(new[] { this }).ToList().AsReadOnly();
        }
    }
}
