/*
 * Defines three protocol buffer message classes: a device state record with an Active/Revoked
 * enum, a name, a platform and two int64 dates; a revoke request carrying two boolean flags; and a
 * result envelope that nests that request alongside an Error and an Empty message. Each class
 * follows the same path: callers set values through properties, then CalculateSize and WriteTo
 * emit only fields that differ from their default. MergeFrom(CodedInputStream) reads tags back
 * until the input ends, and unrecognised tags go into _unknownFields so they are written out
 * again. Descriptors are looked up by position in the shared MessagesReflection descriptor. Parser
 * builds each fresh object through the parameterless constructor, which runs the OnConstruction
 * hook. The result class owns its nested messages: copying clones them, and merging creates any
 * missing one before merging into it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class DomainDeviceState : pb::IMessage<DomainDeviceState> {
    /// <summary>
    /// Shared, stateless parser whose factory returns an empty instance, which parsing then fills
    /// through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<DomainDeviceState> _parser = new pb::MessageParser<DomainDeviceState>(() => new DomainDeviceState());
    /// <summary>
    /// Holds fields read from input whose tags this class does not handle; it stays null until one
    /// appears, which is why every write, size, equality and hash method tests it for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<DomainDeviceState> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Takes this message's descriptor from the MessageTypes list of the shared file descriptor
      // by position; the index has to stay in step with that list, or reflection and the JSON
      // diagnostic text would describe a different message.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[376]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DomainDeviceState() {
      // OnConstruction is a partial method; if no other part of the class gives it a body, the
      // call is dropped and construction does nothing further.
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DomainDeviceState(DomainDeviceState other) : this() {
      state_ = other.state_;
      name_ = other.name_;
      platform_ = other.platform_;
      creationDate_ = other.creationDate_;
      revocationDate_ = other.revocationDate_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public DomainDeviceState Clone() {
      return new DomainDeviceState(this);
    }

    /// <summary>Field number for the "State" field.</summary>
    public const int StateFieldNumber = 1;
    /// <summary>
    /// Defaults to Active, the zero enum value, which is also the value treated as absent when
    /// writing, hashing and merging.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.DomainDeviceState.Types.State state_ = global::Zenlavo.AsyncApi.Messages.DomainDeviceState.Types.State.Active;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DomainDeviceState.Types.State State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    /// <summary>Field number for the "Name" field.</summary>
    public const int NameFieldNumber = 2;
    private string name_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Name {
      get { return name_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so Name is never null and the Length
        // tests in the other methods need no null check.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Platform" field.</summary>
    public const int PlatformFieldNumber = 3;
    private string platform_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Platform {
      get { return platform_; }
      set {
        // Same null rule as Name, so Platform.Length is always safe to read.
        platform_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CreationDate" field.</summary>
    public const int CreationDateFieldNumber = 4;
    /// <summary>
    /// Defaults to 0, and zero counts as unset: a date of exactly 0 is never written, so after a
    /// round trip it cannot be told apart from a missing one.
    /// </summary>
    private long creationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long CreationDate {
      get { return creationDate_; }
      set {
        creationDate_ = value;
      }
    }

    /// <summary>Field number for the "RevocationDate" field.</summary>
    public const int RevocationDateFieldNumber = 5;
    private long revocationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long RevocationDate {
      get { return revocationDate_; }
      set {
        revocationDate_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // The as-cast yields null for any other type, and the typed overload returns false for null.
      return Equals(other as DomainDeviceState);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(DomainDeviceState other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Fields are compared by value, with strings compared ordinally; the first difference
      // returns false.
      if (State != other.State) return false;
      if (Name != other.Name) return false;
      if (Platform != other.Platform) return false;
      if (CreationDate != other.CreationDate) return false;
      if (RevocationDate != other.RevocationDate) return false;
      // The static object.Equals is true when both sets are null and otherwise defers to
      // UnknownFieldSet equality.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, mirroring what WriteTo emits, so equal
      // messages hash alike; a message with all defaults and no unknown fields hashes to 1.
      int hash = 1;
      if (State != global::Zenlavo.AsyncApi.Messages.DomainDeviceState.Types.State.Active) hash ^= State.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (Platform.Length != 0) hash ^= Platform.GetHashCode();
      if (CreationDate != 0L) hash ^= CreationDate.GetHashCode();
      if (RevocationDate != 0L) hash ^= RevocationDate.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Renders JSON through JsonFormatter, which walks the fields via Descriptor.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (State != global::Zenlavo.AsyncApi.Messages.DomainDeviceState.Types.State.Active) {
        // Tag 8 is field number 1 shifted left three bits with wire type 0 (varint); the enum goes
        // out as its integer value.
        output.WriteRawTag(8);
        output.WriteEnum((int) State);
      }
      if (Name.Length != 0) {
        // Tag 18 is field 2 with wire type 2 (length-delimited), so WriteString writes a byte
        // length followed by UTF-8 bytes.
        output.WriteRawTag(18);
        output.WriteString(Name);
      }
      if (Platform.Length != 0) {
        // Tag 26 is field 3, also length-delimited.
        output.WriteRawTag(26);
        output.WriteString(Platform);
      }
      if (CreationDate != 0L) {
        // Tag 32 is field 4 as a varint, and tag 40 below is field 5 the same way.
        output.WriteRawTag(32);
        output.WriteInt64(CreationDate);
      }
      if (RevocationDate != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(RevocationDate);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after all known ones, keeping data this class cannot read.
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Has to agree byte for byte with WriteTo: each present field costs one tag byte plus its
      // payload. For example, State Revoked and CreationDate 1000 give (1 + 1) + (1 + 2) = 5
      // bytes, since 1000 needs two varint bytes.
      int size = 0;
      if (State != global::Zenlavo.AsyncApi.Messages.DomainDeviceState.Types.State.Active) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) State);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Platform.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Platform);
      }
      if (CreationDate != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(CreationDate);
      }
      if (RevocationDate != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(RevocationDate);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(DomainDeviceState other) {
      if (other == null) {
        return;
      }
      // Only non-default values in other overwrite this one, so a merge can never reset State to
      // Active, clear a string or zero a date; a Revoked message merged with an Active one stays
      // Revoked.
      if (other.State != global::Zenlavo.AsyncApi.Messages.DomainDeviceState.Types.State.Active) {
        State = other.State;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.Platform.Length != 0) {
        Platform = other.Platform;
      }
      if (other.CreationDate != 0L) {
        CreationDate = other.CreationDate;
      }
      if (other.RevocationDate != 0L) {
        RevocationDate = other.RevocationDate;
      }
      // Combines both unknown-field sets, creating one if this side had none.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not matched below, including a known field number sent with a different wire
            // type such as tag 10 for field 1, is kept in _unknownFields and re-emitted by
            // WriteTo.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The integer is cast without a range check, so a number other than 0 or 1 is held as
            // an undeclared enum value rather than rejected.
            State = (global::Zenlavo.AsyncApi.Messages.DomainDeviceState.Types.State) input.ReadEnum();
            break;
          }
          case 18: {
            // If a field occurs more than once, each read overwrites the last, so the final
            // occurrence wins.
            Name = input.ReadString();
            break;
          }
          case 26: {
            Platform = input.ReadString();
            break;
          }
          case 32: {
            CreationDate = input.ReadInt64();
            break;
          }
          case 40: {
            RevocationDate = input.ReadInt64();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the DomainDeviceState message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static partial class Types {
      /// <summary>
      /// Active is 0, the default, so it never appears on the wire; only Revoked is written.
      /// </summary>
      public enum State {
        [pbr::OriginalName("Active")] Active = 0,
        [pbr::OriginalName("Revoked")] Revoked = 1,
      }

    }
    #endregion

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class RevokeDomainDevice : pb::IMessage<RevokeDomainDevice> {
    private static readonly pb::MessageParser<RevokeDomainDevice> _parser = new pb::MessageParser<RevokeDomainDevice>(() => new RevokeDomainDevice());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<RevokeDomainDevice> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[377]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RevokeDomainDevice() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RevokeDomainDevice(RevokeDomainDevice other) : this() {
      // Both flags are plain bools, so copying them shares nothing.
      wipe_ = other.wipe_;
      validateProfile_ = other.validateProfile_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RevokeDomainDevice Clone() {
      return new RevokeDomainDevice(this);
    }

    /// <summary>Field number for the "Wipe" field.</summary>
    public const int WipeFieldNumber = 1;
    /// <summary>
    /// Defaults to false, and false counts as unset, so it is never written and a merge never
    /// clears it.
    /// </summary>
    private bool wipe_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Wipe {
      get { return wipe_; }
      set {
        wipe_ = value;
      }
    }

    /// <summary>Field number for the "ValidateProfile" field.</summary>
    public const int ValidateProfileFieldNumber = 2;
    private bool validateProfile_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool ValidateProfile {
      get { return validateProfile_; }
      set {
        validateProfile_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as RevokeDomainDevice);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(RevokeDomainDevice other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Wipe != other.Wipe) return false;
      if (ValidateProfile != other.ValidateProfile) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // A flag adds to the hash only when true, matching what WriteTo emits.
      if (Wipe != false) hash ^= Wipe.GetHashCode();
      if (ValidateProfile != false) hash ^= ValidateProfile.GetHashCode();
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
      if (Wipe != false) {
        // Tag 8 is field 1 as a varint; tag 16 below is field 2 as a varint.
        output.WriteRawTag(8);
        output.WriteBool(Wipe);
      }
      if (ValidateProfile != false) {
        output.WriteRawTag(16);
        output.WriteBool(ValidateProfile);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Wipe != false) {
        // A true bool is always one varint byte, so each set flag costs exactly two bytes, and
        // both set give 4.
        size += 1 + 1;
      }
      if (ValidateProfile != false) {
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(RevokeDomainDevice other) {
      if (other == null) {
        return;
      }
      // True in other sets the flag; false leaves the current value, so merging only ever turns
      // flags on.
      if (other.Wipe != false) {
        Wipe = other.Wipe;
      }
      if (other.ValidateProfile != false) {
        ValidateProfile = other.ValidateProfile;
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
            // A repeated occurrence overwrites the earlier value.
            Wipe = input.ReadBool();
            break;
          }
          case 16: {
            ValidateProfile = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed partial class RevokeDomainDeviceResult : pb::IMessage<RevokeDomainDeviceResult> {
    private static readonly pb::MessageParser<RevokeDomainDeviceResult> _parser = new pb::MessageParser<RevokeDomainDeviceResult>(() => new RevokeDomainDeviceResult());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<RevokeDomainDeviceResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[378]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RevokeDomainDeviceResult() {
      OnConstruction();
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RevokeDomainDeviceResult(RevokeDomainDeviceResult other) : this() {
      // Each present nested message is deep-copied through its own Clone, so editing the copy's
      // Query, Error or Result leaves the source untouched; absent ones stay null.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public RevokeDomainDeviceResult Clone() {
      return new RevokeDomainDeviceResult(this);
    }

    /// <summary>Field number for the "Query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Null means absent; unlike scalar fields, a nested message that is present but holds only
    /// defaults is still written and survives a round trip.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.RevokeDomainDevice query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.RevokeDomainDevice Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "Error" field.</summary>
    public const int ErrorFieldNumber = 2;
    /// <summary>
    /// Query, Error and Result are independent fields: each may be null or set regardless of the
    /// others, and each is written whenever it is non-null.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "Result" field.</summary>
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
      return Equals(other as RevokeDomainDeviceResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(RevokeDomainDeviceResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles null on either side and otherwise calls the nested message's Equals,
      // so comparison is by content, not reference.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Only present nested messages contribute, so null and missing compare and hash the same
      // way.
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
        // Tag 10 is field 1, length-delimited; WriteMessage writes the nested message's size and
        // then its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(Query);
      }
      if (error_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Error);
      }
      if (result_ != null) {
        // An empty Result still emits tag 26 followed by length 0, which is how presence of a
        // result with no content is kept.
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
        // ComputeMessageSize counts the length prefix as well as the body. For example, a Query
        // with Wipe true has a 2-byte body plus 1 length byte, which makes 3, and the tag brings
        // it to 4.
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
    public void MergeFrom(RevokeDomainDeviceResult other) {
      if (other == null) {
        return;
      }
      // Nested messages are merged rather than replaced: a missing instance is created first and
      // then merged field by field. A Query with Wipe true merged with one holding ValidateProfile
      // true ends with both flags true.
      if (other.query_ != null) {
        if (query_ == null) {
          Query = new global::Zenlavo.AsyncApi.Messages.RevokeDomainDevice();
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
            // ReadMessage merges into the existing instance, so a second occurrence of field 1
            // combines with the first instead of replacing it.
            if (query_ == null) {
              Query = new global::Zenlavo.AsyncApi.Messages.RevokeDomainDevice();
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
          case 26: {
            // An Empty read from input still leaves Result non-null, so presence is kept even when
            // the nested message carries no fields.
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

#endregion Designer generated code
