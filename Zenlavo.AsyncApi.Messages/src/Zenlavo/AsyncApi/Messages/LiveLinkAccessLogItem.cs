/*
 * Defines LiveLinkAccessLogItem, a Google.Protobuf message with twelve fields: seven strings, a
 * 64-bit integer, three enums and one nested message. It also defines the nested Event and Client
 * enums and the PageViewData and LiveLinkConsumptionTrackingData sub-messages. Each class follows
 * one pattern: properties hold the values, WriteTo and CalculateSize emit only fields that differ
 * from their defaults, and MergeFrom(CodedInputStream) reads tags back into the same properties
 * while keeping unrecognised tags in _unknownFields so they survive a round trip. Nesting runs
 * from LiveLinkAccessLogItem through LiveLinkConsumptionTrackingData (field 10) to a repeated list
 * of PageViewData, and Clone, Equals, GetHashCode and merging recurse down that chain.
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
  /// Every field starts at its proto3 default: an empty string, 0, the enum value the methods below
  /// treat as unset, or null for the nested message. Those defaults are exactly what the
  /// serialising, hashing and merging methods treat as absent.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class LiveLinkAccessLogItem : pb::IMessage<LiveLinkAccessLogItem> {
    /// <summary>
    /// Shared parser whose factory builds an empty instance that the library then fills through
    /// MergeFrom(CodedInputStream); Parser exposes it for ParseFrom calls.
    /// </summary>
    private static readonly pb::MessageParser<LiveLinkAccessLogItem> _parser = new pb::MessageParser<LiveLinkAccessLogItem>(() => new LiveLinkAccessLogItem());
    /// <summary>
    /// Holds wire data whose tags this class does not recognise. It stays null until the first such
    /// tag arrives, and is then written back, sized, hashed and compared, so unrecognised data is
    /// not dropped.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<LiveLinkAccessLogItem> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The schema is looked up by position in the MessagesReflection descriptor list, so the
      // index must match this type's place in that list; the nested types below index into this
      // descriptor in turn.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[291]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public LiveLinkAccessLogItem() {
    }
    
    /// <summary>
    /// Copy constructor. Strings are immutable and the enums and long are values, so assigning them
    /// shares nothing mutable. The nested message and the unknown-field set are cloned, so edits to
    /// the copy cannot reach the source.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public LiveLinkAccessLogItem(LiveLinkAccessLogItem other) : this() {
      id_ = other.id_;
      date_ = other.date_;
      event_ = other.event_;
      email_ = other.email_;
      ipAddress_ = other.ipAddress_;
      country_ = other.country_;
      city_ = other.city_;
      os_ = other.os_;
      client_ = other.client_;
      // A null source stays null, so a copy of a record without tracking data also has none.
      consumptionTrackingData_ = other.consumptionTrackingData_ != null ? other.consumptionTrackingData_.Clone() : null;
      relPath_ = other.relPath_;
      correlationId_ = other.correlationId_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public LiveLinkAccessLogItem Clone() {
      return new LiveLinkAccessLogItem(this);
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    /// <summary>
    /// Strings default to empty, never null. Every string setter rejects null through CheckNotNull,
    /// which throws ArgumentNullException, so an unset string is always represented as an empty
    /// one.
    /// </summary>
    private string id_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Id {
      get { return id_; }
      set {
        id_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "date" field.</summary>
    public const int DateFieldNumber = 2;
    /// <summary>
    /// Sent as an int64 varint, and 0 is the default and is not written. A negative value is
    /// allowed by the type and takes ten bytes on the wire.
    /// </summary>
    private long date_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public long Date {
      get { return date_; }
      set {
        date_ = value;
      }
    }

    /// <summary>Field number for the "event" field.</summary>
    public const int EventFieldNumber = 3;
    /// <summary>
    /// Defaults to Open, whose value is 0. An item whose Event is Open, or its aliases Opened and
    /// OpenFile, therefore looks on the wire exactly like one whose Event was never set.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Event event_ = global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Event.Open;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Event Event {
      get { return event_; }
      set {
        event_ = value;
      }
    }

    /// <summary>Field number for the "email" field.</summary>
    public const int EmailFieldNumber = 4;
    private string email_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Email {
      get { return email_; }
      set {
        email_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ip_address" field.</summary>
    public const int IpAddressFieldNumber = 5;
    private string ipAddress_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string IpAddress {
      get { return ipAddress_; }
      set {
        ipAddress_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "country" field.</summary>
    public const int CountryFieldNumber = 6;
    private string country_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Country {
      get { return country_; }
      set {
        country_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "city" field.</summary>
    public const int CityFieldNumber = 7;
    private string city_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string City {
      get { return city_; }
      set {
        city_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "os" field.</summary>
    public const int OsFieldNumber = 8;
    /// <summary>
    /// Defaults to OS.Other, which WriteTo, CalculateSize, MergeFrom and GetHashCode all treat as
    /// the unset value and skip.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Platform.Types.OS os_ = global::Zenlavo.AsyncApi.Messages.Platform.Types.OS.Other;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Platform.Types.OS Os {
      get { return os_; }
      set {
        os_ = value;
      }
    }

    /// <summary>Field number for the "client" field.</summary>
    public const int ClientFieldNumber = 9;
    /// <summary>
    /// Defaults to Unknown (0), which is skipped on write like every other default.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Client client_ = global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Client.Unknown;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Client Client {
      get { return client_; }
      set {
        client_ = value;
      }
    }

    /// <summary>Field number for the "consumption_tracking_data" field.</summary>
    public const int ConsumptionTrackingDataFieldNumber = 10;
    /// <summary>
    /// Null means absent, and this is the only field that can tell "not set" apart from "set but
    /// empty". When it is non-null, WriteTo emits tag 82 with a zero length even if it holds no
    /// pages.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.LiveLinkConsumptionTrackingData consumptionTrackingData_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.LiveLinkConsumptionTrackingData ConsumptionTrackingData {
      get { return consumptionTrackingData_; }
      set {
        // Unlike the string setters, this setter has no null check, so assigning null clears the
        // nested message.
        consumptionTrackingData_ = value;
      }
    }

    /// <summary>Field number for the "rel_path" field.</summary>
    public const int RelPathFieldNumber = 11;
    private string relPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string RelPath {
      get { return relPath_; }
      set {
        relPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "correlation_id" field.</summary>
    public const int CorrelationIdFieldNumber = 12;
    private string correlationId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string CorrelationId {
      get { return correlationId_; }
      set {
        correlationId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as LiveLinkAccessLogItem);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(LiveLinkAccessLogItem other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares fields one by one in declaration order and stops at the first difference; string
      // != compares the characters ordinally.
      if (Id != other.Id) return false;
      if (Date != other.Date) return false;
      if (Event != other.Event) return false;
      if (Email != other.Email) return false;
      if (IpAddress != other.IpAddress) return false;
      if (Country != other.Country) return false;
      if (City != other.City) return false;
      if (Os != other.Os) return false;
      if (Client != other.Client) return false;
      // object.Equals treats two nulls as equal and otherwise calls the nested type's Equals, so
      // the comparison recurses into the page list.
      if (!object.Equals(ConsumptionTrackingData, other.ConsumptionTrackingData)) return false;
      if (RelPath != other.RelPath) return false;
      if (CorrelationId != other.CorrelationId) return false;
      // Unknown fields count as well, so two items with identical known fields but different
      // unrecognised wire data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field. This keeps the hash consistent
      // with Equals, because fields at their defaults compare equal and contribute nothing.
      int hash = 1;
      if (Id.Length != 0) hash ^= Id.GetHashCode();
      if (Date != 0L) hash ^= Date.GetHashCode();
      if (Event != global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Event.Open) hash ^= Event.GetHashCode();
      if (Email.Length != 0) hash ^= Email.GetHashCode();
      if (IpAddress.Length != 0) hash ^= IpAddress.GetHashCode();
      if (Country.Length != 0) hash ^= Country.GetHashCode();
      if (City.Length != 0) hash ^= City.GetHashCode();
      if (Os != global::Zenlavo.AsyncApi.Messages.Platform.Types.OS.Other) hash ^= Os.GetHashCode();
      if (Client != global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Client.Unknown) hash ^= Client.GetHashCode();
      if (consumptionTrackingData_ != null) hash ^= ConsumptionTrackingData.GetHashCode();
      if (RelPath.Length != 0) hash ^= RelPath.GetHashCode();
      if (CorrelationId.Length != 0) hash ^= CorrelationId.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Produces JSON text for logging or debugging through JsonFormatter.ToDiagnosticString; it
      // is not the binary wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in field-number order, each preceded by its tag, which is (field number
      // << 3) | wire type. Id is field 1 and length-delimited (type 2), giving 1*8+2 = 10; Date is
      // field 2 sent as a varint (type 0), giving 16.
      if (Id.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Id);
      }
      if (Date != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(Date);
      }
      if (Event != global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Event.Open) {
        // Enums are written as their int value, so an Event holding a number the enum does not
        // declare is still written as that number.
        output.WriteRawTag(24);
        output.WriteEnum((int) Event);
      }
      if (Email.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(Email);
      }
      if (IpAddress.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(IpAddress);
      }
      if (Country.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(Country);
      }
      if (City.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(City);
      }
      if (Os != global::Zenlavo.AsyncApi.Messages.Platform.Types.OS.Other) {
        output.WriteRawTag(64);
        output.WriteEnum((int) Os);
      }
      if (Client != global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Client.Unknown) {
        output.WriteRawTag(72);
        output.WriteEnum((int) Client);
      }
      if (consumptionTrackingData_ != null) {
        // Tag 82 = 10*8+2, length-delimited. WriteMessage writes the nested message's
        // CalculateSize result as a length prefix before its bytes.
        output.WriteRawTag(82);
        output.WriteMessage(ConsumptionTrackingData);
      }
      if (RelPath.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(RelPath);
      }
      if (CorrelationId.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(CorrelationId);
      }
      // Unknown fields are appended after all known ones, so their original position among the
      // known fields is not kept.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Must mirror WriteTo exactly, since the library sizes buffers and nested length prefixes
      // from this result. Every tag here is below 128 and so fits in one varint byte, hence the
      // constant 1. For example, Id = "abc" adds 1 + (1 length byte + 3 bytes) = 5.
      int size = 0;
      if (Id.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Id);
      }
      if (Date != 0L) {
        // An int64 varint takes 1 to 10 bytes; for example, Date = 300 needs 2 bytes, so 3 bytes
        // in all with the tag.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Date);
      }
      if (Event != global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Event.Open) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Event);
      }
      if (Email.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Email);
      }
      if (IpAddress.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(IpAddress);
      }
      if (Country.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Country);
      }
      if (City.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(City);
      }
      if (Os != global::Zenlavo.AsyncApi.Messages.Platform.Types.OS.Other) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Os);
      }
      if (Client != global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Client.Unknown) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Client);
      }
      if (consumptionTrackingData_ != null) {
        // ComputeMessageSize counts the nested message's own length prefix as well as its body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ConsumptionTrackingData);
      }
      if (RelPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(RelPath);
      }
      if (CorrelationId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CorrelationId);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Proto3 merge: a source field overwrites this one only when it holds a non-default value, so
    /// a merge can set a field but never clear it. For example, merging {Id = "", Date = 5} into
    /// {Id = "x", Date = 1} leaves Id as "x" and sets Date to 5.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(LiveLinkAccessLogItem other) {
      // A null source is ignored rather than throwing.
      if (other == null) {
        return;
      }
      if (other.Id.Length != 0) {
        Id = other.Id;
      }
      if (other.Date != 0L) {
        Date = other.Date;
      }
      if (other.Event != global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Event.Open) {
        Event = other.Event;
      }
      if (other.Email.Length != 0) {
        Email = other.Email;
      }
      if (other.IpAddress.Length != 0) {
        IpAddress = other.IpAddress;
      }
      if (other.Country.Length != 0) {
        Country = other.Country;
      }
      if (other.City.Length != 0) {
        City = other.City;
      }
      if (other.Os != global::Zenlavo.AsyncApi.Messages.Platform.Types.OS.Other) {
        Os = other.Os;
      }
      if (other.Client != global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Client.Unknown) {
        Client = other.Client;
      }
      if (other.consumptionTrackingData_ != null) {
        // The nested message is merged, not replaced. An empty target is created first if needed,
        // and the source's pages are then appended to any already present, so the container object
        // itself is never shared with the source.
        if (consumptionTrackingData_ == null) {
          ConsumptionTrackingData = new global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.LiveLinkConsumptionTrackingData();
        }
        ConsumptionTrackingData.MergeFrom(other.ConsumptionTrackingData);
      }
      if (other.RelPath.Length != 0) {
        RelPath = other.RelPath;
      }
      if (other.CorrelationId.Length != 0) {
        CorrelationId = other.CorrelationId;
      }
      // Unknown fields from both sides are combined. The call returns the set to store, which is a
      // new one when this side had none.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads tag after tag until ReadTag returns 0 at the end of the input or of the current
      // length-limited nested message. A repeated scalar tag overwrites, so the last occurrence
      // wins.
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not listed below are stored as unknown fields rather than rejected. This
            // includes a known field number that arrives with an unexpected wire type, since that
            // gives a different tag value.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 10: {
            Id = input.ReadString();
            break;
          }
          case 16: {
            Date = input.ReadInt64();
            break;
          }
          case 24: {
            // The int that is read is cast without checking that the enum declares it. A value
            // such as 19, which Event does not name, passes through and is written back unchanged.
            Event = (global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Event) input.ReadEnum();
            break;
          }
          case 34: {
            Email = input.ReadString();
            break;
          }
          case 42: {
            IpAddress = input.ReadString();
            break;
          }
          case 50: {
            Country = input.ReadString();
            break;
          }
          case 58: {
            City = input.ReadString();
            break;
          }
          case 64: {
            Os = (global::Zenlavo.AsyncApi.Messages.Platform.Types.OS) input.ReadEnum();
            break;
          }
          case 72: {
            Client = (global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.Client) input.ReadEnum();
            break;
          }
          case 82: {
            // The instance is created only when null, so several tag-82 records in one stream
            // accumulate into one object and their page lists are concatenated.
            if (consumptionTrackingData_ == null) {
              ConsumptionTrackingData = new global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.LiveLinkConsumptionTrackingData();
            }
            // ReadMessage reads the length prefix and limits parsing to that many bytes while the
            // nested MergeFrom runs.
            input.ReadMessage(ConsumptionTrackingData);
            break;
          }
          case 90: {
            RelPath = input.ReadString();
            break;
          }
          case 98: {
            CorrelationId = input.ReadString();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the LiveLinkAccessLogItem message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Several names share a number: Open, Opened and OpenFile are 0; FailedOpen and OpenFailed
      /// are 1; Download, Downloaded and DownloadFile are 5; SaveToTresor, SaveToTresorFile and
      /// Uploaded are 6; SignDocument and SignRequestFinalized are 7. The aliases carry
      /// PreferredAlias = false, so formatting uses the other name. C# compares only the underlying
      /// value, so code cannot tell aliases apart. The numbers run from 0 to 18 and then 20; 19 is
      /// not declared.
      /// </summary>
      public enum Event {
        [pbr::OriginalName("Open")] Open = 0,
        [pbr::OriginalName("Opened", PreferredAlias = false)] Opened = 0,
        [pbr::OriginalName("FailedOpen")] FailedOpen = 1,
        [pbr::OriginalName("FailedLinkOpenNotAllowedEmail")] FailedLinkOpenNotAllowedEmail = 2,
        [pbr::OriginalName("FailedLinkOpenNotSubscriptionMember")] FailedLinkOpenNotSubscriptionMember = 3,
        [pbr::OriginalName("View")] View = 4,
        [pbr::OriginalName("Download")] Download = 5,
        [pbr::OriginalName("Downloaded", PreferredAlias = false)] Downloaded = 5,
        [pbr::OriginalName("SaveToTresor")] SaveToTresor = 6,
        [pbr::OriginalName("SignDocument")] SignDocument = 7,
        [pbr::OriginalName("BadPassword")] BadPassword = 8,
        [pbr::OriginalName("Deleted")] Deleted = 9,
        [pbr::OriginalName("DownloadFile", PreferredAlias = false)] DownloadFile = 5,
        [pbr::OriginalName("FailAutoConfirmedEmail")] FailAutoConfirmedEmail = 10,
        [pbr::OriginalName("FailAutoWhitelistNew")] FailAutoWhitelistNew = 11,
        [pbr::OriginalName("Moved")] Moved = 12,
        [pbr::OriginalName("OpenFailPassword")] OpenFailPassword = 13,
        [pbr::OriginalName("OpenFailUserNotInteractive")] OpenFailUserNotInteractive = 14,
        [pbr::OriginalName("OpenFailVerification")] OpenFailVerification = 15,
        [pbr::OriginalName("OpenFailed", PreferredAlias = false)] OpenFailed = 1,
        [pbr::OriginalName("OpenFailedDeletedShare")] OpenFailedDeletedShare = 16,
        [pbr::OriginalName("OpenFailedExpiredLink")] OpenFailedExpiredLink = 17,
        [pbr::OriginalName("OpenFile", PreferredAlias = false)] OpenFile = 0,
        [pbr::OriginalName("Renamed")] Renamed = 18,
        [pbr::OriginalName("SaveToTresorFile", PreferredAlias = false)] SaveToTresorFile = 6,
        [pbr::OriginalName("SignRequestFinalized", PreferredAlias = false)] SignRequestFinalized = 7,
        /// <summary>
        /// Called Unknown in C# but Event_Unknown in the schema, which is the name reflection and
        /// JSON see. Its value is 20, not 0, so it is not the default; an unset Event reads as
        /// Open.
        /// </summary>
        [pbr::OriginalName("Event_Unknown")] Unknown = 20,
        [pbr::OriginalName("Uploaded", PreferredAlias = false)] Uploaded = 6,
      }

      /// <summary>
      /// Unknown, UnknownClient, Undefined and Empty all equal 0, the default that WriteTo skips.
      /// Only Unknown lacks PreferredAlias = false, so it is the name used when formatting.
      /// </summary>
      public enum Client {
        [pbr::OriginalName("Unknown")] Unknown = 0,
        [pbr::OriginalName("UnknownClient", PreferredAlias = false)] UnknownClient = 0,
        [pbr::OriginalName("Undefined", PreferredAlias = false)] Undefined = 0,
        [pbr::OriginalName("Chrome")] Chrome = 1,
        [pbr::OriginalName("Firefox")] Firefox = 2,
        [pbr::OriginalName("Safari")] Safari = 3,
        [pbr::OriginalName("Opera")] Opera = 4,
        [pbr::OriginalName("Edge")] Edge = 5,
        /// <summary>
        /// The C# name is Ie, while the schema name stays IE.
        /// </summary>
        [pbr::OriginalName("IE")] Ie = 6,
        [pbr::OriginalName("Zenlavo")] Zenlavo = 7,
        [pbr::OriginalName("Other")] Other = 8,
        [pbr::OriginalName("_ThisEnumIsNonExhaustiveUseDefaultClause_LiveLinkAccessLogItem_Client")] ThisEnumIsNonExhaustiveUseDefaultClauseLiveLinkAccessLogItemClient = 9,
        [pbr::OriginalName("Empty", PreferredAlias = false)] Empty = 0,
      }

      /// <summary>
      /// A pair of unsigned counters for one page, both defaulting to 0 and written only when
      /// non-zero. An all-zero entry inside the containing list is still written as tag 10 with
      /// length 0, and it reads back as one element.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class PageViewData : pb::IMessage<PageViewData> {
        private static readonly pb::MessageParser<PageViewData> _parser = new pb::MessageParser<PageViewData>(() => new PageViewData());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<PageViewData> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Found at index 0 among the outer descriptor's nested types, so it depends on the
          // declaration order in the schema.
          get { return global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public PageViewData() {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public PageViewData(PageViewData other) : this() {
          // Both fields are value types, so plain assignment is a full copy; only the
          // unknown-field set needs cloning.
          page_ = other.page_;
          totalViewSeconds_ = other.totalViewSeconds_;
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public PageViewData Clone() {
          return new PageViewData(this);
        }

        /// <summary>Field number for the "page" field.</summary>
        public const int PageFieldNumber = 1;
        /// <summary>
        /// Sent as a uint64 varint, covering 0 to 2^64-1 in 1 to 10 bytes.
        /// </summary>
        private ulong page_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ulong Page {
          get { return page_; }
          set {
            page_ = value;
          }
        }

        /// <summary>Field number for the "total_view_seconds" field.</summary>
        public const int TotalViewSecondsFieldNumber = 2;
        private ulong totalViewSeconds_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ulong TotalViewSeconds {
          get { return totalViewSeconds_; }
          set {
            totalViewSeconds_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as PageViewData);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(PageViewData other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Page != other.Page) return false;
          if (TotalViewSeconds != other.TotalViewSeconds) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          // Uses the same default-skipping XOR scheme as the outer GetHashCode.
          int hash = 1;
          if (Page != 0UL) hash ^= Page.GetHashCode();
          if (TotalViewSeconds != 0UL) hash ^= TotalViewSeconds.GetHashCode();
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
          // Tag 8 is field 1 << 3 with varint wire type 0, and tag 16 is field 2 << 3.
          if (Page != 0UL) {
            output.WriteRawTag(8);
            output.WriteUInt64(Page);
          }
          if (TotalViewSeconds != 0UL) {
            output.WriteRawTag(16);
            output.WriteUInt64(TotalViewSeconds);
          }
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          // For example, Page = 3 and TotalViewSeconds = 200 give (1+1) + (1+2) = 5 bytes, since
          // 200 needs two varint bytes.
          int size = 0;
          if (Page != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(Page);
          }
          if (TotalViewSeconds != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TotalViewSeconds);
          }
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        /// <summary>
        /// Non-zero source values replace the counters rather than being added to them, and a zero
        /// source value cannot reset a counter.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(PageViewData other) {
          if (other == null) {
            return;
          }
          if (other.Page != 0UL) {
            Page = other.Page;
          }
          if (other.TotalViewSeconds != 0UL) {
            TotalViewSeconds = other.TotalViewSeconds;
          }
          _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Same loop as the outer parser; a repeated tag 8 or 16 keeps the last value read.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
                break;
              case 8: {
                Page = input.ReadUInt64();
                break;
              }
              case 16: {
                TotalViewSeconds = input.ReadUInt64();
                break;
              }
            }
          }
        }

      }

      /// <summary>
      /// Wraps the repeated list of PageViewData. An empty list writes no bytes, so only this
      /// wrapper's presence in the outer message shows that tracking data was supplied.
      /// </summary>
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class LiveLinkConsumptionTrackingData : pb::IMessage<LiveLinkConsumptionTrackingData> {
        private static readonly pb::MessageParser<LiveLinkConsumptionTrackingData> _parser = new pb::MessageParser<LiveLinkConsumptionTrackingData>(() => new LiveLinkConsumptionTrackingData());
        private pb::UnknownFieldSet _unknownFields;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<LiveLinkConsumptionTrackingData> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Found at index 1 among the outer descriptor's nested types.
          get { return global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Descriptor.NestedTypes[1]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public LiveLinkConsumptionTrackingData() {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public LiveLinkConsumptionTrackingData(LiveLinkConsumptionTrackingData other) : this() {
          // The list is cloned rather than shared, so adding to or removing from the copy's Page
          // leaves the source's list untouched.
          page_ = other.page_.Clone();
          _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public LiveLinkConsumptionTrackingData Clone() {
          return new LiveLinkConsumptionTrackingData(this);
        }

        /// <summary>Field number for the "page" field.</summary>
        public const int PageFieldNumber = 1;
        /// <summary>
        /// Codec for element tag 10, which is field 1 &lt;&lt; 3 | 2 (length-delimited). Each
        /// PageViewData is written as its own tag-and-length record and read back with
        /// PageViewData.Parser.
        /// </summary>
        private static readonly pb::FieldCodec<global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.PageViewData> _repeated_page_codec
            = pb::FieldCodec.ForMessage(10, global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.PageViewData.Parser);
        /// <summary>
        /// Read-only and exposed without a setter, so callers change the list's contents in place
        /// but cannot replace it or set it to null. This is why the methods below never check it
        /// for null.
        /// </summary>
        private readonly pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.PageViewData> page_ = new pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.PageViewData>();
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public pbc::RepeatedField<global::Zenlavo.AsyncApi.Messages.LiveLinkAccessLogItem.Types.PageViewData> Page {
          get { return page_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as LiveLinkConsumptionTrackingData);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(LiveLinkConsumptionTrackingData other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // List equality is element by element and order matters, so the same pages in a
          // different order are not equal.
          if(!page_.Equals(other.page_)) return false;
          return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          // Always hashed, even when empty, because the list is never null.
          hash ^= page_.GetHashCode();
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
          // Writes each element with the codec's tag and a length prefix, in list order; an empty
          // list emits nothing.
          page_.WriteTo(output, _repeated_page_codec);
          if (_unknownFields != null) {
            _unknownFields.WriteTo(output);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          // Sums, over the elements, one tag byte plus length prefix plus body. For example, two
          // entries of 5 body bytes each give 2 * (1 + 1 + 5) = 14.
          size += page_.CalculateSize(_repeated_page_codec);
          if (_unknownFields != null) {
            size += _unknownFields.CalculateSize();
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(LiveLinkConsumptionTrackingData other) {
          if (other == null) {
            return;
          }
          // Appends the source's elements after the existing ones without copying them. Both lists
          // then refer to the same PageViewData objects, so a later change to one entry shows in
          // both, and duplicates are kept.
          page_.Add(other.page_);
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
                // Each tag 10 adds one element parsed through the codec, so entries end up in the
                // order they arrive in the stream.
                page_.AddEntriesFrom(input, _repeated_page_codec);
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
