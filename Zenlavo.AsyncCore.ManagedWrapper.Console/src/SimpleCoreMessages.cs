using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Zenlavo.AsyncCore.ManagedWrapper.Native;

namespace Zenlavo.AsyncCore.ManagedWrapper.Console
{
    /// <summary>
    /// Enumerates the core's messages as they arrive. The default constructor never ends and
    /// accepts every message.
    /// </summary>
    internal class SimpleCoreMessages : ICoreMessageEnumerable
    {
        protected IEnumerator<MessageResult> Enumerator { get; }

        public SimpleCoreMessages() : this(_ => false, _ => true)
        {
        }

        protected SimpleCoreMessages(EndOfMessagesDelegate eomPredicate, MessagePredicateDelegate messagePredicate)
        {
            Enumerator = new CoreMessagesEnumerator(eomPredicate, messagePredicate);
        }

        public IEnumerator<MessageResult> GetEnumerator()
        {
            // Always the same live enumerator, so the sequence can be enumerated only once.
            return Enumerator;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
            Enumerator?.Dispose();
        }

        internal delegate bool EndOfMessagesDelegate(MessageResult message);

        internal delegate bool MessagePredicateDelegate(MessageResult message);

        /// <summary>
        /// Bridges the push-based MessageReceivedEvent to a blocking pull enumerator.
        /// </summary>
        internal class CoreMessagesEnumerator : IEnumerator<MessageResult>
        {
            public MessageResult Current { get; private set; }

            object IEnumerator.Current => Current;
            private ConcurrentQueue<MessageResult> Messages { get; } = new ConcurrentQueue<MessageResult>();
            private bool EOM { get; set; }
            /// <summary>
            /// A binary signal with a maximum of 1: many enqueues can collapse into one release, so
            /// MoveNext loops on the queue count, not on the signal count.
            /// </summary>
            private SemaphoreSlim Sync { get; set; } = new SemaphoreSlim(0, 1);
            private EndOfMessagesDelegate IsEom { get; }
            private MessagePredicateDelegate MessagePredicate { get; }

            public CoreMessagesEnumerator(EndOfMessagesDelegate eomPredicate, MessagePredicateDelegate messagePredicate)
            {
                IsEom = eomPredicate;
                MessagePredicate = messagePredicate;
                CoreBase.MessageReceivedEvent += Core_MessageReceivedEvent;
            }

            private void Core_MessageReceivedEvent(MessageResult message)
            {
                bool isEom = IsEom(message);
                if (isEom)
                {
                    CoreBase.MessageReceivedEvent -= Core_MessageReceivedEvent;
                }
                // The end message is queued even if the filter rejects it, so the caller always
                // sees the terminating reply; EOM is set only after it is queued, so MoveNext
                // cannot see the end before the reply.
                if (isEom || EOM || MessagePredicate(message))
                {
                    Messages.Enqueue(message);
                    EOM |= isEom;
                    Release();
                }
            }

            private void Release()
            {
                // The fence puts the caller's write (the queued message, or EOM in Dispose) before
                // the count read. Else a MoveNext that is just taking a leftover signal can miss
                // both the write and this release, and wait for good.
                Thread.MemoryBarrier();
                try
                {
                    // The check and the release can race with another release, so
                    // SemaphoreFullException is swallowed. A disposed or null Sync is also ignored
                    // after Dispose.
                    if (Sync?.CurrentCount == 0)
                    {
                        Sync?.Release();
                    }
                }
                catch (SemaphoreFullException) { }
                catch (ObjectDisposedException) { }
                catch (ArgumentNullException) { }
            }

            public bool MoveNext()
            {
                if (EOM && Messages.Count == 0)
                {
                    return false;
                }

                // This wait returns with an empty queue only on end of messages or disposal.
                // Without the EOM check below, the loop would block forever.
                while (Messages.Count == 0)
                {
                    try
                    {
                        Sync?.Wait();
                    }
                    catch (ObjectDisposedException) { }
                    catch (ArgumentNullException) { }

                    // Pairs with the fence in Release: the count just taken is written before
                    // EOM and the queue are read.
                    Thread.MemoryBarrier();
                    if (EOM && Messages.Count == 0)
                    {
                        return false;
                    }
                }

                if (Messages.TryDequeue(out MessageResult item))
                    Current = item;
                else
                    return MoveNext();

                return true;
            }

            public void Reset()
            {
                throw new NotSupportedException();
            }

            public void Dispose()
            {
                // EOM first, then Release wakes a blocked MoveNext, which then sees EOM and
                // returns false. Sync is nulled, so later calls skip it.
                using (Sync)
                {
                    EOM = true;
                    Release();
                    Sync = null;
                    CoreBase.MessageReceivedEvent -= Core_MessageReceivedEvent;
                }
            }
        }
    }
}
