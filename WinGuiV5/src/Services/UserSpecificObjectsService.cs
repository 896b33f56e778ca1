/*
 * Keeps the UserSpecificObjects handed over by Initialize, which this service only stores, and
 * builds the list of tresors in the core cache whose state is MemberPending, wrapping each one
 * with its key as a PendingTresorModel.
 */
using System.Collections.Generic;
using WinGuiV5.Model;
using WinGuiV5.ZenlavoModel;
using Zenlavo.AsyncApi.Messages;

namespace WinGuiV5.Services
{
    public class UserSpecificObjectsService : IUserSpecificObjectsService
    {
        private readonly ICoreService _coreService;

        public UserSpecificObjects UserSpecificObjects { get; private set; }


        public UserSpecificObjectsService(ICoreService coreService)
        {
            _coreService = coreService;
        }
        public void Initialize(UserSpecificObjects userSpecificObjects)
        {
            UserSpecificObjects = userSpecificObjects;
        }

        public PendingTresorModel[] GetPendingTresorList()
        {
            var pendingTresors = new List<PendingTresorModel>();
            // The cache's pairs are copied into an array first, so the loop walks a fixed snapshot
            // rather than the live cache.
            var TresorsAsArray = _coreService.Cache.Tresors.ToArray();
            foreach (var tresorPair in TresorsAsArray)
            {
                if (tresorPair.Value.Proto.State == TresorState.Types.State.MemberPending)
                {
                    pendingTresors.Add(new PendingTresorModel(tresorPair.Key, tresorPair.Value.Proto));
                }
            }

            return pendingTresors.ToArray();
        }
    }
}
