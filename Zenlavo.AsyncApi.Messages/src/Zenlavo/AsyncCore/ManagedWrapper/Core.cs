/*
 * Wraps a core userspace handle and keeps instances in a static registry made of one master and a
 * read-only list of slaves. Creating an instance, auto-login and direct assignment all go through
 * the Master setter, which moves the previous master into the slaves. Destroying an instance, or
 * the whole core, removes entries again. Each instance caches the latest userspace state from its
 * event, and login calls fill a missing device name with the machine name.
 */
using global::Garrimex;
using global::Garrimex.Asyncapi.Messages;
using global::System;
using global::System.Collections.Generic;
using global::System.Diagnostics;
using global::System.IO;
using global::System.Linq;
using global::System.Text;
using global::System.Threading;
using global::System.Threading.Tasks;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    [DebuggerDisplay("Email={UserspaceState?.Email}, RestrictionState={UserspaceState?.RestrictionState}, NetworkState={GlobalState?.NetworkState}")]
    public sealed class Core : CoreBase
    {
        #region Global instance-related

        /// <summary>
        /// Guards the Master setter so that swapping the master and rebuilding the slave list
        /// happen as one step.
        /// </summary>
        private static readonly object masterInstanceLockObject = new object();
        private static Core _master;

        public static event CoreGlobalDelegate CoreCreated;

        /// <summary>
        /// Gets or sets Core instance used when calling methods without specifying <see cref="Core"/> instance explicitly.
        /// </summary>
        public static Core Master
        {
            get { return _master; }
            set
            {
                lock (masterInstanceLockObject)
                {
                    if (value == _master)
                        return;
                    IEnumerable<Core> oldInstances = Slaves;
                    if (_master != null)
                        oldInstances = oldInstances.Concat(new[] { _master });
                    // Clearing the master promotes the first slave when there is one. Example:
                    // with master A and slaves [B, C], setting null gives old instances [B, C, A],
                    // so B becomes master and the slaves become [C, A].
                    var newInstance = value == null && Slaves.Any() ? Slaves.First() : value;
                    _master = newInstance;
                    // The new master is removed from the list so it is not also listed as a slave,
                    // and Distinct drops repeated entries.
                    Slaves = oldInstances.Except(new[] { newInstance }).Distinct().ToList().AsReadOnly();
                }
            }
        }

        /// <summary>
        /// Starts as an empty read-only list so callers can enumerate it before any instance
        /// exists.
        /// </summary>
        public static IReadOnlyCollection<Core> Slaves { get; private set; } = new Core[0].ToList().AsReadOnly();

        public static CoreInstanceManager Instances { get; } = new CoreInstanceManager();

        static Core()
        {
            // Subscribed once when the type initializes, so the registry resets each time the base
            // raises its static destroy event.
            OnDestroy += Core_OnDestroy;
        }

        private static void Core_OnDestroy()
        {
            // Clearing the master may promote a slave, but the next line then empties the slave
            // list anyway.
            Master = null;
            Slaves = new Core[0].ToList().AsReadOnly();
        }

        private Core(UserspaceId userspace)
            : base(userspace)
        {
            UserspaceStateEvent += Core_UserspaceStateEvent;
            // Raised before the caller assigns Master, so handlers still see the previous master.
            CoreCreated?.Invoke(this);
        }

        public static async Task<Core> CreateAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            var r = await CoreBase.CreateUserspaceAsync(cancellationToken);
            // Assigning Master moves any previous master into Slaves.
            return Master = new Core(new UserspaceId(r));
        }

        public static async Task<bool> AutoLoginAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            var tmp = await CoreBase.AutoLoginAsync(cancellationToken);
            if (tmp.Result.LoggedIn.Any())
            {
                Master = new Core(new UserspaceId(tmp.Result.LoggedIn.First()));
                // Replaces Slaves outright, so the earlier slaves and the master demoted on the
                // line above drop out of the list.
                Slaves = tmp.Result.LoggedIn.Skip(1).Select(f => new Core(new UserspaceId(f))).ToList().AsReadOnly();
                return true;
            }
            else
            {
                // When nobody is logged in, a fresh userspace that is not logged in still becomes
                // master, and false is returned.
                Master = new Core(new UserspaceId(tmp.Result.UserspaceIdNotLoggedIn));
                return false;
            }
        }

        #endregion Global instance-related

        private static string GetDeviceName(string deviceName)
        {
            // A null name falls back to the machine name, while an empty string passes through
            // unchanged.
            deviceName = deviceName ?? Environment.MachineName;
            return deviceName;
        }

        /// <summary>
        /// Derived from the cached state, so it stays false until the first state event arrives.
        /// </summary>
        public bool LoggedIn => !String.IsNullOrEmpty(UserspaceState?.Email);

        public UserspaceState UserspaceState { get; private set; }

        private void Core_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg)
        {
            UserspaceState = arg.Proto;
        }

        public override Task<LoginResult> LoginAsync(Login message, CancellationToken cancellationToken = default(CancellationToken))
        {
            // A null message is forwarded as is. Otherwise its device name is filled in place,
            // which changes the caller's object.
            if (message != null)
                message.DeviceName = GetDeviceName(message.DeviceName);

            return base.LoginAsync(message, cancellationToken);
        }

        public override Task<LoginResult> LoginAsync(string email = null, string password = null, bool increasedStretching = false, string deviceName = null, TwoFactorOption.Types.Type twoFactorType = TwoFactorOption.Types.Type.Invalid, string twoFactorResponse = null, bool? rememberMe = null, bool? trustThisDevice = null, bool? shouldRegister = null, string firstName = null, string lastName = null, string invitationLinkUrl = null, string invitationLinkPassword = null, bool? doNotCreateDefaultTresor = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return base.LoginAsync(email, password, increasedStretching, GetDeviceName(deviceName), twoFactorType, twoFactorResponse, rememberMe, trustThisDevice, shouldRegister, firstName, lastName, invitationLinkUrl, invitationLinkPassword, doNotCreateDefaultTresor, cancellationToken);
        }

        public async Task CreateUserspaceAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            var r = await CoreBase.CreateUserspaceAsync(cancellationToken);
            // Rebinds this instance to a new userspace without touching Master or Slaves.
            UserspaceId = new UserspaceId(r);
        }

        public override async Task DestroyUserspaceAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            await base.DestroyUserspaceAsync(cancellationToken);
            // Cleared only after the base destroy completes, so if that call throws, the id is
            // kept.
            UserspaceId = null;
        }

        public async Task DestroyInstanceAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            // Destroys the userspace only when one is bound, then tears down the instance in
            // either case.
            if (HasUserspace)
                await DestroyUserspaceAsync(cancellationToken);
            Destroy();
        }

        public event CoreGlobalDelegate OnDestroyInstance;
        protected sealed override void Destroy()
        {
            base.Destroy();
            // Handlers run before the registry update, so they can still find this instance as
            // master or slave.
            OnDestroyInstance?.Invoke(this);

            if (Master == this)
                Master = null;
            // Still needed after the master check, because clearing the master moves this instance
            // into Slaves.
            Slaves = Slaves.Except(new[] { this }).ToList().AsReadOnly();
        }
    }
}
