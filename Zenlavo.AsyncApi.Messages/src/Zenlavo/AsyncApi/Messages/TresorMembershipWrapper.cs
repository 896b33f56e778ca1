/*
 * Defines four protobuf messages that form two pairs. A transfer message carries a 64-bit
 * userspace id and an optional nested StopSyncing message, and an acceptance message carries a
 * fingerprint string. Each has a result wrapper that holds a request as Query, plus optional Error
 * and Empty submessages. Every class reads and writes the protobuf wire format itself: WriteTo
 * emits only set fields in field-number order, CalculateSize must count exactly those bytes, and
 * MergeFrom(CodedInputStream) reads tags until the input ends. Unrecognised tags go to an
 * UnknownFieldSet, so they are written back out on re-encoding. Result types nest the request
 * types, so encoding and parsing recurse through the same methods.
 */
namespace Zenlavo.AsyncApi.Messages
{
    using System;
    using System.Diagnostics;
    using Google.Protobuf;
    using Google.Protobuf.Reflection;

    /// <summary>
    /// Holds fields 1 and 2. A zero id and a null StopSyncing both count as unset and are not
    /// encoded, so a receiver cannot tell an explicit zero from an absent id.
    /// </summary>
    public sealed class TransferTresorMembership : IMessage<TransferTresorMembership>, IMessage, IEquatable<TransferTresorMembership>, IDeepCloneable<TransferTresorMembership>
    {
        /// <summary>
        /// Static parser whose factory gives each parse a fresh empty instance to merge bytes into.
        /// </summary>
        private static readonly MessageParser<TransferTresorMembership> _parser = new MessageParser<TransferTresorMembership>(() => new TransferTresorMembership());
        /// <summary>
        /// Stays null until a field with an unrecognised tag is read or merged in. It is written
        /// after the known fields, so such data survives a parse and re-encode.
        /// </summary>
        private UnknownFieldSet _unknownFields;

        /// <summary>
        /// Field numbers must match the tags used below: tag = field number × 8 + wire type, so
        /// field 1 as a varint is 8, and field 2 as a length-delimited message is 18.
        /// </summary>
        public const int TargetUserspaceIdFieldNumber = 1;
        private ulong targetUserspaceId_;

        public const int StopSyncingFieldNumber = 2;
        private StopSyncing stopSyncing_;

        [DebuggerNonUserCode]
        public static MessageParser<TransferTresorMembership> Parser => _parser;

        /// <summary>
        /// Looks this type up by position in the descriptor list held by MessagesReflection; the
        /// index must agree with that list for reflection and JSON formatting to describe this
        /// message.
        /// </summary>
        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor => MessagesReflection.Descriptor.MessageTypes[173];

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor => Descriptor;

        [DebuggerNonUserCode]
        public TransferTresorMembership()
        {
        }

        /// <summary>
        /// Deep copy: the id is copied by value, a present StopSyncing is cloned and unknown fields
        /// are cloned, so changes to the copy do not reach the source.
        /// </summary>
        [DebuggerNonUserCode]
        public TransferTresorMembership(TransferTresorMembership other) : this()
        {
            targetUserspaceId_ = other.targetUserspaceId_;
            stopSyncing_ = other.stopSyncing_?.Clone();
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        public TransferTresorMembership Clone() => new TransferTresorMembership(this);

        [DebuggerNonUserCode]
        public ulong TargetUserspaceId
        {
            get { return targetUserspaceId_; }
            set { targetUserspaceId_ = value; }
        }

        /// <summary>
        /// The setter stores the given reference without copying it and accepts null, which marks
        /// the field absent; an instance assigned here stays shared with the caller.
        /// </summary>
        [DebuggerNonUserCode]
        public StopSyncing StopSyncing
        {
            get { return stopSyncing_; }
            set { stopSyncing_ = value; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other) => Equals(other as TransferTresorMembership);

        /// <summary>
        /// Compares every field, unknown fields included, so two messages with equal known values
        /// but different unrecognised data are unequal.
        /// </summary>
        [DebuggerNonUserCode]
        public bool Equals(TransferTresorMembership other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(other, this))
                return true;
            if (TargetUserspaceId != other.TargetUserspaceId)
                return false;
            if (!Equals(StopSyncing, other.StopSyncing))
                return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            // Starts at 1 and XORs in the hash of each set field; unset fields are skipped, so
            // zero and absent hash alike, as they compare alike in Equals.
            int hash = 1;
            if (TargetUserspaceId != 0UL)
                hash ^= TargetUserspaceId.GetHashCode();
            if (stopSyncing_ != null)
                hash ^= StopSyncing.GetHashCode();
            if (_unknownFields != null)
                hash ^= _unknownFields.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString() => JsonFormatter.ToDiagnosticString(this);

        /// <summary>
        /// Writes fields in ascending field-number order, each preceded by its tag, with unknown
        /// fields last.
        /// </summary>
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            if (TargetUserspaceId != 0UL)
            {
                // Tag 8 is field 1 with wire type 0; the id follows as a varint of one to ten
                // bytes depending on its size.
                output.WriteRawTag(8);
                output.WriteUInt64(TargetUserspaceId);
            }
            if (stopSyncing_ != null)
            {
                // Tag 18 is field 2, length-delimited: WriteMessage writes the nested message's
                // byte length, then its body.
                output.WriteRawTag(18);
                output.WriteMessage(StopSyncing);
            }
            _unknownFields?.WriteTo(output);
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            // Must add up exactly the bytes WriteTo emits. Each known field adds one tag byte,
            // which holds because fields below 16 have one-byte tags. For example, an id of 300 is
            // a two-byte varint, so the field costs 1 + 2 = 3 bytes.
            int size = 0;
            if (TargetUserspaceId != 0UL)
                size += 1 + CodedOutputStream.ComputeUInt64Size(TargetUserspaceId);
            if (stopSyncing_ != null)
                size += 1 + CodedOutputStream.ComputeMessageSize(StopSyncing);
            if (_unknownFields != null)
                size += _unknownFields.CalculateSize();
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(TransferTresorMembership other)
        {
            // A null other leaves this message unchanged. Otherwise only fields set in other are
            // applied: a nonzero id replaces this one, and a present StopSyncing is merged into
            // the existing one rather than replacing it.
            if (other == null)
                return;
            if (other.TargetUserspaceId != 0UL)
                TargetUserspaceId = other.TargetUserspaceId;
            if (other.stopSyncing_ != null)
            {
                // Creates an empty target first, so the merge writes into an instance this message
                // owns rather than into other's.
                if (stopSyncing_ == null)
                    StopSyncing = new StopSyncing();
                StopSyncing.MergeFrom(other.StopSyncing);
            }
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // ReadTag returns 0 at the end of input or of an enclosing length limit, which ends
            // the loop. A repeated id tag overwrites, so the last value wins.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        TargetUserspaceId = input.ReadUInt64();
                        break;
                    case 18:
                        // A second StopSyncing in the same input is merged into the instance read
                        // first.
                        if (stopSyncing_ == null)
                            StopSyncing = new StopSyncing();
                        // ReadMessage reads the length prefix and limits the inner read to that
                        // many bytes, so the nested loop stops at the submessage's end.
                        input.ReadMessage(StopSyncing);
                        break;
                    default:
                        // Any other tag, including a known field number with an unexpected wire
                        // type, is read and kept by UnknownFieldSet instead of failing.
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Wraps three optional submessages, fields 1 to 3. Nothing here keeps Error and Result
    /// exclusive, so both or neither may be set, and a reader must null-check each.
    /// </summary>
    public sealed class TransferTresorMembershipResult : IMessage<TransferTresorMembershipResult>, IMessage, IEquatable<TransferTresorMembershipResult>, IDeepCloneable<TransferTresorMembershipResult>
    {
        /// <summary>
        /// Static parser that builds an empty result for each parse.
        /// </summary>
        private static readonly MessageParser<TransferTresorMembershipResult> _parser = new MessageParser<TransferTresorMembershipResult>(() => new TransferTresorMembershipResult());
        private UnknownFieldSet _unknownFields;

        public const int QueryFieldNumber = 1;
        private TransferTresorMembership query_;

        public const int ErrorFieldNumber = 2;
        private Error error_;

        public const int ResultFieldNumber = 3;
        /// <summary>
        /// Presence is decided by null alone: WriteTo, CalculateSize and both MergeFrom methods
        /// test whether result_ is null.
        /// </summary>
        private Empty result_;

        [DebuggerNonUserCode]
        public static MessageParser<TransferTresorMembershipResult> Parser => _parser;

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor => MessagesReflection.Descriptor.MessageTypes[174];

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor => Descriptor;

        [DebuggerNonUserCode]
        public TransferTresorMembershipResult()
        {
        }

        [DebuggerNonUserCode]
        public TransferTresorMembershipResult(TransferTresorMembershipResult other) : this()
        {
            // Clones each present submessage so the copy shares no nested instance with the
            // source; absent ones stay null.
            query_ = other.query_?.Clone();
            error_ = other.error_?.Clone();
            result_ = other.result_?.Clone();
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        public TransferTresorMembershipResult Clone() => new TransferTresorMembershipResult(this);

        [DebuggerNonUserCode]
        public TransferTresorMembership Query
        {
            get { return query_; }
            set { query_ = value; }
        }

        [DebuggerNonUserCode]
        public Error Error
        {
            get { return error_; }
            set { error_ = value; }
        }

        [DebuggerNonUserCode]
        public Empty Result
        {
            get { return result_; }
            set { result_ = value; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other) => Equals(other as TransferTresorMembershipResult);

        [DebuggerNonUserCode]
        public bool Equals(TransferTresorMembershipResult other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(other, this))
                return true;
            // The two-argument Equals here is the static object.Equals: two nulls are equal, one
            // null is unequal, and otherwise the submessage's own Equals decides.
            if (!Equals(Query, other.Query))
                return false;
            if (!Equals(Error, other.Error))
                return false;
            if (!Equals(Result, other.Result))
                return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            // The hash only guides hashed collections; different messages may share one, and
            // Equals decides.
            int hash = 1;
            if (query_ != null)
                hash ^= Query.GetHashCode();
            if (error_ != null)
                hash ^= Error.GetHashCode();
            if (result_ != null)
                hash ^= Result.GetHashCode();
            if (_unknownFields != null)
                hash ^= _unknownFields.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString() => JsonFormatter.ToDiagnosticString(this);

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            if (query_ != null)
            {
                // Tags 10, 18 and 26 are fields 1, 2 and 3 with wire type 2. A present submessage
                // is written as tag, length and body even when its body is empty, so an empty
                // Result still costs two bytes.
                output.WriteRawTag(10);
                output.WriteMessage(Query);
            }
            if (error_ != null)
            {
                output.WriteRawTag(18);
                output.WriteMessage(Error);
            }
            if (result_ != null)
            {
                output.WriteRawTag(26);
                output.WriteMessage(Result);
            }
            _unknownFields?.WriteTo(output);
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            // Example: with only Query set and its id 300, the inner body is 3 bytes.
            // ComputeMessageSize adds a one-byte length to give 4, and the tag brings the total to
            // 5.
            int size = 0;
            if (query_ != null)
                size += 1 + CodedOutputStream.ComputeMessageSize(Query);
            if (error_ != null)
                size += 1 + CodedOutputStream.ComputeMessageSize(Error);
            if (result_ != null)
                size += 1 + CodedOutputStream.ComputeMessageSize(Result);
            if (_unknownFields != null)
                size += _unknownFields.CalculateSize();
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(TransferTresorMembershipResult other)
        {
            // Each submessage present in other is merged into this one's, creating it first if
            // absent, so fields set here but unset in other survive.
            if (other == null)
                return;
            if (other.query_ != null)
            {
                if (query_ == null)
                    Query = new TransferTresorMembership();
                Query.MergeFrom(other.Query);
            }
            if (other.error_ != null)
            {
                if (error_ == null)
                    Error = new Error();
                Error.MergeFrom(other.Error);
            }
            if (other.result_ != null)
            {
                if (result_ == null)
                    Result = new Empty();
                Result.MergeFrom(other.Result);
            }
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        // A submessage that appears twice in the input is merged into the instance
                        // from its first appearance rather than replaced.
                        if (query_ == null)
                            Query = new TransferTresorMembership();
                        input.ReadMessage(Query);
                        break;
                    case 18:
                        if (error_ == null)
                            Error = new Error();
                        input.ReadMessage(Error);
                        break;
                    case 26:
                        if (result_ == null)
                            Result = new Empty();
                        input.ReadMessage(Result);
                        break;
                    default:
                        // Unrecognised fields are kept here and appended again by WriteTo.
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Carries one string field; its empty value counts as unset and is never encoded.
    /// </summary>
    public sealed class AcceptInvitation : IMessage<AcceptInvitation>, IMessage, IEquatable<AcceptInvitation>, IDeepCloneable<AcceptInvitation>
    {
        private static readonly MessageParser<AcceptInvitation> _parser = new MessageParser<AcceptInvitation>(() => new AcceptInvitation());
        private UnknownFieldSet _unknownFields;

        public const int FingerprintFieldNumber = 1;
        /// <summary>
        /// Starts as the empty string rather than null, so the Length checks in GetHashCode,
        /// WriteTo, CalculateSize and MergeFrom never meet null.
        /// </summary>
        private string fingerprint_ = "";

        [DebuggerNonUserCode]
        public static MessageParser<AcceptInvitation> Parser => _parser;

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor => MessagesReflection.Descriptor.MessageTypes[175];

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor => Descriptor;

        [DebuggerNonUserCode]
        public AcceptInvitation()
        {
        }

        [DebuggerNonUserCode]
        public AcceptInvitation(AcceptInvitation other) : this()
        {
            // Strings are immutable, so sharing the reference acts like a copy.
            fingerprint_ = other.fingerprint_;
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        public AcceptInvitation Clone() => new AcceptInvitation(this);

        [DebuggerNonUserCode]
        public string Fingerprint
        {
            get { return fingerprint_; }
            // CheckNotNull throws on null, keeping fingerprint_ non-null for the Length checks
            // elsewhere.
            set { fingerprint_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other) => Equals(other as AcceptInvitation);

        [DebuggerNonUserCode]
        public bool Equals(AcceptInvitation other)
        {
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(other, this))
                return true;
            // String == compares ordinally, so case and every character matter.
            if (Fingerprint != other.Fingerprint)
                return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            if (Fingerprint.Length != 0)
                hash ^= Fingerprint.GetHashCode();
            if (_unknownFields != null)
                hash ^= _unknownFields.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString() => JsonFormatter.ToDiagnosticString(this);

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Tag 10 is field 1, length-delimited; WriteString writes the UTF-8 byte length, then
            // the bytes.
            if (Fingerprint.Length != 0)
            {
                output.WriteRawTag(10);
                output.WriteString(Fingerprint);
            }
            _unknownFields?.WriteTo(output);
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            // Counts UTF-8 bytes plus their length prefix, not characters: "abc" costs 1 + 1 + 3 =
            // 5 bytes, and each non-ASCII character takes more than one byte.
            if (Fingerprint.Length != 0)
                size += 1 + CodedOutputStream.ComputeStringSize(Fingerprint);
            if (_unknownFields != null)
                size += _unknownFields.CalculateSize();
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(AcceptInvitation other)
        {
            if (other == null)
                return;
            // An empty Fingerprint in other counts as unset and does not clear this one.
            if (other.Fingerprint.Length != 0)
                Fingerprint = other.Fingerprint;
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        // Unlike MergeFrom(other), an empty string encoded explicitly in the input
                        // does replace the current value.
                        Fingerprint = input.ReadString();
                        break;
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Same layout and tags as TransferTresorMembershipResult, except that field 1 decodes into an
    /// AcceptInvitation.
    /// </summary>
    public sealed class AcceptInvitationResult : IMessage<AcceptInvitationResult>, IMessage, IEquatable<AcceptInvitationResult>, IDeepCloneable<AcceptInvitationResult>
    {
        private static readonly MessageParser<AcceptInvitationResult> _parser = new MessageParser<AcceptInvitationResult>(() => new AcceptInvitationResult());
        private UnknownFieldSet _unknownFields;

        public const int QueryFieldNumber = 1;
        private AcceptInvitation query_;

        public const int ErrorFieldNumber = 2;
        private Error error_;

        public const int ResultFieldNumber = 3;
        private Empty result_;

        [DebuggerNonUserCode]
        public static MessageParser<AcceptInvitationResult> Parser => _parser;

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor => MessagesReflection.Descriptor.MessageTypes[176];

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor => Descriptor;

        [DebuggerNonUserCode]
        public AcceptInvitationResult()
        {
        }

        /// <summary>
        /// Clones each present submessage and the unknown fields, so the copy and source share no
        /// mutable state.
        /// </summary>
        [DebuggerNonUserCode]
        public AcceptInvitationResult(AcceptInvitationResult other) : this()
        {
            query_ = other.query_?.Clone();
            error_ = other.error_?.Clone();
            result_ = other.result_?.Clone();
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        public AcceptInvitationResult Clone() => new AcceptInvitationResult(this);

        [DebuggerNonUserCode]
        public AcceptInvitation Query
        {
            get { return query_; }
            set { query_ = value; }
        }

        [DebuggerNonUserCode]
        public Error Error
        {
            get { return error_; }
            set { error_ = value; }
        }

        [DebuggerNonUserCode]
        public Empty Result
        {
            get { return result_; }
            set { result_ = value; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other) => Equals(other as AcceptInvitationResult);

        [DebuggerNonUserCode]
        public bool Equals(AcceptInvitationResult other)
        {
            // Returns false for null and true for the same reference before comparing fields,
            // including unknown fields.
            if (ReferenceEquals(other, null))
                return false;
            if (ReferenceEquals(other, this))
                return true;
            if (!Equals(Query, other.Query))
                return false;
            if (!Equals(Error, other.Error))
                return false;
            if (!Equals(Result, other.Result))
                return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            // XORs the hashes of the set submessages and unknown fields into a starting value of
            // 1.
            int hash = 1;
            if (query_ != null)
                hash ^= Query.GetHashCode();
            if (error_ != null)
                hash ^= Error.GetHashCode();
            if (result_ != null)
                hash ^= Result.GetHashCode();
            if (_unknownFields != null)
                hash ^= _unknownFields.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString() => JsonFormatter.ToDiagnosticString(this);

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Writes Query, Error and Result in that order; MergeFrom accepts them in any order,
            // because it switches on each tag.
            if (query_ != null)
            {
                output.WriteRawTag(10);
                output.WriteMessage(Query);
            }
            if (error_ != null)
            {
                output.WriteRawTag(18);
                output.WriteMessage(Error);
            }
            if (result_ != null)
            {
                output.WriteRawTag(26);
                output.WriteMessage(Result);
            }
            _unknownFields?.WriteTo(output);
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            // Must stay in step with WriteTo, counting one tag byte plus the length-prefixed size
            // for each present submessage.
            int size = 0;
            if (query_ != null)
                size += 1 + CodedOutputStream.ComputeMessageSize(Query);
            if (error_ != null)
                size += 1 + CodedOutputStream.ComputeMessageSize(Error);
            if (result_ != null)
                size += 1 + CodedOutputStream.ComputeMessageSize(Result);
            if (_unknownFields != null)
                size += _unknownFields.CalculateSize();
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(AcceptInvitationResult other)
        {
            // Null other is ignored; present submessages are merged into existing ones, and
            // unknown fields are combined.
            if (other == null)
                return;
            if (other.query_ != null)
            {
                if (query_ == null)
                    Query = new AcceptInvitation();
                Query.MergeFrom(other.Query);
            }
            if (other.error_ != null)
            {
                if (error_ == null)
                    Error = new Error();
                Error.MergeFrom(other.Error);
            }
            if (other.result_ != null)
            {
                if (result_ == null)
                    Result = new Empty();
                Result.MergeFrom(other.Result);
            }
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // Reads until ReadTag returns 0, creating each submessage on first sight and merging
            // later occurrences into it.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 10:
                        if (query_ == null)
                            Query = new AcceptInvitation();
                        input.ReadMessage(Query);
                        break;
                    case 18:
                        if (error_ == null)
                            Error = new Error();
                        input.ReadMessage(Error);
                        break;
                    case 26:
                        if (result_ == null)
                            Result = new Empty();
                        input.ReadMessage(Result);
                        break;
                    default:
                        // Keeps any other field for re-encoding instead of rejecting the input.
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                        break;
                }
            }
        }
    }
}
