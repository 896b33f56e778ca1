/*
 * Answers feature-availability questions from the userspace state held in the core cache. Both
 * HasFeature overloads read that state fresh on every call and throw when the cache or its state
 * is null, so callers must wait until the cache is populated. The string overload looks a flag up
 * in the Experimental list, while the delegate overload lets a caller test any state field.
 */
using System;
using System.Linq;
using WinGuiV5.Model;
using Zenlavo.AsyncApi.Messages;
using Google.Protobuf.Collections;

namespace WinGuiV5.Services
{
    public class ExperimentalsService : IExperimentalsService
    {
        private readonly ICoreService _coreService;

        public ExperimentalsService( ICoreService coreService)
        {
            _coreService = coreService;
        }

        public bool CanUseAdvancedRestoreFromTrash()
        {
            // Goes through the delegate overload, so the answer is the state's
            // BatchFileRestoreAvailable value, not a lookup in the Experimental list.
            return HasFeature( x => x.BatchFileRestoreAvailable );
        }

        private bool HasFeature(string flag)
        {
            UserspaceState state = _coreService.Cache?.UserspaceState;
            if ( state == null )
            {
                throw new Exception("Core cache is uninitialized");
            }
            RepeatedField<string> rf = _coreService.Cache.UserspaceState.Experimental;
            // A null list counts as the flag being absent, and matching is exact, case-sensitive
            // string equality.
            return ( rf != null && rf.Contains(flag) );
        }

        private bool HasFeature(Func<UserspaceState, bool> action)
        {
            UserspaceState state = _coreService.Cache?.UserspaceState;
            if ( state == null )
            {
                throw new Exception("Core cache is uninitialized");
            }
            return action(_coreService.Cache.UserspaceState);
        }
    }
}
