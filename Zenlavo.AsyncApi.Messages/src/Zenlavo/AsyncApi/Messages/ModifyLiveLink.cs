/*
 * Holds a request to change a live link's settings as a protobuf message and converts it to and
 * from the binary wire format. Most settings travel as a value plus a separate boolean field.
 * Every field equal to its default (false, 0, empty string, TrackingState.All, OptionalBool.NotSet
 * or a null submessage) is left out when writing. WriteTo and CalculateSize walk the fields in the
 * same order with the same conditions, so the size computed up front matches the bytes written.
 * MergeFrom(CodedInputStream) is the reverse path: it reads tags until the input ends and keeps
 * any tag it does not handle in _unknownFields, which WriteTo emits again at the end.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

  public sealed class ModifyLiveLink : pb::IMessage<ModifyLiveLink> {
    /// <summary>
    /// Shared parser whose factory creates a fresh empty instance for each parse, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<ModifyLiveLink> _parser = new pb::MessageParser<ModifyLiveLink>(() => new ModifyLiveLink());
    /// <summary>
    /// Holds fields read from input whose tags no case handles. It stays null until the first such
    /// tag and is then compared, hashed, sized and written back along with the known fields.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ModifyLiveLink> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds the descriptor by position in MessagesReflection's message list, so this index has
      // to stay in step with that list.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[289]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ModifyLiveLink() {
    }

    /// <summary>
    /// Copies value fields and the immutable password string as they are. The two submessages and
    /// the unknown fields are cloned rather than shared, so changing the copy's WatermarkSettings
    /// or EmailWhitelist does not touch the source's instances.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ModifyLiveLink(ModifyLiveLink other) : this() {
      isOpenLimitSet_ = other.isOpenLimitSet_;
      openLimit_ = other.openLimit_;
      isExpirationDateSet_ = other.isExpirationDateSet_;
      expirationDate_ = other.expirationDate_;
      isNewPasswordSet_ = other.isNewPasswordSet_;
      newPassword_ = other.newPassword_;
      isNewTrackingStateSet_ = other.isNewTrackingStateSet_;
      newTrackingState_ = other.newTrackingState_;
      pageviewTracking_ = other.pageviewTracking_;
      isDownloadProtected_ = other.isDownloadProtected_;
      emailNotification_ = other.emailNotification_;
      saveSettings_ = other.saveSettings_;
      isNewWatermarkSettingsSet_ = other.isNewWatermarkSettingsSet_;
      watermarkSettings_ = other.watermarkSettings_ != null ? other.watermarkSettings_.Clone() : null;
      isNewEmailWhitelistSet_ = other.isNewEmailWhitelistSet_;
      emailWhitelist_ = other.emailWhitelist_ != null ? other.emailWhitelist_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ModifyLiveLink Clone() {
      return new ModifyLiveLink(this);
    }

    /// <summary>Field number for the "IsOpenLimitSet" field.</summary>
    public const int IsOpenLimitSetFieldNumber = 1;
    /// <summary>
    /// This is a field of its own, written only when true. A zero OpenLimit is not written at all,
    /// so on the wire an explicit 0 and an absent value look alike, and this flag is sent
    /// independently of that value.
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
    public const int OpenLimitFieldNumber = 2;
    private uint openLimit_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint OpenLimit {
      get { return openLimit_; }
      set {
        openLimit_ = value;
      }
    }

    /// <summary>Field number for the "IsExpirationDateSet" field.</summary>
    public const int IsExpirationDateSetFieldNumber = 3;
    private bool isExpirationDateSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsExpirationDateSet {
      get { return isExpirationDateSet_; }
      set {
        isExpirationDateSet_ = value;
      }
    }

    /// <summary>Field number for the "ExpirationDate" field.</summary>
    public const int ExpirationDateFieldNumber = 4;
    /// <summary>
    /// Signed 64-bit value written as a plain varint through WriteInt64. A negative value therefore
    /// takes ten bytes, while 0 is not written at all.
    /// </summary>
    private long expirationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long ExpirationDate {
      get { return expirationDate_; }
      set {
        expirationDate_ = value;
      }
    }

    /// <summary>Field number for the "IsNewPasswordSet" field.</summary>
    public const int IsNewPasswordSetFieldNumber = 5;
    private bool isNewPasswordSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsNewPasswordSet {
      get { return isNewPasswordSet_; }
      set {
        isNewPasswordSet_ = value;
      }
    }

    /// <summary>Field number for the "NewPassword" field.</summary>
    public const int NewPasswordFieldNumber = 6;
    /// <summary>
    /// Starts as the empty string, and the setter rejects null through CheckNotNull. That is what
    /// lets the hash, write, size and merge paths read NewPassword.Length without a null check.
    /// </summary>
    private string newPassword_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string NewPassword {
      get { return newPassword_; }
      set {
        newPassword_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "IsNewTrackingStateSet" field.</summary>
    public const int IsNewTrackingStateSetFieldNumber = 7;
    private bool isNewTrackingStateSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsNewTrackingStateSet {
      get { return isNewTrackingStateSet_; }
      set {
        isNewTrackingStateSet_ = value;
      }
    }

    /// <summary>Field number for the "NewTrackingState" field.</summary>
    public const int NewTrackingStateFieldNumber = 8;
    /// <summary>
    /// Defaults to TrackingState.All, which plays the role of absent: it is skipped when writing,
    /// and MergeFrom(ModifyLiveLink) never copies it over another value.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState newTrackingState_ = global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState.All;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState NewTrackingState {
      get { return newTrackingState_; }
      set {
        newTrackingState_ = value;
      }
    }

    /// <summary>Field number for the "PageviewTracking" field.</summary>
    public const int PageviewTrackingFieldNumber = 9;
    /// <summary>
    /// Defaults to OptionalBool.NotSet. While it holds that value it is omitted from the output and
    /// not copied by MergeFrom(ModifyLiveLink); EmailNotification below follows the same rule.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool pageviewTracking_ = global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.NotSet;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool PageviewTracking {
      get { return pageviewTracking_; }
      set {
        pageviewTracking_ = value;
      }
    }

    /// <summary>Field number for the "IsDownloadProtected" field.</summary>
    public const int IsDownloadProtectedFieldNumber = 10;
    private bool isDownloadProtected_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsDownloadProtected {
      get { return isDownloadProtected_; }
      set {
        isDownloadProtected_ = value;
      }
    }

    /// <summary>Field number for the "EmailNotification" field.</summary>
    public const int EmailNotificationFieldNumber = 11;
    private global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool emailNotification_ = global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.NotSet;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool EmailNotification {
      get { return emailNotification_; }
      set {
        emailNotification_ = value;
      }
    }

    /// <summary>Field number for the "SaveSettings" field.</summary>
    public const int SaveSettingsFieldNumber = 12;
    private bool saveSettings_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SaveSettings {
      get { return saveSettings_; }
      set {
        saveSettings_ = value;
      }
    }

    /// <summary>Field number for the "IsNewWatermarkSettingsSet" field.</summary>
    public const int IsNewWatermarkSettingsSetFieldNumber = 13;
    private bool isNewWatermarkSettingsSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsNewWatermarkSettingsSet {
      get { return isNewWatermarkSettingsSet_; }
      set {
        isNewWatermarkSettingsSet_ = value;
      }
    }

    /// <summary>Field number for the "WatermarkSettings" field.</summary>
    public const int WatermarkSettingsFieldNumber = 14;
    /// <summary>
    /// Submessage that is null until assigned, merged or read. Null writes nothing, while any
    /// non-null instance, even one with no fields set, is written as field 14 with its length
    /// prefix.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings watermarkSettings_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings WatermarkSettings {
      get { return watermarkSettings_; }
      set {
        watermarkSettings_ = value;
      }
    }

    /// <summary>Field number for the "IsNewEmailWhitelistSet" field.</summary>
    public const int IsNewEmailWhitelistSetFieldNumber = 15;
    private bool isNewEmailWhitelistSet_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsNewEmailWhitelistSet {
      get { return isNewEmailWhitelistSet_; }
      set {
        isNewEmailWhitelistSet_ = value;
      }
    }

    /// <summary>Field number for the "EmailWhitelist" field.</summary>
    public const int EmailWhitelistFieldNumber = 16;
    /// <summary>
    /// Field 16 is the only field here whose tag does not fit in one byte. That is why WriteTo
    /// emits two tag bytes for it and CalculateSize counts 2.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.EmailWhitelist emailWhitelist_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.EmailWhitelist EmailWhitelist {
      get { return emailWhitelist_; }
      set {
        emailWhitelist_ = value;
      }
    }

    /// <summary>
    /// The as cast turns null or any other type into null, which the typed overload answers with
    /// false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as ModifyLiveLink);
    }

    /// <summary>
    /// Compares every field in field-number order. Submessages go through object.Equals, so two
    /// nulls match. The unknown fields are compared last, so two messages with equal known fields
    /// still differ if one carried an extra unrecognised tag.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(ModifyLiveLink other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (IsOpenLimitSet != other.IsOpenLimitSet) return false;
      if (OpenLimit != other.OpenLimit) return false;
      if (IsExpirationDateSet != other.IsExpirationDateSet) return false;
      if (ExpirationDate != other.ExpirationDate) return false;
      if (IsNewPasswordSet != other.IsNewPasswordSet) return false;
      if (NewPassword != other.NewPassword) return false;
      if (IsNewTrackingStateSet != other.IsNewTrackingStateSet) return false;
      if (NewTrackingState != other.NewTrackingState) return false;
      if (PageviewTracking != other.PageviewTracking) return false;
      if (IsDownloadProtected != other.IsDownloadProtected) return false;
      if (EmailNotification != other.EmailNotification) return false;
      if (SaveSettings != other.SaveSettings) return false;
      if (IsNewWatermarkSettingsSet != other.IsNewWatermarkSettingsSet) return false;
      if (!object.Equals(WatermarkSettings, other.WatermarkSettings)) return false;
      if (IsNewEmailWhitelistSet != other.IsNewEmailWhitelistSet) return false;
      if (!object.Equals(EmailWhitelist, other.EmailWhitelist)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each field that is not at its default, then the unknown
    /// fields. Skipping default-valued fields keeps this consistent with Equals: equal messages
    /// hold the same values, so they skip and include the same fields.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (IsOpenLimitSet != false) hash ^= IsOpenLimitSet.GetHashCode();
      if (OpenLimit != 0) hash ^= OpenLimit.GetHashCode();
      if (IsExpirationDateSet != false) hash ^= IsExpirationDateSet.GetHashCode();
      if (ExpirationDate != 0L) hash ^= ExpirationDate.GetHashCode();
      if (IsNewPasswordSet != false) hash ^= IsNewPasswordSet.GetHashCode();
      if (NewPassword.Length != 0) hash ^= NewPassword.GetHashCode();
      if (IsNewTrackingStateSet != false) hash ^= IsNewTrackingStateSet.GetHashCode();
      if (NewTrackingState != global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState.All) hash ^= NewTrackingState.GetHashCode();
      if (PageviewTracking != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.NotSet) hash ^= PageviewTracking.GetHashCode();
      if (IsDownloadProtected != false) hash ^= IsDownloadProtected.GetHashCode();
      if (EmailNotification != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.NotSet) hash ^= EmailNotification.GetHashCode();
      if (SaveSettings != false) hash ^= SaveSettings.GetHashCode();
      if (IsNewWatermarkSettingsSet != false) hash ^= IsNewWatermarkSettingsSet.GetHashCode();
      if (watermarkSettings_ != null) hash ^= WatermarkSettings.GetHashCode();
      if (IsNewEmailWhitelistSet != false) hash ^= IsNewEmailWhitelistSet.GetHashCode();
      if (emailWhitelist_ != null) hash ^= EmailWhitelist.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Returns the JSON rendering produced by JsonFormatter.ToDiagnosticString.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Each raw tag is the field number shifted left by three, OR'd with the wire type. For
    /// example, 8 is field 1 as a varint (1&lt;&lt;3|0), 50 is field 6 length-delimited
    /// (6&lt;&lt;3|2) and 114 is field 14 (14&lt;&lt;3|2). Fields go out in ascending number and
    /// only when not at their default, and these conditions must match CalculateSize one for one.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (IsOpenLimitSet != false) {
        output.WriteRawTag(8);
        output.WriteBool(IsOpenLimitSet);
      }
      if (OpenLimit != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(OpenLimit);
      }
      if (IsExpirationDateSet != false) {
        output.WriteRawTag(24);
        output.WriteBool(IsExpirationDateSet);
      }
      if (ExpirationDate != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(ExpirationDate);
      }
      if (IsNewPasswordSet != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsNewPasswordSet);
      }
      // An empty NewPassword is skipped, so on the wire it is the same as no password field.
      if (NewPassword.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(NewPassword);
      }
      if (IsNewTrackingStateSet != false) {
        output.WriteRawTag(56);
        output.WriteBool(IsNewTrackingStateSet);
      }
      if (NewTrackingState != global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState.All) {
        output.WriteRawTag(64);
        // Enum values are written as their int value in varint form.
        output.WriteEnum((int) NewTrackingState);
      }
      if (PageviewTracking != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.NotSet) {
        output.WriteRawTag(72);
        output.WriteEnum((int) PageviewTracking);
      }
      if (IsDownloadProtected != false) {
        output.WriteRawTag(80);
        output.WriteBool(IsDownloadProtected);
      }
      if (EmailNotification != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.NotSet) {
        output.WriteRawTag(88);
        output.WriteEnum((int) EmailNotification);
      }
      if (SaveSettings != false) {
        output.WriteRawTag(96);
        output.WriteBool(SaveSettings);
      }
      if (IsNewWatermarkSettingsSet != false) {
        output.WriteRawTag(104);
        output.WriteBool(IsNewWatermarkSettingsSet);
      }
      // The test is on the backing field. A non-null submessage with nothing set still produces
      // tag 114 followed by a zero length.
      if (watermarkSettings_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(WatermarkSettings);
      }
      if (IsNewEmailWhitelistSet != false) {
        output.WriteRawTag(120);
        output.WriteBool(IsNewEmailWhitelistSet);
      }
      if (emailWhitelist_ != null) {
        // Field 16 length-delimited gives 16<<3|2 = 130, which is above 127, so its varint takes
        // two bytes. The first is 130 (low seven bits 2 with the continuation bit set) and the
        // second is 1 (130 >> 7).
        output.WriteRawTag(130, 1);
        output.WriteMessage(EmailWhitelist);
      }
      // Unknown fields are appended after all known fields, in the form in which they were read.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Mirrors WriteTo: each present field adds its tag bytes plus its value bytes. A bool is
    /// always 1 + 1, since only true is written and it takes one byte. Varint values use the
    /// Compute helpers, so an OpenLimit of 300 adds 1 + 2 = 3. The string and message helpers
    /// include the length prefix.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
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
      if (IsNewPasswordSet != false) {
        size += 1 + 1;
      }
      if (NewPassword.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(NewPassword);
      }
      if (IsNewTrackingStateSet != false) {
        size += 1 + 1;
      }
      if (NewTrackingState != global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState.All) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) NewTrackingState);
      }
      if (PageviewTracking != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.NotSet) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) PageviewTracking);
      }
      if (IsDownloadProtected != false) {
        size += 1 + 1;
      }
      if (EmailNotification != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.NotSet) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) EmailNotification);
      }
      if (SaveSettings != false) {
        size += 1 + 1;
      }
      if (IsNewWatermarkSettingsSet != false) {
        size += 1 + 1;
      }
      if (watermarkSettings_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WatermarkSettings);
      }
      if (IsNewEmailWhitelistSet != false) {
        size += 1 + 1;
      }
      if (emailWhitelist_ != null) {
        // Counts 2 rather than 1 because tag 130 encodes as two bytes, as in WriteTo.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(EmailWhitelist);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Overlays other onto this instance and ignores a null other. A scalar or enum field is copied
    /// only when other's value is not the default, so a merge can set a flag to true or change a
    /// number but never reset a field to false, 0, empty, All or NotSet. Submessages are merged
    /// field by field into the existing instance, or into a new empty one when this side is null,
    /// instead of replacing the reference.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(ModifyLiveLink other) {
      if (other == null) {
        return;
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
      if (other.IsNewPasswordSet != false) {
        IsNewPasswordSet = other.IsNewPasswordSet;
      }
      if (other.NewPassword.Length != 0) {
        NewPassword = other.NewPassword;
      }
      if (other.IsNewTrackingStateSet != false) {
        IsNewTrackingStateSet = other.IsNewTrackingStateSet;
      }
      if (other.NewTrackingState != global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState.All) {
        NewTrackingState = other.NewTrackingState;
      }
      if (other.PageviewTracking != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.NotSet) {
        PageviewTracking = other.PageviewTracking;
      }
      if (other.IsDownloadProtected != false) {
        IsDownloadProtected = other.IsDownloadProtected;
      }
      if (other.EmailNotification != global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool.NotSet) {
        EmailNotification = other.EmailNotification;
      }
      if (other.SaveSettings != false) {
        SaveSettings = other.SaveSettings;
      }
      if (other.IsNewWatermarkSettingsSet != false) {
        IsNewWatermarkSettingsSet = other.IsNewWatermarkSettingsSet;
      }
      if (other.watermarkSettings_ != null) {
        if (watermarkSettings_ == null) {
          WatermarkSettings = new global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings();
        }
        WatermarkSettings.MergeFrom(other.WatermarkSettings);
      }
      if (other.IsNewEmailWhitelistSet != false) {
        IsNewEmailWhitelistSet = other.IsNewEmailWhitelistSet;
      }
      if (other.emailWhitelist_ != null) {
        if (emailWhitelist_ == null) {
          EmailWhitelist = new global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.EmailWhitelist();
        }
        EmailWhitelist.MergeFrom(other.EmailWhitelist);
      }
      // Combines the unknown fields of both sides through UnknownFieldSet.MergeFrom and keeps the
      // result as this instance's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of the input, and switches on the whole tag
    /// value. The same field number arriving with another wire type therefore lands in default and
    /// is kept as unknown. Fields are not cleared first, so a repeated scalar ends with the last
    /// value read, and calling this on a used instance layers the input on top.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags are stored together with their data rather than skipped, so
            // WriteTo sends them on unchanged.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            IsOpenLimitSet = input.ReadBool();
            break;
          }
          case 16: {
            OpenLimit = input.ReadUInt32();
            break;
          }
          case 24: {
            IsExpirationDateSet = input.ReadBool();
            break;
          }
          case 32: {
            ExpirationDate = input.ReadInt64();
            break;
          }
          case 40: {
            IsNewPasswordSet = input.ReadBool();
            break;
          }
          case 50: {
            NewPassword = input.ReadString();
            break;
          }
          case 56: {
            IsNewTrackingStateSet = input.ReadBool();
            break;
          }
          case 64: {
            // ReadEnum returns the raw int, and the cast does no range check, so a number the enum
            // does not name is kept as that number.
            NewTrackingState = (global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState) input.ReadEnum();
            break;
          }
          case 72: {
            PageviewTracking = (global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool) input.ReadEnum();
            break;
          }
          case 80: {
            IsDownloadProtected = input.ReadBool();
            break;
          }
          case 88: {
            EmailNotification = (global::Zenlavo.AsyncApi.Messages.Helpers.Types.OptionalBool) input.ReadEnum();
            break;
          }
          case 96: {
            SaveSettings = input.ReadBool();
            break;
          }
          case 104: {
            IsNewWatermarkSettingsSet = input.ReadBool();
            break;
          }
          case 114: {
            // Creates the submessage only when absent, so a second occurrence of field 14 merges
            // into the first instead of replacing it.
            if (watermarkSettings_ == null) {
              WatermarkSettings = new global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings();
            }
            input.ReadMessage(WatermarkSettings);
            break;
          }
          case 120: {
            IsNewEmailWhitelistSet = input.ReadBool();
            break;
          }
          // ReadTag returns the decoded tag, so the two wire bytes 130, 1 arrive here as the
          // single value 130.
          case 130: {
            if (emailWhitelist_ == null) {
              EmailWhitelist = new global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.EmailWhitelist();
            }
            input.ReadMessage(EmailWhitelist);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
