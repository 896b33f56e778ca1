/*
 * Wraps events of the managed core wrapper as Rx observables. Each subscription attaches a handler
 * to the core event, and disposing the subscription detaches that handler, so events are pushed
 * only while someone is subscribed. Three builders take add and remove actions; the CoreBase
 * extensions at the end pass lambdas that attach to and detach from one specific core event. The
 * sender core argument is dropped and only the ProtoWrapper payload is emitted, and none of these
 * observables ever completes or errors.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Google.Protobuf;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Utilities.Reactive
{
    public static class CoreObservableExtensions
    {
        public static IObservable<ProtoWrapper<TEvent>> GetObservable<TEvent>(
            Action<CoreEventDelegate<TEvent>> addHandler,
            Action<CoreEventDelegate<TEvent>> removeHandler)
                where TEvent : class, IMessage, new()
        {
            return Observable.Create(
                (IObserver<ProtoWrapper<TEvent>> observer) =>
                {
                    // Both the add and the remove use this one local function over the same
                    // closure, so the delegates compare equal and removeHandler detaches exactly
                    // what was attached.
                    void OnEvent(CoreBase core, ProtoWrapper<TEvent> eventParams) { observer.OnNext(eventParams); }

                    addHandler(OnEvent);
                    return Disposable.Create(() => removeHandler(OnEvent));
                }
            );
        }


        public static IObservable<ProtoWrapper<TEvent>> GetObservable2<TEvent>(
            Action<CoreEventDelegate<TEvent>> addHandler,
            Action<CoreEventDelegate<TEvent>> removeHandler)
                where TEvent : class, IMessage, new()
        {
            // Same result through FromEvent: the conversion wraps Rx's payload handler in a
            // CoreEventDelegate that ignores the core argument, and FromEvent shares one attached
            // handler among concurrent subscribers.
            return Observable.FromEvent<CoreEventDelegate<TEvent>, ProtoWrapper<TEvent>>(
                handler =>
                    (core, wrapper) => handler(wrapper),
                addHandler, removeHandler
            );
        }


        /// <summary>
        /// Variant for events whose non-generic delegate carries an Empty payload, as
        /// TresorRemovedEvent does.
        /// </summary>
        public static IObservable<ProtoWrapper<Empty>> GetObservable(
            Action<CoreEventDelegate> addHandler,
            Action<CoreEventDelegate> removeHandler)
        {
            return Observable.Create(
                (IObserver<ProtoWrapper<Empty>> observer) =>
                {
                    void OnEvent(CoreBase core, ProtoWrapper<Empty> eventParams) { observer.OnNext(eventParams); }

                    addHandler(OnEvent);
                    return Disposable.Create(() => removeHandler(OnEvent));
                }
            );
        }


        /// <summary>
        /// Uses the FromEvent-based builder, so all subscribers share one handler on
        /// SearchPathMatchesChangeEvent.
        /// </summary>
        public static IObservable<ProtoWrapper<SearchPathMatchesChange>> GetSearchPathMatchesChangeObservable(
            this CoreBase core) =>
            GetObservable2<SearchPathMatchesChange>(a => core.SearchPathMatchesChangeEvent += a,
                                                    a => core.SearchPathMatchesChangeEvent -= a);

        
        public static IObservable<ProtoWrapper<TresorState>> GetTresorStateChangeObservable(
            this CoreBase core) =>
            GetObservable<TresorState>(a => core.TresorStateEvent += a,
                                       a => core.TresorStateEvent -= a);
        
        /// <summary>
        /// Emits the same TresorState payload type as the state-change observable; only the core
        /// event it attaches to differs.
        /// </summary>
        public static IObservable<ProtoWrapper<TresorState>> GetTresorAddedEventObservable(
            this CoreBase core) =>
            GetObservable<TresorState>(a => core.TresorAddedEvent += a,
                                       a => core.TresorAddedEvent -= a);
        
        public static IObservable<ProtoWrapper<Empty>> GetTresorRemovedEventObservable(
            this CoreBase core) =>
            GetObservable(a => core.TresorRemovedEvent += a,
                          a => core.TresorRemovedEvent -= a);
    }
}
