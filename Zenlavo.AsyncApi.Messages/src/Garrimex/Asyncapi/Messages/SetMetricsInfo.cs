/*
 * Defines three top-level protobuf messages and one nested one: a report of device, OS and office
 * versions carrying a nested screen resolution, a reply that holds that report next to Error and
 * Empty messages, and a single flag for network usage. Bytes come in through each MessageParser or
 * MergeFrom(CodedInputStream), which dispatches on wire tags and fills the backing fields. Bytes
 * go out through CalculateSize and WriteTo, which skip every field still at its default value.
 * Clone and the copy constructors copy nested messages and the repeated list, Equals and
 * GetHashCode compare the same fields, and MergeFrom(other) lays only another instance's
 * non-default values over this one.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  #region Messages
  /// <summary>
  ///***
  ///Sets the device/OS/office information
  /// </summary>
  public sealed class SetMetricsInfo : pb::IMessage<SetMetricsInfo> {
    /// <summary>
    /// Shared parser whose factory builds an empty SetMetricsInfo; parsing then fills it through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<SetMetricsInfo> _parser = new pb::MessageParser<SetMetricsInfo>(() => new SetMetricsInfo());
    /// <summary>
    /// Codec for the repeated office_version strings. 58 is the tag for field 7 with the
    /// length-delimited wire type, (7 &lt;&lt; 3) | 2, and it must match case 58 in
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_officeVersion_codec
        = pb::FieldCodec.ForString(58);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SetMetricsInfo> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in the file descriptor, so the index
      // has to follow where the message sits in the schema.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[61]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetMetricsInfo() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetMetricsInfo(SetMetricsInfo other) : this() {
      // Strings are immutable in .NET, so copying the reference is enough for the scalar fields.
      deviceModel_ = other.deviceModel_;
      // The resolution is cloned so the copy and the source never share a mutable nested message.
      // The null check keeps an unset resolution unset rather than creating an empty one, which
      // would change equality and add two bytes on the wire.
      DeviceScreenResolution = other.deviceScreenResolution_ != null ? other.DeviceScreenResolution.Clone() : null;
      deviceNetwork_ = other.deviceNetwork_;
      osVersion_ = other.osVersion_;
      osLanguage_ = other.osLanguage_;
      osLocale_ = other.osLocale_;
      // Clone gives the copy its own list, so adding to one instance's OfficeVersion leaves the
      // other unchanged.
      officeVersion_ = other.officeVersion_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetMetricsInfo Clone() {
      // Deep copy through the copy constructor above.
      return new SetMetricsInfo(this);
    }

    /// <summary>Field number for the "device_model" field.</summary>
    public const int DeviceModelFieldNumber = 1;
    private string deviceModel_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DeviceModel {
      get { return deviceModel_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, which keeps every string field
        // non-null. The empty string is the unset value and is never serialized.
        deviceModel_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "device_screen_resolution" field.</summary>
    public const int DeviceScreenResolutionFieldNumber = 2;
    /// <summary>
    /// Unlike the string fields this one may be null, and null means absent. WriteTo,
    /// CalculateSize, GetHashCode and MergeFrom each test it before use.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.SetMetricsInfo.Types.Resolution deviceScreenResolution_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.SetMetricsInfo.Types.Resolution DeviceScreenResolution {
      get { return deviceScreenResolution_; }
      set {
        // This setter has no null check, so assigning null clears the field.
        deviceScreenResolution_ = value;
      }
    }

    /// <summary>Field number for the "device_network" field.</summary>
    public const int DeviceNetworkFieldNumber = 3;
    private string deviceNetwork_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DeviceNetwork {
      get { return deviceNetwork_; }
      set {
        deviceNetwork_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "os_version" field.</summary>
    public const int OsVersionFieldNumber = 4;
    private string osVersion_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OsVersion {
      get { return osVersion_; }
      set {
        osVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "os_language" field.</summary>
    public const int OsLanguageFieldNumber = 5;
    private string osLanguage_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OsLanguage {
      get { return osLanguage_; }
      set {
        osLanguage_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "os_locale" field.</summary>
    public const int OsLocaleFieldNumber = 6;
    private string osLocale_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string OsLocale {
      get { return osLocale_; }
      set {
        osLocale_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "office_version" field.</summary>
    public const int OfficeVersionFieldNumber = 7;
    /// <summary>
    /// Readonly and exposed without a setter, so callers edit the list in place instead of
    /// replacing it. It starts empty and is never null.
    /// </summary>
    private readonly pbc::RepeatedField<string> officeVersion_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> OfficeVersion {
      get { return officeVersion_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast yields null for any other type, and the typed overload turns that null into
      // false.
      return Equals(other as SetMetricsInfo);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SetMetricsInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (DeviceModel != other.DeviceModel) return false;
      // object.Equals treats two nulls as equal, but a null against a set resolution as unequal,
      // even when the set one holds only zeros.
      if (!object.Equals(DeviceScreenResolution, other.DeviceScreenResolution)) return false;
      if (DeviceNetwork != other.DeviceNetwork) return false;
      if (OsVersion != other.OsVersion) return false;
      if (OsLanguage != other.OsLanguage) return false;
      if (OsLocale != other.OsLocale) return false;
      // RepeatedField equality compares the elements one by one in order, so the same strings in a
      // different order make the messages unequal.
      if(!officeVersion_.Equals(other.officeVersion_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields. An empty string adds nothing, which stays
      // consistent with Equals because two empty strings are equal anyway.
      int hash = 1;
      if (DeviceModel.Length != 0) hash ^= DeviceModel.GetHashCode();
      if (deviceScreenResolution_ != null) hash ^= DeviceScreenResolution.GetHashCode();
      if (DeviceNetwork.Length != 0) hash ^= DeviceNetwork.GetHashCode();
      if (OsVersion.Length != 0) hash ^= OsVersion.GetHashCode();
      if (OsLanguage.Length != 0) hash ^= OsLanguage.GetHashCode();
      if (OsLocale.Length != 0) hash ^= OsLocale.GetHashCode();
      // The list's hash is mixed in unconditionally, even when the list is empty.
      hash ^= officeVersion_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces JSON text for logs and debugging, not a wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Empty strings are skipped, so an unset field and one set to an empty string produce the
      // same bytes and decode the same way.
      if (DeviceModel.Length != 0) {
        // Tag 10 is field 1 with the length-delimited wire type, (1 << 3) | 2. WriteString then
        // adds the UTF-8 byte length and the bytes.
        output.WriteRawTag(10);
        output.WriteString(DeviceModel);
      }
      if (deviceScreenResolution_ != null) {
        // Tag 18 is field 2, length-delimited. WriteMessage writes the nested size before the
        // nested bytes, so even an all-zero Resolution costs a tag byte and a zero length byte.
        output.WriteRawTag(18);
        output.WriteMessage(DeviceScreenResolution);
      }
      if (DeviceNetwork.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(DeviceNetwork);
      }
      if (OsVersion.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(OsVersion);
      }
      if (OsLanguage.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(OsLanguage);
      }
      if (OsLocale.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(OsLocale);
      }
      // Writes one tag-58 entry for each list element, in list order. An empty list writes
      // nothing.
      officeVersion_.WriteTo(output, _repeated_officeVersion_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Must count exactly what WriteTo emits, under the same conditions, because callers size
      // buffers and enclosing length prefixes from it. For example, a DeviceModel of three ASCII
      // characters adds 1 tag byte, 1 length byte and 3 data bytes, which is 5.
      int size = 0;
      if (DeviceModel.Length != 0) {
        // The 1 is the tag byte. Every field number here is below 16, so each tag fits in a single
        // varint byte.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceModel);
      }
      if (deviceScreenResolution_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DeviceScreenResolution);
      }
      if (DeviceNetwork.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DeviceNetwork);
      }
      if (OsVersion.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OsVersion);
      }
      if (OsLanguage.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OsLanguage);
      }
      if (OsLocale.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OsLocale);
      }
      // Adds a tag byte, a length prefix and the data bytes for each element in the list.
      size += officeVersion_.CalculateSize(_repeated_officeVersion_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SetMetricsInfo other) {
      // Merging null does nothing and raises no error.
      if (other == null) {
        return;
      }
      // Only non-empty values overwrite, so a merge can set a string but can never clear one back
      // to empty.
      if (other.DeviceModel.Length != 0) {
        DeviceModel = other.DeviceModel;
      }
      // The resolution is merged field by field instead of replaced, and an empty one is created
      // first if this side has none. The result therefore never shares the other instance's
      // object.
      if (other.deviceScreenResolution_ != null) {
        if (deviceScreenResolution_ == null) {
          deviceScreenResolution_ = new global::Garrimex.Asyncapi.Messages.SetMetricsInfo.Types.Resolution();
        }
        DeviceScreenResolution.MergeFrom(other.DeviceScreenResolution);
      }
      if (other.DeviceNetwork.Length != 0) {
        DeviceNetwork = other.DeviceNetwork;
      }
      if (other.OsVersion.Length != 0) {
        OsVersion = other.OsVersion;
      }
      if (other.OsLanguage.Length != 0) {
        OsLanguage = other.OsLanguage;
      }
      if (other.OsLocale.Length != 0) {
        OsLocale = other.OsLocale;
      }
      // Appends rather than replaces, so merging the same source twice duplicates its office
      // versions.
      officeVersion_.Add(other.officeVersion_);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. Fields may arrive in any
      // order, and a later occurrence of a scalar overwrites an earlier one.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and discarded, including a known field number sent with an
            // unexpected wire type. Nothing stores them, so they are lost if the message is
            // written back out.
            input.SkipLastField();
            break;
          case 10: {
            DeviceModel = input.ReadString();
            break;
          }
          case 18: {
            // Reuses an existing resolution, so a field split across several occurrences merges
            // into one nested message.
            if (deviceScreenResolution_ == null) {
              deviceScreenResolution_ = new global::Garrimex.Asyncapi.Messages.SetMetricsInfo.Types.Resolution();
            }
            input.ReadMessage(deviceScreenResolution_);
            break;
          }
          case 26: {
            DeviceNetwork = input.ReadString();
            break;
          }
          case 34: {
            OsVersion = input.ReadString();
            break;
          }
          case 42: {
            OsLanguage = input.ReadString();
            break;
          }
          case 50: {
            OsLocale = input.ReadString();
            break;
          }
          case 58: {
            // Each tag-58 occurrence carries one string, and strings are appended in the order
            // they arrive.
            officeVersion_.AddEntriesFrom(input, _repeated_officeVersion_codec);
            break;
          }
        }
      }
    }

    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      ///*Devices information
      /// </summary>
      public sealed class Resolution : pb::IMessage<Resolution> {
        private static readonly pb::MessageParser<Resolution> _parser = new pb::MessageParser<Resolution>(() => new Resolution());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<Resolution> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // The nested descriptor is reached through the parent's NestedTypes list, so it depends
          // on SetMetricsInfo's descriptor resolving first.
          get { return global::Garrimex.Asyncapi.Messages.SetMetricsInfo.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Resolution() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Resolution(Resolution other) : this() {
          // The two unsigned values are the whole state, so plain copies give a full independent
          // clone.
          horizontal_ = other.horizontal_;
          vertical_ = other.vertical_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Resolution Clone() {
          return new Resolution(this);
        }

        /// <summary>Field number for the "horizontal" field.</summary>
        public const int HorizontalFieldNumber = 1;
        /// <summary>
        /// Zero is the unset value for both dimensions, so a reported zero cannot be told apart
        /// from a dimension that was never set.
        /// </summary>
        private uint horizontal_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint Horizontal {
          get { return horizontal_; }
          set {
            horizontal_ = value;
          }
        }

        /// <summary>Field number for the "vertical" field.</summary>
        public const int VerticalFieldNumber = 2;
        private uint vertical_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public uint Vertical {
          get { return vertical_; }
          set {
            vertical_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as Resolution);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(Resolution other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Horizontal != other.Horizontal) return false;
          if (Vertical != other.Vertical) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          // Zero dimensions add nothing to the hash, the same rule WriteTo uses to skip them.
          if (Horizontal != 0) hash ^= Horizontal.GetHashCode();
          if (Vertical != 0) hash ^= Vertical.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          if (Horizontal != 0) {
            // Tag 8 is field 1 with the varint wire type, (1 << 3) | 0.
            output.WriteRawTag(8);
            output.WriteUInt32(Horizontal);
          }
          if (Vertical != 0) {
            // Tag 16 is field 2 with the varint wire type, (2 << 3) | 0.
            output.WriteRawTag(16);
            output.WriteUInt32(Vertical);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (Horizontal != 0) {
            // Worked example: Horizontal 1920 is at least 128 and below 16384, so its varint takes
            // two bytes and the field adds 1 + 2 = 3. Vertical 1080 likewise adds 3, for a total
            // of 6.
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Horizontal);
          }
          if (Vertical != 0) {
            size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Vertical);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(Resolution other) {
          if (other == null) {
            return;
          }
          // A zero in the other instance cannot reset a non-zero value here.
          if (other.Horizontal != 0) {
            Horizontal = other.Horizontal;
          }
          if (other.Vertical != 0) {
            Vertical = other.Vertical;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 8: {
                // If tag 8 appears again, the later value overwrites the earlier one.
                Horizontal = input.ReadUInt32();
                break;
              }
              case 16: {
                Vertical = input.ReadUInt32();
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
  /// Reply wrapper with three independent optional messages: the original SetMetricsInfo query, an
  /// Error and an Empty result. Nothing in this class links them, so any combination of them,
  /// including none, serializes and compares.
  /// </summary>
  public sealed class SetMetricsInfoResult : pb::IMessage<SetMetricsInfoResult> {
    private static readonly pb::MessageParser<SetMetricsInfoResult> _parser = new pb::MessageParser<SetMetricsInfoResult>(() => new SetMetricsInfoResult());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SetMetricsInfoResult> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[62]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetMetricsInfoResult() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetMetricsInfoResult(SetMetricsInfoResult other) : this() {
      // Each nested message that is present is cloned, so the copy shares no mutable state. Absent
      // ones stay null.
      Query = other.query_ != null ? other.Query.Clone() : null;
      Error = other.error_ != null ? other.Error.Clone() : null;
      Result = other.result_ != null ? other.Result.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetMetricsInfoResult Clone() {
      return new SetMetricsInfoResult(this);
    }

    /// <summary>Field number for the "query" field.</summary>
    public const int QueryFieldNumber = 1;
    /// <summary>
    /// Null means absent for all three message fields, and each setter accepts null to clear its
    /// field.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.SetMetricsInfo query_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.SetMetricsInfo Query {
      get { return query_; }
      set {
        query_ = value;
      }
    }

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 2;
    private global::Garrimex.Asyncapi.Messages.Error error_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "result" field.</summary>
    public const int ResultFieldNumber = 3;
    private global::Garrimex.Asyncapi.Messages.Empty result_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Empty Result {
      get { return result_; }
      set {
        result_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SetMetricsInfoResult);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SetMetricsInfoResult other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // When the left side is non-null, object.Equals hands off to that nested message's own
      // Equals. Two nulls count as equal.
      if (!object.Equals(Query, other.Query)) return false;
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(Result, other.Result)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (query_ != null) hash ^= Query.GetHashCode();
      if (error_ != null) hash ^= Error.GetHashCode();
      if (result_ != null) hash ^= Result.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tags 10, 18 and 26 are fields 1, 2 and 3, all length-delimited. A nested message that is
      // present but empty still writes its tag and a zero length.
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
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (query_ != null) {
        // ComputeMessageSize includes the varint length prefix and calls the nested message's
        // CalculateSize, so the sizes add up recursively through the query's own fields.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Query);
      }
      if (error_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
      }
      if (result_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Result);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SetMetricsInfoResult other) {
      if (other == null) {
        return;
      }
      // Each nested message present in the other instance is merged into an existing or newly
      // created one, so fields set only on this side are kept.
      if (other.query_ != null) {
        if (query_ == null) {
          query_ = new global::Garrimex.Asyncapi.Messages.SetMetricsInfo();
        }
        Query.MergeFrom(other.Query);
      }
      if (other.error_ != null) {
        if (error_ == null) {
          error_ = new global::Garrimex.Asyncapi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.result_ != null) {
        if (result_ == null) {
          result_ = new global::Garrimex.Asyncapi.Messages.Empty();
        }
        Result.MergeFrom(other.Result);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Creates the query on first sight and then reads into it. A repeated occurrence
            // merges into that same instance.
            if (query_ == null) {
              query_ = new global::Garrimex.Asyncapi.Messages.SetMetricsInfo();
            }
            input.ReadMessage(query_);
            break;
          }
          case 18: {
            if (error_ == null) {
              error_ = new global::Garrimex.Asyncapi.Messages.Error();
            }
            input.ReadMessage(error_);
            break;
          }
          case 26: {
            if (result_ == null) {
              result_ = new global::Garrimex.Asyncapi.Messages.Empty();
            }
            input.ReadMessage(result_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  ///***
  ///Tells the system to prefer sending pending acks over completing syncs
  /// </summary>
  public sealed class SetMinimizeNetworkUsage : pb::IMessage<SetMinimizeNetworkUsage> {
    private static readonly pb::MessageParser<SetMinimizeNetworkUsage> _parser = new pb::MessageParser<SetMinimizeNetworkUsage>(() => new SetMinimizeNetworkUsage());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SetMinimizeNetworkUsage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[63]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetMinimizeNetworkUsage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetMinimizeNetworkUsage(SetMinimizeNetworkUsage other) : this() {
      minimize_ = other.minimize_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SetMinimizeNetworkUsage Clone() {
      return new SetMinimizeNetworkUsage(this);
    }

    /// <summary>Field number for the "minimize" field.</summary>
    public const int MinimizeFieldNumber = 1;
    /// <summary>
    /// False is the unset value, so only true is ever written.
    /// </summary>
    private bool minimize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Minimize {
      get { return minimize_; }
      set {
        minimize_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SetMinimizeNetworkUsage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SetMinimizeNetworkUsage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Minimize != other.Minimize) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A false flag leaves the hash at 1, matching its absence from the wire.
      if (Minimize != false) hash ^= Minimize.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Minimize != false) {
        output.WriteRawTag(8);
        // Tag 8 is field 1 with the varint wire type. A true bool encodes as the single byte 1.
        output.WriteBool(Minimize);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Minimize != false) {
        // One tag byte plus one value byte, so a set flag costs 2 bytes and an unset one costs 0.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SetMinimizeNetworkUsage other) {
      if (other == null) {
        return;
      }
      // Only true carries over, so merging a false flag cannot turn off a true one here.
      if (other.Minimize != false) {
        Minimize = other.Minimize;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // ReadBool treats any non-zero varint as true. A later tag 8 overwrites an earlier
            // one.
            Minimize = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
