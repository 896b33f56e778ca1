/*
 * Immutable location for the cloud browser, addressed either by a tresor id or by a container id,
 * plus a relative path and a trash flag. The tresor constructor asks the ITresorService in
 * SimpleIoc for the root id to decide IsRoot, while the container and copy constructors never
 * touch the service. CreateWithIsTrash and CreateParent rebuild a state through the constructor
 * that matches the source, taking the container form whenever ContainerId is non-empty. Equality
 * and hashing cover TresorId, ContainerId, RelPath and IsTrash, and leave IsRoot out.
 */
using System;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Services;
using WinGuiV5.Utilities.PathUtilities;

namespace WinGuiV5.Model
{
	public class CloudBrowserState : IEquatable<CloudBrowserState>
    {
	    public TresorId TresorId { get; }
        public string ContainerId { get; }
        public string RelPath { get; }
        public bool IsTrash { get; }
        public bool IsRoot { get; }

        /// <summary>
        /// Needs ITresorService registered in SimpleIoc. A missing id or the root id with no path
        /// marks the state as root, and a default id is replaced by the root id so that both forms
        /// compare equal.
        /// </summary>
        public CloudBrowserState(TresorId tresorId = default(TresorId), string relPath = null, bool isTrash = false)
        {
            TresorId = tresorId;
            ContainerId = null;
            RelPath = relPath;
            IsTrash = isTrash;

            ITresorService tresorService = GalaSoft.MvvmLight.Ioc.SimpleIoc.Default.GetInstance<ITresorService>();
            // Example: the root id R with relPath "docs" gives IsRoot true here and keeps R as the
            // id, then the final assignment clears IsRoot because the path is non-empty.
            IsRoot = !tresorId.HasValue || tresorId == tresorService.GetRootTresorId();
            if (IsRoot)
            {
                if (tresorId == default(TresorId))
                {
                    TresorId = tresorService.GetRootTresorId();
                }
            }
            // A folder inside the root tresor is browsed as a folder of that tresor.
            IsRoot = IsRoot && string.IsNullOrEmpty(relPath);
        }

        public CloudBrowserState(string containerId, string relPath = null, bool isTrash = false)
        {
            TresorId = default(TresorId);
            ContainerId = containerId;
            RelPath = relPath;
            IsTrash = isTrash;
            // Container states are never root, even with an empty path.
            IsRoot = false;
        }

        public CloudBrowserState(CloudBrowserState state)
        {
            // Copies IsRoot as stored instead of recomputing it, so no ITresorService lookup
            // happens.
            TresorId = state.TresorId;
            ContainerId = state.ContainerId;
            RelPath = state.RelPath;
            IsTrash = state.IsTrash;
            IsRoot = state.IsRoot;
        }

        public static CloudBrowserState CreateWithIsTrash(CloudBrowserState other, bool isTrash)
        {
            if (string.IsNullOrEmpty(other.ContainerId))
            {
                return new CloudBrowserState(other.TresorId, other.RelPath, isTrash);
            }
            else
            {
                return new CloudBrowserState(other.ContainerId, other.RelPath, isTrash);
            }
        }

        public static CloudBrowserState CreateParent(CloudBrowserState state)
        {
            // When the parent path comes back empty, the tresor constructor below marks a state
            // under the root tresor as root again.
            string parent = RelPathUtils.GetParentRelPathOrEmpty(state.RelPath);
            if (string.IsNullOrEmpty(state.ContainerId))
            {
                return new CloudBrowserState(state.TresorId, parent, state.IsTrash);
            }
            else
            {
                return new CloudBrowserState(state.ContainerId, parent, state.IsTrash);
            }
        }

        public static bool operator ==(CloudBrowserState c1, CloudBrowserState c2)
        {
            // Casting to object compares references and keeps this operator from calling itself;
            // two nulls are equal, and null never equals an instance.
            if ((object)c1 == null)
            {
                return (object)c2 == null;
            }

            return c1.Equals(c2);
        }

        public static bool operator !=(CloudBrowserState c1, CloudBrowserState c2)
        {
            if ((object)c1 == null)
            {
                return (object)c2 != null;
            }

            return !c1.Equals(c2);
        }

        /// <summary>
        /// String fields are compared with ==, which is ordinal, so paths that differ only in case
        /// are different states.
        /// </summary>
        public bool Equals(CloudBrowserState other)
        {
			if(TresorId.Equals(other?.TresorId))
            {
                if(ContainerId == other?.ContainerId)
                {
                    if(RelPath == other?.RelPath)
                    {
                        if(IsTrash == other?.IsTrash)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            var state = obj as CloudBrowserState;
            return state != null && Equals(state);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Multiply-by-397-and-xor fold over the same four fields that Equals compares;
                // null strings add 0, and unchecked lets the products wrap on overflow instead of
                // throwing.
                return (((TresorId.GetHashCode() * 397) ^ (ContainerId != null ? ContainerId.GetHashCode() : 0)) * 397 ^ (RelPath != null ? RelPath.GetHashCode() : 0)) * 397 ^ IsTrash.GetHashCode();
            }
        }
    }
}
