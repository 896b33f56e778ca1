/*
 * Carries six scalar values (a password string, an open-limit flag and count, an expiration flag
 * and value, and a tracking state) and converts them to and from the Protocol Buffers wire format.
 * The static Parser builds an empty instance and fills it through MergeFrom(CodedInputStream).
 * WriteTo and CalculateSize walk the same six fields in field-number order and skip any field that
 * holds its default value, so the two must change together. MergeFrom(CreateLiveLink) copies only
 * non-default values, so a merge can never set a field back to zero, false or empty.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  /// <summary>
  /// * CreateLiveLink RPC
  /// ****************************************
  /// </summary>
  public sealed class CreateLiveLink : pb::IMessage<CreateLiveLink> {
    /// <summary>
    /// One parser is shared by all callers; its factory gives each parse a fresh instance, so
    /// parsed messages never share state through it.
    /// </summary>
    private static readonly pb::MessageParser<CreateLiveLink> _parser = new pb::MessageParser<CreateLiveLink>(() => new CreateLiveLink());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CreateLiveLink> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is looked up by position in the shared file descriptor, so the index must
      // match this message's place there; reflection and JSON formatting read field names and
      // types from it.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[210]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateLiveLink() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateLiveLink(CreateLiveLink other) : this() {
      // A field-by-field copy is enough for a full clone: the string is immutable and the other
      // fields are value types, so the copy shares nothing mutable with the source.
      password_ = other.password_;
      isOpenLimitSet_ = other.isOpenLimitSet_;
      openLimit_ = other.openLimit_;
      isExpirationDateSet_ = other.isExpirationDateSet_;
      expirationDate_ = other.expirationDate_;
      trackingState_ = other.trackingState_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CreateLiveLink Clone() {
      return new CreateLiveLink(this);
    }

    /// <summary>Field number for the "Password" field.</summary>
    public const int PasswordFieldNumber = 1;
    /// <summary>
    /// Starts as the empty string rather than null, and the setter rejects null, so WriteTo,
    /// CalculateSize and GetHashCode can read Password.Length without a null check.
    /// </summary>
    private string password_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Password {
      get { return password_; }
      set {
        // A null value throws ArgumentNullException; to clear the field, assign "", which is also
        // what a parsed message holds when field 1 is absent.
        password_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsOpenLimitSet" field.</summary>
    public const int IsOpenLimitSetFieldNumber = 2;
    /// <summary>
    /// Nothing here ties this flag to OpenLimit. A zero OpenLimit is never written and reads back
    /// as 0, so only this flag lets the wire form show whether a limit was given.
    /// </summary>
    private bool isOpenLimitSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsOpenLimitSet {
      get { return isOpenLimitSet_; }
      set {
        isOpenLimitSet_ = value;
      }
    }

    /// <summary>Field number for the "OpenLimit" field.</summary>
    public const int OpenLimitFieldNumber = 3;
    private uint openLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint OpenLimit {
      get { return openLimit_; }
      set {
        openLimit_ = value;
      }
    }

    /// <summary>Field number for the "IsExpirationDateSet" field.</summary>
    public const int IsExpirationDateSetFieldNumber = 4;
    private bool isExpirationDateSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsExpirationDateSet {
      get { return isExpirationDateSet_; }
      set {
        isExpirationDateSet_ = value;
      }
    }

    /// <summary>Field number for the "ExpirationDate" field.</summary>
    public const int ExpirationDateFieldNumber = 5;
    /// <summary>
    /// Written as a plain varint, so a negative value costs ten bytes plus the tag byte (see
    /// CalculateSize).
    /// </summary>
    private long expirationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long ExpirationDate {
      get { return expirationDate_; }
      set {
        expirationDate_ = value;
      }
    }

    /// <summary>Field number for the "TrackingState" field.</summary>
    public const int TrackingStateFieldNumber = 6;
    /// <summary>
    /// Zero is the default and is left off the wire. Any int, even one with no named member, can be
    /// stored here.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.TrackingState trackingState_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.TrackingState TrackingState {
      get { return trackingState_; }
      set {
        trackingState_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as CreateLiveLink);
    }

    /// <summary>
    /// A null argument is never equal and the same reference always is. Otherwise all six fields
    /// must match exactly, with Password compared by ordinal string equality.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(CreateLiveLink other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Password != other.Password) return false;
      if (IsOpenLimitSet != other.IsOpenLimitSet) return false;
      if (OpenLimit != other.OpenLimit) return false;
      if (IsExpirationDateSet != other.IsExpirationDateSet) return false;
      if (ExpirationDate != other.ExpirationDate) return false;
      if (TrackingState != other.TrackingState) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field. An all-default message
      // therefore hashes to 1, and equal messages, which hold the same non-default fields, hash
      // alike.
      int hash = 1;
      if (Password.Length != 0) hash ^= Password.GetHashCode();
      if (IsOpenLimitSet != false) hash ^= IsOpenLimitSet.GetHashCode();
      if (OpenLimit != 0) hash ^= OpenLimit.GetHashCode();
      if (IsExpirationDateSet != false) hash ^= IsExpirationDateSet.GetHashCode();
      if (ExpirationDate != 0L) hash ^= ExpirationDate.GetHashCode();
      if (TrackingState != 0) hash ^= TrackingState.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the fields as JSON through the library's diagnostic formatter; the text is for
      // display and is not the binary wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each raw tag is the field number shifted left three bits, OR'd with the wire type.
      // Password is field 1, length-delimited (2), so 1<<3|2 = 10; field 2 as a varint gives
      // 2<<3|0 = 16, and so on up to 48 for field 6. Defaults are skipped, so an all-default
      // message writes zero bytes.
      if (Password.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Password);
      }
      if (IsOpenLimitSet != false) {
        output.WriteRawTag(16);
        output.WriteBool(IsOpenLimitSet);
      }
      if (OpenLimit != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(OpenLimit);
      }
      if (IsExpirationDateSet != false) {
        output.WriteRawTag(32);
        output.WriteBool(IsExpirationDateSet);
      }
      if (ExpirationDate != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(ExpirationDate);
      }
      if (TrackingState != 0) {
        output.WriteRawTag(48);
        output.WriteEnum((int) TrackingState);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must use the same conditions as WriteTo, because callers size buffers from this result.
      // Every tag here fits in one byte, hence the leading 1, and a true bool adds one more byte.
      // Example: an OpenLimit of 300 needs a two-byte varint, so it adds 1 + 2 = 3; a Password of
      // "abc" adds 1 + 1 length byte + 3 = 5.
      int size = 0;
      if (Password.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Password);
      }
      if (IsOpenLimitSet != false) {
        size += 1 + 1;
      }
      if (OpenLimit != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(OpenLimit);
      }
      if (IsExpirationDateSet != false) {
        size += 1 + 1;
      }
      if (ExpirationDate != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ExpirationDate);
      }
      if (TrackingState != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) TrackingState);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(CreateLiveLink other) {
      // A null source is ignored. Only non-default values overwrite this instance, so merging a
      // source whose IsOpenLimitSet is false leaves an existing true in place.
      if (other == null) {
        return;
      }
      if (other.Password.Length != 0) {
        Password = other.Password;
      }
      if (other.IsOpenLimitSet != false) {
        IsOpenLimitSet = other.IsOpenLimitSet;
      }
      if (other.OpenLimit != 0) {
        OpenLimit = other.OpenLimit;
      }
      if (other.IsExpirationDateSet != false) {
        IsExpirationDateSet = other.IsExpirationDateSet;
      }
      if (other.ExpirationDate != 0L) {
        ExpirationDate = other.ExpirationDate;
      }
      if (other.TrackingState != 0) {
        TrackingState = other.TrackingState;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop. If a tag appears twice, the later value wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Fields with unrecognised tags are skipped and not kept, so writing a parsed message
            // back out drops them.
            input.SkipLastField();
            break;
          case 10: {
            Password = input.ReadString();
            break;
          }
          case 16: {
            IsOpenLimitSet = input.ReadBool();
            break;
          }
          case 24: {
            OpenLimit = input.ReadUInt32();
            break;
          }
          case 32: {
            IsExpirationDateSet = input.ReadBool();
            break;
          }
          case 40: {
            ExpirationDate = input.ReadInt64();
            break;
          }
          case 48: {
            // Assigns the backing field directly through a cast, so an enum number with no named
            // member is stored as-is rather than rejected.
            trackingState_ = (global::Garrimex.Asyncapi.Messages.LiveLinkState.Types.TrackingState) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
