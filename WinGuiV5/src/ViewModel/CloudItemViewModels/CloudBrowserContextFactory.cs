/*
 * Hands out context view models for cloud browser locations, each identified by a shared-folder
 * id, a relative path and a trash flag. PrepareDynamicContextViewModel builds dynamic contexts and
 * keeps them in a concurrent dictionary under a ContextKey. CreateContextViewModel and
 * TryGetContext reuse them until a Destroy call removes and disposes them. When no dynamic context
 * is cached for a location, CreateContextViewModel returns a new static context that is not
 * stored.
 */
using System;
using System.Collections.Concurrent;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public class CloudBrowserContextFactory : ICloudBrowserContextFactory, ICloudBrowserContextDynamicFactory
    {
        public static CloudBrowserContextFactory Instance { get; } = new CloudBrowserContextFactory();

        /// <summary>
        /// Holds only dynamic contexts; each entry owns its view model until
        /// DestroyDynamicContextViewModel or DestroyDynamicContextViewModels removes and disposes
        /// it.
        /// </summary>
        private readonly ConcurrentDictionary<ContextKey, CloudBrowserDynamicContextViewModel> _contextDictionary;

        public CloudBrowserContextFactory()
        {
            _contextDictionary = new ConcurrentDictionary<ContextKey, CloudBrowserDynamicContextViewModel>();
        }

        public ICloudBrowserContextViewModel CreateContextViewModel(TresorId? tresorId, string relPath, bool isTrash)
        {
            // With no shared folder (none given, or a default id such as a container's) there is
            // nothing to track, so a default context is returned and nothing is cached.
            if (tresorId == null || !tresorId.Value.HasValue)
            {
                return new DefaultCloudBrowserContextViewModel();
            }

            // A cached dynamic context for the same id, path and trash flag takes precedence, so
            // callers get live status wherever one has been prepared.
            var contextKey = new ContextKey(tresorId, relPath, isTrash);
            if (_contextDictionary.TryGetValue(contextKey, out var context))
            {
                return context;
            }

            // Should not be delayed, they often ask for status icon overlay
            CloudBrowserStaticContextViewModel newItem = null;
            // The view model is built on the GUI thread and read right after, which relies on
            // RunOnGui having run the lambda before it returns; otherwise newItem would still be
            // null below.
            DispatcherExtensions.RunOnGui(() => newItem = new CloudBrowserStaticContextViewModel(tresorId.Value, relPath, isTrash));

            // Set delayed properties!
            newItem.InitializeAsync().FireAndForgetBackgroundAsync();
            return newItem;
        }

        /// <summary>
        /// Repeated calls for the same location return the same cached instance, whose background
        /// initialization may still be running when it is returned.
        /// </summary>
        public CloudBrowserDynamicContextViewModel PrepareDynamicContextViewModel(TresorId tresorId, string relPath, bool isTrash)
        {
            var contextKey = new ContextKey(tresorId, relPath, isTrash);
            if (_contextDictionary.TryGetValue(contextKey, out var context))
            {
                return context;
            }

            CloudBrowserDynamicContextViewModel item = null;
            DispatcherExtensions.RunOnGui(() => item = new CloudBrowserDynamicContextViewModel(tresorId, relPath, isTrash));

            item.InitializeAsync().FireAndForgetBackgroundAsync();
            _contextDictionary[contextKey] = item;
            return item;
        }

        public void DestroyDynamicContextViewModel(TresorId? tresorId, string relPath, bool isTrash)
        {
            DestroyDynamicContextViewModel(new ContextKey(tresorId, relPath, isTrash));
        }

        public CloudBrowserDynamicContextViewModel TryGetContext(TresorId? tresorId, string relPath, bool isTrash)
        {
            var contextKey = new ContextKey(tresorId, relPath, isTrash);
            // Returns null when nothing is cached, including for a null id, since stored keys
            // always come from a non-null TresorId.
            return _contextDictionary.TryGetValue(contextKey, out var context) ? context : null;
        }

        public void DestroyDynamicContextViewModels()
        {
            // The Keys of a ConcurrentDictionary are a snapshot, so removing entries while walking
            // them does not disturb the loop.
            _contextDictionary.Keys.ForEach(DestroyDynamicContextViewModel);
        }

        private void DestroyDynamicContextViewModel(ContextKey key)
        {
            if (!_contextDictionary.TryGetValue(key, out var contextViewModel))
            {
                return;
            }

            // The entry is removed before Dispose, so later lookups no longer find a context whose
            // event handlers are being detached.
            _contextDictionary.TryRemove(key, out _);

            contextViewModel.Dispose();
        }

        /// <summary>
        /// Two keys are equal when id, relative path and trash flag all match; the path uses
        /// case-sensitive ordinal string equality, so "Docs" and "docs" get separate contexts.
        /// </summary>
        private sealed class ContextKey : IEquatable<ContextKey>
        {
            private readonly TresorId? _tresorId;
            private readonly string _relPath;
            private readonly bool _isTrash;

            public ContextKey(TresorId? tresorId, string relPath, bool isTrash)
            {
                _tresorId = tresorId;
                _relPath = relPath;
                _isTrash = isTrash;
            }

            public bool Equals(ContextKey other)
            {
                if (other is null)
                {
                    return false;
                }

                if (ReferenceEquals(this, other))
                {
                    return true;
                }

                return _tresorId.Equals(other._tresorId) && _relPath == other._relPath && _isTrash == other._isTrash;
            }

            public override bool Equals(object obj)
            {
                return ReferenceEquals(this, obj) || Equals(obj as ContextKey);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // A null id hashes to 0; the 397 multiplier and XOR mix the three fields, and
                    // unchecked lets the products wrap without an overflow exception.
                    var hashCode = _tresorId.GetHashCode();
                    hashCode = (hashCode * 397) ^ (_relPath != null ? _relPath.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ _isTrash.GetHashCode();
                    return hashCode;
                }
            }
        }
    }
}
