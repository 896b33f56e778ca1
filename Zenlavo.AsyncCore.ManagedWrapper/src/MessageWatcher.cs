using System;
using System.Threading.Tasks;
using Google.Protobuf;
using Zenlavo.AsyncCore.ManagedWrapper.Native;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    /// <summary>
    /// Listens on CoreBase.MessageReceivedEvent until the filter accepts a message, then completes
    /// Result with it and stops listening. Disposing before a match stops listening and cancels
    /// Result. A filter that throws fails Result with that exception.
    /// </summary>
    internal sealed class MessageWatcher<T> : IMessageWatcher<ProtoWrapper<T>> where T : class, IMessage, new()
    {
        private readonly Func<MessageResult, bool> _filter;
        private readonly TaskCompletionSource<ProtoWrapper<T>> _completionSource =
            new TaskCompletionSource<ProtoWrapper<T>>(TaskCreationOptions.RunContinuationsAsynchronously);

        public Task<ProtoWrapper<T>> Result => _completionSource.Task;

        public MessageWatcher(Func<MessageResult, bool> filter)
        {
            _filter = filter;
            CoreBase.MessageReceivedEvent += OnMessageReceived;
        }

        private void OnMessageReceived(MessageResult result)
        {
            try
            {
                if (_filter(result))
                {
                    CoreBase.MessageReceivedEvent -= OnMessageReceived;
                    _completionSource.TrySetResult(new ProtoWrapper<T>(result));
                }
            }
            catch (Exception ex)
            {
                CoreBase.MessageReceivedEvent -= OnMessageReceived;
                _completionSource.TrySetException(ex);
            }
        }

        public void Dispose()
        {
            CoreBase.MessageReceivedEvent -= OnMessageReceived;
            _completionSource.TrySetCanceled();
        }
    }
}
