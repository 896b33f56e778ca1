/*
 * Wraps the Zenlavo.dll C API. Init sends a serialized ZenlavoConfig. Subscribers exist as numeric
 * ids, and topics are subscribed per subscriber. Messages are pulled with GetMessage and sent with
 * SendMessage, and Destroy shuts the engine down. Protobuf arguments cross as NativeBuffer
 * pointer-and-length pairs, which are freed after each call. A received message arrives as a
 * native CoreNativeMessage; its bytes are copied into managed arrays and then FreeMessage releases
 * it. Failures are reported as NativeCoreException, except that GetMessage can combine two of them
 * in an AggregateException. A successful Init sets Current and Destroy clears it; the explicit
 * INativeCore members forward to the static methods.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Zenlavo.AsyncApi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper.Native
{
    /// <summary>
    /// Pointer-and-length view of one buffer inside a received message. Unlike NativeBuffer it owns
    /// nothing: the memory belongs to the native message that FreeMessage releases.
    /// </summary>
    internal struct CoreNativeBuffer
    {
        public IntPtr Buffer;
        public uint Length;
    }

    /// <summary>
    /// Laid out sequentially to match the native struct that zenlavo_get_message points to, with
    /// the topic buffer before the message buffer. Reordering these fields would swap or corrupt
    /// what PtrToStructure reads.
    /// </summary>
    internal struct CoreNativeMessage
    {
        public CoreNativeBuffer Topic;
        public CoreNativeBuffer Message;
    }

    /// <summary>
    /// All methods can throw <c>NativeCoreException</c>.
    /// The wrapper reaches the engine through <see cref="Current"/> (the <see cref="INativeCore"/>
    /// that Init creates); the static methods stay for callers that use them directly.
    /// </summary>
    internal sealed class NativeCore : INativeCore
    {
        /// <summary>
        /// Every DllImport below and the LoadLibrary path in Init use this name. This is why a
        /// library preloaded from the override folder is the one that later calls bind to.
        /// </summary>
        private const string ZENLAVO_CORE_DLL_NAME = "Zenlavo.dll";

        /// <summary>
        /// The engine after a successful Init, null before it and after Destroy.
        /// </summary>
        public static INativeCore Current { get; private set; }

        /// <summary>
        /// When set, Init loads Zenlavo.dll from this folder instead of the one next to the
        /// assemblies (on Windows, where a library loaded by path serves later DllImports by name).
        /// </summary>
        public static string AlternativeCoreDllLocation { get; set; }

        /// <summary>
        /// Set to true only by Destroy, on the instance held in Current at that moment.
        /// </summary>
        public bool Disposed { get; private set; }

        /// <summary>
        /// Only Init calls this, and only when Platform is Win32NT, so other systems never need to
        /// bind kernel32.dll.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string path);

        #region native functions

        /// <summary>
        /// This overload is picked over the public Init by its NativeBuffer parameter. The struct
        /// passes by value, giving the native side a pointer and a length.
        /// </summary>
        [DllImport(ZENLAVO_CORE_DLL_NAME, EntryPoint = "zenlavo_init", CallingConvention = CallingConvention.Cdecl)]
        private static extern InitResult Init(NativeBuffer config);

        /// <summary>
        /// Returns the new subscriber id. CreateSubscriber treats zero as failure.
        /// </summary>
        [DllImport(ZENLAVO_CORE_DLL_NAME, EntryPoint = "zenlavo_create_subscriber", CallingConvention = CallingConvention.Cdecl)]
        private static extern ulong CreateSubscriberInternal();

        [DllImport(ZENLAVO_CORE_DLL_NAME, EntryPoint = "zenlavo_remove_subscriber", CallingConvention = CallingConvention.Cdecl)]
        private static extern void RemoveSubscriber(ulong id);

        /// <summary>
        /// Returns an id for this subscription, which Unsubscribe takes back later. The public
        /// Subscribe treats zero as failure.
        /// </summary>
        [DllImport(ZENLAVO_CORE_DLL_NAME, EntryPoint = "zenlavo_subscribe", CallingConvention = CallingConvention.Cdecl)]
        private static extern ulong Subscribe(ulong id, NativeBuffer topic);

        [DllImport(ZENLAVO_CORE_DLL_NAME, EntryPoint = "zenlavo_unsubscribe", CallingConvention = CallingConvention.Cdecl)]
        private static extern void Unsubscribe(ulong id, ulong topicId);

        [DllImport(ZENLAVO_CORE_DLL_NAME, EntryPoint = "zenlavo_get_number_of_messages", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint GetMessageCount(ulong id);

        /// <summary>
        /// msec is how long to wait. The result is zero when no message is available; otherwise it
        /// must be passed to FreeMessage exactly once.
        /// </summary>
        [DllImport(ZENLAVO_CORE_DLL_NAME, EntryPoint = "zenlavo_get_message", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr GetMessage(ulong id, long msec);

        [DllImport(ZENLAVO_CORE_DLL_NAME, EntryPoint = "zenlavo_free_message", CallingConvention = CallingConvention.Cdecl)]
        private static extern void FreeMessage(IntPtr message);

        [DllImport(ZENLAVO_CORE_DLL_NAME, EntryPoint = "zenlavo_send_message", CallingConvention = CallingConvention.Cdecl)]
        private static extern void SendMessage(NativeBuffer topic, NativeBuffer message);

        [DllImport(ZENLAVO_CORE_DLL_NAME, EntryPoint = "zenlavo_destroy", CallingConvention = CallingConvention.Cdecl)]
        private static extern void DestroyInternal();

        #endregion

        /// <summary>
        /// The order matters: the optional LoadLibrary runs before the first call into Zenlavo.dll,
        /// so that call binds to the copy already loaded.
        /// </summary>
        public static void Init(ZenlavoConfig config)
        {
            try
            {
                // The load is tried only on Windows with a non-empty override; elsewhere the
                // override is ignored. LoadLibrary returns zero on failure. The parameterless
                // Win32Exception reads the last Win32 error, which is kept because SetLastError is
                // true.
                if (!string.IsNullOrEmpty(AlternativeCoreDllLocation) && Environment.OSVersion.Platform == PlatformID.Win32NT &&
                    LoadLibrary(Path.Combine(AlternativeCoreDllLocation, ZENLAVO_CORE_DLL_NAME)) == IntPtr.Zero)
                {
                    throw new NativeCoreException($"Cannot load {ZENLAVO_CORE_DLL_NAME} from {AlternativeCoreDllLocation}", new System.ComponentModel.Win32Exception());
                }
                // The serialized config is freed as soon as zenlavo_init returns, whether or not
                // the result was Success.
                using (var nativeBuffer = Helpers.ToNativeBuffer(config))
                {
                    var result = Init(nativeBuffer);
                    if (result != InitResult.Success)
                    {
                        throw new NativeCoreInitFailedException(result);
                    }
                }
                // Current is assigned only after Success, so a failed Init leaves its previous
                // value in place.
                Current = new NativeCore();
            }
            catch (NativeCoreException)
            {
                // Errors that are already specific, including NativeCoreInitFailedException, pass
                // through unwrapped. Only other exceptions get the generic message below.
                throw;
            }
            catch (Exception e)
            {
                throw new NativeCoreException("Unexpected exception during call zenlavo_init()", e);
            }
        }

        public static Subscriber CreateSubscriber()
        {
            try
            {
                var id = CreateSubscriberInternal();
                // A zero id is turned into an exception, so a Subscriber returned from here never
                // carries zero.
                if (id == 0)
                {
                    throw new NativeCoreException("zenlavo_create_subscriber() returned with zero.", null);
                }
                return new Subscriber(id);
            }
            catch (NativeCoreException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new NativeCoreException("Unexpected exception during call zenlavo_create_subscriber()", e);
            }
        }

        public static void RemoveSubscriber(Subscriber subscriber)
        {
            try
            {
                // This resolves to the extern overload because the argument is the raw ulong id.
                // Nothing in this try throws NativeCoreException itself, so a single catch wraps
                // everything.
                RemoveSubscriber(subscriber.Id);
            }
            catch (Exception e)
            {
                throw new NativeCoreException("Unexpected exception during call zenlavo_remove_subscriber()", e);
            }
        }

        public static TopicId Subscribe(Subscriber subscriber, Topic topic = null)
        {
            try
            {
                // topic defaults to null and is handed to Helpers.ToNativeBuffer unchanged. The
                // buffer stays allocated until the using block ends, which is after the native
                // call and the zero check.
                using (var nativeBuffer = Helpers.ToNativeBuffer(topic))
                {
                    var topicId = Subscribe(subscriber.Id, nativeBuffer);
                    if (topicId == 0)
                    {
                        throw new NativeCoreException("zenlavo_subscribe() returned with zero.", null);
                    }
                    return new TopicId(topicId);
                }
            }
            catch (NativeCoreException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new NativeCoreException("Unexpected exception during call zenlavo_subscribe()", e);
            }
        }

        public static void Unsubscribe(Subscriber subscriber, TopicId topicId)
        {
            try
            {
                Unsubscribe(subscriber.Id, topicId.Value);
            }
            catch (Exception e)
            {
                throw new NativeCoreException("Unexpected exception during call zenlavo_unsubscribe()", e);
            }
        }

        public static uint GetMessageCount(Subscriber subscriber)
        {
            try
            {
                return GetMessageCount(subscriber.Id);
            }
            catch (Exception e)
            {
                throw new NativeCoreException("Unexpected exception during call zenlavo_get_number_of_messages()", e);
            }
        }

        /// <returns>Could be null because zenlavo_get_message() returns with nullptr if there is no message available.</returns>
        public static MessageResult GetMessage(Subscriber subscriber, long timeoutInMsec = -1)
        {
            // Declared outside the try so that finally can release any pointer that was obtained,
            // even when the copy fails partway.
            var messagePtr = IntPtr.Zero;
            // Keeps the wrapped error so that, if FreeMessage also fails in finally, both errors
            // are reported and the first is not hidden.
            Exception getMessageException = null;

            try
            {
                messagePtr = GetMessage(subscriber.Id, timeoutInMsec);
                // finally still runs on this return, and it skips the free because the pointer is
                // zero.
                if (messagePtr == IntPtr.Zero) return null; // there is no message available.

                // Only the two-buffer header is marshalled here; both buffers still point into
                // native memory.
                var coreNativeMessage = (CoreNativeMessage)Marshal.PtrToStructure(messagePtr, typeof(CoreNativeMessage));

                // The bytes must be copied into managed arrays because finally releases the native
                // memory before the caller sees the result. For example, lengths 12 and 40 give
                // arrays of 12 and 40 bytes.
                var topicBuffer = new byte[coreNativeMessage.Topic.Length];
                var messageBuffer = new byte[coreNativeMessage.Message.Length];

                Marshal.Copy(coreNativeMessage.Topic.Buffer, topicBuffer, 0, (int) coreNativeMessage.Topic.Length);
                Marshal.Copy(coreNativeMessage.Message.Buffer, messageBuffer, 0, (int) coreNativeMessage.Message.Length);

                return new MessageResult(topicBuffer, messageBuffer);
            }
            catch (Exception exception)
            {
                var ex = new NativeCoreException("Unexpected exception during get a message via zenlavo_get_message()", exception);
                getMessageException = ex;
                throw ex;
            }
            finally
            {
                // Runs whether the try returned a result, returned null or threw, so a non-zero
                // pointer is freed once on every path.
                if (messagePtr != IntPtr.Zero)
                {
                    try
                    {
                        FreeMessage(messagePtr);
                    }
                    catch (Exception exception)
                    {
                        var ex = new NativeCoreException("Unexpected exception during call zenlavo_free_message()", exception);
                        if (getMessageException != null)
                        {
                            // When reading and freeing both fail, the caller gets an
                            // AggregateException holding both NativeCoreExceptions, not a single
                            // NativeCoreException.
                            throw new AggregateException(getMessageException, ex);
                        }
                        throw ex;
                    }
                }
            }
        }

        /// <param name="topic">Could be Topic.LocalTopic or else a valid Topic which is subscribed.</param>
        /// <param name="message">Could be null</param>
        public static void SendMessage(Topic topic, Google.Protobuf.IMessage message = null)
        {
            try
            {
                // The two buffers are freed in reverse order after the native call returns.
                // message may be null and is passed to Helpers.ToNativeBuffer as is.
                using (var topicBuffer = Helpers.ToNativeBuffer(topic))
                using (var messageBuffer = Helpers.ToNativeBuffer(message))
                {
                    SendMessage(topicBuffer, messageBuffer);
                }
            }
            catch (Exception e)
            {
                throw new NativeCoreException("Unexpected exception during send a message via zenlavo_send_message()", e);
            }
        }

        public static void Destroy()
        {
            try
            {
                // The engine is destroyed first. If that call throws, Current keeps its value and
                // Disposed stays false.
                DestroyInternal();
                // The type pattern also covers Current being null, as before Init or after an
                // earlier Destroy.
                if (Current is NativeCore current)
                {
                    current.Disposed = true;
                }
                Current = null;
            }
            catch (Exception e)
            {
                throw new NativeCoreException("Unexpected exception during call zenlavo_destroy()", e);
            }
        }

        /// <summary>
        /// Forwarding to the static methods gives interface callers the same zero checks and
        /// exception wrapping.
        /// </summary>
        Subscriber INativeCore.CreateSubscriber() => CreateSubscriber();

        void INativeCore.RemoveSubscriber(Subscriber subscriber) => RemoveSubscriber(subscriber);

        TopicId INativeCore.Subscribe(Subscriber subscriber, Topic topic) => Subscribe(subscriber, topic);

        void INativeCore.Unsubscribe(Subscriber subscriber, TopicId topicId) => Unsubscribe(subscriber, topicId);

        MessageResult INativeCore.GetMessage(Subscriber subscriber, long timeoutInMsec) => GetMessage(subscriber, timeoutInMsec);

        /// <summary>
        /// zenlavo_send_message has no subscriber argument; replies reach every subscriber.
        /// </summary>
        void INativeCore.SendMessage(Subscriber subscriber, Topic topic, Google.Protobuf.IMessage message) => SendMessage(topic, message);

        /// <summary>
        /// This clears the static Current even when called on an instance that is no longer
        /// Current.
        /// </summary>
        void INativeCore.Destroy() => Destroy();
    }
}
