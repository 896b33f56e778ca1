/*
 * Keeps an in-memory mirror of state reported by a CoreBase, with one concurrent dictionary per
 * kind of item plus the latest userspace state. InitializeAsync attaches handlers to the core's
 * added, state and removed events, then asks the core for each kind of state; Dispose detaches the
 * same handlers. Added and state events share one handler that writes the item under its key, and
 * removed events delete by key. Tresor members are grouped per tresor in lists. GetTresorsForDrive
 * turns loaded, visible tresors into unique drive names, and the name and id lookups rebuild that
 * map on every call.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model.ErrorHandlers;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.AsyncApiExtensions;
using WinGuiV5.Utilities.CollectionExtensions;

namespace WinGuiV5.Model
{
    /// <summary>
    /// Cache for the entire client side state through the local SDK
    /// </summary>
    public sealed class CoreCache : IDisposable
    {
        /// <summary>
        /// Only event handlers are attached to and detached from this core; Dispose never disposes
        /// the core itself.
        /// </summary>
        private readonly CoreBase _core;

        public ConcurrentDictionary<Id, ProtoWrapper<FileRequestLinkState>> FileRequests { get; } = new ConcurrentDictionary<Id, ProtoWrapper<FileRequestLinkState>>();

        public ConcurrentDictionary<Id, ProtoWrapper<ContactState>> Contacts { get; } = new ConcurrentDictionary<Id, ProtoWrapper<ContactState>>();

        public ConcurrentDictionary<Id, ProtoWrapper<FileLockState>> Locks { get; } = new ConcurrentDictionary<Id, ProtoWrapper<FileLockState>>();

        public ConcurrentDictionary<Id, ProtoWrapper<LiveLinkState>> LiveLinks { get; } = new ConcurrentDictionary<Id, ProtoWrapper<LiveLinkState>>();

        public ConcurrentDictionary<TresorId, ProtoWrapper<TresorState>> Tresors { get; } = new ConcurrentDictionary<TresorId, ProtoWrapper<TresorState>>();

        /// <summary>
        /// The state handler keeps at most one entry per member Id in each list, and entries stay
        /// in the order of their last update.
        /// </summary>
        public ConcurrentDictionary<TresorId, List<ProtoWrapper<TresorMemberState>>> TresorMembers { get; } = new ConcurrentDictionary<TresorId, List<ProtoWrapper<TresorMemberState>>>();

        public CoreCache(CoreBase core)
        {
            _core = core;
        }

        /// <summary>
        /// Handlers are attached before any request is made, so events raised while the requests
        /// run are already handled. Each request has its own HandleExceptionsAsync wrapper and is
        /// awaited before the next starts. Calling this twice attaches every handler twice.
        /// </summary>
        public async Task InitializeAsync()
        {
            _core.UserspaceStateEvent += this.Core_UserspaceStateEvent;

            // Added and state events carry a full state, so one handler writes both under the same
            // key.
            _core.TresorAddedEvent += this.Core_TresorStateEvent;
            _core.TresorStateEvent += this.Core_TresorStateEvent;
            _core.TresorRemovedEvent += this.Core_TresorRemovedEvent;

            _core.LiveLinkAddedEvent += this.Core_LiveLinkStateEvent;
            _core.LiveLinkStateEvent += this.Core_LiveLinkStateEvent;
            _core.LiveLinkRemovedEvent += this.Core_LiveLinkRemovedEvent;

            _core.FileLockAddedEvent += this.Core_LockStateEvent;
            _core.FileLockStateEvent += this.Core_LockStateEvent;
            _core.FileLockRemovedEvent += this.Core_LockRemovedEvent;

            _core.ContactAddedEvent += this.Core_ContactStateEvent;
            _core.ContactStateEvent += this.Core_ContactStateEvent;
            _core.ContactRemovedEvent += this.Core_ContactRemovedEvent;

            _core.FileRequestLinkAddedEvent += this.Core_FileRequestLinkStateEvent;
            _core.FileRequestLinkStateEvent += this.Core_FileRequestLinkStateEvent;
            _core.FileRequestLinkRemovedEvent += this.Core_FileRequestLinkRemovedEvent;

            _core.TresorMemberAddedEvent += this.Core_TresorMemberStateEvent;
            _core.TresorMemberStateEvent += this.Core_TresorMemberStateEvent;
            _core.TresorMemberRemovedEvent += this.Core_TresorMemberRemovedEvent;

            await ErrorHandlerUtils.HandleExceptionsAsync(async () => await _core.GetUserspaceStateAsync(), null);
            await ErrorHandlerUtils.HandleExceptionsAsync(async () => await _core.GetTresorStatesAsync(), null);
            await ErrorHandlerUtils.HandleExceptionsAsync(async () => await _core.GetLiveLinkStatesAsync(), null);
            await ErrorHandlerUtils.HandleExceptionsAsync(async () => await _core.GetFileLockStatesAsync(), null);
            await ErrorHandlerUtils.HandleExceptionsAsync(async () => await _core.GetContactStatesAsync(), null);
            await ErrorHandlerUtils.HandleExceptionsAsync(async () => await _core.GetFileRequestLinkStatesAsync(), null);
            await ErrorHandlerUtils.HandleExceptionsAsync(async () => await _core.GetTresorMemberStatesAsync(), null);
        }

        /// <summary>
        /// Only the handlers are detached; the cached dictionaries and UserspaceState keep their
        /// last contents.
        /// </summary>
        public void Dispose()
        {
            _core.UserspaceStateEvent -= this.Core_UserspaceStateEvent;

            _core.TresorAddedEvent -= this.Core_TresorStateEvent;
            _core.TresorStateEvent -= this.Core_TresorStateEvent;
            _core.TresorRemovedEvent -= this.Core_TresorRemovedEvent;

            _core.LiveLinkAddedEvent -= this.Core_LiveLinkStateEvent;
            _core.LiveLinkStateEvent -= this.Core_LiveLinkStateEvent;
            _core.LiveLinkRemovedEvent -= this.Core_LiveLinkRemovedEvent;

            _core.FileLockAddedEvent -= this.Core_LockStateEvent;
            _core.FileLockStateEvent -= this.Core_LockStateEvent;
            _core.FileLockRemovedEvent -= this.Core_LockRemovedEvent;

            _core.ContactAddedEvent -= this.Core_ContactStateEvent;
            _core.ContactStateEvent -= this.Core_ContactStateEvent;
            _core.ContactRemovedEvent -= this.Core_ContactRemovedEvent;

            _core.FileRequestLinkAddedEvent -= this.Core_FileRequestLinkStateEvent;
            _core.FileRequestLinkStateEvent -= this.Core_FileRequestLinkStateEvent;
            _core.FileRequestLinkRemovedEvent -= this.Core_FileRequestLinkRemovedEvent;

            _core.TresorMemberAddedEvent -= this.Core_TresorMemberStateEvent;
            _core.TresorMemberStateEvent -= this.Core_TresorMemberStateEvent;
            _core.TresorMemberRemovedEvent -= this.Core_TresorMemberRemovedEvent;
        }

        /// <summary>
        /// Null until the first userspace state event arrives.
        /// </summary>
        public UserspaceState UserspaceState { get; private set; }

        private void Core_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg)
        {
            this.UserspaceState = arg.Proto;
        }

        private void Core_FileRequestLinkRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // A removal for an unknown Id leaves the dictionary unchanged.
                if(this.FileRequests.ContainsKey(arg.Id))
                    this.FileRequests.TryRemove(arg.Id, out _);
            });
        }

        private void Core_FileRequestLinkStateEvent(CoreBase core, ProtoWrapper<FileRequestLinkState> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // The indexer adds a new entry or replaces an existing one, so the latest event
                // for an Id wins.
                this.FileRequests[arg.Id] = arg;
            });
        }

        private void Core_ContactRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                if (this.Contacts.ContainsKey(arg.Id))
                    this.Contacts.TryRemove(arg.Id, out _);
            });
        }

        private void Core_ContactStateEvent(CoreBase core, ProtoWrapper<ContactState> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                this.Contacts[arg.Id] = arg;
            });
        }

        private void Core_LockRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                if (this.Locks.ContainsKey(arg.Id))
                    this.Locks.TryRemove(arg.Id, out _);
            });
        }

        private void Core_LockStateEvent(CoreBase core, ProtoWrapper<FileLockState> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                this.Locks[arg.Id] = arg;
            });
        }

        private void Core_LiveLinkRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                if(this.LiveLinks.ContainsKey(arg.Id))
                    this.LiveLinks.TryRemove(arg.Id, out _);
            });
        }

        private void Core_LiveLinkStateEvent(CoreBase core, ProtoWrapper<LiveLinkState> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                this.LiveLinks[arg.Id] = arg;
            });
        }

        private void Core_TresorRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Tresors are keyed by TresorId instead of Id, unlike the other dictionaries.
                if(this.Tresors.ContainsKey(arg.TresorId))
                    this.Tresors.TryRemove(arg.TresorId, out _);
            });
        }

        private void Core_TresorStateEvent(CoreBase core, ProtoWrapper<TresorState> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                this.Tresors[arg.TresorId] = arg;
            });
        }

        /// <summary>
        /// Scans the rebuilt name map for the id. When no name maps to it, the default pair is
        /// returned and its Key is null.
        /// </summary>
        public string GetTresorNameForDrive(TresorId tresorId)
        {
            return (this.GetTresorsForDrive().FirstOrDefault(a => a.Value == tresorId)).Key;
        }

        /// <summary>
        /// Rebuilds the full name map on each call and looks the name up in it.
        /// </summary>
        public TresorId GetTresorIdForDrive(string tresorName)
        {
            return this.GetTresorsForDrive().GetOrNull(tresorName);
        }

        /// <summary>
        /// A tresor's local name is its DriveRelPath when that is set, otherwise its Name with
        /// characters invalid for WebDAV replaced by spaces. Only tresors that pass IsLoaded and
        /// are not hidden get a name.
        /// </summary>
        public Dictionary<string, TresorId> GetTresorsForDrive()
        {
            Dictionary<string, List<TresorId>> splittedTresorNames = new Dictionary<string, List<TresorId>>();

            foreach (KeyValuePair<TresorId, ProtoWrapper<TresorState>> t in Tresors)
            {
                var tresor = t.Value;
                var tresorId = t.Key;
                if (tresor.Proto.IsLoaded() && !tresor.Proto.IsHidden)
                {
                    string localName = tresor.Proto.DriveRelPath.IsNullOrEmpty() ? MyPath.ReplaceInvalidCharactersForWebDAV(tresor.Proto.Name, ' ') : tresor.Proto.DriveRelPath;

                    splittedTresorNames.GetOrAddNew(localName).Add(tresorId);
                }
            }

            foreach (List<TresorId> tresorList in splittedTresorNames.Values)
            {
                // Sorting ids within each group means the tresor that keeps the plain name does
                // not depend on the dictionary's enumeration order.
                tresorList.Sort((a, b) => a.Value.CompareTo(b.Value));
            }

            Dictionary<string, TresorId> names = new Dictionary<string, TresorId>();

            // Groups are handled in name order, so the numbered names are the same on every call
            // for the same set of tresors.
            foreach (KeyValuePair<string, List<TresorId>> tresorListWithName in splittedTresorNames.OrderBy(x => x.Key))
            {
                if (tresorListWithName.Value.Count == 1)
                    names[tresorListWithName.Key] = tresorListWithName.Value[0];
                else
                {
                    names[tresorListWithName.Key ?? ""] = tresorListWithName.Value[0];
                    // The lowest id keeps the plain name and the rest are numbered from 2, skipping
                    // numbers whose name is already taken. For example, three tresors called "Docs"
                    // become "Docs", "Docs (2)" and "Docs (3)".
                    int suffix = 1;
                    // The suffix carries over from one tresor to the next, so the numbers keep
                    // rising within a group.
                    for (int i = 1; i < tresorListWithName.Value.Count; i++)
                    {
                        string candidate;
                        do
                        {
                            suffix++;
                            candidate = $"{tresorListWithName.Key} ({suffix})";
                        } while (names.ContainsKey(candidate) || splittedTresorNames.ContainsKey(candidate));
                        names[candidate] = tresorListWithName.Value[i];
                    }
                }
            }

            return names;
        }

        public List<ProtoWrapper<TresorState>> GetLoadedNotSpecialTresors()
        {
            // Unlike GetTresorsForDrive, this compares State with Loaded directly and drops
            // special tresors, but keeps hidden ones.
            return this.Tresors.Values.Where(x => x.Proto.State == TresorState.Types.State.Loaded && x.Proto.SpecialTresorType == TresorState.Types.SpecialTresorType.SpecialNone).ToList();
        }

        public User GetTresorOwner(TresorId tresorId)
        {
            // The owner is the first Admin member in list order. The result is null when the
            // tresor has no member list, has no Admin member, or that member has no Proto.
            return this.TresorMembers.ContainsKey(tresorId) ? this.TresorMembers[tresorId].FirstOrDefault(x => x.Proto.Permission == TresorMemberState.Types.Permission.Admin)?.Proto?.User : null;
        }

        private void Core_TresorMemberStateEvent(CoreBase a, ProtoWrapper<TresorMemberState> tm)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // The first member seen for a tresor creates its list.
                if (!this.TresorMembers.ContainsKey(tm.TresorId))
                {
                    this.TresorMembers[tm.TresorId] = new List<ProtoWrapper<TresorMemberState>> { tm };
                }
                else
                {
                    // An update removes the old entry with the same Id and appends the new one at
                    // the end. This can change which Admin GetTresorOwner finds first.
                    int index = this.TresorMembers[tm.TresorId].FindIndex(x => x.Id == tm.Id);
                    if (index >= 0) this.TresorMembers[tm.TresorId].RemoveAt(index);
                    this.TresorMembers[tm.TresorId].Add(tm);
                }
            });
        }

        private void Core_TresorMemberRemovedEvent(CoreBase a, ProtoWrapper<Empty> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Removals for a tresor with no member list are ignored. RemoveAll drops every
                // entry with the Id, and the list stays in the dictionary even when it becomes
                // empty.
                if (!this.TresorMembers.ContainsKey(arg.TresorId)) return;

                this.TresorMembers[arg.TresorId].RemoveAll(x => x.Id == arg.Id);
            });
        }
    }
}
