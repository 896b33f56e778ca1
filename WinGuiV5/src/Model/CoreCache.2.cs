/*
 * Keeps an in-memory mirror of the core's state: file request links, contacts, file locks, live
 * links, folders (tresors) and their members in concurrent dictionaries keyed by id, plus the
 * latest userspace state. InitializeAsync first subscribes to the core's added, state and removed
 * events and then requests each kind of state. From then on the handlers upsert or delete entries,
 * and the dictionaries change only through them. Dispose detaches the same handlers. On top of the
 * folder data, the drive helpers give each active folder a unique name and translate between those
 * names and folder ids.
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

namespace WinGuiV5.Model
{
    public sealed class CoreCache : IDisposable
    {
        /// <summary>
        /// Source of every event and state request; it is kept for the cache's lifetime so Dispose
        /// can detach from it.
        /// </summary>
        private readonly CoreBase _core;
        public ConcurrentDictionary<Id, ProtoWrapper<FileRequestLinkState>> FileRequests { get; } = new ConcurrentDictionary<Id, ProtoWrapper<FileRequestLinkState>>();
        public ConcurrentDictionary<Id, ProtoWrapper<ContactState>> Contacts { get; } = new ConcurrentDictionary<Id, ProtoWrapper<ContactState>>();
        public ConcurrentDictionary<Id, ProtoWrapper<FileLockState>> Locks { get; } = new ConcurrentDictionary<Id, ProtoWrapper<FileLockState>>();
        public ConcurrentDictionary<Id, ProtoWrapper<LiveLinkState>> LiveLinks { get; } = new ConcurrentDictionary<Id, ProtoWrapper<LiveLinkState>>();
        public ConcurrentDictionary<TresorId, ProtoWrapper<TresorState>> Tresors { get; } = new ConcurrentDictionary<TresorId, ProtoWrapper<TresorState>>();
        /// <summary>
        /// Per folder, its members in arrival order; the member handlers change these List
        /// instances in place.
        /// </summary>
        public ConcurrentDictionary<TresorId, List<ProtoWrapper<TresorMemberState>>> TresorMembers { get; } = new ConcurrentDictionary<TresorId, List<ProtoWrapper<TresorMemberState>>>();

        public CoreCache(CoreBase core)
        {
            _core = core;
        }

        public async Task InitializeAsync()
        {
            // Handlers are attached before any state is requested, so events raised while the
            // requests below run are already captured. Each Added event shares its handler with
            // the matching State event, so an add is handled as an upsert.
            _core.UserspaceStateEvent += Core_UserspaceStateEvent;
            _core.TresorAddedEvent += Core_TresorStateEvent;
            _core.TresorStateEvent += Core_TresorStateEvent;
            _core.TresorRemovedEvent += Core_TresorRemovedEvent;
            _core.LiveLinkAddedEvent += Core_LiveLinkStateEvent;
            _core.LiveLinkStateEvent += Core_LiveLinkStateEvent;
            _core.LiveLinkRemovedEvent += Core_LiveLinkRemovedEvent;
            _core.FileLockAddedEvent += Core_LockStateEvent;
            _core.FileLockStateEvent += Core_LockStateEvent;
            _core.FileLockRemovedEvent += Core_LockRemovedEvent;
            _core.ContactAddedEvent += Core_ContactStateEvent;
            _core.ContactStateEvent += Core_ContactStateEvent;
            _core.ContactRemovedEvent += Core_ContactRemovedEvent;
            _core.FileRequestLinkAddedEvent += Core_FileRequestLinkStateEvent;
            _core.FileRequestLinkStateEvent += Core_FileRequestLinkStateEvent;
            _core.FileRequestLinkRemovedEvent += Core_FileRequestLinkRemovedEvent;
            _core.TresorMemberAddedEvent += Core_TresorMemberStateEvent;
            _core.TresorMemberStateEvent += Core_TresorMemberStateEvent;
            _core.TresorMemberRemovedEvent += Core_TresorMemberRemovedEvent;

            // Return values are discarded, so the dictionaries fill only through the handlers
            // above; the requests are wrapped one by one and awaited in turn.
            await ErrorHandlerUtils.HandleExceptionsAsync(async () => await _core.GetUserspaceStateAsync());
            await ErrorHandlerUtils.HandleExceptionsAsync(async () => await _core.GetTresorStatesAsync());
            await ErrorHandlerUtils.HandleExceptionsAsync(async () => await _core.GetLiveLinkStatesAsync());
            await ErrorHandlerUtils.HandleExceptionsAsync(async () => await _core.GetFileLockStatesAsync());
            await ErrorHandlerUtils.HandleExceptionsAsync(async () => await _core.GetContactStatesAsync());
            await ErrorHandlerUtils.HandleExceptionsAsync(async () => await _core.GetFileRequestLinkStatesAsync());
            await ErrorHandlerUtils.HandleExceptionsAsync(async () => await _core.GetTresorMemberStatesAsync());
        }

        public void Dispose()
        {
            // Detaches exactly the handlers attached in InitializeAsync, removing each shared
            // handler from both its Added and its State event; the cached dictionaries keep their
            // contents.
            _core.UserspaceStateEvent -= Core_UserspaceStateEvent;
            _core.TresorAddedEvent -= Core_TresorStateEvent;
            _core.TresorStateEvent -= Core_TresorStateEvent;
            _core.TresorRemovedEvent -= Core_TresorRemovedEvent;
            _core.LiveLinkAddedEvent -= Core_LiveLinkStateEvent;
            _core.LiveLinkStateEvent -= Core_LiveLinkStateEvent;
            _core.LiveLinkRemovedEvent -= Core_LiveLinkRemovedEvent;
            _core.FileLockAddedEvent -= Core_LockStateEvent;
            _core.FileLockStateEvent -= Core_LockStateEvent;
            _core.FileLockRemovedEvent -= Core_LockRemovedEvent;
            _core.ContactAddedEvent -= Core_ContactStateEvent;
            _core.ContactStateEvent -= Core_ContactStateEvent;
            _core.ContactRemovedEvent -= Core_ContactRemovedEvent;
            _core.FileRequestLinkAddedEvent -= Core_FileRequestLinkStateEvent;
            _core.FileRequestLinkStateEvent -= Core_FileRequestLinkStateEvent;
            _core.FileRequestLinkRemovedEvent -= Core_FileRequestLinkRemovedEvent;
            _core.TresorMemberAddedEvent -= Core_TresorMemberStateEvent;
            _core.TresorMemberStateEvent -= Core_TresorMemberStateEvent;
            _core.TresorMemberRemovedEvent -= Core_TresorMemberRemovedEvent;
        }

        /// <summary>
        /// Latest userspace state received; it keeps its default until the first
        /// UserspaceStateEvent, since only that handler sets it.
        /// </summary>
        public UserspaceState UserspaceState { get; private set; }

        private void Core_UserspaceStateEvent(CoreBase core, ProtoWrapper<UserspaceState> arg) => UserspaceState = arg.Proto;

        private void Core_FileRequestLinkRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Removal events carry an empty payload, so only the wrapper's Id is used; an id
                // that is not cached is left as a no-op.
                if (FileRequests.ContainsKey(arg.Id)) FileRequests.TryRemove(arg.Id, out _);
            });
        }

        private void Core_FileRequestLinkStateEvent(CoreBase core, ProtoWrapper<FileRequestLinkState> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Indexer assignment inserts or overwrites, so the newest wrapper for an id
                // replaces the earlier one, whether it came from an Added or a State event.
                FileRequests[arg.Id] = arg;
            });
        }

        private void Core_ContactRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                if (Contacts.ContainsKey(arg.Id)) Contacts.TryRemove(arg.Id, out _);
            });
        }

        private void Core_ContactStateEvent(CoreBase core, ProtoWrapper<ContactState> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                Contacts[arg.Id] = arg;
            });
        }

        private void Core_LockRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                if (Locks.ContainsKey(arg.Id)) Locks.TryRemove(arg.Id, out _);
            });
        }

        private void Core_LockStateEvent(CoreBase core, ProtoWrapper<FileLockState> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                Locks[arg.Id] = arg;
            });
        }

        private void Core_LiveLinkRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                if (LiveLinks.ContainsKey(arg.Id)) LiveLinks.TryRemove(arg.Id, out _);
            });
        }

        private void Core_LiveLinkStateEvent(CoreBase core, ProtoWrapper<LiveLinkState> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                LiveLinks[arg.Id] = arg;
            });
        }

        private void Core_TresorRemovedEvent(CoreBase core, ProtoWrapper<Empty> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Folders are keyed by the wrapper's TresorId rather than its Id, here and in the
                // state handler below.
                if (Tresors.ContainsKey(arg.TresorId)) Tresors.TryRemove(arg.TresorId, out _);
            });
        }

        private void Core_TresorStateEvent(CoreBase core, ProtoWrapper<TresorState> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                Tresors[arg.TresorId] = arg;
            });
        }

        /// <summary>
        /// Reverse lookup over a freshly built name map; First throws InvalidOperationException
        /// when the id is not among the active folders, for example a removed or inactive one.
        /// </summary>
        public string GetTresorNameForDrive(TresorId tresorId) =>
            GetTresorsForDrive().First(x => x.Value == tresorId).Key;

        /// <summary>
        /// Unknown names give default(TresorId) instead of throwing.
        /// </summary>
        public TresorId GetTresorIdForDrive(string tresorName)
        {
            var tresorMap = GetTresorsForDrive();
            if (!tresorMap.ContainsKey(tresorName))
                return default(TresorId);
            return tresorMap[tresorName];
        }

        /// <summary>
        /// Maps each active folder to a unique drive name. A generated " (n)" name skips numbers
        /// whose name is already taken, so it never matches another folder's real name.
        /// </summary>
        public Dictionary<string, TresorId> GetTresorsForDrive()
        {
            // Groups active folder ids by sanitized name; the map is rebuilt on every call, so it
            // reflects the dictionaries at that moment.
            var names = new Dictionary<string, List<TresorId>>();
            foreach (var keyValuePair in Tresors)
            {
                // Folders that are not active get no drive name, so neither lookup above can find
                // them.
                if (keyValuePair.Value.Proto.State != TresorState.Types.State.Active) continue;
                // Grouping uses the name after MyPath.ReplaceInvalidCharacters with a space as
                // replacement, not the raw folder name.
                var name = MyPath.ReplaceInvalidCharacters(keyValuePair.Value.Proto.Name, ' ');
                if (names.ContainsKey(name))
                {
                    names[name].Add(keyValuePair.Key);
                }
                else
                {
                    names[name] = new List<TresorId> {keyValuePair.Key};
                }
            }
            foreach (var key in names.Values)
            {
                // Sorting each group by id value decides which folder keeps the bare name,
                // whatever order the concurrent dictionary enumerates in.
                key.Sort(delegate(TresorId l, TresorId r)
                {
                    return l.Value.CompareTo(r.Value);
                });
            }
            var result = new Dictionary<string, TresorId>();
            // Groups are handled in name order, and result accumulates across groups, so the
            // collision check sees every name given out so far.
            foreach (var keyValuePair in names.OrderBy(x => x.Key))
            {
                var tresorIds = keyValuePair.Value;
                // A folder whose name is unique keeps it unchanged.
                if (tresorIds.Count == 1)
                {
                    result[keyValuePair.Key] = tresorIds[0];
                    continue;
                }

                result[keyValuePair.Key ?? string.Empty] = tresorIds[0];
                // suffix starts at 1 and is incremented before use, so the first candidate is (2);
                // it carries across iterations, so a skipped number is never retried. With two
                // "Docs" folders and a third folder really named "Docs (2)", the second Docs
                // folder gets "Docs (3)".
                var suffix = 1;
                for (var i = 1; i < tresorIds.Count; i++)
                {
                    // Later duplicates get a " (n)" suffix numbered from 2, e.g. ids 5, 3, 9 all
                    // named "Docs" give "Docs" -> 3, "Docs (2)" -> 5, "Docs (3)" -> 9. A number
                    // whose name is already taken is skipped.
                    string candidate;
                    do
                    {
                        suffix++;
                        candidate = $"{keyValuePair.Key} ({suffix})";
                    } while (result.ContainsKey(candidate) || names.ContainsKey(candidate));
                    result[candidate] = tresorIds[i];
                }
            }
            return result;
        }

        public User GetTresorOwner(TresorId tresorId)
        {
            // Returns null when the folder has no member list or no member with Owner permission;
            // with several owners, the first in list order wins.
            if (!TresorMembers.ContainsKey(tresorId))
                return null;
            return TresorMembers[tresorId]
                .FirstOrDefault(x => x.Proto.Permission == TresorMemberState.Types.Permission.Owner)?.Proto?.User;
        }

        private void Core_TresorMemberStateEvent(CoreBase a, ProtoWrapper<TresorMemberState> tm)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // The first member event for a folder creates its list.
                if (!TresorMembers.ContainsKey(tm.TresorId))
                {
                    TresorMembers[tm.TresorId] = new List<ProtoWrapper<TresorMemberState>> { tm };
                    return;
                }
                // An entry with the same member Id is removed and the new wrapper appended, so an
                // updated member moves to the end of the list; this changes which owner
                // GetTresorOwner finds first.
                var index = TresorMembers[tm.TresorId].FindIndex(x => x.Id == tm.Id);
                if (index >= 0)
                {
                    TresorMembers[tm.TresorId].RemoveAt(index);
                }
                TresorMembers[tm.TresorId].Add(tm);
            });
        }

        private void Core_TresorMemberRemovedEvent(CoreBase a, ProtoWrapper<Empty> arg)
        {
            ErrorHandlerUtils.HandleExceptions(() =>
            {
                // Members of unknown folders are ignored. Removing the last member leaves an empty
                // list under the key, so GetTresorOwner then returns null through FirstOrDefault.
                if (!TresorMembers.ContainsKey(arg.TresorId)) return;
                TresorMembers[arg.TresorId].RemoveAll(x => x.Id == arg.Id);
            });
        }
    }
}
