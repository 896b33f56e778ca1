/*
 * Declares the shared contracts of the managed wrapper: read-only views of a topic type, of four
 * identifiers and of a protobuf message, plus a disposable watcher whose Result task completes
 * with a value. It also defines delegate shapes for per-core events, global events and received
 * native messages.
 */
using System;
using System.Threading.Tasks;
using Google.Protobuf;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
  public interface ITopicWrapper
  {
    Zenlavo.AsyncApi.Messages.Topic.Types.Type TopicType { get; }
  }

  public interface IIdWrapper
  {
    UserspaceId UserspaceId { get; }
    TresorId TresorId { get; }
    ManagedWrapper.Id Id { get; }
    ManagedWrapper.Id2 Id2 { get; }
  }

  /// <summary>
  /// The class, IMessage and new() constraints let generic code create an empty message with new
  /// T().
  /// </summary>
  public interface IProtoWrapper<T> where T : class, IMessage, new()
  {
    T Proto { get; }
  }

  public interface IMessageWatcher<T> : IDisposable
  {
    Task<T> Result { get; }
  }

  public delegate void CoreEventDelegate<T>(CoreBase core, ProtoWrapper<T> arg) where T : class, IMessage, new();
  public delegate void CoreEventDelegate(CoreBase core, ProtoWrapper<Zenlavo.AsyncApi.Messages.Empty> arg);
  public delegate void CoreGlobalEventDelegate<T>(T arg) where T : class, IMessage, new();
  public delegate void CoreGlobalEventDelegate();
  public delegate void CoreDelegate<T>(CoreBase core, T args) where T : EventArgs;
  public delegate void CoreGlobalDelegate(Core core);
  public delegate void CoreGlobalDelegate<T>(T args) where T : EventArgs;
  public delegate void MessageReceivedDelegate(Native.MessageResult message);
}
