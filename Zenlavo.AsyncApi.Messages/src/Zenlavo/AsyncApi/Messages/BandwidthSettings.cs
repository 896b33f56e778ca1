/*
 * Defines the protobuf message types for bandwidth limits and for the reply to a request that sets
 * them, with binary encoding, decoding, merging, cloning and value equality. BandwidthSettings
 * carries upload and download speed caps with their enable flags, a scheduler flag, and a list of
 * nested LimitedInterval entries keyed by day and hour. SetBandwidthSettingsResult wraps a
 * BandwidthSettings query together with Error and Empty result submessages. In every type, scalar
 * fields at zero or false are left out of the wire form and out of hashes. Fields whose tags the
 * parser does not know are kept in an unknown-field set, so they survive a decode and re-encode
 * round trip.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace Zenlavo.AsyncApi.Messages {

  /// <summary>
  /// Scalar fields default to 0 or false, and a default value cannot be told apart from an unset
  /// one. As a result, neither WriteTo nor MergeFrom can carry an explicit zero or false across.
  /// </summary>
  public sealed class BandwidthSettings : pb::IMessage<BandwidthSettings> {
    /// <summary>
    /// Shared parser whose factory creates an empty BandwidthSettings for each parse, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<BandwidthSettings> _parser = new pb::MessageParser<BandwidthSettings>(() => new BandwidthSettings());
    /// <summary>
    /// Holds fields read from the wire whose tags no case below recognises. It stays null until the
    /// first such field arrives, which is why each use checks for null.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BandwidthSettings> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 45 picks this message's descriptor by its position in the reflection descriptor's
      // message list.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[45]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BandwidthSettings() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BandwidthSettings(BandwidthSettings other) : this() {
      // Scalars are copied by value, while the interval list and the unknown fields are cloned
      // rather than shared. Adding to the copy's list therefore does not change the source's list.
      maxUploadSpeed_ = other.maxUploadSpeed_;
      uploadLimitEnabled_ = other.uploadLimitEnabled_;
      maxDownloadSpeed_ = other.maxDownloadSpeed_;
      downloadLimitEnabled_ = other.downloadLimitEnabled_;
      isSchedulerEnabled_ = other.isSchedulerEnabled_;
      schedulerInterval_ = other.schedulerInterval_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BandwidthSettings Clone() {
      // Goes through the copy constructor, so edits to the clone's fields or list leave this
      // instance untouched.
      return new BandwidthSettings(this);
    }

    /// <summary>Field number for the "MaxUploadSpeed" field.</summary>
    public const int MaxUploadSpeedFieldNumber = 1;
    /// <summary>
    /// No unit conversion or range check happens here. A value of 0 is not written to the wire, so
    /// a receiver sees it as unset.
    /// </summary>
    private ulong maxUploadSpeed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong MaxUploadSpeed {
      get { return maxUploadSpeed_; }
      set {
        maxUploadSpeed_ = value;
      }
    }

    /// <summary>Field number for the "UploadLimitEnabled" field.</summary>
    public const int UploadLimitEnabledFieldNumber = 2;
    /// <summary>
    /// This enable flag is separate from the cap, so a cap value can be stored while the limit is
    /// switched off. Being false by default, it is only encoded when true.
    /// </summary>
    private bool uploadLimitEnabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool UploadLimitEnabled {
      get { return uploadLimitEnabled_; }
      set {
        uploadLimitEnabled_ = value;
      }
    }

    /// <summary>Field number for the "MaxDownloadSpeed" field.</summary>
    public const int MaxDownloadSpeedFieldNumber = 3;
    private ulong maxDownloadSpeed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong MaxDownloadSpeed {
      get { return maxDownloadSpeed_; }
      set {
        maxDownloadSpeed_ = value;
      }
    }

    /// <summary>Field number for the "DownloadLimitEnabled" field.</summary>
    public const int DownloadLimitEnabledFieldNumber = 4;
    private bool downloadLimitEnabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool DownloadLimitEnabled {
      get { return downloadLimitEnabled_; }
      set {
        downloadLimitEnabled_ = value;
      }
    }

    /// <summary>Field number for the "IsSchedulerEnabled" field.</summary>
    public const int IsSchedulerEnabledFieldNumber = 5;
    /// <summary>
    /// Stored independently of the interval list; nothing in this type checks one against the
    /// other.
    /// </summary>
    private bool isSchedulerEnabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsSchedulerEnabled {
      get { return isSchedulerEnabled_; }
      set {
        isSchedulerEnabled_ = value;
      }
    }

    /// <summary>Field number for the "SchedulerInterval" field.</summary>
    public const int SchedulerIntervalFieldNumber = 6;
    /// <summary>
    /// Tag 50 is field number 6 shifted left three bits (48) plus wire type 2, which marks a
    /// length-delimited entry. Each element is parsed with LimitedInterval.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.BandwidthSettings.Types.LimitedInterval> _repeated_schedulerInterval_codec
        = pb::FieldCodec.ForMessage(50, global::Zenlavo.AsyncApi.Messages.BandwidthSettings.Types.LimitedInterval.Parser);
    /// <summary>
    /// Readonly and exposed without a setter, so callers add, remove or clear entries on this one
    /// list. MergeFrom and parsing append to it rather than replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.BandwidthSettings.Types.LimitedInterval> schedulerInterval_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.BandwidthSettings.Types.LimitedInterval>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.BandwidthSettings.Types.LimitedInterval> SchedulerInterval {
      get { return schedulerInterval_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as BandwidthSettings);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(BandwidthSettings other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MaxUploadSpeed != other.MaxUploadSpeed) return false;
      if (UploadLimitEnabled != other.UploadLimitEnabled) return false;
      if (MaxDownloadSpeed != other.MaxDownloadSpeed) return false;
      if (DownloadLimitEnabled != other.DownloadLimitEnabled) return false;
      if (IsSchedulerEnabled != other.IsSchedulerEnabled) return false;
      // The lists are compared element by element in order, so the same intervals in a different
      // order make two settings unequal.
      if(!schedulerInterval_.Equals(other.schedulerInterval_)) return false;
      // Unknown fields take part in equality, so two messages with identical known fields differ
      // if only one carried extra unrecognised wire data.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash starts at 1 and XORs in each non-default field. Skipping 0 and false keeps it
      // consistent with Equals, where an unset field and one set to the default compare equal.
      int hash = 1;
      if (MaxUploadSpeed != 0UL) hash ^= MaxUploadSpeed.GetHashCode();
      if (UploadLimitEnabled != false) hash ^= UploadLimitEnabled.GetHashCode();
      if (MaxDownloadSpeed != 0UL) hash ^= MaxDownloadSpeed.GetHashCode();
      if (DownloadLimitEnabled != false) hash ^= DownloadLimitEnabled.GetHashCode();
      if (IsSchedulerEnabled != false) hash ^= IsSchedulerEnabled.GetHashCode();
      hash ^= schedulerInterval_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text for logs and debugging; this is not the binary form
      // produced by WriteTo.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes fields in field-number order, each as a one-byte tag followed by its value. A tag is
    /// the field number times 8 plus the wire type, so 24 is field 3 with wire type 0 (varint). An
    /// all-default message with an empty list writes nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (MaxUploadSpeed != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(MaxUploadSpeed);
      }
      if (UploadLimitEnabled != false) {
        output.WriteRawTag(16);
        output.WriteBool(UploadLimitEnabled);
      }
      if (MaxDownloadSpeed != 0UL) {
        output.WriteRawTag(24);
        output.WriteUInt64(MaxDownloadSpeed);
      }
      if (DownloadLimitEnabled != false) {
        output.WriteRawTag(32);
        output.WriteBool(DownloadLimitEnabled);
      }
      if (IsSchedulerEnabled != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsSchedulerEnabled);
      }
      // Each interval is written as tag 50, then a length prefix, then the entry's own encoding;
      // an empty list writes nothing.
      schedulerInterval_.WriteTo(output, _repeated_schedulerInterval_codec);
      // Unknown fields go last, re-emitting whatever unrecognised data MergeFrom captured so it
      // reaches the next reader unchanged.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Must match WriteTo byte for byte, since the result is used to size buffers and length
    /// prefixes. Each tag takes one byte because every field number here is below 16. For example,
    /// a MaxUploadSpeed of 300 encodes as a two-byte varint, so that field adds 1 + 2 = 3 bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (MaxUploadSpeed != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(MaxUploadSpeed);
      }
      if (UploadLimitEnabled != false) {
        // A bool is always a single varint byte, so tag plus value is a fixed 2 bytes.
        size += 1 + 1;
      }
      if (MaxDownloadSpeed != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(MaxDownloadSpeed);
      }
      if (DownloadLimitEnabled != false) {
        size += 1 + 1;
      }
      if (IsSchedulerEnabled != false) {
        size += 1 + 1;
      }
      // Adds, for each entry, a one-byte tag, its length prefix and the entry's own CalculateSize.
      size += schedulerInterval_.CalculateSize(_repeated_schedulerInterval_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(BandwidthSettings other) {
      // Merging null does nothing rather than throwing.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite. Merging in a message whose MaxUploadSpeed is 0 keeps
      // this instance's current cap, and a merge can never turn a flag back to false.
      if (other.MaxUploadSpeed != 0UL) {
        MaxUploadSpeed = other.MaxUploadSpeed;
      }
      if (other.UploadLimitEnabled != false) {
        UploadLimitEnabled = other.UploadLimitEnabled;
      }
      if (other.MaxDownloadSpeed != 0UL) {
        MaxDownloadSpeed = other.MaxDownloadSpeed;
      }
      if (other.DownloadLimitEnabled != false) {
        DownloadLimitEnabled = other.DownloadLimitEnabled;
      }
      if (other.IsSchedulerEnabled != false) {
        IsSchedulerEnabled = other.IsSchedulerEnabled;
      }
      // Intervals are appended, not replaced: merging a message with 2 entries into one with 3
      // leaves 5, duplicates included.
      schedulerInterval_.Add(other.schedulerInterval_);
      // The two unknown-field sets are combined, and one is created here if this instance had
      // none.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0, which marks the end of the input or of the current
      // length-limited submessage.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags, including a known field number arriving with another wire type,
            // are kept as unknown fields instead of failing the parse.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // If the same scalar tag appears more than once, each occurrence overwrites the
            // previous one, so the last value in the stream wins.
            MaxUploadSpeed = input.ReadUInt64();
            break;
          }
          case 16: {
            UploadLimitEnabled = input.ReadBool();
            break;
          }
          case 24: {
            MaxDownloadSpeed = input.ReadUInt64();
            break;
          }
          case 32: {
            DownloadLimitEnabled = input.ReadBool();
            break;
          }
          case 40: {
            IsSchedulerEnabled = input.ReadBool();
            break;
          }
          case 50: {
            // Each tag-50 occurrence adds one LimitedInterval to the existing list, so parsing
            // repeatedly into the same instance keeps accumulating entries.
            schedulerInterval_.AddEntriesFrom(input, _repeated_schedulerInterval_codec);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the BandwidthSettings message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Pairs DayOfWeek and HourOfDay with an IsLimited flag. Values are stored as given, with no
      /// range check on day or hour.
      /// </summary>
      public sealed class LimitedInterval : pb::IMessage<LimitedInterval> {
        private static readonly pb::MessageParser<LimitedInterval> _parser = new pb::MessageParser<LimitedInterval>(() => new LimitedInterval());
        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<LimitedInterval> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Resolved through the parent's descriptor as the first entry in its nested types.
          get { return global::Zenlavo.AsyncApi.Messages.BandwidthSettings.Descriptor.NestedTypes[0]; }
        }

        pbr::MessageDescriptor pb::IMessage.Descriptor {
          [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public LimitedInterval() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public LimitedInterval(LimitedInterval other) : this() {
          // All three fields are value types, so only the unknown-field set needs cloning for the
          // copy to be independent.
          dayOfWeek_ = other.dayOfWeek_;
          hourOfDay_ = other.hourOfDay_;
          isLimited_ = other.isLimited_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public LimitedInterval Clone() {
          return new LimitedInterval(this);
        }

        /// <summary>Field number for the "DayOfWeek" field.</summary>
        public const int DayOfWeekFieldNumber = 1;
        /// <summary>
        /// A 0 is not written to the wire, so a receiver cannot tell an explicit 0 from an unset
        /// value.
        /// </summary>
        private uint dayOfWeek_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint DayOfWeek {
          get { return dayOfWeek_; }
          set {
            dayOfWeek_ = value;
          }
        }

        /// <summary>Field number for the "HourOfDay" field.</summary>
        public const int HourOfDayFieldNumber = 2;
        private uint hourOfDay_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint HourOfDay {
          get { return hourOfDay_; }
          set {
            hourOfDay_ = value;
          }
        }

        /// <summary>Field number for the "IsLimited" field.</summary>
        public const int IsLimitedFieldNumber = 3;
        private bool isLimited_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsLimited {
          get { return isLimited_; }
          set {
            isLimited_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as LimitedInterval);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(LimitedInterval other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Compares the three fields and the unknown fields. BandwidthSettings' list equality
          // relies on this per-entry comparison.
          if (DayOfWeek != other.DayOfWeek) return false;
          if (HourOfDay != other.HourOfDay) return false;
          if (IsLimited != other.IsLimited) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          // Uses the parent's scheme: start at 1 and XOR in only non-default fields, so hashes
          // agree with Equals.
          if (DayOfWeek != 0) hash ^= DayOfWeek.GetHashCode();
          if (HourOfDay != 0) hash ^= HourOfDay.GetHashCode();
          if (IsLimited != false) hash ^= IsLimited.GetHashCode();
          if (_unknownFields != null) {
            hash ^= _unknownFields.GetHashCode();
          }
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          // Tags 8, 16 and 24 are fields 1, 2 and 3 with wire type 0. For example, DayOfWeek 3,
          // HourOfDay 14 and IsLimited true encode as six bytes: 08 03 10 0E 18 01.
          if (DayOfWeek != 0) {
            output.WriteRawTag(8);
            output.WriteUInt32(DayOfWeek);
          }
          if (HourOfDay != 0) {
            output.WriteRawTag(16);
            output.WriteUInt32(HourOfDay);
          }
          if (IsLimited != false) {
            output.WriteRawTag(24);
            output.WriteBool(IsLimited);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (DayOfWeek != 0) {
            // HourOfDay 23 fits in one varint byte, so the field adds 2 bytes; values of 128 or
            // more take two value bytes.
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(DayOfWeek);
          }
          if (HourOfDay != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(HourOfDay);
          }
          if (IsLimited != false) {
            size += 1 + 1;
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(LimitedInterval other) {
          if (other == null) {
            return;
          }
          // As in the parent, only non-zero or true values overwrite, so merging cannot clear a
          // field.
          if (other.DayOfWeek != 0) {
            DayOfWeek = other.DayOfWeek;
          }
          if (other.HourOfDay != 0) {
            HourOfDay = other.HourOfDay;
          }
          if (other.IsLimited != false) {
            IsLimited = other.IsLimited;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // When this is reached through the parent's codec, the 0 tag comes at the end of the
          // entry's length prefix, ending this loop.
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                DayOfWeek = input.ReadUInt32();
                break;
              }
              case 16: {
                HourOfDay = input.ReadUInt32();
                break;
              }
              case 24: {
                IsLimited = input.ReadBool();
                break;
              }
            }
          }
        }
      }
    }
    #endregion

  }

  /// <summary>
  /// Holds a BandwidthSettings query alongside an Error and an Empty Result. Nothing in this type
  /// forces only one of Error or Result to be set, so readers need to check each for null.
  /// </summary>
  public sealed class SetBandwidthSettingsResult : pb::IMessage<SetBandwidthSettingsResult> {
    private static readonly pb::MessageParser<SetBandwidthSettingsResult> _parser = new pb::MessageParser<SetBandwidthSettingsResult>(() => new SetBandwidthSettingsResult());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SetBandwidthSettingsResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 46 in the same message list, immediately after BandwidthSettings at 45.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[46]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetBandwidthSettingsResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetBandwidthSettingsResult(SetBandwidthSettingsResult other) : this() {
      // Each submessage is cloned when present and stays null when absent, so the copy shares no
      // message objects with the source.
      query_ = other.query_ != null ? other.query_.Clone() : null;
      error_ = other.error_ != null ? other.error_.Clone() : null;
      result_ = other.result_ != null ? other.result_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetBandwidthSettingsResult Clone() {
      return new SetBandwidthSettingsResult(this);
    }

    /// <summary>Field number for the "Query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Unlike the scalar fields, presence is tracked by null here. An empty but present
    /// BandwidthSettings is still written, as tag 10 followed by length 0.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.BandwidthSettings query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.BandwidthSettings Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "Error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Zenlavo.AsyncApi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "Result" field.</summary>
    public const int ResultFieldNumber = 3;
    private global::Zenlavo.AsyncApi.Messages.Empty result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Empty Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SetBandwidthSettingsResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SetBandwidthSettingsResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles nulls, so two absent submessages compare equal, while an absent one
      // and a present-but-empty one do not.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // An absent submessage adds nothing to the hash; a present one contributes its own
      // field-based hash.
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tags 10, 18 and 26 are fields 1, 2 and 3 with wire type 2. Each is followed by the
      // submessage's length and then its bytes.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // ComputeMessageSize includes the length prefix, so an empty Query costs 1 + 1 = 2 bytes.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SetBandwidthSettingsResult other) {
      if (other == null) {
        return;
      }
      // An incoming submessage is merged into the existing one rather than replacing it. A Query
      // already filled here keeps any field that the incoming Query leaves at its default.
      if (other.query_ != null) {
        if (query_ == null) {
          Query = new global::Zenlavo.AsyncApi.Messages.BandwidthSettings();
        }
        // Creating an empty target first lets the same MergeFrom call handle both the absent and
        // the present case.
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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          // If tag 10 appears again in one stream, it merges into the Query already read instead
          // of discarding it.
          case 10: {
            if (query_ == null) {
              Query = new global::Zenlavo.AsyncApi.Messages.BandwidthSettings();
            }
            // ReadMessage confines reading to the length prefix, so the nested parser's loop stops
            // at the end of the submessage.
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
