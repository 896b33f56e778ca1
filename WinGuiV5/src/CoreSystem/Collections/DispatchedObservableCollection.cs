/*
 * Replaces ObservableCollection's own CollectionChanged and PropertyChanged events with two
 * DispatchEvent objects. Handlers subscribed through the overridden events are stored in those
 * objects, and the overridden On... methods pass every change notification to their Fire methods.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using CoreSystem.Threading;
using WinGuiV5;

namespace CoreSystem.Collections
{
    public class DispatchedObservableCollection<Titem> : ObservableCollection<Titem>
    {
        private DispatchEvent collectionChanged = new DispatchEvent();
        private DispatchEvent propertyChanged = new DispatchEvent();
        public DispatchedObservableCollection() { }
        public DispatchedObservableCollection(List<Titem> list) : base(list) { }
        public DispatchedObservableCollection(Dispatcher dispatcher) { }


        /// <summary>
        /// The base method is not called, so collection-change handlers are reached only through
        /// collectionChanged.Fire, never through the base class's event.
        /// </summary>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            collectionChanged.Fire(this, e);
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            propertyChanged.Fire(this, e);
        }

        public override event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged
        {
            add { collectionChanged.Add(value); }
            remove { collectionChanged.Remove(value); }
        }

        protected override event PropertyChangedEventHandler PropertyChanged
        {
            add { propertyChanged.Add(value); }
            remove { propertyChanged.Remove(value); }
        }
    }
}
