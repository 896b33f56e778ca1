using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.View.Tutorials;

namespace WinGuiV5.ZenlavoModel
{
    /// <summary>
    /// The objects of the logged-in user (IUserSpecificObjectsService.UserSpecificObjects): the
    /// userspace state the login returned, the user's stored data and OS integration, the tresors
    /// of the engine cache, and the user-wide events of the main window.
    /// </summary>
    public class UserSpecificObjects
    {
        public UserSpecificObjects(GlobalObjects global, UserspaceState userspaceState)
        {
            Global = global;
            UserspaceState = userspaceState;
            UserSpecificData = new UserData(this);
            OsManager = new ZenlavoOsManager(Email, global.GlobalSpecificData);
        }

        public GlobalObjects Global { get; }

        public UserspaceState UserspaceState { get; set; }

        public UserData UserSpecificData { get; }

        public ZenlavoOsManager OsManager { get; }

        public string Email => UserspaceState?.Email;

        public string Name => $"{UserspaceState?.FirstName} {UserspaceState?.LastName}".Trim();

        public bool IsBusiness => UserspaceState.IsBusiness();

        public bool IsZenlavoZenlavoUser => UserspaceState.IsZenlavoZenlavoUser();

        public Error.Types.ErrorCode CanDeletePermanently => UserspaceState.CanDeletePermanently;

        /// <summary>Set when the user arrived through a fresh registration (verification).</summary>
        public bool IsFreshRegistration { get; set; }

        /// <summary>Whether the tresor view currently shows the trash.</summary>
        public bool IsTrashView { get; set; }

        public OtherUploadsTutorial OtherUploadsTutorial { get; set; }

        /// <summary>The tresors of the engine cache, by id.</summary>
        public IReadOnlyDictionary<TresorId, TresorState> Tresors =>
            SimpleIoc.Default.GetInstance<ICoreService>().Cache.Tresors.ToArray().ToDictionary(x => x.Key, x => x.Value.Proto);

        public string GetTresorName(TresorId tresorId)
        {
            return Tresors.TryGetValue(tresorId, out var tresor) ? tresor.Name : null;
        }

        public event Action<TresorId> SelectiveSyncRulesChangedForTresor;

        public void SelectiveSyncRulesChanged(TresorId tresorId)
        {
            SelectiveSyncRulesChangedForTresor?.Invoke(tresorId);
        }

        public event Action LocalLinkCreationFinishedSuccessfully;
    }
}
