/*
 * Defines a protocol buffer message that carries a link's state as seen by a browser: file
 * details, protection and expiry flags, tracking, datacenter and database identifiers, e-signing
 * status, read/join/write permissions, and a list of signer fields. A nested message pairs a
 * string id with a signing field. Both classes follow the same cycle: the static parser builds an
 * empty instance, and MergeFrom(CodedInputStream) fills it tag by tag. WriteTo and CalculateSize
 * walk the fields in ascending field-number order and skip default values, so the size they report
 * matches the bytes they write. Clone, Equals, GetHashCode and MergeFrom(other) each cover every
 * field, plus the set of unrecognised fields kept from parsing.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {

  #region Messages
  /// <summary>
  /// Fields 1 to 15 use one-byte wire tags and fields 16 to 30 use two-byte tags, which is why the
  /// size and write code switches from 1 to 2 partway through. Scalars count as "unset" when they
  /// hold their zero, empty or false value, so such values are never serialised.
  /// </summary>
  public sealed class LiveLinkBrowserState : pb::IMessage<LiveLinkBrowserState> {
    /// <summary>
    /// The factory hands the parser a fresh, all-default instance, which the parser then fills
    /// through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<LiveLinkBrowserState> _parser = new pb::MessageParser<LiveLinkBrowserState>(() => new LiveLinkBrowserState());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LiveLinkBrowserState> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The lookup is by position in the reflection descriptor's message list, so the index has to
      // stay aligned with the message order in that descriptor.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[61]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Field number for the "state" field.
    /// </summary>
    public const int StateFieldNumber = 1;
    /// <summary>
    /// The zero value is LinkInfoMissing, which WriteTo, CalculateSize and MergeFrom all treat as
    /// unset.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.LiveLinkBrowserState.Types.State state_ = 0;
    /// <summary>
    /// Field number for the "file_name" field.
    /// </summary>
    public const int FileNameFieldNumber = 2;
    /// <summary>
    /// String fields start as empty rather than null, and their setters reject null. This lets
    /// WriteTo, CalculateSize, GetHashCode and MergeFrom read .Length without a null check, and an
    /// empty string is never sent on the wire.
    /// </summary>
    private string fileName_ = "";
    /// <summary>
    /// Field number for the "file_size" field.
    /// </summary>
    public const int FileSizeFieldNumber = 3;
    /// <summary>
    /// Written as an unsigned varint, so small sizes take fewer bytes. A size of 0 is
    /// indistinguishable from "not set".
    /// </summary>
    private ulong fileSize_;
    /// <summary>
    /// Field number for the "creator" field.
    /// </summary>
    public const int CreatorFieldNumber = 4;
    /// <summary>
    /// Null means the sub-message is absent. Every method that touches it checks for null before
    /// serialising, hashing or merging.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.User creator_;
    /// <summary>
    /// Field number for the "is_password_protected" field.
    /// </summary>
    public const int IsPasswordProtectedFieldNumber = 5;
    private bool isPasswordProtected_;
    /// <summary>
    /// Field number for the "is_expired" field.
    /// </summary>
    public const int IsExpiredFieldNumber = 6;
    private bool isExpired_;
    /// <summary>
    /// Field number for the "is_limit_exceeded" field.
    /// </summary>
    public const int IsLimitExceededFieldNumber = 7;
    private bool isLimitExceeded_;
    /// <summary>
    /// Field number for the "is_bad_password_limit_exceeded" field.
    /// </summary>
    public const int IsBadPasswordLimitExceededFieldNumber = 8;
    private bool isBadPasswordLimitExceeded_;
    /// <summary>
    /// Field number for the "is_directory" field.
    /// </summary>
    public const int IsDirectoryFieldNumber = 9;
    private bool isDirectory_;
    /// <summary>
    /// Field number for the "tracking_state" field.
    /// </summary>
    public const int TrackingStateFieldNumber = 10;
    private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState trackingState_ = 0;
    /// <summary>
    /// Field number for the "consumption_tracking_state" field.
    /// </summary>
    public const int ConsumptionTrackingStateFieldNumber = 11;
    private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.ConsumptionTrackingState consumptionTrackingState_ = 0;
    /// <summary>
    /// Field number for the "url" field.
    /// </summary>
    public const int UrlFieldNumber = 12;
    private string url_ = "";
    /// <summary>
    /// Field number for the "datacenter_id" field.
    /// </summary>
    public const int DatacenterIdFieldNumber = 13;
    private string datacenterId_ = "";
    /// <summary>
    /// Field number for the "datacenter_name" field.
    /// </summary>
    public const int DatacenterNameFieldNumber = 14;
    private string datacenterName_ = "";
    /// <summary>
    /// Field number for the "is_download_protected" field.
    /// </summary>
    public const int IsDownloadProtectedFieldNumber = 15;
    private bool isDownloadProtected_;
    /// <summary>
    /// Field number for the "watermark_settings" field.
    /// </summary>
    public const int WatermarkSettingsFieldNumber = 16;
    /// <summary>
    /// As with creator_, null means absent. Its tag is field 16, so it needs a two-byte tag on the
    /// wire.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings watermarkSettings_;
    /// <summary>
    /// Field number for the "database_id" field.
    /// </summary>
    public const int DatabaseIdFieldNumber = 17;
    private string databaseId_ = "";
    /// <summary>
    /// Field number for the "link_usage" field.
    /// </summary>
    public const int LinkUsageFieldNumber = 18;
    private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.LinkUsage linkUsage_ = 0;
    /// <summary>
    /// Field number for the "esign_type" field.
    /// </summary>
    public const int EsignTypeFieldNumber = 19;
    private global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.EsignType esignType_ = 0;
    /// <summary>
    /// Field number for the "can_sign" field.
    /// </summary>
    public const int CanSignFieldNumber = 20;
    private bool canSign_;
    /// <summary>
    /// Field number for the "is_signed_by_me" field.
    /// </summary>
    public const int IsSignedByMeFieldNumber = 21;
    private bool isSignedByMe_;
    /// <summary>
    /// Field number for the "is_signed_by_all" field.
    /// </summary>
    public const int IsSignedByAllFieldNumber = 22;
    private bool isSignedByAll_;
    /// <summary>
    /// Field number for the "signer_name_suggestion" field.
    /// </summary>
    public const int SignerNameSuggestionFieldNumber = 23;
    private string signerNameSuggestion_ = "";
    /// <summary>
    /// Field number for the "signer_field" field.
    /// </summary>
    public const int SignerFieldFieldNumber = 24;
    /// <summary>
    /// 194 is field 24 shifted left three bits with wire type 2 (length-delimited): 24 * 8 + 2 =
    /// 194. The same value appears as the case label in MergeFrom(CodedInputStream), and the codec
    /// writes it before every element.
    /// </summary>
    private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.LiveLinkBrowserState.Types.DocumentSigningFieldWithId> _repeated_signerField_codec
        = pb::FieldCodec.ForMessage(194, global::Zenlavo.AsyncApi.Messages.LiveLinkBrowserState.Types.DocumentSigningFieldWithId.Parser);
    /// <summary>
    /// The list instance is never replaced outside the copy constructor, so code that holds the
    /// SignerField reference sees every later change made to the message.
    /// </summary>
    private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.LiveLinkBrowserState.Types.DocumentSigningFieldWithId> signerField_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.LiveLinkBrowserState.Types.DocumentSigningFieldWithId>();
    /// <summary>
    /// Field number for the "is_expiration_date_set" field.
    /// </summary>
    public const int IsExpirationDateSetFieldNumber = 25;
    private bool isExpirationDateSet_;
    /// <summary>
    /// Field number for the "expiration_date" field.
    /// </summary>
    public const int ExpirationDateFieldNumber = 26;
    /// <summary>
    /// A value of 0 is skipped when writing, so on the wire a zero expiration looks the same as an
    /// absent one. IsExpirationDateSet is carried as its own field 25.
    /// </summary>
    private long expirationDate_;
    /// <summary>
    /// Field number for the "qualified_document_signing_transaction_status" field.
    /// </summary>
    public const int QualifiedDocumentSigningTransactionStatusFieldNumber = 27;
    /// <summary>
    /// Defaults to Pending, whose number is 0, so a Pending status is never written out.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.LiveLinkBrowserState.Types.QualifiedDocumentSigningTransactionStatus qualifiedDocumentSigningTransactionStatus_ = 0;
    /// <summary>
    /// Field number for the "can_read" field.
    /// </summary>
    public const int CanReadFieldNumber = 28;
    private bool canRead_;
    /// <summary>
    /// Field number for the "can_join" field.
    /// </summary>
    public const int CanJoinFieldNumber = 29;
    private bool canJoin_;
    /// <summary>
    /// Field number for the "can_write" field.
    /// </summary>
    public const int CanWriteFieldNumber = 30;
    private bool canWrite_;

    /// <summary>
    /// Stays null until parsing meets a tag with no matching case, or until a merge brings in
    /// unknown fields. Once set, those bytes are re-emitted after all known fields by WriteTo.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LiveLinkBrowserState() {
    }

    /// <summary>
    /// Scalars and strings are copied directly because they are values or immutable. The two
    /// sub-messages, the signer list and the unknown-field set are cloned, so later edits to the
    /// copy leave the source unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LiveLinkBrowserState(LiveLinkBrowserState other) : this() {
      state_ = other.state_;
      fileName_ = other.fileName_;
      fileSize_ = other.fileSize_;
      // A null creator stays null instead of becoming an empty User, which keeps "absent" and
      // "present but empty" distinct after cloning.
      creator_ = other.creator_ != null ? other.creator_.Clone() : null;
      isPasswordProtected_ = other.isPasswordProtected_;
      isExpired_ = other.isExpired_;
      isLimitExceeded_ = other.isLimitExceeded_;
      isBadPasswordLimitExceeded_ = other.isBadPasswordLimitExceeded_;
      isDirectory_ = other.isDirectory_;
      trackingState_ = other.trackingState_;
      consumptionTrackingState_ = other.consumptionTrackingState_;
      url_ = other.url_;
      datacenterId_ = other.datacenterId_;
      datacenterName_ = other.datacenterName_;
      isDownloadProtected_ = other.isDownloadProtected_;
      watermarkSettings_ = other.watermarkSettings_ != null ? other.watermarkSettings_.Clone() : null;
      databaseId_ = other.databaseId_;
      linkUsage_ = other.linkUsage_;
      esignType_ = other.esignType_;
      canSign_ = other.canSign_;
      isSignedByMe_ = other.isSignedByMe_;
      isSignedByAll_ = other.isSignedByAll_;
      signerNameSuggestion_ = other.signerNameSuggestion_;
      // Assigning here is allowed even though the field is readonly, because this runs inside a
      // constructor. It replaces the empty list that the field initializer created.
      signerField_ = other.signerField_.Clone();
      isExpirationDateSet_ = other.isExpirationDateSet_;
      expirationDate_ = other.expirationDate_;
      qualifiedDocumentSigningTransactionStatus_ = other.qualifiedDocumentSigningTransactionStatus_;
      canRead_ = other.canRead_;
      canJoin_ = other.canJoin_;
      canWrite_ = other.canWrite_;
      // UnknownFieldSet.Clone tolerates a null source, so a message with no unknown fields gives a
      // copy whose set is also null.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LiveLinkBrowserState Clone() {
      // Produces a deep copy through the copy constructor above; the result compares equal to this
      // instance under Equals.
      return new LiveLinkBrowserState(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkBrowserState.Types.State State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string FileName {
      get { return fileName_; }
      set {
        // Passing null throws instead of storing it. To clear the field, assign an empty string,
        // which is then omitted from the wire.
        fileName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong FileSize {
      get { return fileSize_; }
      set {
        fileSize_ = value;
      }
    }

    /// <summary>
    /// Unlike the string setters, this one accepts null, and null is the way to mark the
    /// sub-message as absent.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.User Creator {
      get { return creator_; }
      set {
        creator_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsPasswordProtected {
      get { return isPasswordProtected_; }
      set {
        isPasswordProtected_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsExpired {
      get { return isExpired_; }
      set {
        isExpired_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsLimitExceeded {
      get { return isLimitExceeded_; }
      set {
        isLimitExceeded_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsBadPasswordLimitExceeded {
      get { return isBadPasswordLimitExceeded_; }
      set {
        isBadPasswordLimitExceeded_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsDirectory {
      get { return isDirectory_; }
      set {
        isDirectory_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState TrackingState {
      get { return trackingState_; }
      set {
        trackingState_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.ConsumptionTrackingState ConsumptionTrackingState {
      get { return consumptionTrackingState_; }
      set {
        consumptionTrackingState_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Url {
      get { return url_; }
      set {
        url_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DatacenterId {
      get { return datacenterId_; }
      set {
        datacenterId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DatacenterName {
      get { return datacenterName_; }
      set {
        datacenterName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsDownloadProtected {
      get { return isDownloadProtected_; }
      set {
        isDownloadProtected_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings WatermarkSettings {
      get { return watermarkSettings_; }
      set {
        watermarkSettings_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string DatabaseId {
      get { return databaseId_; }
      set {
        databaseId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.LinkUsage LinkUsage {
      get { return linkUsage_; }
      set {
        linkUsage_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.EsignType EsignType {
      get { return esignType_; }
      set {
        esignType_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanSign {
      get { return canSign_; }
      set {
        canSign_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsSignedByMe {
      get { return isSignedByMe_; }
      set {
        isSignedByMe_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsSignedByAll {
      get { return isSignedByAll_; }
      set {
        isSignedByAll_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SignerNameSuggestion {
      get { return signerNameSuggestion_; }
      set {
        signerNameSuggestion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// The property has no setter. Callers add, remove or clear entries on the returned list, which
    /// is the same instance the message serialises.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.LiveLinkBrowserState.Types.DocumentSigningFieldWithId> SignerField {
      get { return signerField_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsExpirationDateSet {
      get { return isExpirationDateSet_; }
      set {
        isExpirationDateSet_ = value;
      }
    }

    /// <summary>
    /// Stored as a signed 64-bit value and written as a varint with tag 208. A negative value costs
    /// the full ten varint bytes because it is not zigzag-encoded.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long ExpirationDate {
      get { return expirationDate_; }
      set {
        expirationDate_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkBrowserState.Types.QualifiedDocumentSigningTransactionStatus QualifiedDocumentSigningTransactionStatus {
      get { return qualifiedDocumentSigningTransactionStatus_; }
      set {
        qualifiedDocumentSigningTransactionStatus_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanRead {
      get { return canRead_; }
      set {
        canRead_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanJoin {
      get { return canJoin_; }
      set {
        canJoin_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool CanWrite {
      get { return canWrite_; }
      set {
        canWrite_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as-cast returns null for any object that is not this message type, and the typed
      // overload answers false for null.
      return Equals(other as LiveLinkBrowserState);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LiveLinkBrowserState other) {
      // A null argument is never equal; the same reference is always equal without comparing any
      // fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The comparison stops at the first differing field. Enums, bools and numbers compare by
      // value, and strings compare by content through the string != operator.
      if (State != other.State) return false;
      if (FileName != other.FileName) return false;
      if (FileSize != other.FileSize) return false;
      // The static object.Equals returns true when both sides are null and false when only one is,
      // so absent sub-messages compare cleanly.
      if (!object.Equals(Creator, other.Creator)) return false;
      if (IsPasswordProtected != other.IsPasswordProtected) return false;
      if (IsExpired != other.IsExpired) return false;
      if (IsLimitExceeded != other.IsLimitExceeded) return false;
      if (IsBadPasswordLimitExceeded != other.IsBadPasswordLimitExceeded) return false;
      if (IsDirectory != other.IsDirectory) return false;
      if (TrackingState != other.TrackingState) return false;
      if (ConsumptionTrackingState != other.ConsumptionTrackingState) return false;
      if (Url != other.Url) return false;
      if (DatacenterId != other.DatacenterId) return false;
      if (DatacenterName != other.DatacenterName) return false;
      if (IsDownloadProtected != other.IsDownloadProtected) return false;
      if (!object.Equals(WatermarkSettings, other.WatermarkSettings)) return false;
      if (DatabaseId != other.DatabaseId) return false;
      if (LinkUsage != other.LinkUsage) return false;
      if (EsignType != other.EsignType) return false;
      if (CanSign != other.CanSign) return false;
      if (IsSignedByMe != other.IsSignedByMe) return false;
      if (IsSignedByAll != other.IsSignedByAll) return false;
      if (SignerNameSuggestion != other.SignerNameSuggestion) return false;
      // RepeatedField equality checks count and then each element in order, so the same entries in
      // a different order compare unequal.
      if(!signerField_.Equals(other.signerField_)) return false;
      if (IsExpirationDateSet != other.IsExpirationDateSet) return false;
      if (ExpirationDate != other.ExpirationDate) return false;
      if (QualifiedDocumentSigningTransactionStatus != other.QualifiedDocumentSigningTransactionStatus) return false;
      if (CanRead != other.CanRead) return false;
      if (CanJoin != other.CanJoin) return false;
      if (CanWrite != other.CanWrite) return false;
      // Unrecognised fields kept from parsing also take part in equality, so two messages with
      // identical known fields can still differ here.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each field that holds a non-default value. A field
      // left at its default therefore adds nothing, just as it adds nothing to the wire form.
      int hash = 1;
      if (State != 0) hash ^= State.GetHashCode();
      if (FileName.Length != 0) hash ^= FileName.GetHashCode();
      if (FileSize != 0UL) hash ^= FileSize.GetHashCode();
      // The backing field is checked instead of the property so that an absent creator adds
      // nothing to the hash.
      if (creator_ != null) hash ^= Creator.GetHashCode();
      if (IsPasswordProtected != false) hash ^= IsPasswordProtected.GetHashCode();
      if (IsExpired != false) hash ^= IsExpired.GetHashCode();
      if (IsLimitExceeded != false) hash ^= IsLimitExceeded.GetHashCode();
      if (IsBadPasswordLimitExceeded != false) hash ^= IsBadPasswordLimitExceeded.GetHashCode();
      if (IsDirectory != false) hash ^= IsDirectory.GetHashCode();
      if (TrackingState != 0) hash ^= TrackingState.GetHashCode();
      if (ConsumptionTrackingState != 0) hash ^= ConsumptionTrackingState.GetHashCode();
      if (Url.Length != 0) hash ^= Url.GetHashCode();
      if (DatacenterId.Length != 0) hash ^= DatacenterId.GetHashCode();
      if (DatacenterName.Length != 0) hash ^= DatacenterName.GetHashCode();
      if (IsDownloadProtected != false) hash ^= IsDownloadProtected.GetHashCode();
      if (watermarkSettings_ != null) hash ^= WatermarkSettings.GetHashCode();
      if (DatabaseId.Length != 0) hash ^= DatabaseId.GetHashCode();
      if (LinkUsage != 0) hash ^= LinkUsage.GetHashCode();
      if (EsignType != 0) hash ^= EsignType.GetHashCode();
      if (CanSign != false) hash ^= CanSign.GetHashCode();
      if (IsSignedByMe != false) hash ^= IsSignedByMe.GetHashCode();
      if (IsSignedByAll != false) hash ^= IsSignedByAll.GetHashCode();
      if (SignerNameSuggestion.Length != 0) hash ^= SignerNameSuggestion.GetHashCode();
      // The list is hashed whether or not it is empty. RepeatedField hashes its elements in order.
      hash ^= signerField_.GetHashCode();
      if (IsExpirationDateSet != false) hash ^= IsExpirationDateSet.GetHashCode();
      if (ExpirationDate != 0L) hash ^= ExpirationDate.GetHashCode();
      if (QualifiedDocumentSigningTransactionStatus != 0) hash ^= QualifiedDocumentSigningTransactionStatus.GetHashCode();
      if (CanRead != false) hash ^= CanRead.GetHashCode();
      if (CanJoin != false) hash ^= CanJoin.GetHashCode();
      if (CanWrite != false) hash ^= CanWrite.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON for diagnostics; the result is not meant to be parsed back.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each block writes the tag and then the value, and only when the value is not the default.
      // The output follows ascending field order. For example, State = Opening (4) writes the
      // bytes 8 and 4.
      if (State != 0) {
        // Tag 8 is field 1 with wire type 0 (varint): 1 * 8 + 0.
        output.WriteRawTag(8);
        output.WriteEnum((int) State);
      }
      if (FileName.Length != 0) {
        // Tag 18 is field 2 with wire type 2 (length-delimited): 2 * 8 + 2. WriteString writes the
        // UTF-8 length prefix and then the bytes.
        output.WriteRawTag(18);
        output.WriteString(FileName);
      }
      if (FileSize != 0UL) {
        output.WriteRawTag(24);
        output.WriteUInt64(FileSize);
      }
      if (creator_ != null) {
        // Tag 34 is field 4 with wire type 2. WriteMessage writes the nested message's length
        // prefix and then its own fields.
        output.WriteRawTag(34);
        output.WriteMessage(Creator);
      }
      if (IsPasswordProtected != false) {
        output.WriteRawTag(40);
        output.WriteBool(IsPasswordProtected);
      }
      if (IsExpired != false) {
        output.WriteRawTag(48);
        output.WriteBool(IsExpired);
      }
      if (IsLimitExceeded != false) {
        output.WriteRawTag(56);
        output.WriteBool(IsLimitExceeded);
      }
      if (IsBadPasswordLimitExceeded != false) {
        output.WriteRawTag(64);
        output.WriteBool(IsBadPasswordLimitExceeded);
      }
      if (IsDirectory != false) {
        output.WriteRawTag(72);
        output.WriteBool(IsDirectory);
      }
      if (TrackingState != 0) {
        output.WriteRawTag(80);
        output.WriteEnum((int) TrackingState);
      }
      if (ConsumptionTrackingState != 0) {
        output.WriteRawTag(88);
        output.WriteEnum((int) ConsumptionTrackingState);
      }
      if (Url.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(Url);
      }
      if (DatacenterId.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(DatacenterId);
      }
      if (DatacenterName.Length != 0) {
        output.WriteRawTag(114);
        output.WriteString(DatacenterName);
      }
      if (IsDownloadProtected != false) {
        output.WriteRawTag(120);
        output.WriteBool(IsDownloadProtected);
      }
      if (watermarkSettings_ != null) {
        // Field 16 with wire type 2 gives tag 16 * 8 + 2 = 130. Because 130 is above 127, its
        // varint form needs two bytes, 130 and 1. Every field from 16 on follows the same two-byte
        // pattern.
        output.WriteRawTag(130, 1);
        output.WriteMessage(WatermarkSettings);
      }
      if (DatabaseId.Length != 0) {
        output.WriteRawTag(138, 1);
        output.WriteString(DatabaseId);
      }
      if (LinkUsage != 0) {
        output.WriteRawTag(144, 1);
        output.WriteEnum((int) LinkUsage);
      }
      if (EsignType != 0) {
        output.WriteRawTag(152, 1);
        output.WriteEnum((int) EsignType);
      }
      if (CanSign != false) {
        output.WriteRawTag(160, 1);
        output.WriteBool(CanSign);
      }
      if (IsSignedByMe != false) {
        output.WriteRawTag(168, 1);
        output.WriteBool(IsSignedByMe);
      }
      if (IsSignedByAll != false) {
        output.WriteRawTag(176, 1);
        output.WriteBool(IsSignedByAll);
      }
      if (SignerNameSuggestion.Length != 0) {
        output.WriteRawTag(186, 1);
        output.WriteString(SignerNameSuggestion);
      }
      // Writes tag 194, a length prefix and the body for each entry, in list order. An empty list
      // writes nothing.
      signerField_.WriteTo(output, _repeated_signerField_codec);
      if (IsExpirationDateSet != false) {
        output.WriteRawTag(200, 1);
        output.WriteBool(IsExpirationDateSet);
      }
      if (ExpirationDate != 0L) {
        output.WriteRawTag(208, 1);
        output.WriteInt64(ExpirationDate);
      }
      if (QualifiedDocumentSigningTransactionStatus != 0) {
        output.WriteRawTag(216, 1);
        output.WriteEnum((int) QualifiedDocumentSigningTransactionStatus);
      }
      if (CanRead != false) {
        output.WriteRawTag(224, 1);
        output.WriteBool(CanRead);
      }
      if (CanJoin != false) {
        output.WriteRawTag(232, 1);
        output.WriteBool(CanJoin);
      }
      if (CanWrite != false) {
        output.WriteRawTag(240, 1);
        output.WriteBool(CanWrite);
      }
      // Unknown fields are written last, as the raw bytes captured during parsing, so data from
      // unrecognised tags survives a read-then-write round trip.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each term must mirror the matching block in WriteTo: same condition, tag width and
      // encoder. If the two disagree, the precomputed length prefix of an enclosing message will
      // be wrong.
      int size = 0;
      if (State != 0) {
        // The 1 counts the single-byte tag. ComputeEnumSize counts the varint of the enum's
        // integer value, which is 1 byte for values 0 to 127.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) State);
      }
      if (FileName.Length != 0) {
        // ComputeStringSize counts the length prefix plus the UTF-8 bytes. For FileName "abc": 1
        // tag + 1 length + 3 bytes = 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FileName);
      }
      if (FileSize != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(FileSize);
      }
      if (creator_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Creator);
      }
      if (IsPasswordProtected != false) {
        // A true bool costs one tag byte plus one varint byte holding 1.
        size += 1 + 1;
      }
      if (IsExpired != false) {
        size += 1 + 1;
      }
      if (IsLimitExceeded != false) {
        size += 1 + 1;
      }
      if (IsBadPasswordLimitExceeded != false) {
        size += 1 + 1;
      }
      if (IsDirectory != false) {
        size += 1 + 1;
      }
      if (TrackingState != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) TrackingState);
      }
      if (ConsumptionTrackingState != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ConsumptionTrackingState);
      }
      if (Url.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Url);
      }
      if (DatacenterId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DatacenterId);
      }
      if (DatacenterName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DatacenterName);
      }
      if (IsDownloadProtected != false) {
        size += 1 + 1;
      }
      if (watermarkSettings_ != null) {
        // From field 16 onward, the tag adds 2 bytes instead of 1, matching the two-byte tags that
        // WriteTo emits.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(WatermarkSettings);
      }
      if (DatabaseId.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(DatabaseId);
      }
      if (LinkUsage != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) LinkUsage);
      }
      if (EsignType != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) EsignType);
      }
      if (CanSign != false) {
        size += 2 + 1;
      }
      if (IsSignedByMe != false) {
        size += 2 + 1;
      }
      if (IsSignedByAll != false) {
        size += 2 + 1;
      }
      if (SignerNameSuggestion.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(SignerNameSuggestion);
      }
      // The codec counts the two-byte tag, the length prefix and the body for every entry, so an
      // empty list adds 0.
      size += signerField_.CalculateSize(_repeated_signerField_codec);
      if (IsExpirationDateSet != false) {
        size += 2 + 1;
      }
      if (ExpirationDate != 0L) {
        // A negative ExpirationDate adds 2 + 10 = 12 bytes, because ComputeInt64Size uses the full
        // ten-byte varint for negative numbers.
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(ExpirationDate);
      }
      if (QualifiedDocumentSigningTransactionStatus != 0) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) QualifiedDocumentSigningTransactionStatus);
      }
      if (CanRead != false) {
        size += 2 + 1;
      }
      if (CanJoin != false) {
        size += 2 + 1;
      }
      if (CanWrite != false) {
        size += 2 + 1;
      }
      if (_unknownFields != null) {
        // Adds the length of the raw bytes that WriteTo re-emits for unrecognised tags.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LiveLinkBrowserState other) {
      // Merging from null leaves this instance unchanged and does not throw.
      if (other == null) {
        return;
      }
      // Scalars are copied only when the source holds a non-default value, so a merge can set
      // fields but never reset them. For example, if this.CanSign is true and other.CanSign is
      // false, CanSign stays true.
      if (other.State != 0) {
        State = other.State;
      }
      if (other.FileName.Length != 0) {
        FileName = other.FileName;
      }
      if (other.FileSize != 0UL) {
        FileSize = other.FileSize;
      }
      if (other.creator_ != null) {
        // If this side has no creator yet, an empty one is created first. The source is then
        // merged field by field into it rather than assigned, so the two messages never share the
        // sub-message instance.
        if (creator_ == null) {
          Creator = new global::Zenlavo.AsyncApi.Messages.User();
        }
        Creator.MergeFrom(other.Creator);
      }
      if (other.IsPasswordProtected != false) {
        IsPasswordProtected = other.IsPasswordProtected;
      }
      if (other.IsExpired != false) {
        IsExpired = other.IsExpired;
      }
      if (other.IsLimitExceeded != false) {
        IsLimitExceeded = other.IsLimitExceeded;
      }
      if (other.IsBadPasswordLimitExceeded != false) {
        IsBadPasswordLimitExceeded = other.IsBadPasswordLimitExceeded;
      }
      if (other.IsDirectory != false) {
        IsDirectory = other.IsDirectory;
      }
      if (other.TrackingState != 0) {
        TrackingState = other.TrackingState;
      }
      if (other.ConsumptionTrackingState != 0) {
        ConsumptionTrackingState = other.ConsumptionTrackingState;
      }
      if (other.Url.Length != 0) {
        Url = other.Url;
      }
      if (other.DatacenterId.Length != 0) {
        DatacenterId = other.DatacenterId;
      }
      if (other.DatacenterName.Length != 0) {
        DatacenterName = other.DatacenterName;
      }
      if (other.IsDownloadProtected != false) {
        IsDownloadProtected = other.IsDownloadProtected;
      }
      if (other.watermarkSettings_ != null) {
        // Same create-then-merge pattern as Creator. Fields of an existing WatermarkSettings are
        // overwritten only where the source holds non-default values.
        if (watermarkSettings_ == null) {
          WatermarkSettings = new global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings();
        }
        WatermarkSettings.MergeFrom(other.WatermarkSettings);
      }
      if (other.DatabaseId.Length != 0) {
        DatabaseId = other.DatabaseId;
      }
      if (other.LinkUsage != 0) {
        LinkUsage = other.LinkUsage;
      }
      if (other.EsignType != 0) {
        EsignType = other.EsignType;
      }
      if (other.CanSign != false) {
        CanSign = other.CanSign;
      }
      if (other.IsSignedByMe != false) {
        IsSignedByMe = other.IsSignedByMe;
      }
      if (other.IsSignedByAll != false) {
        IsSignedByAll = other.IsSignedByAll;
      }
      if (other.SignerNameSuggestion.Length != 0) {
        SignerNameSuggestion = other.SignerNameSuggestion;
      }
      // The source entries are appended after the existing ones; nothing is replaced or removed.
      // Merging the same message twice therefore doubles the list.
      signerField_.Add(other.signerField_);
      if (other.IsExpirationDateSet != false) {
        IsExpirationDateSet = other.IsExpirationDateSet;
      }
      if (other.ExpirationDate != 0L) {
        ExpirationDate = other.ExpirationDate;
      }
      if (other.QualifiedDocumentSigningTransactionStatus != 0) {
        QualifiedDocumentSigningTransactionStatus = other.QualifiedDocumentSigningTransactionStatus;
      }
      if (other.CanRead != false) {
        CanRead = other.CanRead;
      }
      if (other.CanJoin != false) {
        CanJoin = other.CanJoin;
      }
      if (other.CanWrite != false) {
        CanWrite = other.CanWrite;
      }
      // Combines both sets of unknown fields; the result stays null only when both sides were
      // null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Each case label is the
      // full decoded tag value, field number times 8 plus wire type, not the field number alone.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // An unmatched tag is stored together with its value instead of being dropped. This is
            // how data from fields this type does not know gets carried forward.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The integer read from the wire is cast straight to the enum. A number outside the
            // declared members is still kept as that raw value.
            State = (global::Zenlavo.AsyncApi.Messages.LiveLinkBrowserState.Types.State) input.ReadEnum();
            break;
          }
          case 18: {
            // A repeated occurrence of a scalar tag simply overwrites the earlier value, so the
            // last occurrence in the stream wins.
            FileName = input.ReadString();
            break;
          }
          case 24: {
            FileSize = input.ReadUInt64();
            break;
          }
          case 34: {
            // If creator_ already exists, the new bytes merge into it instead of replacing it. Two
            // occurrences of tag 34 therefore combine their fields.
            if (creator_ == null) {
              Creator = new global::Zenlavo.AsyncApi.Messages.User();
            }
            input.ReadMessage(Creator);
            break;
          }
          case 40: {
            IsPasswordProtected = input.ReadBool();
            break;
          }
          case 48: {
            IsExpired = input.ReadBool();
            break;
          }
          case 56: {
            IsLimitExceeded = input.ReadBool();
            break;
          }
          case 64: {
            IsBadPasswordLimitExceeded = input.ReadBool();
            break;
          }
          case 72: {
            IsDirectory = input.ReadBool();
            break;
          }
          case 80: {
            TrackingState = (global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.TrackingState) input.ReadEnum();
            break;
          }
          case 88: {
            ConsumptionTrackingState = (global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.ConsumptionTrackingState) input.ReadEnum();
            break;
          }
          case 98: {
            Url = input.ReadString();
            break;
          }
          case 106: {
            DatacenterId = input.ReadString();
            break;
          }
          case 114: {
            DatacenterName = input.ReadString();
            break;
          }
          case 120: {
            IsDownloadProtected = input.ReadBool();
            break;
          }
          // ReadTag has already decoded the two bytes 130 and 1 written by WriteTo, so the case
          // label is the single value 130.
          case 130: {
            if (watermarkSettings_ == null) {
              WatermarkSettings = new global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.WatermarkSettings();
            }
            input.ReadMessage(WatermarkSettings);
            break;
          }
          case 138: {
            DatabaseId = input.ReadString();
            break;
          }
          case 144: {
            LinkUsage = (global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.LinkUsage) input.ReadEnum();
            break;
          }
          case 152: {
            EsignType = (global::Zenlavo.AsyncApi.Messages.LiveLinkState.Types.EsignType) input.ReadEnum();
            break;
          }
          case 160: {
            CanSign = input.ReadBool();
            break;
          }
          case 168: {
            IsSignedByMe = input.ReadBool();
            break;
          }
          case 176: {
            IsSignedByAll = input.ReadBool();
            break;
          }
          case 186: {
            SignerNameSuggestion = input.ReadString();
            break;
          }
          case 194: {
            // Each tag 194 encountered reads one length-delimited DocumentSigningFieldWithId and
            // appends it, so entries keep their stream order.
            signerField_.AddEntriesFrom(input, _repeated_signerField_codec);
            break;
          }
          case 200: {
            IsExpirationDateSet = input.ReadBool();
            break;
          }
          case 208: {
            // The varint is read back as a signed 64-bit value, which reverses the WriteInt64
            // encoding used in WriteTo.
            ExpirationDate = input.ReadInt64();
            break;
          }
          case 216: {
            // As with the other enum fields, any integer is accepted and cast, including numbers
            // that have no named member in QualifiedDocumentSigningTransactionStatus.
            QualifiedDocumentSigningTransactionStatus = (global::Zenlavo.AsyncApi.Messages.LiveLinkBrowserState.Types.QualifiedDocumentSigningTransactionStatus) input.ReadEnum();
            break;
          }
          case 224: {
            CanRead = input.ReadBool();
            break;
          }
          case 232: {
            CanJoin = input.ReadBool();
            break;
          }
          case 240: {
            // Tag 240 is field 30 with wire type 0 (30 * 8 = 240), the highest known tag. Any
            // larger tag falls into the default case.
            CanWrite = input.ReadBool();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the LiveLinkBrowserState message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// The member numbered 0, LinkInfoMissing, is the default, so a message left in that state
      /// writes no State field.
      /// </summary>
      public enum State {
        [pbr::OriginalName("LinkInfoMissing")] LinkInfoMissing = 0,
        [pbr::OriginalName("NeedsToOpen")] NeedsToOpen = 1,
        [pbr::OriginalName("ReadyToUse")] ReadyToUse = 2,
        [pbr::OriginalName("RefreshingLinkInfo")] RefreshingLinkInfo = 3,
        [pbr::OriginalName("Opening")] Opening = 4,
        [pbr::OriginalName("Downloading")] Downloading = 5,
        /// <summary>
        /// Ready shares the number 2 with ReadyToUse, so the two compare equal. It is flagged as
        /// not the preferred alias, which leaves ReadyToUse as the name used for the value.
        /// </summary>
        [pbr::OriginalName("Ready", PreferredAlias = false)] Ready = 2,
      }

      /// <summary>
      /// Pending is the zero member and therefore the default that is omitted from the wire; the
      /// statuses are numbered 0 to 5.
      /// </summary>
      public enum QualifiedDocumentSigningTransactionStatus {
        [pbr::OriginalName("Pending")] Pending = 0,
        [pbr::OriginalName("Expired")] Expired = 1,
        [pbr::OriginalName("Rejected")] Rejected = 2,
        [pbr::OriginalName("Signed")] Signed = 3,
        [pbr::OriginalName("Conflicted")] Conflicted = 4,
        [pbr::OriginalName("Finalized")] Finalized = 5,
      }

      /// <summary>
      /// Pairs a string identifier with an optional signing-field sub-message. It has only two
      /// fields, both numbered below 16, so every tag it writes fits in one byte.
      /// </summary>
      public sealed class DocumentSigningFieldWithId : pb::IMessage<DocumentSigningFieldWithId> {
        private static readonly pb::MessageParser<DocumentSigningFieldWithId> _parser = new pb::MessageParser<DocumentSigningFieldWithId>(() => new DocumentSigningFieldWithId());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<DocumentSigningFieldWithId> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Resolved as the first nested type in the outer message's descriptor, so it depends on
          // that ordering.
          get { return global::Zenlavo.AsyncApi.Messages.LiveLinkBrowserState.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        /// <summary>
        /// Field number for the "id" field.
        /// </summary>
        public const int IdFieldNumber = 1;
        /// <summary>
        /// Empty by default and kept non-null by the setter, like the outer message's strings.
        /// </summary>
        private string id_ = "";
        /// <summary>
        /// Field number for the "field" field.
        /// </summary>
        public const int FieldFieldNumber = 2;
        /// <summary>
        /// Null means absent. It is cloned, merged and serialised only when present.
        /// </summary>
        private global::Zenlavo.AsyncApi.Messages.DocumentSigningField field_;

        private pb::UnknownFieldSet _unknownFields;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DocumentSigningFieldWithId() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DocumentSigningFieldWithId(DocumentSigningFieldWithId other) : this() {
          id_ = other.id_;
          // The sub-message is cloned, so the copy and the source never share a
          // DocumentSigningField instance.
          field_ = other.field_ != null ? other.field_.Clone() : null;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public DocumentSigningFieldWithId Clone() {
          return new DocumentSigningFieldWithId(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string Id {
          get { return id_; }
          set {
            // Null throws instead of being stored; an empty Id is omitted when writing.
            id_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Zenlavo.AsyncApi.Messages.DocumentSigningField Field {
          get { return field_; }
          set {
            field_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as DocumentSigningFieldWithId);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(DocumentSigningFieldWithId other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Compares the Id text first, then the field with null-aware object.Equals, then the
          // unknown fields.
          if (Id != other.Id) return false;
          if (!object.Equals(Field, other.Field)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          int hash = 1;
          // XORs in only the Id and Field values that are present, starting from 1. A default
          // instance hashes to 1 if it has no unknown fields.
          if (Id.Length != 0) hash ^= Id.GetHashCode();
          if (field_ != null) hash ^= Field.GetHashCode();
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
          if (Id.Length != 0) {
            // Tag 10 is field 1 with wire type 2: 1 * 8 + 2.
            output.WriteRawTag(10);
            output.WriteString(Id);
          }
          if (field_ != null) {
            // Tag 18 is field 2 with wire type 2; the sub-message is written with its own length
            // prefix.
            output.WriteRawTag(18);
            output.WriteMessage(Field);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          int size = 0;
          if (Id.Length != 0) {
            // A one-byte tag plus the length prefix and bytes. For Id "a1": 1 + 1 + 2 = 4.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Id);
          }
          if (field_ != null) {
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Field);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(DocumentSigningFieldWithId other) {
          if (other == null) {
            return;
          }
          // An empty source Id leaves the existing Id in place.
          if (other.Id.Length != 0) {
            Id = other.Id;
          }
          if (other.field_ != null) {
            // Creates an empty DocumentSigningField only when none exists, then merges the source
            // into it instead of sharing its reference.
            if (field_ == null) {
              Field = new global::Zenlavo.AsyncApi.Messages.DocumentSigningField();
            }
            Field.MergeFrom(other.Field);
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Reads until ReadTag returns 0 at the end of this entry's bytes. Unknown tags are kept,
          // just as in the outer message.
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 10: {
                Id = input.ReadString();
                break;
              }
              case 18: {
                // A repeated tag 18 merges into the existing Field instead of replacing it.
                if (field_ == null) {
                  Field = new global::Zenlavo.AsyncApi.Messages.DocumentSigningField();
                }
                input.ReadMessage(Field);
                break;
              }
            }
          }
        }
      }
    }
    #endregion

  }

  #endregion

}

#endregion Designer generated code
