/*
 * Holds the options of a create-live-link request as a protobuf message: a password, an open limit
 * and an expiration value each paired with its own flag, a tracking state, several on/off
 * switches, two nested settings messages and an alternative file name. Values come in through the
 * property setters, through MergeFrom on a CodedInputStream when bytes are parsed, or through
 * MergeFrom on another instance, and they go out through WriteTo, whose byte count CalculateSize
 * must predict exactly. A field still at its default value is never written, and tags the class
 * does not know are kept in _unknownFields, so parsing and then writing again preserves them.
 * Equals, GetHashCode, Clone and both merges cover the same thirteen fields plus the unknown set.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

  /// <summary>
  ///Ask the API to create a live link for a given file or folder.
  ///</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class CreateLiveLink : pb::IMessage<CreateLiveLink> {
    /// <summary>
    /// One shared parser for all callers; its factory builds a fresh empty instance for every
    /// parse, and MergeFrom(CodedInputStream) then fills that instance in.
    /// </summary>
    private static readonly pb::MessageParser<CreateLiveLink> _parser = new pb::MessageParser<CreateLiveLink>(() => new CreateLiveLink());
    /// <summary>
    /// Stays null until MergeFrom meets a tag that no case handles, or until a merged or cloned
    /// source carries unknown fields; every member that reads it checks for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<CreateLiveLink> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is found by its position in the list of message types of the shared
      // reflection data, so this index must stay in step with the order of messages in that
      // schema.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[287]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CreateLiveLink() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CreateLiveLink(CreateLiveLink other) : this() {
      // Strings are immutable and the remaining fields are value types, so assigning them is
      // enough; only the two nested messages below need a deep copy so the copies don't share
      // mutable state.
      password_ = other.password_;
      isOpenLimitSet_ = other.isOpenLimitSet_;
      openLimit_ = other.openLimit_;
      isExpirationDateSet_ = other.isExpirationDateSet_;
      expirationDate_ = other.expirationDate_;
      trackingState_ = other.trackingState_;
      pageviewTracking_ = other.pageviewTracking_;
      isDownloadProtected_ = other.isDownloadProtected_;
      emailNotification_ = other.emailNotification_;
      // The null check keeps an unset nested message unset in the copy instead of creating an
      // empty one, which would change Equals, GetHashCode and WriteTo.
      WatermarkSettings = other.watermarkSettings_ != null ? other.WatermarkSettings.Clone() : null;
      doNotSaveWatermarkSettings_ = other.doNotSaveWatermarkSettings_;
      EmailWhitelist = other.emailWhitelist_ != null ? other.EmailWhitelist.Clone() : null;
      alternativeFilename_ = other.alternativeFilename_;
      // Unknown fields are cloned as well, so a copy writes the same bytes as the original.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public CreateLiveLink Clone() {
      // Deep copy through the copy constructor; changing a nested message of the clone leaves the
      // original untouched.
      return new CreateLiveLink(this);
    }

    /// <summary>Field number for the "password" field.</summary>
    public const int PasswordFieldNumber = 1;
    private string password_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Password {
      get { return password_; }
      set {
        // A null password is rejected with an exception, so Password is never null and the Length
        // checks in GetHashCode, WriteTo and CalculateSize can't fail.
        password_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "is_open_limit_set" field.</summary>
    public const int IsOpenLimitSetFieldNumber = 2;
    private bool isOpenLimitSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsOpenLimitSet {
      get { return isOpenLimitSet_; }
      set {
        isOpenLimitSet_ = value;
      }
    }

    /// <summary>Field number for the "open_limit" field.</summary>
    public const int OpenLimitFieldNumber = 3;
    /// <summary>
    /// A value of zero is not serialized, so a reader sees zero whether it was set or not; the
    /// separate IsOpenLimitSet flag is a field of its own and is written on its own terms.
    /// </summary>
    private uint openLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public uint OpenLimit {
      get { return openLimit_; }
      set {
        openLimit_ = value;
      }
    }

    /// <summary>Field number for the "is_expiration_date_set" field.</summary>
    public const int IsExpirationDateSetFieldNumber = 4;
    private bool isExpirationDateSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsExpirationDateSet {
      get { return isExpirationDateSet_; }
      set {
        isExpirationDateSet_ = value;
      }
    }

    /// <summary>Field number for the "expiration_date" field.</summary>
    public const int ExpirationDateFieldNumber = 5;
    /// <summary>
    /// As with OpenLimit, zero is the default here and is left out of the output;
    /// IsExpirationDateSet travels as an independent field.
    /// </summary>
    private long expirationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long ExpirationDate {
      get { return expirationDate_; }
      set {
        expirationDate_ = value;
      }
    }

    /// <summary>Field number for the "tracking_state" field.</summary>
    public const int TrackingStateFieldNumber = 6;
    /// <summary>
    /// The default enum value is treated as unset and skipped when writing; a number read from the
    /// wire that has no named member is still stored as a cast integer.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState trackingState_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState TrackingState {
      get { return trackingState_; }
      set {
        trackingState_ = value;
      }
    }

    /// <summary>Field number for the "pageview_tracking" field.</summary>
    public const int PageviewTrackingFieldNumber = 7;
    private bool pageviewTracking_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool PageviewTracking {
      get { return pageviewTracking_; }
      set {
        pageviewTracking_ = value;
      }
    }

    /// <summary>Field number for the "is_download_protected" field.</summary>
    public const int IsDownloadProtectedFieldNumber = 8;
    private bool isDownloadProtected_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsDownloadProtected {
      get { return isDownloadProtected_; }
      set {
        isDownloadProtected_ = value;
      }
    }

    /// <summary>Field number for the "email_notification" field.</summary>
    public const int EmailNotificationFieldNumber = 9;
    private bool emailNotification_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool EmailNotification {
      get { return emailNotification_; }
      set {
        emailNotification_ = value;
      }
    }

    /// <summary>Field number for the "watermark_settings" field.</summary>
    public const int WatermarkSettingsFieldNumber = 10;
    /// <summary>
    /// Null means the nested message is absent; in that case WriteTo and CalculateSize skip field
    /// 10 entirely.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings watermarkSettings_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings WatermarkSettings {
      get { return watermarkSettings_; }
      set {
        watermarkSettings_ = value;
      }
    }

    /// <summary>Field number for the "do_not_save_watermark_settings" field.</summary>
    public const int DoNotSaveWatermarkSettingsFieldNumber = 11;
    private bool doNotSaveWatermarkSettings_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool DoNotSaveWatermarkSettings {
      get { return doNotSaveWatermarkSettings_; }
      set {
        doNotSaveWatermarkSettings_ = value;
      }
    }

    /// <summary>Field number for the "email_whitelist" field.</summary>
    public const int EmailWhitelistFieldNumber = 12;
    private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.EmailWhitelist emailWhitelist_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.EmailWhitelist EmailWhitelist {
      get { return emailWhitelist_; }
      set {
        emailWhitelist_ = value;
      }
    }

    /// <summary>Field number for the "alternative_filename" field.</summary>
    public const int AlternativeFilenameFieldNumber = 13;
    private string alternativeFilename_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string AlternativeFilename {
      get { return alternativeFilename_; }
      set {
        // Same null rule as Password, so AlternativeFilename.Length is always safe to read.
        alternativeFilename_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // A non-message object or null becomes null through the "as" cast, which the typed overload
      // answers with false.
      return Equals(other as CreateLiveLink);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(CreateLiveLink other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Strings are compared by value with the string operator, so two distinct instances with the
      // same text count as equal.
      if (Password != other.Password) return false;
      if (IsOpenLimitSet != other.IsOpenLimitSet) return false;
      if (OpenLimit != other.OpenLimit) return false;
      if (IsExpirationDateSet != other.IsExpirationDateSet) return false;
      if (ExpirationDate != other.ExpirationDate) return false;
      if (TrackingState != other.TrackingState) return false;
      if (PageviewTracking != other.PageviewTracking) return false;
      if (IsDownloadProtected != other.IsDownloadProtected) return false;
      if (EmailNotification != other.EmailNotification) return false;
      // object.Equals returns true when both are null and otherwise calls the nested message's own
      // Equals, so an absent and an empty nested message differ.
      if (!object.Equals(WatermarkSettings, other.WatermarkSettings)) return false;
      if (DoNotSaveWatermarkSettings != other.DoNotSaveWatermarkSettings) return false;
      if (!object.Equals(EmailWhitelist, other.EmailWhitelist)) return false;
      if (AlternativeFilename != other.AlternativeFilename) return false;
      // Messages that agree on every known field but carry different unknown fields are still
      // unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Only non-default fields are folded in, matching Equals: two equal messages leave the same
      // fields at default and so produce the same hash.
      int hash = 1;
      if (Password.Length != 0) hash ^= Password.GetHashCode();
      if (IsOpenLimitSet != false) hash ^= IsOpenLimitSet.GetHashCode();
      if (OpenLimit != 0) hash ^= OpenLimit.GetHashCode();
      if (IsExpirationDateSet != false) hash ^= IsExpirationDateSet.GetHashCode();
      if (ExpirationDate != 0L) hash ^= ExpirationDate.GetHashCode();
      if (TrackingState != default(global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState)) hash ^= TrackingState.GetHashCode();
      if (PageviewTracking != false) hash ^= PageviewTracking.GetHashCode();
      if (IsDownloadProtected != false) hash ^= IsDownloadProtected.GetHashCode();
      if (EmailNotification != false) hash ^= EmailNotification.GetHashCode();
      if (watermarkSettings_ != null) hash ^= WatermarkSettings.GetHashCode();
      if (DoNotSaveWatermarkSettings != false) hash ^= DoNotSaveWatermarkSettings.GetHashCode();
      if (emailWhitelist_ != null) hash ^= EmailWhitelist.GetHashCode();
      if (AlternativeFilename.Length != 0) hash ^= AlternativeFilename.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Produces the diagnostic JSON form of the message rather than the wire bytes.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Password.Length != 0) {
        // Each tag is the field number shifted left by three bits with the wire type in the low
        // bits; for Password, field 1 with length-delimited type 2 gives (1 << 3) | 2 = 10.
        output.WriteRawTag(10);
        output.WriteString(Password);
      }
      if (IsOpenLimitSet != false) {
        // Field 2 with varint type 0 gives (2 << 3) | 0 = 16; the same rule gives 24, 32, 40, 48,
        // 56, 64, 72 and 88 for the other scalar fields.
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
        // WriteInt64 encodes the value as a varint, so a negative ExpirationDate takes ten bytes
        // on the wire.
        output.WriteInt64(ExpirationDate);
      }
      if (TrackingState != default(global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState)) {
        output.WriteRawTag(48);
        output.WriteEnum((int) TrackingState);
      }
      if (PageviewTracking != false) {
        output.WriteRawTag(56);
        output.WriteBool(PageviewTracking);
      }
      if (IsDownloadProtected != false) {
        output.WriteRawTag(64);
        output.WriteBool(IsDownloadProtected);
      }
      if (EmailNotification != false) {
        output.WriteRawTag(72);
        output.WriteBool(EmailNotification);
      }
      if (watermarkSettings_ != null) {
        // Field 10 as a length-delimited nested message: (10 << 3) | 2 = 82; WriteMessage writes
        // the nested length before its bytes.
        output.WriteRawTag(82);
        output.WriteMessage(WatermarkSettings);
      }
      if (DoNotSaveWatermarkSettings != false) {
        output.WriteRawTag(88);
        output.WriteBool(DoNotSaveWatermarkSettings);
      }
      if (emailWhitelist_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(EmailWhitelist);
      }
      if (AlternativeFilename.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(AlternativeFilename);
      }
      if (_unknownFields != null) {
        // Unknown fields go last, after the known ones, so a parsed message can be written back
        // without dropping data it didn't recognise.
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Each branch must use the same condition as the matching branch in WriteTo, or the size
      // will not match the bytes actually written.
      int size = 0;
      if (Password.Length != 0) {
        // The leading 1 is the tag, which fits in one byte because every field number here is at
        // most 15; ComputeStringSize adds the length prefix and the UTF-8 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Password);
      }
      if (IsOpenLimitSet != false) {
        // One tag byte plus one byte for the bool, which is encoded as a single-byte varint.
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
      if (TrackingState != default(global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState)) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) TrackingState);
      }
      if (PageviewTracking != false) {
        size += 1 + 1;
      }
      if (IsDownloadProtected != false) {
        size += 1 + 1;
      }
      if (EmailNotification != false) {
        size += 1 + 1;
      }
      if (watermarkSettings_ != null) {
        // ComputeMessageSize includes the nested message's length prefix as well as its body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WatermarkSettings);
      }
      if (DoNotSaveWatermarkSettings != false) {
        size += 1 + 1;
      }
      if (emailWhitelist_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(EmailWhitelist);
      }
      if (AlternativeFilename.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AlternativeFilename);
      }
      if (_unknownFields != null) {
        // Unknown fields carry their own tags, so their size is added as a whole without any extra
        // tag byte.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(CreateLiveLink other) {
      // A null source is ignored rather than treated as an error, leaving this instance unchanged.
      if (other == null) {
        return;
      }
      // Only non-default values in the source overwrite this instance, so a merge can turn a flag
      // on but never back to false, and can never reset a number to zero or a string to empty.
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
      if (other.TrackingState != default(global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState)) {
        TrackingState = other.TrackingState;
      }
      if (other.PageviewTracking != false) {
        PageviewTracking = other.PageviewTracking;
      }
      if (other.IsDownloadProtected != false) {
        IsDownloadProtected = other.IsDownloadProtected;
      }
      if (other.EmailNotification != false) {
        EmailNotification = other.EmailNotification;
      }
      if (other.watermarkSettings_ != null) {
        // A nested message is merged field by field rather than replaced, creating an empty target
        // first when this instance has none, so values set here and absent in the source survive.
        if (watermarkSettings_ == null) {
          watermarkSettings_ = new global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings();
        }
        WatermarkSettings.MergeFrom(other.WatermarkSettings);
      }
      if (other.DoNotSaveWatermarkSettings != false) {
        DoNotSaveWatermarkSettings = other.DoNotSaveWatermarkSettings;
      }
      if (other.emailWhitelist_ != null) {
        if (emailWhitelist_ == null) {
          emailWhitelist_ = new global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.EmailWhitelist();
        }
        EmailWhitelist.MergeFrom(other.EmailWhitelist);
      }
      if (other.AlternativeFilename.Length != 0) {
        AlternativeFilename = other.AlternativeFilename;
      }
      // Unknown fields from both sides are combined instead of the source's set replacing this
      // one.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current nested message's limit, which
      // ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag not matched below is kept in the unknown set with its value, so fields from
            // a newer schema survive a round trip through this class.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            // If a tag appears more than once, each later scalar value overwrites the earlier one,
            // so the last occurrence wins.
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
            // The backing field is assigned directly with a cast, so an enum number with no named
            // member is kept as it is and written back unchanged.
            trackingState_ = (global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState) input.ReadEnum();
            break;
          }
          case 56: {
            PageviewTracking = input.ReadBool();
            break;
          }
          case 64: {
            IsDownloadProtected = input.ReadBool();
            break;
          }
          case 72: {
            EmailNotification = input.ReadBool();
            break;
          }
          case 82: {
            // A repeated field 10 in the stream merges into the existing nested message rather
            // than replacing it, the same rule MergeFrom(CreateLiveLink) applies.
            if (watermarkSettings_ == null) {
              watermarkSettings_ = new global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings();
            }
            // ReadMessage reads the length prefix and limits parsing to that many bytes while it
            // fills the nested message.
            input.ReadMessage(watermarkSettings_);
            break;
          }
          case 88: {
            DoNotSaveWatermarkSettings = input.ReadBool();
            break;
          }
          case 98: {
            // Created on first use so that an absent field 12 leaves EmailWhitelist null.
            if (emailWhitelist_ == null) {
              emailWhitelist_ = new global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.EmailWhitelist();
            }
            input.ReadMessage(emailWhitelist_);
            break;
          }
          case 106: {
            // Goes through the setter; ReadString returns a string, never null, so the null check
            // does not throw here.
            AlternativeFilename = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#pragma warning restore 1591, 0612, 3021
