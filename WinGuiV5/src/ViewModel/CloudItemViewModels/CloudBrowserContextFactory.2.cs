/*
 * Hands out cloud browser context view models keyed by tresor, relative path and trash flag.
 * PrepareDynamicContextViewModel creates a dynamic context once and caches it in a concurrent
 * dictionary, and every later lookup for that key returns it until it is destroyed, which removes
 * and disposes it. CreateContextViewModel returns a cached dynamic context when one exists;
 * otherwise it builds a static one that is never cached. It falls back to an empty default context
 * when no tresor is given. New contexts are constructed through the GUI dispatcher, and their
 * InitializeAsync is started without being awaited.
 */
using System;
using System.Collections.Concurrent;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Utilities;
using WinGuiV5.Utilities.CollectionExtensions;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public class CloudBrowserContextFactory : ICloudBrowserContextFactory, ICloudBrowserContextDynamicFactory
    {
        private readonly ConcurrentDictionary<ContextKey, CloudBrowserDynamicContextViewModel> _contextDictionary;

        /// <summary>
        /// Value key: two keys match when tresor id, path (ordinal string comparison) and trash
        /// flag all match, so keys built separately find the same entry.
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
                if (other == null)
                    return false;
                if (ReferenceEquals(this, other))
                    return true;

                return _tresorId.Equals(other._tresorId) && _relPath == other._relPath && _isTrash == other._isTrash;
            }

            public override bool Equals(object obj)
            {
                return ReferenceEquals(this, obj) || obj is ContextKey other && Equals(other);
            }
            public override int GetHashCode()
            {
                // The multiply-by-397 combine can overflow int; unchecked lets it wrap instead of
                // throwing. A null path contributes 0.
                unchecked
                {
                    var hashCode = _tresorId.GetHashCode();
                    hashCode = (hashCode * 397) ^ (_relPath != null ? _relPath.GetHashCode() : 0);
                    hashCode = (hashCode * 397) ^ _isTrash.GetHashCode();
                    return hashCode;
                }
            }
        }

        public CloudBrowserContextFactory()
        {
            _contextDictionary = new ConcurrentDictionary<ContextKey, CloudBrowserDynamicContextViewModel>();
        }

        /// <summary>
        /// Shared instance; the public constructor still allows separate factories, each with its
        /// own cache.
        /// </summary>
        public static CloudBrowserContextFactory Instance { get; } = new CloudBrowserContextFactory();

        public ICloudBrowserContextViewModel CreateContextViewModel(TresorId? tresorId, string relPath, bool isTrash)
        {
            if (!tresorId.HasValue)
                return new DefaultCloudBrowserContextViewModel();

            var key = new ContextKey(tresorId, relPath, isTrash);

            if (_contextDictionary.TryGetValue(key, out var value))
                return value;

            // Static contexts are returned without being stored, so each call for an uncached key
            // yields a new object.
            CloudBrowserStaticContextViewModel newItem = null;
            DispatcherExtensions.RunOnGui(() => newItem = new CloudBrowserStaticContextViewModel(tresorId, relPath, isTrash));
            TaskUtilities.FireAndForgetBackgroundAsync(newItem.InitializeAsync(), null);
            return newItem;
        }

        public ICloudBrowserContextViewModel PrepareDynamicContextViewModel(TresorId? tresorId, string relPath, bool isTrash)
        {
            var key = new ContextKey(tresorId, relPath, isTrash);

            if (_contextDictionary.TryGetValue(key, out var value))
                return value;
            CloudBrowserDynamicContextViewModel item = null;
            DispatcherExtensions.RunOnGui(() => item = new CloudBrowserDynamicContextViewModel(tresorId, relPath, isTrash));
            TaskUtilities.FireAndForgetBackgroundAsync(item.InitializeAsync(), null);
            // Storing the context here lets later Create, Prepare and TryGetContext calls for the
            // same key return this instance.
            _contextDictionary[key] = item;
            return item;
        }

        public void DestroyDynamicContextViewModel(TresorId? tresorId, string relPath, bool isTrash)
        {
            DestroyDynamicContextViewModel(new ContextKey(tresorId, relPath, isTrash));
        }

        public CloudBrowserDynamicContextViewModel TryGetContext(TresorId? tresorId, string relPath, bool isTrash)
        {
            var key = new ContextKey(tresorId, relPath, isTrash);

            if (_contextDictionary.TryGetValue(key, out var value))
            {
                return value;
            }

            return null;
        }

        public void DestroyDynamicContextViewModels()
        {
            // Keys returns a snapshot of the dictionary, so entries can be removed while it is
            // being iterated.
            _contextDictionary.Keys.ForEach(DestroyDynamicContextViewModel);
        }

        private void DestroyDynamicContextViewModel(ContextKey key)
        {
            // An unknown key returns early and disposes nothing; otherwise the entry leaves the
            // cache first and is then disposed.
            if (!_contextDictionary.TryGetValue(key, out var value))
                return;
            _contextDictionary.TryRemove(key, out _);
            value.Dispose();
        }
    }
}
