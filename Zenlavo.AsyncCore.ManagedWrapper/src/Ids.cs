using System;
using System.Threading;

namespace Zenlavo.AsyncCore.ManagedWrapper
{
    /// <summary>
    /// The userspace a request or event belongs to; 0 on the wire marks a global message. A default instance has no value; an instance made from a number has one, even if it is 0.
    /// Converts to and from the ulong carried by Topic and the messages.
    /// </summary>
    public readonly struct UserspaceId : IEquatable<UserspaceId>
    {
        private readonly ulong? _value;

        public UserspaceId(ulong value)
        {
            _value = value;
        }

        public bool HasValue => _value.HasValue;

        public ulong Value => _value ?? 0;

        public static implicit operator UserspaceId(ulong value) => new UserspaceId(value);

        public static implicit operator UserspaceId(ulong? value) => value.HasValue ? new UserspaceId(value.Value) : default;

        public static implicit operator ulong(UserspaceId id) => id.Value;

        public bool Equals(UserspaceId other) => _value == other._value;

        public override bool Equals(object obj) => obj is UserspaceId other && Equals(other);

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => Value.ToString();
    }

    /// <summary>
    /// Identifies a tresor in Topic.TresorId. A default instance has no value; an instance made from a number has one, even if it is 0.
    /// Converts to and from the ulong carried by Topic and the messages.
    /// </summary>
    public readonly struct TresorId : IEquatable<TresorId>
    {
        public static readonly TresorId Invalid = default;
        public static readonly TresorId Empty = default;

        private readonly ulong? _value;

        public TresorId(ulong value)
        {
            _value = value;
        }

        public bool HasValue => _value.HasValue;

        public ulong Value => _value ?? 0;

        public static implicit operator TresorId(ulong value) => new TresorId(value);

        public static implicit operator TresorId(ulong? value) => value.HasValue ? new TresorId(value.Value) : default;

        public static implicit operator ulong(TresorId id) => id.Value;

        /// <summary>
        /// Compares the values, as the ulong comparison did, so that a TresorId also compares with what converts to one (e.g. a ProtoWrapper).
        /// </summary>
        public static bool operator ==(TresorId left, TresorId right) => left.Value == right.Value;

        public static bool operator !=(TresorId left, TresorId right) => left.Value != right.Value;

        public bool Equals(TresorId other) => _value == other._value;

        public override bool Equals(object obj) => obj is TresorId other && Equals(other);

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => Value.ToString();
    }

    /// <summary>
    /// The general id slot of a Topic (a link, a transfer group, a domain...). A default instance has no value; an instance made from a number has one, even if it is 0.
    /// Converts to and from the ulong carried by Topic and the messages.
    /// </summary>
    public readonly struct Id : IEquatable<Id>
    {
        private readonly ulong? _value;

        public Id(ulong value)
        {
            _value = value;
        }

        public bool HasValue => _value.HasValue;

        public ulong Value => _value ?? 0;

        public static implicit operator Id(ulong value) => new Id(value);

        public static implicit operator Id(ulong? value) => value.HasValue ? new Id(value.Value) : default;

        public static implicit operator ulong(Id id) => id.Value;

        /// <summary>
        /// The id a GroupId message carries (e.g. the transfer group of an upload); no value for a null message.
        /// </summary>
        public static implicit operator Id(global::Zenlavo.AsyncApi.Messages.GroupId groupId) => groupId?.GroupId_;

        public bool Equals(Id other) => _value == other._value;

        public override bool Equals(object obj) => obj is Id other && Equals(other);

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => Value.ToString();
    }

    /// <summary>
    /// The second id slot of a Topic. A default instance has no value; an instance made from a number has one, even if it is 0.
    /// Converts to and from the ulong carried by Topic and the messages.
    /// </summary>
    public readonly struct Id2 : IEquatable<Id2>
    {
        private readonly ulong? _value;

        public Id2(ulong value)
        {
            _value = value;
        }

        public bool HasValue => _value.HasValue;

        public ulong Value => _value ?? 0;

        public static implicit operator Id2(ulong value) => new Id2(value);

        public static implicit operator Id2(ulong? value) => value.HasValue ? new Id2(value.Value) : default;

        public static implicit operator ulong(Id2 id) => id.Value;

        public bool Equals(Id2 other) => _value == other._value;

        public override bool Equals(object obj) => obj is Id2 other && Equals(other);

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => Value.ToString();
    }

    /// <summary>
    /// Pairs a request with its replies; Next() hands out a fresh non-zero id. A default instance has no value; an instance made from a number has one, even if it is 0.
    /// Converts to and from the ulong carried by Topic and the messages.
    /// </summary>
    public readonly struct QueryId : IEquatable<QueryId>
    {
        private static long _lastQueryId;

        /// <summary>
        /// Thread safe; the first id is 1, so 0 stays free for messages without a query.
        /// </summary>
        public static QueryId Next() => new QueryId((ulong)Interlocked.Increment(ref _lastQueryId));

        private readonly ulong? _value;

        public QueryId(ulong value)
        {
            _value = value;
        }

        public bool HasValue => _value.HasValue;

        public ulong Value => _value ?? 0;

        public static implicit operator QueryId(ulong value) => new QueryId(value);

        public static implicit operator QueryId(ulong? value) => value.HasValue ? new QueryId(value.Value) : default;

        public static implicit operator ulong(QueryId id) => id.Value;

        public bool Equals(QueryId other) => _value == other._value;

        public override bool Equals(object obj) => obj is QueryId other && Equals(other);

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => Value.ToString();
    }
}
