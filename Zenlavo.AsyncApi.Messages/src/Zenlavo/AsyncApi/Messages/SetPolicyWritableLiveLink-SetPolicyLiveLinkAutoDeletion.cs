/*
 * Defines three protobuf message classes: two single-flag messages that each carry one boolean in
 * field 1, and a result message that nests the first flag message as its query alongside Error and
 * Empty submessages. Each class parses through its static Parser or MergeFrom(CodedInputStream).
 * It serializes through WriteTo, whose byte count CalculateSize must match. Tags it does not
 * recognise go into _unknownFields, so they survive a read-then-write round trip. Fields holding
 * their default value (false or null) are left off the wire and skipped when hashing and merging.
 * Equality compares field values and unknown fields rather than references.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SetPolicyWritableLiveLink : pb::IMessage<SetPolicyWritableLiveLink> {
    /// <summary>
    /// The shared parser creates each instance through the parameterless constructor and then fills
    /// it from the input with MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<SetPolicyWritableLiveLink> _parser = new pb::MessageParser<SetPolicyWritableLiveLink>(() => new SetPolicyWritableLiveLink());
    /// <summary>
    /// Holds fields read from the wire whose tags this class does not handle; it stays null until
    /// the first such field arrives and is written back after the known field.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<SetPolicyWritableLiveLink> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is found by its position in the reflection class's MessageTypes list, so
      // this index must stay in step with the order of messages in that descriptor.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[503]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetPolicyWritableLiveLink() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetPolicyWritableLiveLink(SetPolicyWritableLiveLink other) : this() {
      isWritableLiveLinkCreationEnabled_ = other.isWritableLiveLinkCreationEnabled_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetPolicyWritableLiveLink Clone() {
      return new SetPolicyWritableLiveLink(this);
    }

    /// <summary>Field number for the "isWritableLiveLinkCreationEnabled" field.</summary>
    public const int IsWritableLiveLinkCreationEnabledFieldNumber = 1;
    /// <summary>
    /// Backing field for field number 1. False serves both as the default and as "not present", so
    /// a message explicitly set to false cannot be told apart from one where the field was never
    /// set.
    /// </summary>
    private bool isWritableLiveLinkCreationEnabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsWritableLiveLinkCreationEnabled {
      get { return isWritableLiveLinkCreationEnabled_; }
      set {
        isWritableLiveLinkCreationEnabled_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as SetPolicyWritableLiveLink);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(SetPolicyWritableLiveLink other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The flag is compared first; two messages with equal flags but different unknown fields
      // still compare unequal.
      if (IsWritableLiveLinkCreationEnabled != other.IsWritableLiveLinkCreationEnabled) return false;
      // This two-argument call resolves to the static object.Equals, so two null unknown-field
      // sets count as equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each non-default part. A false flag adds nothing, so an untouched
      // instance hashes to 1, consistent with Equals treating it like any other all-default
      // message.
      int hash = 1;
      if (IsWritableLiveLinkCreationEnabled != false) hash ^= IsWritableLiveLinkCreationEnabled.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // A false flag writes nothing, so an all-default message with no unknown fields serializes
      // to zero bytes.
      if (IsWritableLiveLinkCreationEnabled != false) {
        // Tag 8 is (field 1 << 3) | wire type 0 (varint) and fits in one byte.
        output.WriteRawTag(8);
        output.WriteBool(IsWritableLiveLinkCreationEnabled);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (IsWritableLiveLinkCreationEnabled != false) {
        // One byte for tag 8 plus one byte for the bool varint gives 2, matching exactly what
        // WriteTo emits.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(SetPolicyWritableLiveLink other) {
      if (other == null) {
        return;
      }
      // Only a true flag is copied, so a merge can never clear this flag: if this is true and
      // other is false, the result stays true.
      if (other.IsWritableLiveLinkCreationEnabled != false) {
        IsWritableLiveLinkCreationEnabled = other.IsWritableLiveLinkCreationEnabled;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. If tag 8 appears more than
      // once, each read overwrites the last, so the final value wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag other than 8 is kept rather than dropped, including field 1 sent with a
            // different wire type.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            IsWritableLiveLinkCreationEnabled = input.ReadBool();
            break;
          }
        }
      }
    }

    #region Nested types

    #endregion
    
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SetPolicyWritableLiveLinkResult : pb::IMessage<SetPolicyWritableLiveLinkResult> {
    private static readonly pb::MessageParser<SetPolicyWritableLiveLinkResult> _parser = new pb::MessageParser<SetPolicyWritableLiveLinkResult>(() => new SetPolicyWritableLiveLinkResult());
    private pb::UnknownFieldSet _unknownFields;
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<SetPolicyWritableLiveLinkResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[504]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetPolicyWritableLiveLinkResult() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetPolicyWritableLiveLinkResult(SetPolicyWritableLiveLinkResult other) : this() {
      // Submessages are cloned rather than shared, so the copy can be changed without affecting
      // the original; a null submessage stays null.
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetPolicyWritableLiveLinkResult Clone() {
      return new SetPolicyWritableLiveLinkResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Field 1 holds a nested SetPolicyWritableLiveLink; null means absent, and an absent field is
    /// neither written nor counted in the size.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.SetPolicyWritableLiveLink query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.SetPolicyWritableLiveLink Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    /// <summary>
    /// Field 2; nothing in this class prevents Error and Result from both being set, or from both
    /// being null.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 3;
    private global::Zenlavo.AsyncApi.Messages.Empty result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Empty Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as SetPolicyWritableLiveLinkResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(SetPolicyWritableLiveLinkResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null against a non-null as unequal; only
      // when both are set does it call the submessage's own Equals.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Each non-null submessage XORs in its own hash, so the result depends on the nested field
      // values as well as on which fields are present.
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (query_ != null) {
        // Tags 10, 18 and 26 encode fields 1, 2 and 3 with wire type 2 (length-delimited);
        // WriteMessage writes the submessage's length prefix followed by its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(Query);
      }
      if (error_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Error);
      }
      if (result_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(Result);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // Each present submessage costs one tag byte plus ComputeMessageSize, which covers the
        // length prefix and the nested message's own CalculateSize.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Query);
      }
      if (error_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
      }
      if (result_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Result);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(SetPolicyWritableLiveLinkResult other) {
      if (other == null) {
        return;
      }
      if (other.query_ != null) {
        // If Query is missing here, a fresh empty instance is created and then merged into, rather
        // than taking other.Query itself. The two messages therefore never share the nested
        // object, and when both are present the nested values are combined field by field.
        if (query_ == null) {
          Query = new global::Zenlavo.AsyncApi.Messages.SetPolicyWritableLiveLink();
        }
        Query.MergeFrom(other.Query);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          Error = new global::Zenlavo.AsyncApi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.result_ != null) {
        if (result_ == null) {
          Result = new global::Zenlavo.AsyncApi.Messages.Empty();
        }
        Result.MergeFrom(other.Result);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // A repeated field-1 entry in the stream merges into the Query already read instead of
          // replacing it, so later occurrences only add or overwrite the fields they carry.
          case 10: {
            if (query_ == null) {
              Query = new global::Zenlavo.AsyncApi.Messages.SetPolicyWritableLiveLink();
            }
            input.ReadMessage(Query);
            break;
          }
          case 18: {
            // The same create-then-merge pattern applies to Error and Result, so their nested
            // unknown fields are kept as well.
            if (error_ == null) {
              Error = new global::Zenlavo.AsyncApi.Messages.Error();
            }
            input.ReadMessage(Error);
            break;
          }
          case 26: {
            if (result_ == null) {
              Result = new global::Zenlavo.AsyncApi.Messages.Empty();
            }
            input.ReadMessage(Result);
            break;
          }
        }
      }
    }

    #region Nested types

    #endregion
    
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class SetPolicyLiveLinkAutoDeletion : pb::IMessage<SetPolicyLiveLinkAutoDeletion> {
    /// <summary>
    /// Same shape as SetPolicyWritableLiveLink: a single bool in field 1, with its own shared
    /// parser and unknown-field store.
    /// </summary>
    private static readonly pb::MessageParser<SetPolicyLiveLinkAutoDeletion> _parser = new pb::MessageParser<SetPolicyLiveLinkAutoDeletion>(() => new SetPolicyLiveLinkAutoDeletion());
    private pb::UnknownFieldSet _unknownFields;
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<SetPolicyLiveLinkAutoDeletion> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Position 505 in the reflection descriptor's MessageTypes list; like the other two indices,
      // it must match the order of message definitions in that descriptor.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[505]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetPolicyLiveLinkAutoDeletion() {
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetPolicyLiveLinkAutoDeletion(SetPolicyLiveLinkAutoDeletion other) : this() {
      // The flag is copied by value and the unknown fields are cloned, so Clone yields an
      // independent message.
      isLiveLinkAutoDeletionEnabled_ = other.isLiveLinkAutoDeletionEnabled_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public SetPolicyLiveLinkAutoDeletion Clone() {
      return new SetPolicyLiveLinkAutoDeletion(this);
    }

    /// <summary>Field number for the "isLiveLinkAutoDeletionEnabled" field.</summary>
    public const int IsLiveLinkAutoDeletionEnabledFieldNumber = 1;
    /// <summary>
    /// False doubles as the absent value, so the wire cannot express an explicit false for this
    /// flag.
    /// </summary>
    private bool isLiveLinkAutoDeletionEnabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsLiveLinkAutoDeletionEnabled {
      get { return isLiveLinkAutoDeletionEnabled_; }
      set {
        isLiveLinkAutoDeletionEnabled_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as SetPolicyLiveLinkAutoDeletion);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(SetPolicyLiveLinkAutoDeletion other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (IsLiveLinkAutoDeletionEnabled != other.IsLiveLinkAutoDeletionEnabled) return false;
      // Messages with the same flag but different unknown fields are unequal; two null
      // unknown-field sets compare equal through the static object.Equals.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // A false flag leaves the hash at 1 plus any unknown-field contribution, the same as a
      // freshly constructed instance.
      if (IsLiveLinkAutoDeletionEnabled != false) hash ^= IsLiveLinkAutoDeletionEnabled.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Nothing is emitted for false; for true, tag 8 (field 1, varint) is followed by the
      // single-byte bool.
      if (IsLiveLinkAutoDeletionEnabled != false) {
        output.WriteRawTag(8);
        output.WriteBool(IsLiveLinkAutoDeletionEnabled);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (IsLiveLinkAutoDeletionEnabled != false) {
        // Two bytes, one for the tag and one for the value, only when the flag is true, mirroring
        // WriteTo.
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(SetPolicyLiveLinkAutoDeletion other) {
      if (other == null) {
        return;
      }
      // Merging copies only true, so a merge can switch the flag on but never off.
      if (other.IsLiveLinkAutoDeletionEnabled != false) {
        IsLiveLinkAutoDeletionEnabled = other.IsLiveLinkAutoDeletionEnabled;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0 at the end of input; the last occurrence of tag 8 wins, and
      // every other tag is kept in _unknownFields.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            IsLiveLinkAutoDeletionEnabled = input.ReadBool();
            break;
          }
        }
      }
    }

    #region Nested types

    #endregion
    
  }

}

#endregion Designer generated code
