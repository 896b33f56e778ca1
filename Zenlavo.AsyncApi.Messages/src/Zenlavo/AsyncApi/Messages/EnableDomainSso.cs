/*
 * Holds one enum, one bool, ten strings and a list of strings as a protobuf message, and
 * implements the copy, equality, hash, size, write and parse operations of pb::IMessage over them.
 * Each single-valued field uses its default as the unset value: zero, false or the empty string is
 * skipped on write, skipped on merge and left out of the hash. The certificate list behaves
 * differently: merges and reads append to it, and it is always part of the hash. Tags not handled
 * by MergeFrom(CodedInputStream) are kept in _unknownFields and written after the known fields.
 * EnableDomainSsoResult embeds this type as its Query.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class EnableDomainSso : pb::IMessage<EnableDomainSso> {
    private static readonly pb::MessageParser<EnableDomainSso> _parser = new pb::MessageParser<EnableDomainSso>(() => new EnableDomainSso());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<EnableDomainSso> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[358]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public EnableDomainSso() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public EnableDomainSso(EnableDomainSso other) : this() {
      type_ = other.type_;
      clientId_ = other.clientId_;
      isMockServer_ = other.isMockServer_;
      tenantId_ = other.tenantId_;
      organizationId_ = other.organizationId_;
      oktaRootDomain_ = other.oktaRootDomain_;
      authorizationServerId_ = other.authorizationServerId_;
      customDomain_ = other.customDomain_;
      hostName_ = other.hostName_;
      idTokenIssuer_ = other.idTokenIssuer_;
      accessTokenIssuer_ = other.accessTokenIssuer_;
      confidentialResourceId_ = other.confidentialResourceId_;
      // The certificate list is cloned into a new RepeatedField, so adding to the copy leaves the
      // original's list unchanged. The other fields are strings, a bool and an enum, which are
      // immutable or copied by value.
      tokenSigningCertificate_ = other.tokenSigningCertificate_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public EnableDomainSso Clone() {
      return new EnableDomainSso(this);
    }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 1;
    /// <summary>
    /// Type 0 (AzureAd) is the default. A message whose type is AzureAd writes no type field at all
    /// and reads back as AzureAd.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.EnableDomainSso.Types.SsoType type_ = 0;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.EnableDomainSso.Types.SsoType Type {
      get { return type_; }
      set {
        // No range check is made here: any int cast to SsoType is stored as it is.
        type_ = value;
      }
    }

    /// <summary>Field number for the "clientId" field.</summary>
    public const int ClientIdFieldNumber = 2;
    private string clientId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string ClientId {
      get { return clientId_; }
      set {
        // Every string setter here throws on null, so the string fields stay non-null and the
        // .Length checks in the methods below never see null.
        clientId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "isMockServer" field.</summary>
    public const int IsMockServerFieldNumber = 3;
    /// <summary>
    /// false is the unset value for this field, in the same way that "" is the unset value for the
    /// strings.
    /// </summary>
    private bool isMockServer_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool IsMockServer {
      get { return isMockServer_; }
      set {
        isMockServer_ = value;
      }
    }

    /// <summary>Field number for the "tenantId" field.</summary>
    public const int TenantIdFieldNumber = 4;
    private string tenantId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string TenantId {
      get { return tenantId_; }
      set {
        tenantId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "organizationId" field.</summary>
    public const int OrganizationIdFieldNumber = 5;
    private string organizationId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string OrganizationId {
      get { return organizationId_; }
      set {
        organizationId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "oktaRootDomain" field.</summary>
    public const int OktaRootDomainFieldNumber = 6;
    private string oktaRootDomain_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string OktaRootDomain {
      get { return oktaRootDomain_; }
      set {
        oktaRootDomain_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "authorizationServerId" field.</summary>
    public const int AuthorizationServerIdFieldNumber = 7;
    private string authorizationServerId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string AuthorizationServerId {
      get { return authorizationServerId_; }
      set {
        authorizationServerId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "customDomain" field.</summary>
    public const int CustomDomainFieldNumber = 8;
    private string customDomain_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string CustomDomain {
      get { return customDomain_; }
      set {
        customDomain_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "hostName" field.</summary>
    public const int HostNameFieldNumber = 9;
    private string hostName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string HostName {
      get { return hostName_; }
      set {
        hostName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "idTokenIssuer" field.</summary>
    public const int IdTokenIssuerFieldNumber = 10;
    private string idTokenIssuer_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string IdTokenIssuer {
      get { return idTokenIssuer_; }
      set {
        idTokenIssuer_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "accessTokenIssuer" field.</summary>
    public const int AccessTokenIssuerFieldNumber = 11;
    private string accessTokenIssuer_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string AccessTokenIssuer {
      get { return accessTokenIssuer_; }
      set {
        accessTokenIssuer_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "confidentialResourceId" field.</summary>
    public const int ConfidentialResourceIdFieldNumber = 12;
    private string confidentialResourceId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string ConfidentialResourceId {
      get { return confidentialResourceId_; }
      set {
        confidentialResourceId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "tokenSigningCertificate" field.</summary>
    public const int TokenSigningCertificateFieldNumber = 13;
    /// <summary>
    /// Codec for field 13. Tag 106 is (13 &lt;&lt; 3) | 2, the length-delimited wire type that
    /// strings use.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_tokenSigningCertificate_codec
        = pb::FieldCodec.ForString(106);
    /// <summary>
    /// The field is readonly and has only a getter, so callers change the list in place. This one
    /// instance is what WriteTo, CalculateSize and both MergeFrom methods work on.
    /// </summary>
    private readonly pbc::RepeatedField<string> tokenSigningCertificate_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<string> TokenSigningCertificate {
      get { return tokenSigningCertificate_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as EnableDomainSso);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(EnableDomainSso other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Single-valued fields are compared first, in field order, and the method returns false at
      // the first difference. The list is then compared element by element in order, so the same
      // certificates in another order make the messages unequal.
      if (Type != other.Type) return false;
      if (ClientId != other.ClientId) return false;
      if (IsMockServer != other.IsMockServer) return false;
      if (TenantId != other.TenantId) return false;
      if (OrganizationId != other.OrganizationId) return false;
      if (OktaRootDomain != other.OktaRootDomain) return false;
      if (AuthorizationServerId != other.AuthorizationServerId) return false;
      if (CustomDomain != other.CustomDomain) return false;
      if (HostName != other.HostName) return false;
      if (IdTokenIssuer != other.IdTokenIssuer) return false;
      if (AccessTokenIssuer != other.AccessTokenIssuer) return false;
      if (ConfidentialResourceId != other.ConfidentialResourceId) return false;
      if(!tokenSigningCertificate_.Equals(other.tokenSigningCertificate_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Each single-valued field that holds its unset value is skipped, so it does not change the
      // hash.
      if (Type != 0) hash ^= Type.GetHashCode();
      if (ClientId.Length != 0) hash ^= ClientId.GetHashCode();
      if (IsMockServer != false) hash ^= IsMockServer.GetHashCode();
      if (TenantId.Length != 0) hash ^= TenantId.GetHashCode();
      if (OrganizationId.Length != 0) hash ^= OrganizationId.GetHashCode();
      if (OktaRootDomain.Length != 0) hash ^= OktaRootDomain.GetHashCode();
      if (AuthorizationServerId.Length != 0) hash ^= AuthorizationServerId.GetHashCode();
      if (CustomDomain.Length != 0) hash ^= CustomDomain.GetHashCode();
      if (HostName.Length != 0) hash ^= HostName.GetHashCode();
      if (IdTokenIssuer.Length != 0) hash ^= IdTokenIssuer.GetHashCode();
      if (AccessTokenIssuer.Length != 0) hash ^= AccessTokenIssuer.GetHashCode();
      if (ConfidentialResourceId.Length != 0) hash ^= ConfidentialResourceId.GetHashCode();
      // The list is mixed into the hash even when it is empty, unlike the single-valued fields.
      hash ^= tokenSigningCertificate_.GetHashCode();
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
      // Fields are written in field-number order. Each tag byte is (field << 3) | wire type: 8 and
      // 24 are fields 1 and 3 as varints, and 18, 34 through 98 are fields 2 and 4 to 12 as
      // length-delimited values.
      if (Type != 0) {
        output.WriteRawTag(8);
        output.WriteEnum((int) Type);
      }
      if (ClientId.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(ClientId);
      }
      if (IsMockServer != false) {
        output.WriteRawTag(24);
        output.WriteBool(IsMockServer);
      }
      if (TenantId.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(TenantId);
      }
      if (OrganizationId.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(OrganizationId);
      }
      if (OktaRootDomain.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(OktaRootDomain);
      }
      if (AuthorizationServerId.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(AuthorizationServerId);
      }
      if (CustomDomain.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(CustomDomain);
      }
      if (HostName.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(HostName);
      }
      if (IdTokenIssuer.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(IdTokenIssuer);
      }
      if (AccessTokenIssuer.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(AccessTokenIssuer);
      }
      if (ConfidentialResourceId.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(ConfidentialResourceId);
      }
      // Writes one tag 106 and one string for each certificate. Nothing is written for an empty
      // list.
      tokenSigningCertificate_.WriteTo(output, _repeated_tokenSigningCertificate_codec);
      if (_unknownFields != null) {
        _unknownFields.WriteTo(output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        // The enum costs one tag byte plus its varint. For Okta (1) that is 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (ClientId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ClientId);
      }
      if (IsMockServer != false) {
        // The bool costs one tag byte plus one byte for the value true.
        size += 1 + 1;
      }
      if (TenantId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TenantId);
      }
      if (OrganizationId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OrganizationId);
      }
      if (OktaRootDomain.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(OktaRootDomain);
      }
      if (AuthorizationServerId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AuthorizationServerId);
      }
      if (CustomDomain.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CustomDomain);
      }
      if (HostName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(HostName);
      }
      if (IdTokenIssuer.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(IdTokenIssuer);
      }
      if (AccessTokenIssuer.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AccessTokenIssuer);
      }
      if (ConfidentialResourceId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ConfidentialResourceId);
      }
      // For certificates ["ab", "c"] this adds (1 + 1 + 2) + (1 + 1 + 1) = 7 bytes.
      size += tokenSigningCertificate_.CalculateSize(_repeated_tokenSigningCertificate_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(EnableDomainSso other) {
      if (other == null) {
        return;
      }
      // Only values that differ from the default are copied. A merge can therefore set a field but
      // never clear it back to AzureAd, false or empty.
      if (other.Type != 0) {
        Type = other.Type;
      }
      if (other.ClientId.Length != 0) {
        ClientId = other.ClientId;
      }
      if (other.IsMockServer != false) {
        IsMockServer = other.IsMockServer;
      }
      if (other.TenantId.Length != 0) {
        TenantId = other.TenantId;
      }
      if (other.OrganizationId.Length != 0) {
        OrganizationId = other.OrganizationId;
      }
      if (other.OktaRootDomain.Length != 0) {
        OktaRootDomain = other.OktaRootDomain;
      }
      if (other.AuthorizationServerId.Length != 0) {
        AuthorizationServerId = other.AuthorizationServerId;
      }
      if (other.CustomDomain.Length != 0) {
        CustomDomain = other.CustomDomain;
      }
      if (other.HostName.Length != 0) {
        HostName = other.HostName;
      }
      if (other.IdTokenIssuer.Length != 0) {
        IdTokenIssuer = other.IdTokenIssuer;
      }
      if (other.AccessTokenIssuer.Length != 0) {
        AccessTokenIssuer = other.AccessTokenIssuer;
      }
      if (other.ConfidentialResourceId.Length != 0) {
        ConfidentialResourceId = other.ConfidentialResourceId;
      }
      // The list is appended to, not replaced. Merging a message holding ["x"] into one holding
      // ["x"] leaves ["x", "x"].
      tokenSigningCertificate_.Add(other.tokenSigningCertificate_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads tags until ReadTag returns 0 at the end of input. When a single-valued field's tag
      // repeats, the later value overwrites the earlier one.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // Assigns the backing field directly from the raw number. A number outside the named
            // SsoType members is kept as an unnamed enum value rather than rejected.
            type_ = (global::Zenlavo.AsyncApi.Messages.EnableDomainSso.Types.SsoType) input.ReadEnum();
            break;
          }
          case 18: {
            ClientId = input.ReadString();
            break;
          }
          case 24: {
            IsMockServer = input.ReadBool();
            break;
          }
          case 34: {
            TenantId = input.ReadString();
            break;
          }
          case 42: {
            OrganizationId = input.ReadString();
            break;
          }
          case 50: {
            OktaRootDomain = input.ReadString();
            break;
          }
          case 58: {
            AuthorizationServerId = input.ReadString();
            break;
          }
          case 66: {
            CustomDomain = input.ReadString();
            break;
          }
          case 74: {
            HostName = input.ReadString();
            break;
          }
          case 82: {
            IdTokenIssuer = input.ReadString();
            break;
          }
          case 90: {
            AccessTokenIssuer = input.ReadString();
            break;
          }
          case 98: {
            ConfidentialResourceId = input.ReadString();
            break;
          }
          case 106: {
            // Each occurrence of tag 106 appends to the list, so certificates from several
            // occurrences build up in the order they are read.
            tokenSigningCertificate_.AddEntriesFrom(input, _repeated_tokenSigningCertificate_codec);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the EnableDomainSso message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Values 0 to 4 are named. Value 0 is what a new message holds and what a message without
      /// field 1 reads back as.
      /// </summary>
      public enum SsoType {
        [pbr::OriginalName("AzureAd")] AzureAd = 0,
        [pbr::OriginalName("Okta")] Okta = 1,
        [pbr::OriginalName("AdFs")] AdFs = 2,
        [pbr::OriginalName("GoogleWs")] GoogleWs = 3,
        [pbr::OriginalName("_ThisEnumIsNonExhaustiveUseDefaultClause_EnableDomainSso_SsoType")] ThisEnumIsNonExhaustiveUseDefaultClauseEnableDomainSsoSsoType = 4,
      }

    }
    #endregion

  }
}

#endregion Designer generated code
