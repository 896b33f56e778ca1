/*
 * Holds the user-specific objects passed to Initialize and lists the tresors in the core cache
 * whose state is Pending, pairing each one with its id in a PendingTresorModel.
 */
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.ZenlavoModel;
using System.Collections.Generic;
using System.Linq;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Services
{
    public class UserSpecificObjectsService : IUserSpecificObjectsService
    {
        private readonly ICoreService _coreService;
        /// <summary>
        /// Null until Initialize is called, and only the class itself can set it.
        /// </summary>
        public UserSpecificObjects UserSpecificObjects { get; private set; }
        public UserSpecificObjectsService(ICoreService coreService) => _coreService = coreService;
        public void Initialize(UserSpecificObjects userSpecificObjects)
        {
            UserSpecificObjects = userSpecificObjects;
        }

        public PendingTresorModel[] GetPendingTresorList()
        {
            List<PendingTresorModel> result = new List<PendingTresorModel>();
            // Copied to an array first, so the loop walks a snapshot instead of the live cache.
            var tresorsForLoop = _coreService.Cache.Tresors.ToArray();
            foreach (KeyValuePair<TresorId, ProtoWrapper<TresorState>> keyValuePair in tresorsForLoop)
            {
                TresorState proto = keyValuePair.Value.Proto;
                if (proto.State == TresorState.Types.State.Pending)
                {
                    result.Add(new PendingTresorModel(keyValuePair.Key, proto));
                }
            }

            return result.ToArray();
        }
    }
}
