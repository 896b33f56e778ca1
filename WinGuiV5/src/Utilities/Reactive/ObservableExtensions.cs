/*
 * Rx helpers for pairing each value with the one before it and for combining two streams as
 * tuples. ScanPrevious and ScanHistory carry a running pair through Scan. FilterWithOther gates
 * one stream by the latest value of another through the tuple-returning CombineLatest, and
 * SelectFirst and SelectSecond unpack such tuples.
 */
using System;
using System.Reactive.Linq;
using WinGuiV5.Utilities.CSharpExtensions;

namespace WinGuiV5.Utilities.Reactive
{
    
    public class PreviousStateHolder<T> where T : class, new()
    {
        /// <summary>
        /// Null arguments are replaced with new T(), so neither state is ever null; ScanPrevious
        /// relies on this for its seed.
        /// </summary>
        public PreviousStateHolder(T previousState = default, T currentState = default)
        {
            PreviousState = previousState ?? new T();
            CurrentState = currentState ?? new T();
        }
        
        public T CurrentState { get; }
        public T PreviousState { get; }

        /// <summary>
        /// Shifts the pair forward: after states A then B, New(C) gives previous B and current C.
        /// </summary>
        public PreviousStateHolder<T> New(T newState) => new PreviousStateHolder<T>(CurrentState, newState);

        public void Deconstruct(out T p1, out T p2)
        {
            p1 = PreviousState;
            p2 = CurrentState;
        }
    }

    public static class ObservableExtensions
    {
        /// <summary>
        /// The first value S yields previous = new TSource() and current = S.
        /// </summary>
        public static IObservable<PreviousStateHolder<TSource>> ScanPrevious<TSource>(this IObservable<TSource> source) where TSource : class, new() =>
            source.Scan(new PreviousStateHolder<TSource>(default, default), (holder, state) => holder.New(state));

        /// <summary>
        /// Unlike ScanPrevious, the seed holds nulls, so the first tuple is (null, first value).
        /// </summary>
        public static IObservable<Tuple<TSource, TSource>> ScanHistory<TSource>(this IObservable<TSource> source) where TSource : class =>
            source.Scan(Tuple.Create(default(TSource), default(TSource)), (holder, state) => Tuple.Create(holder.Item2, state));


        public static IObservable<Tuple<TSource1, TSource2>> CombineLatest<TSource1, TSource2>(
            this IObservable<TSource1> first,
            IObservable<TSource2> second) =>
                first.CombineLatest(second, (source1, source2) => ObjectExtensions.To(source1, source2));


        public static IObservable<TSource1> SelectFirst<TSource1, TSource2>(this IObservable<Tuple<TSource1, TSource2>> @this) => @this.Select(tuple => tuple.Item1);
        public static IObservable<TSource2> SelectSecond<TSource1, TSource2>(this IObservable<Tuple<TSource1, TSource2>> @this) => @this.Select(tuple => tuple.Item2);


        /// <summary>
        /// Emits nothing until the second stream has produced a value, and re-emits the latest
        /// first value whenever either stream changes and the predicate holds.
        /// </summary>
        public static IObservable<T1> FilterWithOther<T1, T2>(
            this IObservable<T1> observable1,
            IObservable<T2> observable2,
            Func<T1, T2, bool> predicate) =>
                observable1.CombineLatest(observable2).Where(tuple => predicate(tuple.Item1, tuple.Item2)).Select(tuple => tuple.Item1);
    }
}
