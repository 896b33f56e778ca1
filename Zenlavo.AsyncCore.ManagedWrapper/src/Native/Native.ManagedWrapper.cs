/*
 * Describes the native core boundary: a buffer is a raw pointer with a byte length, and a native
 * message pairs a topic buffer with a message buffer. The core creates and removes subscribers,
 * subscribes them to topics, sends and fetches messages, and is finally destroyed.
 */
using System;
using System.Threading;
using Google.Protobuf;
using Zenlavo.AsyncApi.Messages;

namespace Zenlavo.AsyncCore.ManagedWrapper.Native
{
  public enum InitResult
  {
    Success
  }

  internal interface INativeBuffer
  {
    IntPtr Buffer { get; }
    int Length { get; }
  }

  internal interface INativeMessage
  {
    INativeBuffer Topic { get; }
    INativeBuffer Message { get; }
  }

  internal interface INativeCore
  {
    bool Disposed { get; }
    Subscriber CreateSubscriber();
    void RemoveSubscriber(Subscriber subscriber);
    TopicId Subscribe(Subscriber subscriber, Topic topic = null);
    void Unsubscribe(Subscriber subscriber, TopicId topicId);
    /// <summary>
    /// The timeout defaults to Timeout.Infinite, which is -1 widened to long.
    /// </summary>
    MessageResult GetMessage(Subscriber subscriber, long timeoutInMsec = Timeout.Infinite);
    void SendMessage(Subscriber subscriber, Topic topic, IMessage message = null);
    void Destroy();
  }
}
