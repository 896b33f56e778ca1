/*
 * Defines four Protocol Buffers message classes that form two request/result pairs: a request
 * holding two strings (fingerprint and rel_path), a request holding one permission enum, and a
 * result wrapper for each request. Each result holds three independent, nullable sub-messages: the
 * request message, an Error and an Empty. Every class builds its bytes with CalculateSize and
 * WriteTo, and fills itself from bytes through MergeFrom(CodedInputStream), which the static
 * Parser calls on a new instance. Copy constructors and Clone produce deep copies, and
 * _unknownFields carries any unrecognized wire data through parsing and back out on serialization.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages

namespace Zenlavo.AsyncApi.Messages {
  /// <summary>
  /// A request with two string fields, fingerprint (field 1) and rel_path (field 2); the empty
  /// string is the unset state for both.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class RemoveTresorMemberByFingerprint : pb::IMessage<RemoveTresorMemberByFingerprint> {
    /// <summary>
    /// Shared parser whose factory makes a blank instance for each parse; ParseFrom then fills it
    /// through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<RemoveTresorMemberByFingerprint> _parser = new pb::MessageParser<RemoveTresorMemberByFingerprint>(() => new RemoveTresorMemberByFingerprint());
    /// <summary>
    /// Stays null until an unrecognized tag is read or merged in; once set, it is compared, hashed,
    /// sized and written after the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<RemoveTresorMemberByFingerprint> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this type by its position in the shared messages descriptor, so the index must
      // match where this message sits in that list.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[282]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RemoveTresorMemberByFingerprint() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RemoveTresorMemberByFingerprint(RemoveTresorMemberByFingerprint other) : this() {
      // Strings are immutable, so copying the references gives the new instance values that cannot
      // change under it.
      fingerprint_ = other.fingerprint_;
      relPath_ = other.relPath_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RemoveTresorMemberByFingerprint Clone() {
      return new RemoveTresorMemberByFingerprint(this);
    }

    /// <summary>Field number for the "fingerprint" field.</summary>
    public const int FingerprintFieldNumber = 1;
    private string fingerprint_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Fingerprint {
      get { return fingerprint_; }
      set {
        // Null is refused with an ArgumentNullException; to clear the field, assign the empty
        // string.
        fingerprint_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "rel_path" field.</summary>
    public const int RelPathFieldNumber = 2;
    private string relPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string RelPath {
      get { return relPath_; }
      set {
        relPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as RemoveTresorMemberByFingerprint);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(RemoveTresorMemberByFingerprint other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != is an ordinal value comparison, so two instances with equal text compare equal
      // even when they hold different string objects.
      if (Fingerprint != other.Fingerprint) return false;
      if (RelPath != other.RelPath) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Fields at their empty default add nothing, so an instance with nothing set and no unknown
      // fields hashes to 1.
      if (Fingerprint.Length != 0) hash ^= Fingerprint.GetHashCode();
      if (RelPath.Length != 0) hash ^= RelPath.GetHashCode();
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
      // Tag 10 is field 1 with the length-delimited wire type ((1 << 3) | 2). Empty strings are
      // skipped, so an empty value and an unset field produce identical bytes.
      if (Fingerprint.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Fingerprint);
      }
      if (RelPath.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(RelPath);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Fingerprint.Length != 0) {
        // Worked size: Fingerprint "abc" costs 1 tag byte plus ComputeStringSize, which is 1
        // length byte plus 3 UTF-8 bytes, giving 5 bytes in total.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Fingerprint);
      }
      if (RelPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RelPath);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(RemoveTresorMemberByFingerprint other) {
      if (other == null) {
        return;
      }
      // Only non-empty values overwrite, so merging can never reset a field here to the empty
      // string.
      if (other.Fingerprint.Length != 0) {
        Fingerprint = other.Fingerprint;
      }
      if (other.RelPath.Length != 0) {
        RelPath = other.RelPath;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; a message with no fields
      // therefore parses to all defaults.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not handled below is stored in the unknown set. This includes a known field
            // number that arrives with a different wire type.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // If the field appears more than once, each read replaces the last, so the final
            // occurrence wins.
            Fingerprint = input.ReadString();
            break;
          }
          case 18: {
            RelPath = input.ReadString();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A result wrapper with three message fields: the original request (1), an Error (2) and an
  /// Empty result (3). They do not form a oneof, so the code allows any mix of them to be set,
  /// including none or all.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class RemoveTresorMemberByFingerprintResult : pb::IMessage<RemoveTresorMemberByFingerprintResult> {
    private static readonly pb::MessageParser<RemoveTresorMemberByFingerprintResult> _parser = new pb::MessageParser<RemoveTresorMemberByFingerprintResult>(() => new RemoveTresorMemberByFingerprintResult());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<RemoveTresorMemberByFingerprintResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[283]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RemoveTresorMemberByFingerprintResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RemoveTresorMemberByFingerprintResult(RemoveTresorMemberByFingerprintResult other) : this() {
      // Each present sub-message is cloned, so the copy never shares nested objects with the
      // source; null stays null.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RemoveTresorMemberByFingerprintResult Clone() {
      return new RemoveTresorMemberByFingerprintResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    private global::Zenlavo.AsyncApi.Messages.RemoveTresorMemberByFingerprint query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.RemoveTresorMemberByFingerprint Query {
      get { return query_; }
      set {
        // Message setters do no null check, so null is accepted and means the field is absent;
        // WriteTo and CalculateSize skip it.
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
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
      return Equals(other as RemoveTresorMemberByFingerprintResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(RemoveTresorMemberByFingerprintResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal, and otherwise calls the sub-message Equals, so
      // this is a deep value comparison.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // A present but empty sub-message still changes the hash, so an empty sub-message is not the
      // same as an absent one here.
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
      // Tags 10, 18 and 26 are fields 1, 2 and 3 with the length-delimited wire type. Unlike a
      // string, a present empty sub-message is still written, as a tag and a zero length.
      if (query_ != null) {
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
        // ComputeMessageSize includes the varint length prefix. For example, an empty Result costs
        // 1 tag byte plus 1 length byte, which is 2 bytes.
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
    public void MergeFrom(RemoveTresorMemberByFingerprintResult other) {
      if (other == null) {
        return;
      }
      // An existing sub-message is merged into field by field rather than replaced, so fields set
      // only on this side survive.
      if (other.query_ != null) {
        if (query_ == null) {
          Query = new global::Zenlavo.AsyncApi.Messages.RemoveTresorMemberByFingerprint();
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
          case 10: {
            // A fresh sub-message is created only when absent. ReadMessage then merges into it, so
            // repeated occurrences of field 1 combine instead of overwriting.
            if (query_ == null) {
              Query = new global::Zenlavo.AsyncApi.Messages.RemoveTresorMemberByFingerprint();
            }
            input.ReadMessage(Query);
            break;
          }
          case 18: {
            // Error follows the same create-then-merge pattern as Query, so split Error data
            // across the input ends up in one object.
            if (error_ == null) {
              Error = new global::Zenlavo.AsyncApi.Messages.Error();
            }
            input.ReadMessage(Error);
            break;
          }
          case 26: {
            // Empty has no known fields in this code, but a present Result is still kept, because
            // only its presence is recorded.
            if (result_ == null) {
              Result = new global::Zenlavo.AsyncApi.Messages.Empty();
            }
            input.ReadMessage(Result);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A request carrying a single enum field, permission (field 1), whose unset value is
  /// Permission.Inactive.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ChangeTresorMemberPermission : pb::IMessage<ChangeTresorMemberPermission> {
    private static readonly pb::MessageParser<ChangeTresorMemberPermission> _parser = new pb::MessageParser<ChangeTresorMemberPermission>(() => new ChangeTresorMemberPermission());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ChangeTresorMemberPermission> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[284]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ChangeTresorMemberPermission() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ChangeTresorMemberPermission(ChangeTresorMemberPermission other) : this() {
      // The enum is a value type, so assigning it copies it outright.
      permission_ = other.permission_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ChangeTresorMemberPermission Clone() {
      return new ChangeTresorMemberPermission(this);
    }

    /// <summary>Field number for the "permission" field.</summary>
    public const int PermissionFieldNumber = 1;
    /// <summary>
    /// Inactive is the starting value and is treated as unset by hashing, writing, sizing and
    /// merging.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission permission_ = global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission.Inactive;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission Permission {
      get { return permission_; }
      set {
        permission_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as ChangeTresorMemberPermission);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ChangeTresorMemberPermission other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Permission != other.Permission) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Only a non-Inactive permission adds to the hash, so a default instance with no unknown
      // fields hashes to 1.
      if (Permission != global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission.Inactive) hash ^= Permission.GetHashCode();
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
      if (Permission != global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission.Inactive) {
        // Tag 8 is field 1 with the varint wire type ((1 << 3) | 0). Inactive is not written, so a
        // reader that sees no field falls back to its own default.
        output.WriteRawTag(8);
        output.WriteEnum((int) Permission);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Permission != global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission.Inactive) {
        // ComputeEnumSize gives the varint length of the enum's integer value, and 1 is added for
        // the tag byte.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Permission);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(ChangeTresorMemberPermission other) {
      if (other == null) {
        return;
      }
      // A source still at Inactive leaves this instance unchanged, so merging cannot set the
      // permission back to Inactive.
      if (other.Permission != global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission.Inactive) {
        Permission = other.Permission;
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
          case 8: {
            // The cast accepts any integer, so a number with no named member is kept as that raw
            // value rather than being rejected.
            Permission = (global::Zenlavo.AsyncApi.Messages.TresorMemberState.Types.Permission) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// A result wrapper for ChangeTresorMemberPermission with the same three independent nullable
  /// fields: the query (1), an Error (2) and an Empty result (3).
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class ChangeTresorMemberPermissionResult : pb::IMessage<ChangeTresorMemberPermissionResult> {
    private static readonly pb::MessageParser<ChangeTresorMemberPermissionResult> _parser = new pb::MessageParser<ChangeTresorMemberPermissionResult>(() => new ChangeTresorMemberPermissionResult());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<ChangeTresorMemberPermissionResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[285]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ChangeTresorMemberPermissionResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ChangeTresorMemberPermissionResult(ChangeTresorMemberPermissionResult other) : this() {
      // Each sub-message is deep-cloned, so changing Query on the copy, for example its
      // Permission, leaves the source untouched.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ChangeTresorMemberPermissionResult Clone() {
      return new ChangeTresorMemberPermissionResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    private global::Zenlavo.AsyncApi.Messages.ChangeTresorMemberPermission query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.ChangeTresorMemberPermission Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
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
      return Equals(other as ChangeTresorMemberPermissionResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(ChangeTresorMemberPermissionResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Equality reaches into the nested ChangeTresorMemberPermission, so two results match only
      // if their permissions and unknown fields match too.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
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
      // A present Query whose permission is Inactive has no bytes of its own, so it is written as
      // tag 10 followed by a zero length.
      if (query_ != null) {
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
    public void MergeFrom(ChangeTresorMemberPermissionResult other) {
      if (other == null) {
        return;
      }
      // The query's own MergeFrom skips Inactive, so merging a result whose query holds Inactive
      // leaves an existing permission unchanged.
      if (other.query_ != null) {
        if (query_ == null) {
          Query = new global::Zenlavo.AsyncApi.Messages.ChangeTresorMemberPermission();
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
          // If field 1 occurs several times, each nested read merges into the same Query; a later
          // non-Inactive permission replaces the earlier one.
          case 10: {
            if (query_ == null) {
              Query = new global::Zenlavo.AsyncApi.Messages.ChangeTresorMemberPermission();
            }
            input.ReadMessage(Query);
            break;
          }
          case 18: {
            if (error_ == null) {
              Error = new global::Zenlavo.AsyncApi.Messages.Error();
            }
            input.ReadMessage(Error);
            break;
          }
          // Result is created on first sight and merged on every later occurrence, in the same way
          // as the other two fields.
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

  }
}

#endregion


#endregion Designer generated code
