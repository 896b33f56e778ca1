/*
 * Holds a snapshot of one transfer group as a protobuf message: its kind, its lifecycle state, a
 * removal flag, item and byte counters, an optional error and a set of optional submessages named
 * after individual operations. WriteTo serializes the message and CalculateSize predicts its exact
 * byte count. Parser builds an empty instance and fills it through MergeFrom(CodedInputStream),
 * and MergeFrom(TransferGroupState) overlays one instance onto another. Fields holding 0, false or
 * null are left out when writing, hashing and merging, so a default value and an absent field
 * cannot be told apart. Clone and the copy constructor produce deep copies, and Equals and
 * GetHashCode compare by content.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg = System.Collections.Generic;

namespace Garrimex.Asyncapi.Messages {
  /// <summary>
  /// A mutable, sealed message that implements protobuf's IMessage contract together with value
  /// equality and deep cloning. It has no locking of its own.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TransferGroupState : IMessage<TransferGroupState>, IEquatable<TransferGroupState>, IDeepCloneable<TransferGroupState> {

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 1;
    /// <summary>
    /// The literal 0 is Types.Type.Invalid. WriteTo skips that value, so a new instance serializes
    /// without this field.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.TransferGroupState.Types.Type type_ = 0;

    /// <summary>Field number for the "state" field.</summary>
    public const int StateFieldNumber = 2;
    /// <summary>
    /// Starts at 0, which is Types.State.Active. Zero is never written, so a reader cannot
    /// distinguish a group explicitly set to Active from one whose state was never set.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.TransferGroupState.Types.State state_ = 0;

    /// <summary>Field number for the "can_remove" field.</summary>
    public const int CanRemoveFieldNumber = 3;
    /// <summary>
    /// False is the default and is never written, hashed or merged, so only true ever appears on
    /// the wire.
    /// </summary>
    private bool canRemove_;

    /// <summary>Field number for the "all_items" field.</summary>
    public const int AllItemsFieldNumber = 4;
    /// <summary>
    /// The item counters are independent unsigned 64-bit values. Nothing in this class ties them
    /// together; for example, CompletedItems &lt;= AllItems or SuccessfulItems &lt;= CompletedItems
    /// is not checked.
    /// </summary>
    private ulong allItems_;

    /// <summary>Field number for the "completed_items" field.</summary>
    public const int CompletedItemsFieldNumber = 5;
    private ulong completedItems_;

    /// <summary>Field number for the "successful_items" field.</summary>
    public const int SuccessfulItemsFieldNumber = 6;
    private ulong successfulItems_;

    /// <summary>Field number for the "total_bytes" field.</summary>
    public const int TotalBytesFieldNumber = 7;
    /// <summary>
    /// Like the item counters, the byte counters accept any ulong and are varint-encoded, so small
    /// numbers are short. A value of 300, for example, takes 2 bytes.
    /// </summary>
    private ulong totalBytes_;

    /// <summary>Field number for the "completed_bytes" field.</summary>
    public const int CompletedBytesFieldNumber = 8;
    private ulong completedBytes_;

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 9;
    /// <summary>
    /// An optional submessage where null means absent. This field and every submessage field after
    /// it are independent, so any combination, including several at once, can be set and serialized
    /// together.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.Error error_;

    /// <summary>Field number for the "init_live_link_from_local_query" field.</summary>
    public const int InitLiveLinkFromLocalQueryFieldNumber = 10;
    private global::Garrimex.Asyncapi.Messages.InitLiveLinkFromLocal initLiveLinkFromLocalQuery_;

    /// <summary>Field number for the "init_live_link_from_local_result" field.</summary>
    public const int InitLiveLinkFromLocalResultFieldNumber = 11;
    private global::Garrimex.Asyncapi.Messages.InitLiveLinkResultInner initLiveLinkFromLocalResult_;

    /// <summary>Field number for the "download_live_link_query" field.</summary>
    public const int DownloadLiveLinkQueryFieldNumber = 12;
    private global::Garrimex.Asyncapi.Messages.DownloadLiveLink downloadLiveLinkQuery_;

    /// <summary>Field number for the "download_to_sync_path_query" field.</summary>
    public const int DownloadToSyncPathQueryFieldNumber = 13;
    private global::Garrimex.Asyncapi.Messages.DownloadToSyncPath downloadToSyncPathQuery_;

    /// <summary>Field number for the "download_to_sync_path_result" field.</summary>
    public const int DownloadToSyncPathResultFieldNumber = 14;
    private global::Garrimex.Asyncapi.Messages.DownloadToSyncPathResultInner downloadToSyncPathResult_;

    /// <summary>Field number for the "download_file_query" field.</summary>
    public const int DownloadFileQueryFieldNumber = 15;
    private global::Garrimex.Asyncapi.Messages.DownloadFile downloadFileQuery_;

    /// <summary>Field number for the "download_items_query" field.</summary>
    public const int DownloadItemsQueryFieldNumber = 16;
    private global::Garrimex.Asyncapi.Messages.DownloadItems downloadItemsQuery_;

    /// <summary>Field number for the "upload_query" field.</summary>
    public const int UploadQueryFieldNumber = 17;
    private global::Garrimex.Asyncapi.Messages.Upload uploadQuery_;

    /// <summary>Field number for the "delete_query" field.</summary>
    public const int DeleteQueryFieldNumber = 18;
    private global::Garrimex.Asyncapi.Messages.DeleteChildren deleteQuery_;

    /// <summary>Field number for the "remove_query" field.</summary>
    public const int RemoveQueryFieldNumber = 19;
    private global::Garrimex.Asyncapi.Messages.RemoveChildren removeQuery_;

    /// <summary>Field number for the "restore_query" field.</summary>
    public const int RestoreQueryFieldNumber = 20;
    private global::Garrimex.Asyncapi.Messages.RestoreChildren restoreQuery_;

    /// <summary>Field number for the "move_query" field.</summary>
    public const int MoveQueryFieldNumber = 21;
    private global::Garrimex.Asyncapi.Messages.Move moveQuery_;

    /// <summary>Field number for the "download_tresor_query" field.</summary>
    public const int DownloadTresorQueryFieldNumber = 22;
    private global::Garrimex.Asyncapi.Messages.DownloadTresor downloadTresorQuery_;

    /// <summary>Field number for the "copy_query" field.</summary>
    public const int CopyQueryFieldNumber = 23;
    private global::Garrimex.Asyncapi.Messages.Copy copyQuery_;

    /// <summary>Field number for the "download_live_link_access_logs_query" field.</summary>
    public const int DownloadLiveLinkAccessLogsQueryFieldNumber = 24;
    private global::Garrimex.Asyncapi.Messages.DownloadLiveLinkAccessLogs downloadLiveLinkAccessLogsQuery_;

    /// <summary>
    /// Shared parser whose factory creates a fresh empty TransferGroupState for each parse. That
    /// instance is then filled by MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly MessageParser<TransferGroupState> _parser = new MessageParser<TransferGroupState>(() => new TransferGroupState());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static MessageParser<TransferGroupState> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up this message's descriptor by its position in the message list of the file-level
      // descriptor. The index 221 has to stay in step with the order of message types known to
      // MessagesReflection.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[221]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every field at its default: Type Invalid, State Active, false, zero counters and null
    /// submessages. For such an instance CalculateSize returns 0 and WriteTo writes no bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TransferGroupState() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TransferGroupState(TransferGroupState other) : this() {
      type_ = other.type_;
      state_ = other.state_;
      canRemove_ = other.canRemove_;
      allItems_ = other.allItems_;
      completedItems_ = other.completedItems_;
      successfulItems_ = other.successfulItems_;
      totalBytes_ = other.totalBytes_;
      completedBytes_ = other.completedBytes_;
      // The null test on the backing field keeps the copy from calling Clone on an absent
      // submessage. The result is then stored through the property setter.
      Error = other.error_ != null ? other.Error.Clone() : null;
      InitLiveLinkFromLocalQuery = other.initLiveLinkFromLocalQuery_ != null ? other.InitLiveLinkFromLocalQuery.Clone() : null;
      InitLiveLinkFromLocalResult = other.initLiveLinkFromLocalResult_ != null ? other.InitLiveLinkFromLocalResult.Clone() : null;
      DownloadLiveLinkQuery = other.downloadLiveLinkQuery_ != null ? other.DownloadLiveLinkQuery.Clone() : null;
      DownloadToSyncPathQuery = other.downloadToSyncPathQuery_ != null ? other.DownloadToSyncPathQuery.Clone() : null;
      DownloadToSyncPathResult = other.downloadToSyncPathResult_ != null ? other.DownloadToSyncPathResult.Clone() : null;
      DownloadFileQuery = other.downloadFileQuery_ != null ? other.DownloadFileQuery.Clone() : null;
      DownloadItemsQuery = other.downloadItemsQuery_ != null ? other.DownloadItemsQuery.Clone() : null;
      UploadQuery = other.uploadQuery_ != null ? other.UploadQuery.Clone() : null;
      DeleteQuery = other.deleteQuery_ != null ? other.DeleteQuery.Clone() : null;
      RemoveQuery = other.removeQuery_ != null ? other.RemoveQuery.Clone() : null;
      RestoreQuery = other.restoreQuery_ != null ? other.RestoreQuery.Clone() : null;
      MoveQuery = other.moveQuery_ != null ? other.MoveQuery.Clone() : null;
      DownloadTresorQuery = other.downloadTresorQuery_ != null ? other.DownloadTresorQuery.Clone() : null;
      CopyQuery = other.copyQuery_ != null ? other.CopyQuery.Clone() : null;
      DownloadLiveLinkAccessLogsQuery = other.downloadLiveLinkAccessLogsQuery_ != null ? other.DownloadLiveLinkAccessLogsQuery.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TransferGroupState Clone() {
      return new TransferGroupState(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.TransferGroupState.Types.Type Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.TransferGroupState.Types.State State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool CanRemove {
      get { return canRemove_; }
      set {
        canRemove_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong AllItems {
      get { return allItems_; }
      set {
        allItems_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong CompletedItems {
      get { return completedItems_; }
      set {
        completedItems_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong SuccessfulItems {
      get { return successfulItems_; }
      set {
        successfulItems_ = value;
      }
    }

    /// <summary>
    /// No relation to CompletedBytes is enforced. Any ratio a caller forms as CompletedBytes /
    /// TotalBytes has to cope with TotalBytes being 0, which is the default.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong TotalBytes {
      get { return totalBytes_; }
      set {
        totalBytes_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong CompletedBytes {
      get { return completedBytes_; }
      set {
        completedBytes_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.InitLiveLinkFromLocal InitLiveLinkFromLocalQuery {
      get { return initLiveLinkFromLocalQuery_; }
      set {
        initLiveLinkFromLocalQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.InitLiveLinkResultInner InitLiveLinkFromLocalResult {
      get { return initLiveLinkFromLocalResult_; }
      set {
        initLiveLinkFromLocalResult_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.DownloadLiveLink DownloadLiveLinkQuery {
      get { return downloadLiveLinkQuery_; }
      set {
        downloadLiveLinkQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.DownloadToSyncPath DownloadToSyncPathQuery {
      get { return downloadToSyncPathQuery_; }
      set {
        downloadToSyncPathQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.DownloadToSyncPathResultInner DownloadToSyncPathResult {
      get { return downloadToSyncPathResult_; }
      set {
        downloadToSyncPathResult_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.DownloadFile DownloadFileQuery {
      get { return downloadFileQuery_; }
      set {
        downloadFileQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.DownloadItems DownloadItemsQuery {
      get { return downloadItemsQuery_; }
      set {
        downloadItemsQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Upload UploadQuery {
      get { return uploadQuery_; }
      set {
        uploadQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.DeleteChildren DeleteQuery {
      get { return deleteQuery_; }
      set {
        deleteQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.RemoveChildren RemoveQuery {
      get { return removeQuery_; }
      set {
        removeQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.RestoreChildren RestoreQuery {
      get { return restoreQuery_; }
      set {
        restoreQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Move MoveQuery {
      get { return moveQuery_; }
      set {
        moveQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.DownloadTresor DownloadTresorQuery {
      get { return downloadTresorQuery_; }
      set {
        downloadTresorQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.Copy CopyQuery {
      get { return copyQuery_; }
      set {
        copyQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Garrimex.Asyncapi.Messages.DownloadLiveLinkAccessLogs DownloadLiveLinkAccessLogsQuery {
      get { return downloadLiveLinkAccessLogsQuery_; }
      set {
        downloadLiveLinkAccessLogsQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as TransferGroupState);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(TransferGroupState other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Type != other.Type) return false;
      if (State != other.State) return false;
      if (CanRemove != other.CanRemove) return false;
      if (AllItems != other.AllItems) return false;
      if (CompletedItems != other.CompletedItems) return false;
      if (SuccessfulItems != other.SuccessfulItems) return false;
      if (TotalBytes != other.TotalBytes) return false;
      if (CompletedBytes != other.CompletedBytes) return false;
      // object.Equals treats two nulls as equal and one null as different. Otherwise it calls the
      // submessage's own Equals, so nested content is compared rather than references.
      if (!object.Equals(Error, other.Error)) return false;
      if (!object.Equals(InitLiveLinkFromLocalQuery, other.InitLiveLinkFromLocalQuery)) return false;
      if (!object.Equals(InitLiveLinkFromLocalResult, other.InitLiveLinkFromLocalResult)) return false;
      if (!object.Equals(DownloadLiveLinkQuery, other.DownloadLiveLinkQuery)) return false;
      if (!object.Equals(DownloadToSyncPathQuery, other.DownloadToSyncPathQuery)) return false;
      if (!object.Equals(DownloadToSyncPathResult, other.DownloadToSyncPathResult)) return false;
      if (!object.Equals(DownloadFileQuery, other.DownloadFileQuery)) return false;
      if (!object.Equals(DownloadItemsQuery, other.DownloadItemsQuery)) return false;
      if (!object.Equals(UploadQuery, other.UploadQuery)) return false;
      if (!object.Equals(DeleteQuery, other.DeleteQuery)) return false;
      if (!object.Equals(RemoveQuery, other.RemoveQuery)) return false;
      if (!object.Equals(RestoreQuery, other.RestoreQuery)) return false;
      if (!object.Equals(MoveQuery, other.MoveQuery)) return false;
      if (!object.Equals(DownloadTresorQuery, other.DownloadTresorQuery)) return false;
      if (!object.Equals(CopyQuery, other.CopyQuery)) return false;
      if (!object.Equals(DownloadLiveLinkAccessLogsQuery, other.DownloadLiveLinkAccessLogsQuery)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      if (Type != 0) hash ^= Type.GetHashCode();
      if (State != 0) hash ^= State.GetHashCode();
      if (CanRemove != false) hash ^= CanRemove.GetHashCode();
      if (AllItems != 0UL) hash ^= AllItems.GetHashCode();
      if (CompletedItems != 0UL) hash ^= CompletedItems.GetHashCode();
      if (SuccessfulItems != 0UL) hash ^= SuccessfulItems.GetHashCode();
      if (TotalBytes != 0UL) hash ^= TotalBytes.GetHashCode();
      if (CompletedBytes != 0UL) hash ^= CompletedBytes.GetHashCode();
      // Submessage hashes come from their own GetHashCode. Changing a nested message therefore
      // changes this message's hash, which matters if the message is used as a dictionary key.
      if (error_ != null) hash ^= Error.GetHashCode();
      if (initLiveLinkFromLocalQuery_ != null) hash ^= InitLiveLinkFromLocalQuery.GetHashCode();
      if (initLiveLinkFromLocalResult_ != null) hash ^= InitLiveLinkFromLocalResult.GetHashCode();
      if (downloadLiveLinkQuery_ != null) hash ^= DownloadLiveLinkQuery.GetHashCode();
      if (downloadToSyncPathQuery_ != null) hash ^= DownloadToSyncPathQuery.GetHashCode();
      if (downloadToSyncPathResult_ != null) hash ^= DownloadToSyncPathResult.GetHashCode();
      if (downloadFileQuery_ != null) hash ^= DownloadFileQuery.GetHashCode();
      if (downloadItemsQuery_ != null) hash ^= DownloadItemsQuery.GetHashCode();
      if (uploadQuery_ != null) hash ^= UploadQuery.GetHashCode();
      if (deleteQuery_ != null) hash ^= DeleteQuery.GetHashCode();
      if (removeQuery_ != null) hash ^= RemoveQuery.GetHashCode();
      if (restoreQuery_ != null) hash ^= RestoreQuery.GetHashCode();
      if (moveQuery_ != null) hash ^= MoveQuery.GetHashCode();
      if (downloadTresorQuery_ != null) hash ^= DownloadTresorQuery.GetHashCode();
      if (copyQuery_ != null) hash ^= CopyQuery.GetHashCode();
      if (downloadLiveLinkAccessLogsQuery_ != null) hash ^= DownloadLiveLinkAccessLogsQuery.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Renders the message as JSON through Google.Protobuf's diagnostic formatter, intended for
      // logs and debugging.
      return Google.Protobuf.JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Skipping zero keeps proto3 defaults off the wire, and a reader that finds the field
      // missing gets that same default back.
      if (Type != 0) {
        output.WriteRawTag(8);
        output.WriteEnum((int) Type);
      }
      if (State != 0) {
        output.WriteRawTag(16);
        output.WriteEnum((int) State);
      }
      if (CanRemove != false) {
        output.WriteRawTag(24);
        output.WriteBool(CanRemove);
      }
      if (AllItems != 0UL) {
        output.WriteRawTag(32);
        output.WriteUInt64(AllItems);
      }
      if (CompletedItems != 0UL) {
        output.WriteRawTag(40);
        output.WriteUInt64(CompletedItems);
      }
      if (SuccessfulItems != 0UL) {
        output.WriteRawTag(48);
        output.WriteUInt64(SuccessfulItems);
      }
      if (TotalBytes != 0UL) {
        output.WriteRawTag(56);
        output.WriteUInt64(TotalBytes);
      }
      if (CompletedBytes != 0UL) {
        output.WriteRawTag(64);
        output.WriteUInt64(CompletedBytes);
      }
      // A null submessage is left out entirely. An empty but non-null one is still written, as its
      // tag followed by a zero length byte.
      if (error_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(Error);
      }
      if (initLiveLinkFromLocalQuery_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(InitLiveLinkFromLocalQuery);
      }
      if (initLiveLinkFromLocalResult_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(InitLiveLinkFromLocalResult);
      }
      if (downloadLiveLinkQuery_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(DownloadLiveLinkQuery);
      }
      if (downloadToSyncPathQuery_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(DownloadToSyncPathQuery);
      }
      if (downloadToSyncPathResult_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(DownloadToSyncPathResult);
      }
      if (downloadFileQuery_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(DownloadFileQuery);
      }
      if (downloadItemsQuery_ != null) {
        // From field 16 onward the tag no longer fits in seven bits, so it becomes a two-byte
        // varint. (16 << 3) | 2 = 130; the first byte holds the low seven bits, 2, plus the
        // continuation bit, which makes 130, and the second byte holds 130 >> 7 = 1.
        output.WriteRawTag(130, 1);
        output.WriteMessage(DownloadItemsQuery);
      }
      if (uploadQuery_ != null) {
        output.WriteRawTag(138, 1);
        output.WriteMessage(UploadQuery);
      }
      if (deleteQuery_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(DeleteQuery);
      }
      if (removeQuery_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(RemoveQuery);
      }
      if (restoreQuery_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(RestoreQuery);
      }
      if (moveQuery_ != null) {
        output.WriteRawTag(170, 1);
        output.WriteMessage(MoveQuery);
      }
      if (downloadTresorQuery_ != null) {
        output.WriteRawTag(178, 1);
        output.WriteMessage(DownloadTresorQuery);
      }
      if (copyQuery_ != null) {
        output.WriteRawTag(186, 1);
        output.WriteMessage(CopyQuery);
      }
      if (downloadLiveLinkAccessLogsQuery_ != null) {
        output.WriteRawTag(194, 1);
        output.WriteMessage(DownloadLiveLinkAccessLogsQuery);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (State != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) State);
      }
      if (CanRemove != false) {
        // One tag byte plus one value byte, because only true reaches this line and its varint is
        // a single byte.
        size += 1 + 1;
      }
      if (AllItems != 0UL) {
        // ComputeUInt64Size returns the varint length, from 1 byte for values below 128 up to 10
        // bytes for the largest ulong. For example, AllItems = 1000 costs 1 + 2 = 3 bytes.
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(AllItems);
      }
      if (CompletedItems != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(CompletedItems);
      }
      if (SuccessfulItems != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(SuccessfulItems);
      }
      if (TotalBytes != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TotalBytes);
      }
      if (CompletedBytes != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(CompletedBytes);
      }
      if (error_ != null) {
        // ComputeMessageSize counts both the length prefix and the body, so an empty Error adds 1
        // + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
      }
      if (initLiveLinkFromLocalQuery_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(InitLiveLinkFromLocalQuery);
      }
      if (initLiveLinkFromLocalResult_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(InitLiveLinkFromLocalResult);
      }
      if (downloadLiveLinkQuery_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DownloadLiveLinkQuery);
      }
      if (downloadToSyncPathQuery_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DownloadToSyncPathQuery);
      }
      if (downloadToSyncPathResult_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DownloadToSyncPathResult);
      }
      if (downloadFileQuery_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DownloadFileQuery);
      }
      if (downloadItemsQuery_ != null) {
        // Two tag bytes here, matching the two-byte tags that WriteTo emits for fields 16 and
        // above.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DownloadItemsQuery);
      }
      if (uploadQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UploadQuery);
      }
      if (deleteQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DeleteQuery);
      }
      if (removeQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(RemoveQuery);
      }
      if (restoreQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(RestoreQuery);
      }
      if (moveQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MoveQuery);
      }
      if (downloadTresorQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DownloadTresorQuery);
      }
      if (copyQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CopyQuery);
      }
      if (downloadLiveLinkAccessLogsQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DownloadLiveLinkAccessLogsQuery);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(TransferGroupState other) {
      if (other == null) {
        return;
      }
      if (other.Type != 0) {
        Type = other.Type;
      }
      if (other.State != 0) {
        State = other.State;
      }
      if (other.CanRemove != false) {
        CanRemove = other.CanRemove;
      }
      if (other.AllItems != 0UL) {
        AllItems = other.AllItems;
      }
      if (other.CompletedItems != 0UL) {
        CompletedItems = other.CompletedItems;
      }
      if (other.SuccessfulItems != 0UL) {
        SuccessfulItems = other.SuccessfulItems;
      }
      if (other.TotalBytes != 0UL) {
        TotalBytes = other.TotalBytes;
      }
      if (other.CompletedBytes != 0UL) {
        CompletedBytes = other.CompletedBytes;
      }
      if (other.error_ != null) {
        // Creates an empty target when none exists so the nested MergeFrom has something to fill.
        // This instance then holds its own object and never takes over other's reference. An
        // existing submessage keeps any fields that other's copy does not override.
        if (error_ == null) {
          error_ = new global::Garrimex.Asyncapi.Messages.Error();
        }
        Error.MergeFrom(other.Error);
      }
      if (other.initLiveLinkFromLocalQuery_ != null) {
        if (initLiveLinkFromLocalQuery_ == null) {
          initLiveLinkFromLocalQuery_ = new global::Garrimex.Asyncapi.Messages.InitLiveLinkFromLocal();
        }
        InitLiveLinkFromLocalQuery.MergeFrom(other.InitLiveLinkFromLocalQuery);
      }
      if (other.initLiveLinkFromLocalResult_ != null) {
        if (initLiveLinkFromLocalResult_ == null) {
          initLiveLinkFromLocalResult_ = new global::Garrimex.Asyncapi.Messages.InitLiveLinkResultInner();
        }
        InitLiveLinkFromLocalResult.MergeFrom(other.InitLiveLinkFromLocalResult);
      }
      if (other.downloadLiveLinkQuery_ != null) {
        if (downloadLiveLinkQuery_ == null) {
          downloadLiveLinkQuery_ = new global::Garrimex.Asyncapi.Messages.DownloadLiveLink();
        }
        DownloadLiveLinkQuery.MergeFrom(other.DownloadLiveLinkQuery);
      }
      if (other.downloadToSyncPathQuery_ != null) {
        if (downloadToSyncPathQuery_ == null) {
          downloadToSyncPathQuery_ = new global::Garrimex.Asyncapi.Messages.DownloadToSyncPath();
        }
        DownloadToSyncPathQuery.MergeFrom(other.DownloadToSyncPathQuery);
      }
      if (other.downloadToSyncPathResult_ != null) {
        if (downloadToSyncPathResult_ == null) {
          downloadToSyncPathResult_ = new global::Garrimex.Asyncapi.Messages.DownloadToSyncPathResultInner();
        }
        DownloadToSyncPathResult.MergeFrom(other.DownloadToSyncPathResult);
      }
      if (other.downloadFileQuery_ != null) {
        if (downloadFileQuery_ == null) {
          downloadFileQuery_ = new global::Garrimex.Asyncapi.Messages.DownloadFile();
        }
        DownloadFileQuery.MergeFrom(other.DownloadFileQuery);
      }
      if (other.downloadItemsQuery_ != null) {
        if (downloadItemsQuery_ == null) {
          downloadItemsQuery_ = new global::Garrimex.Asyncapi.Messages.DownloadItems();
        }
        DownloadItemsQuery.MergeFrom(other.DownloadItemsQuery);
      }
      if (other.uploadQuery_ != null) {
        if (uploadQuery_ == null) {
          uploadQuery_ = new global::Garrimex.Asyncapi.Messages.Upload();
        }
        UploadQuery.MergeFrom(other.UploadQuery);
      }
      if (other.deleteQuery_ != null) {
        if (deleteQuery_ == null) {
          deleteQuery_ = new global::Garrimex.Asyncapi.Messages.DeleteChildren();
        }
        DeleteQuery.MergeFrom(other.DeleteQuery);
      }
      if (other.removeQuery_ != null) {
        if (removeQuery_ == null) {
          removeQuery_ = new global::Garrimex.Asyncapi.Messages.RemoveChildren();
        }
        RemoveQuery.MergeFrom(other.RemoveQuery);
      }
      if (other.restoreQuery_ != null) {
        if (restoreQuery_ == null) {
          restoreQuery_ = new global::Garrimex.Asyncapi.Messages.RestoreChildren();
        }
        RestoreQuery.MergeFrom(other.RestoreQuery);
      }
      if (other.moveQuery_ != null) {
        if (moveQuery_ == null) {
          moveQuery_ = new global::Garrimex.Asyncapi.Messages.Move();
        }
        MoveQuery.MergeFrom(other.MoveQuery);
      }
      if (other.downloadTresorQuery_ != null) {
        if (downloadTresorQuery_ == null) {
          downloadTresorQuery_ = new global::Garrimex.Asyncapi.Messages.DownloadTresor();
        }
        DownloadTresorQuery.MergeFrom(other.DownloadTresorQuery);
      }
      if (other.copyQuery_ != null) {
        if (copyQuery_ == null) {
          copyQuery_ = new global::Garrimex.Asyncapi.Messages.Copy();
        }
        CopyQuery.MergeFrom(other.CopyQuery);
      }
      if (other.downloadLiveLinkAccessLogsQuery_ != null) {
        if (downloadLiveLinkAccessLogsQuery_ == null) {
          downloadLiveLinkAccessLogsQuery_ = new global::Garrimex.Asyncapi.Messages.DownloadLiveLinkAccessLogs();
        }
        DownloadLiveLinkAccessLogsQuery.MergeFrom(other.DownloadLiveLinkAccessLogsQuery);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Skipped fields are not stored anywhere in this class, so they are absent when the
          // message is written out again.
          default:
            input.SkipLastField();
            break;
          case 8: {
            // The raw int is cast without a range check, so a number that matches no member of
            // Types.Type is stored as is.
            type_ = (global::Garrimex.Asyncapi.Messages.TransferGroupState.Types.Type) input.ReadEnum();
            break;
          }
          case 16: {
            state_ = (global::Garrimex.Asyncapi.Messages.TransferGroupState.Types.State) input.ReadEnum();
            break;
          }
          case 24: {
            // If a field appears more than once in the input, each read overwrites the last, so
            // the final occurrence wins.
            CanRemove = input.ReadBool();
            break;
          }
          case 32: {
            AllItems = input.ReadUInt64();
            break;
          }
          case 40: {
            CompletedItems = input.ReadUInt64();
            break;
          }
          case 48: {
            SuccessfulItems = input.ReadUInt64();
            break;
          }
          case 56: {
            TotalBytes = input.ReadUInt64();
            break;
          }
          case 64: {
            CompletedBytes = input.ReadUInt64();
            break;
          }
          case 74: {
            // A repeated occurrence of a submessage field is merged into the instance already
            // present rather than replacing it, which matches MergeFrom(TransferGroupState).
            if (error_ == null) {
              error_ = new global::Garrimex.Asyncapi.Messages.Error();
            }
            input.ReadMessage(error_);
            break;
          }
          case 82: {
            if (initLiveLinkFromLocalQuery_ == null) {
              initLiveLinkFromLocalQuery_ = new global::Garrimex.Asyncapi.Messages.InitLiveLinkFromLocal();
            }
            input.ReadMessage(initLiveLinkFromLocalQuery_);
            break;
          }
          case 90: {
            if (initLiveLinkFromLocalResult_ == null) {
              initLiveLinkFromLocalResult_ = new global::Garrimex.Asyncapi.Messages.InitLiveLinkResultInner();
            }
            input.ReadMessage(initLiveLinkFromLocalResult_);
            break;
          }
          case 98: {
            if (downloadLiveLinkQuery_ == null) {
              downloadLiveLinkQuery_ = new global::Garrimex.Asyncapi.Messages.DownloadLiveLink();
            }
            input.ReadMessage(downloadLiveLinkQuery_);
            break;
          }
          case 106: {
            if (downloadToSyncPathQuery_ == null) {
              downloadToSyncPathQuery_ = new global::Garrimex.Asyncapi.Messages.DownloadToSyncPath();
            }
            input.ReadMessage(downloadToSyncPathQuery_);
            break;
          }
          case 114: {
            if (downloadToSyncPathResult_ == null) {
              downloadToSyncPathResult_ = new global::Garrimex.Asyncapi.Messages.DownloadToSyncPathResultInner();
            }
            input.ReadMessage(downloadToSyncPathResult_);
            break;
          }
          case 122: {
            if (downloadFileQuery_ == null) {
              downloadFileQuery_ = new global::Garrimex.Asyncapi.Messages.DownloadFile();
            }
            input.ReadMessage(downloadFileQuery_);
            break;
          }
          case 130: {
            // 130 is the decoded tag value. ReadTag has already combined the two bytes 130 and 1
            // that WriteTo emitted, so a single number per field is enough here.
            if (downloadItemsQuery_ == null) {
              downloadItemsQuery_ = new global::Garrimex.Asyncapi.Messages.DownloadItems();
            }
            input.ReadMessage(downloadItemsQuery_);
            break;
          }
          case 138: {
            if (uploadQuery_ == null) {
              uploadQuery_ = new global::Garrimex.Asyncapi.Messages.Upload();
            }
            input.ReadMessage(uploadQuery_);
            break;
          }
          case 146: {
            if (deleteQuery_ == null) {
              deleteQuery_ = new global::Garrimex.Asyncapi.Messages.DeleteChildren();
            }
            input.ReadMessage(deleteQuery_);
            break;
          }
          case 154: {
            if (removeQuery_ == null) {
              removeQuery_ = new global::Garrimex.Asyncapi.Messages.RemoveChildren();
            }
            input.ReadMessage(removeQuery_);
            break;
          }
          case 162: {
            if (restoreQuery_ == null) {
              restoreQuery_ = new global::Garrimex.Asyncapi.Messages.RestoreChildren();
            }
            input.ReadMessage(restoreQuery_);
            break;
          }
          case 170: {
            if (moveQuery_ == null) {
              moveQuery_ = new global::Garrimex.Asyncapi.Messages.Move();
            }
            input.ReadMessage(moveQuery_);
            break;
          }
          case 178: {
            if (downloadTresorQuery_ == null) {
              downloadTresorQuery_ = new global::Garrimex.Asyncapi.Messages.DownloadTresor();
            }
            input.ReadMessage(downloadTresorQuery_);
            break;
          }
          case 186: {
            if (copyQuery_ == null) {
              copyQuery_ = new global::Garrimex.Asyncapi.Messages.Copy();
            }
            input.ReadMessage(copyQuery_);
            break;
          }
          case 194: {
            if (downloadLiveLinkAccessLogsQuery_ == null) {
              downloadLiveLinkAccessLogsQuery_ = new global::Garrimex.Asyncapi.Messages.DownloadLiveLinkAccessLogs();
            }
            input.ReadMessage(downloadLiveLinkAccessLogsQuery_);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the TransferGroupState message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Lifecycle values. Active is 0, so it is both the state of a new message and the one value
      /// that is never serialized.
      /// </summary>
      public enum State {
        [pbr::OriginalName("Active")] Active = 0,
        [pbr::OriginalName("Finished")] Finished = 1,
        [pbr::OriginalName("Removing")] Removing = 2,
      }

      /// <summary>
      /// Kind of transfer. Invalid = 0 is the default and is never written. The numbers, not the
      /// names, travel on the wire, so renumbering an existing member would change how stored or
      /// in-flight data decodes. OriginalName keeps the name used for JSON and reflection.
      /// </summary>
      public enum Type {
        [pbr::OriginalName("Invalid")] Invalid = 0,
        [pbr::OriginalName("InitLiveLinkFromLocalTransfer")] InitLiveLinkFromLocalTransfer = 1,
        [pbr::OriginalName("DownloadLiveLinkTransfer")] DownloadLiveLinkTransfer = 2,
        [pbr::OriginalName("DownloadToSyncPathTransfer")] DownloadToSyncPathTransfer = 3,
        [pbr::OriginalName("DownloadFileTransfer")] DownloadFileTransfer = 4,
        [pbr::OriginalName("DownloadItemsTransfer")] DownloadItemsTransfer = 5,
        [pbr::OriginalName("UploadTransfer")] UploadTransfer = 6,
        [pbr::OriginalName("DeletePermanentlyTransfer")] DeletePermanentlyTransfer = 7,
        [pbr::OriginalName("MoveToTrashTransfer")] MoveToTrashTransfer = 8,
        [pbr::OriginalName("MoveFromTrashTransfer")] MoveFromTrashTransfer = 9,
        [pbr::OriginalName("EmptyTrashTransfer")] EmptyTrashTransfer = 10,
        [pbr::OriginalName("MoveTransfer")] MoveTransfer = 11,
        [pbr::OriginalName("SyncTransfer")] SyncTransfer = 12,
        [pbr::OriginalName("DownloadTresorTransfer")] DownloadTresorTransfer = 13,
        [pbr::OriginalName("CopyTransfer")] CopyTransfer = 14,
        [pbr::OriginalName("DownloadLiveLinkAccessLogsTansfer")] DownloadLiveLinkAccessLogsTansfer = 15,
        [pbr::OriginalName("DriveTransfer")] DriveTransfer = 16,
      }

    }
    #endregion

  }
}
