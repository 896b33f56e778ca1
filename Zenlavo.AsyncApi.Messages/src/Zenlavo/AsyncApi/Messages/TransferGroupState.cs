/*
 * Holds the progress report of one group of transfer operations as a proto3 message: kind,
 * lifecycle state, removable flag, item and byte counters, a remaining-time value, an optional
 * error and many optional nested request and result messages. Bytes come in through Parser or
 * MergeFrom(CodedInputStream), which maps each tag to one field. They go out through CalculateSize
 * and WriteTo, which emit only non-default values in ascending field-number order, followed by
 * unknown fields. Clone, Equals, GetHashCode and MergeFrom(TransferGroupState) walk the same field
 * list, so a new field has to be added to each of them. The nested Types class holds the Type and
 * State enums.
 */
#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 0612
#pragma warning disable 0618
#pragma warning disable 168
#pragma warning disable 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Zenlavo.AsyncApi.Messages {
  /// <summary>
  /// No member takes a lock, and every setter writes its field directly. An instance shared between
  /// threads therefore needs outside coordination whenever one of those threads writes to it.
  /// DebuggerNonUserCode makes the debugger treat these members as non-user code, so it does not
  /// step into them by default.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public sealed class TransferGroupState : pb::IMessage<TransferGroupState> {
    /// <summary>
    /// One shared parser serves every caller. Each parse gets a fresh instance from the factory, so
    /// no state is shared between parses.
    /// </summary>
    private static readonly pb::MessageParser<TransferGroupState> _parser = new pb::MessageParser<TransferGroupState>(() => new TransferGroupState());
    /// <summary>
    /// Holds tags this class has no case for, for example fields added by a newer schema. They are
    /// kept so that WriteTo can write them back, and so that Equals and GetHashCode take them into
    /// account.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Field numbers are part of the wire contract. Renumbering a field breaks reading of data
    /// written before the change.
    /// </summary>
    public const int TypeFieldNumber = 1;
    /// <summary>
    /// Stays at Invalid (0) until it is set or parsed. While it is 0, WriteTo and CalculateSize
    /// skip field 1 entirely, so a reader cannot tell an explicit Invalid from a value that was
    /// never sent.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.TransferGroupState.Types.Type type_;
    public const int StateFieldNumber = 2;
    /// <summary>
    /// Its zero member, Active, counts as unset and is never written. Only nonzero numbers, such as
    /// Finished (1) or Removing (2), reach the wire as field 2.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.TransferGroupState.Types.State state_;
    public const int CanRemoveFieldNumber = 3;
    /// <summary>
    /// Written only when true. False is both the default and the value a reader gets when field 3
    /// is absent from the input.
    /// </summary>
    private bool canRemove_;
    public const int AllItemsFieldNumber = 4;
    /// <summary>
    /// Holds the item total for the group. The three item counters are stored independently of one
    /// another, and this class relates none of them, so any ordering between them is up to whoever
    /// fills them in.
    /// </summary>
    private ulong allItems_;
    public const int CompletedItemsFieldNumber = 5;
    /// <summary>
    /// Counts finished items and is varint-encoded as field 5. Like every counter here, the value 0
    /// is left out of the output and reads back as 0.
    /// </summary>
    private ulong completedItems_;
    public const int SuccessfulItemsFieldNumber = 6;
    /// <summary>
    /// Counts items that finished successfully. It is written as field 6 with tag 48.
    /// </summary>
    private ulong successfulItems_;
    public const int TotalBytesFieldNumber = 7;
    /// <summary>
    /// Holds the byte total, written as field 7 with tag 56. A ulong covers the full unsigned
    /// 64-bit range, and larger values simply take more varint bytes, up to ten.
    /// </summary>
    private ulong totalBytes_;
    public const int CompletedBytesFieldNumber = 8;
    /// <summary>
    /// Holds the bytes done so far, written as field 8 with tag 64.
    /// </summary>
    private ulong completedBytes_;
    public const int RemainingTimeFieldNumber = 9;
    /// <summary>
    /// Written as field 9 with tag 72. This class attaches no unit to the value; it only stores,
    /// compares, hashes and encodes the number.
    /// </summary>
    private ulong remainingTime_;
    public const int ErrorFieldNumber = 10;
    /// <summary>
    /// Optional nested message in field 10. Unlike the scalars above, its presence is tracked by
    /// null rather than by value, so an empty Error object is still written, as the tag 82 followed
    /// by a zero length.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Error error_;
    public const int InitLiveLinkFromLocalQueryFieldNumber = 11;
    /// <summary>
    /// From here on, each query and result field is a separate reference. Setting one clears no
    /// other, so several can be non-null at the same time, and every one of them is then written,
    /// compared and hashed.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.InitLiveLinkFromLocal initLiveLinkFromLocalQuery_;
    public const int InitLiveLinkFromLocalResultFieldNumber = 12;
    /// <summary>
    /// Result counterpart of the field above. It is field 12 and uses tag 98.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.InitLiveLinkResultInner initLiveLinkFromLocalResult_;
    /// <summary>
    /// Field number 13 is not used here. A tag for it read from the stream ends up in the unknown
    /// fields.
    /// </summary>
    public const int DownloadToSyncPathQueryFieldNumber = 14;
    /// <summary>
    /// Field 14, with tag 114 = (14 &lt;&lt; 3) | 2.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.DownloadToSyncPath downloadToSyncPathQuery_;
    public const int DownloadToSyncPathResultFieldNumber = 15;
    /// <summary>
    /// Field 15, with tag 122, the highest field number here whose tag still fits in one byte.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.DownloadToSyncPathResultInner downloadToSyncPathResult_;
    public const int DownloadFileQueryFieldNumber = 16;
    /// <summary>
    /// Field 16, the first field whose tag takes two bytes on the wire.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.DownloadFile downloadFileQuery_;
    public const int DownloadItemsQueryFieldNumber = 17;
    private global::Zenlavo.AsyncApi.Messages.DownloadItems downloadItemsQuery_;
    public const int UploadQueryFieldNumber = 18;
    private global::Zenlavo.AsyncApi.Messages.Upload uploadQuery_;
    public const int DeleteQueryFieldNumber = 19;
    private global::Zenlavo.AsyncApi.Messages.DeleteChildren deleteQuery_;
    public const int RemoveQueryFieldNumber = 20;
    private global::Zenlavo.AsyncApi.Messages.RemoveChildren removeQuery_;
    public const int RestoreQueryFieldNumber = 21;
    private global::Zenlavo.AsyncApi.Messages.RestoreChildren restoreQuery_;
    public const int MoveQueryFieldNumber = 22;
    private global::Zenlavo.AsyncApi.Messages.Move moveQuery_;
    /// <summary>
    /// Field number 23 is not used here either. Tags for it are kept as unknown fields.
    /// </summary>
    public const int CopyQueryFieldNumber = 24;
    /// <summary>
    /// Field 24, whose tag is written as the bytes 194, 1.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.Copy copyQuery_;
    public const int DownloadLiveLinkAccessLogsQueryFieldNumber = 25;
    private global::Zenlavo.AsyncApi.Messages.DownloadLiveLinkAccessLogs downloadLiveLinkAccessLogsQuery_;
    public const int UploadFileRequestQueryFieldNumber = 26;
    private global::Zenlavo.AsyncApi.Messages.UploadFileRequest uploadFileRequestQuery_;
    public const int DownloadFileRequestLinkFilesQueryFieldNumber = 27;
    private global::Zenlavo.AsyncApi.Messages.DownloadFileRequestLinkFiles downloadFileRequestLinkFilesQuery_;
    public const int AcceptFileRequestLinkFilesQueryFieldNumber = 28;
    private global::Zenlavo.AsyncApi.Messages.AcceptFileRequestLinkFiles acceptFileRequestLinkFilesQuery_;
    public const int MoveBetweenTresorsQueryFieldNumber = 29;
    private global::Zenlavo.AsyncApi.Messages.MoveBetweenTresors moveBetweenTresorsQuery_;
    public const int DecodeEncryptedEmailReplyQueryFieldNumber = 30;
    private global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReply decodeEncryptedEmailReplyQuery_;
    public const int DecodeEncryptedEmailReplyBodyQueryFieldNumber = 31;
    /// <summary>
    /// Has the same message type as DecodeEncryptedEmailReplyQuery. Only the field number, 31
    /// instead of 30, tells the two apart on the wire.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReply decodeEncryptedEmailReplyBodyQuery_;
    public const int DecodeEncryptedEmailReplyInlineAttachmentsQueryFieldNumber = 32;
    /// <summary>
    /// Shares its message type with the next field. The two differ only by field number, 32 and 33.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment decodeEncryptedEmailReplyInlineAttachmentsQuery_;
    public const int DecodeEncryptedEmailReplyAttachmentsQueryFieldNumber = 33;
    private global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment decodeEncryptedEmailReplyAttachmentsQuery_;
    public const int DecodeEncryptedEmailReplyResultFieldNumber = 34;
    /// <summary>
    /// DecodeEncryptedEmailResultInner is the type of three fields: 34, 36 and 41. The tag alone
    /// decides which of them a parsed result lands in.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner decodeEncryptedEmailReplyResult_;
    public const int DecodeEncryptedEmailQueryFieldNumber = 35;
    private global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmail decodeEncryptedEmailQuery_;
    public const int DecodeEncryptedEmailResultFieldNumber = 36;
    private global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner decodeEncryptedEmailResult_;
    public const int DecodeEncryptedEmailFromLinkQueryFieldNumber = 37;
    private global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailFromLink decodeEncryptedEmailFromLinkQuery_;
    public const int DecodeEncryptedEmailBodyFromLinkQueryFieldNumber = 38;
    /// <summary>
    /// Same type as DecodeEncryptedEmailFromLinkQuery, told apart only by field number 38 instead
    /// of 37.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailFromLink decodeEncryptedEmailBodyFromLinkQuery_;
    public const int DecodeEncryptedEmailInlineAttachmentsFromLinkQueryFieldNumber = 39;
    private global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailAttachmentFromLink decodeEncryptedEmailInlineAttachmentsFromLinkQuery_;
    public const int DecodeEncryptedEmailAttachmentsFromLinkQueryFieldNumber = 40;
    /// <summary>
    /// Same type as the field above, told apart only by field number 40 instead of 39.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailAttachmentFromLink decodeEncryptedEmailAttachmentsFromLinkQuery_;
    public const int DecodeEncryptedEmailFromLinkResultFieldNumber = 41;
    private global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner decodeEncryptedEmailFromLinkResult_;
    public const int RemoveEncryptedEmailQueryFieldNumber = 42;
    private global::Zenlavo.AsyncApi.Messages.RemoveEncryptedEmail removeEncryptedEmailQuery_;
    public const int CreateEncryptedEmailReplyQueryFieldNumber = 43;
    private global::Zenlavo.AsyncApi.Messages.CreateEncryptedEmailInner createEncryptedEmailReplyQuery_;
    public const int DownloadLiveLinkSignaturesQueryFieldNumber = 44;
    private global::Zenlavo.AsyncApi.Messages.DownloadLiveLinkSignatures downloadLiveLinkSignaturesQuery_;
    public const int CopyBetweenTresorsQueryFieldNumber = 45;
    /// <summary>
    /// Highest field number known here, 45, whose tag 362 is written as the bytes 234, 2.
    /// </summary>
    private global::Zenlavo.AsyncApi.Messages.CopyBetweenTresors copyBetweenTresorsQuery_;

    /// <summary>
    /// Entry point for parsing, for example Parser.ParseFrom(bytes). The parser calls its factory
    /// for a new instance and fills it through MergeFrom(CodedInputStream).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<TransferGroupState> Parser { get { return _parser; } }

    /// <summary>
    /// Static descriptor that reflection-based code, including the JSON formatter behind ToString,
    /// reads field names and numbers from.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // The index must match this message's position in the file descriptor that
      // MessagesReflection builds. Adding or reordering messages in the schema shifts it.
      get { return global::Zenlavo.AsyncApi.Messages.MessagesReflection.Descriptor.MessageTypes[356]; }
    }

    /// <summary>
    /// Explicit IMessage implementation that returns the same static descriptor, so code holding
    /// only an IMessage reaches the same reflection data.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every scalar at its zero value and every nested field null. Such an instance has a
    /// CalculateSize of 0, and WriteTo writes nothing for it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TransferGroupState() {
    }

    /// <summary>
    /// Deep-copies another instance. The argument must not be null, because the first field read
    /// would then throw a NullReferenceException.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TransferGroupState(TransferGroupState other) : this() {
      // The enums, the bool and the ulong counters are value types, so plain assignment already
      // gives an independent copy.
      type_ = other.type_;
      state_ = other.state_;
      canRemove_ = other.canRemove_;
      allItems_ = other.allItems_;
      completedItems_ = other.completedItems_;
      successfulItems_ = other.successfulItems_;
      totalBytes_ = other.totalBytes_;
      completedBytes_ = other.completedBytes_;
      remainingTime_ = other.remainingTime_;
      // Nested messages are copied only when present. This keeps "not set" distinct from "set to
      // an empty message".
      error_ = other.error_ != null ? other.error_.Clone() : null;
      // Each nested Clone makes a deep copy of that message, so the source and the copy share no
      // nested object.
      initLiveLinkFromLocalQuery_ = other.initLiveLinkFromLocalQuery_ != null ? other.initLiveLinkFromLocalQuery_.Clone() : null;
      initLiveLinkFromLocalResult_ = other.initLiveLinkFromLocalResult_ != null ? other.initLiveLinkFromLocalResult_.Clone() : null;
      downloadToSyncPathQuery_ = other.downloadToSyncPathQuery_ != null ? other.downloadToSyncPathQuery_.Clone() : null;
      downloadToSyncPathResult_ = other.downloadToSyncPathResult_ != null ? other.downloadToSyncPathResult_.Clone() : null;
      downloadFileQuery_ = other.downloadFileQuery_ != null ? other.downloadFileQuery_.Clone() : null;
      downloadItemsQuery_ = other.downloadItemsQuery_ != null ? other.downloadItemsQuery_.Clone() : null;
      uploadQuery_ = other.uploadQuery_ != null ? other.uploadQuery_.Clone() : null;
      deleteQuery_ = other.deleteQuery_ != null ? other.deleteQuery_.Clone() : null;
      removeQuery_ = other.removeQuery_ != null ? other.removeQuery_.Clone() : null;
      restoreQuery_ = other.restoreQuery_ != null ? other.restoreQuery_.Clone() : null;
      moveQuery_ = other.moveQuery_ != null ? other.moveQuery_.Clone() : null;
      copyQuery_ = other.copyQuery_ != null ? other.copyQuery_.Clone() : null;
      downloadLiveLinkAccessLogsQuery_ = other.downloadLiveLinkAccessLogsQuery_ != null ? other.downloadLiveLinkAccessLogsQuery_.Clone() : null;
      uploadFileRequestQuery_ = other.uploadFileRequestQuery_ != null ? other.uploadFileRequestQuery_.Clone() : null;
      downloadFileRequestLinkFilesQuery_ = other.downloadFileRequestLinkFilesQuery_ != null ? other.downloadFileRequestLinkFilesQuery_.Clone() : null;
      acceptFileRequestLinkFilesQuery_ = other.acceptFileRequestLinkFilesQuery_ != null ? other.acceptFileRequestLinkFilesQuery_.Clone() : null;
      moveBetweenTresorsQuery_ = other.moveBetweenTresorsQuery_ != null ? other.moveBetweenTresorsQuery_.Clone() : null;
      decodeEncryptedEmailReplyQuery_ = other.decodeEncryptedEmailReplyQuery_ != null ? other.decodeEncryptedEmailReplyQuery_.Clone() : null;
      decodeEncryptedEmailReplyBodyQuery_ = other.decodeEncryptedEmailReplyBodyQuery_ != null ? other.decodeEncryptedEmailReplyBodyQuery_.Clone() : null;
      decodeEncryptedEmailReplyInlineAttachmentsQuery_ = other.decodeEncryptedEmailReplyInlineAttachmentsQuery_ != null ? other.decodeEncryptedEmailReplyInlineAttachmentsQuery_.Clone() : null;
      decodeEncryptedEmailReplyAttachmentsQuery_ = other.decodeEncryptedEmailReplyAttachmentsQuery_ != null ? other.decodeEncryptedEmailReplyAttachmentsQuery_.Clone() : null;
      decodeEncryptedEmailReplyResult_ = other.decodeEncryptedEmailReplyResult_ != null ? other.decodeEncryptedEmailReplyResult_.Clone() : null;
      decodeEncryptedEmailQuery_ = other.decodeEncryptedEmailQuery_ != null ? other.decodeEncryptedEmailQuery_.Clone() : null;
      decodeEncryptedEmailResult_ = other.decodeEncryptedEmailResult_ != null ? other.decodeEncryptedEmailResult_.Clone() : null;
      decodeEncryptedEmailFromLinkQuery_ = other.decodeEncryptedEmailFromLinkQuery_ != null ? other.decodeEncryptedEmailFromLinkQuery_.Clone() : null;
      decodeEncryptedEmailBodyFromLinkQuery_ = other.decodeEncryptedEmailBodyFromLinkQuery_ != null ? other.decodeEncryptedEmailBodyFromLinkQuery_.Clone() : null;
      decodeEncryptedEmailInlineAttachmentsFromLinkQuery_ = other.decodeEncryptedEmailInlineAttachmentsFromLinkQuery_ != null ? other.decodeEncryptedEmailInlineAttachmentsFromLinkQuery_.Clone() : null;
      decodeEncryptedEmailAttachmentsFromLinkQuery_ = other.decodeEncryptedEmailAttachmentsFromLinkQuery_ != null ? other.decodeEncryptedEmailAttachmentsFromLinkQuery_.Clone() : null;
      decodeEncryptedEmailFromLinkResult_ = other.decodeEncryptedEmailFromLinkResult_ != null ? other.decodeEncryptedEmailFromLinkResult_.Clone() : null;
      removeEncryptedEmailQuery_ = other.removeEncryptedEmailQuery_ != null ? other.removeEncryptedEmailQuery_.Clone() : null;
      createEncryptedEmailReplyQuery_ = other.createEncryptedEmailReplyQuery_ != null ? other.createEncryptedEmailReplyQuery_.Clone() : null;
      downloadLiveLinkSignaturesQuery_ = other.downloadLiveLinkSignaturesQuery_ != null ? other.downloadLiveLinkSignaturesQuery_.Clone() : null;
      copyBetweenTresorsQuery_ = other.copyBetweenTresorsQuery_ != null ? other.copyBetweenTresorsQuery_.Clone() : null;
      // Cloning a null set gives null, so a source without unknown fields leaves none here.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Returns an independent copy built by the copy constructor. Changing a nested message on the
    /// clone leaves the source's nested message untouched, because each nested message was cloned
    /// in turn.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public TransferGroupState Clone() {
      return new TransferGroupState(this);
    }

    /// <summary>
    /// Stores any int value, including numbers that have no declared member, and writes it back
    /// unchanged. Assigning Invalid, or its alias Undefined, removes field 1 from the output.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.TransferGroupState.Types.Type Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    /// <summary>
    /// Assigning Active is the same as clearing the field. It is then not written, and Equals and
    /// GetHashCode treat it like the state of a fresh instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.TransferGroupState.Types.State State {
      get { return state_; }
      set {
        state_ = value;
      }
    }

    /// <summary>
    /// Removable flag in field 3. Setting it to false drops the field from the output.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool CanRemove {
      get { return canRemove_; }
      set {
        canRemove_ = value;
      }
    }

    /// <summary>
    /// The counter setters do no range or consistency checks. A value of 0 means the field is left
    /// out when writing, and it is also what a reader gets when the field is absent.
    /// </summary>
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

    /// <summary>
    /// Remaining-time value, stored and compared as a plain number.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public ulong RemainingTime {
      get { return remainingTime_; }
      set {
        remainingTime_ = value;
      }
    }

    /// <summary>
    /// Null means no error was reported. The setter does not check the value, and a null here
    /// simply omits the field from the output.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Error Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>
    /// The setter stores the reference it receives. Later changes to that object show up in this
    /// message, and an object assigned to two messages is shared by both.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.InitLiveLinkFromLocal InitLiveLinkFromLocalQuery {
      get { return initLiveLinkFromLocalQuery_; }
      set {
        initLiveLinkFromLocalQuery_ = value;
      }
    }

    /// <summary>
    /// Null until a result is assigned or parsed. The getter never creates an instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.InitLiveLinkResultInner InitLiveLinkFromLocalResult {
      get { return initLiveLinkFromLocalResult_; }
      set {
        initLiveLinkFromLocalResult_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DownloadToSyncPath DownloadToSyncPathQuery {
      get { return downloadToSyncPathQuery_; }
      set {
        downloadToSyncPathQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DownloadToSyncPathResultInner DownloadToSyncPathResult {
      get { return downloadToSyncPathResult_; }
      set {
        downloadToSyncPathResult_ = value;
      }
    }

    /// <summary>
    /// Works like the other nested properties, but when this field is written its tag takes two
    /// bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DownloadFile DownloadFileQuery {
      get { return downloadFileQuery_; }
      set {
        downloadFileQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DownloadItems DownloadItemsQuery {
      get { return downloadItemsQuery_; }
      set {
        downloadItemsQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Upload UploadQuery {
      get { return uploadQuery_; }
      set {
        uploadQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DeleteChildren DeleteQuery {
      get { return deleteQuery_; }
      set {
        deleteQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.RemoveChildren RemoveQuery {
      get { return removeQuery_; }
      set {
        removeQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.RestoreChildren RestoreQuery {
      get { return restoreQuery_; }
      set {
        restoreQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Move MoveQuery {
      get { return moveQuery_; }
      set {
        moveQuery_ = value;
      }
    }

    /// <summary>
    /// Reading CopyQuery never creates an object. It returns null until an object is assigned or
    /// parsed from tag 194.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.Copy CopyQuery {
      get { return copyQuery_; }
      set {
        copyQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DownloadLiveLinkAccessLogs DownloadLiveLinkAccessLogsQuery {
      get { return downloadLiveLinkAccessLogsQuery_; }
      set {
        downloadLiveLinkAccessLogsQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.UploadFileRequest UploadFileRequestQuery {
      get { return uploadFileRequestQuery_; }
      set {
        uploadFileRequestQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DownloadFileRequestLinkFiles DownloadFileRequestLinkFilesQuery {
      get { return downloadFileRequestLinkFilesQuery_; }
      set {
        downloadFileRequestLinkFilesQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.AcceptFileRequestLinkFiles AcceptFileRequestLinkFilesQuery {
      get { return acceptFileRequestLinkFilesQuery_; }
      set {
        acceptFileRequestLinkFilesQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.MoveBetweenTresors MoveBetweenTresorsQuery {
      get { return moveBetweenTresorsQuery_; }
      set {
        moveBetweenTresorsQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReply DecodeEncryptedEmailReplyQuery {
      get { return decodeEncryptedEmailReplyQuery_; }
      set {
        decodeEncryptedEmailReplyQuery_ = value;
      }
    }

    /// <summary>
    /// Same type as DecodeEncryptedEmailReplyQuery. Assigning one object to both properties makes
    /// them share it, and both fields are then written with identical bodies.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReply DecodeEncryptedEmailReplyBodyQuery {
      get { return decodeEncryptedEmailReplyBodyQuery_; }
      set {
        decodeEncryptedEmailReplyBodyQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment DecodeEncryptedEmailReplyInlineAttachmentsQuery {
      get { return decodeEncryptedEmailReplyInlineAttachmentsQuery_; }
      set {
        decodeEncryptedEmailReplyInlineAttachmentsQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment DecodeEncryptedEmailReplyAttachmentsQuery {
      get { return decodeEncryptedEmailReplyAttachmentsQuery_; }
      set {
        decodeEncryptedEmailReplyAttachmentsQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner DecodeEncryptedEmailReplyResult {
      get { return decodeEncryptedEmailReplyResult_; }
      set {
        decodeEncryptedEmailReplyResult_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmail DecodeEncryptedEmailQuery {
      get { return decodeEncryptedEmailQuery_; }
      set {
        decodeEncryptedEmailQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner DecodeEncryptedEmailResult {
      get { return decodeEncryptedEmailResult_; }
      set {
        decodeEncryptedEmailResult_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailFromLink DecodeEncryptedEmailFromLinkQuery {
      get { return decodeEncryptedEmailFromLinkQuery_; }
      set {
        decodeEncryptedEmailFromLinkQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailFromLink DecodeEncryptedEmailBodyFromLinkQuery {
      get { return decodeEncryptedEmailBodyFromLinkQuery_; }
      set {
        decodeEncryptedEmailBodyFromLinkQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailAttachmentFromLink DecodeEncryptedEmailInlineAttachmentsFromLinkQuery {
      get { return decodeEncryptedEmailInlineAttachmentsFromLinkQuery_; }
      set {
        decodeEncryptedEmailInlineAttachmentsFromLinkQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailAttachmentFromLink DecodeEncryptedEmailAttachmentsFromLinkQuery {
      get { return decodeEncryptedEmailAttachmentsFromLinkQuery_; }
      set {
        decodeEncryptedEmailAttachmentsFromLinkQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner DecodeEncryptedEmailFromLinkResult {
      get { return decodeEncryptedEmailFromLinkResult_; }
      set {
        decodeEncryptedEmailFromLinkResult_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.RemoveEncryptedEmail RemoveEncryptedEmailQuery {
      get { return removeEncryptedEmailQuery_; }
      set {
        removeEncryptedEmailQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.CreateEncryptedEmailInner CreateEncryptedEmailReplyQuery {
      get { return createEncryptedEmailReplyQuery_; }
      set {
        createEncryptedEmailReplyQuery_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.DownloadLiveLinkSignatures DownloadLiveLinkSignaturesQuery {
      get { return downloadLiveLinkSignaturesQuery_; }
      set {
        downloadLiveLinkSignaturesQuery_ = value;
      }
    }

    /// <summary>
    /// Last nested field. Like the others it holds a reference and is written only when it is
    /// non-null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Zenlavo.AsyncApi.Messages.CopyBetweenTresors CopyBetweenTresorsQuery {
      get { return copyBetweenTresorsQuery_; }
      set {
        copyBetweenTresorsQuery_ = value;
      }
    }

    /// <summary>
    /// The as cast turns null, or an argument of any other type, into null, which the typed
    /// overload answers with false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as TransferGroupState);
    }

    /// <summary>
    /// Compares field by field and returns at the first difference. The order of the checks does
    /// not change the result; it only decides how early a mismatch ends the call.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(TransferGroupState other) {
      // Null is never equal to an instance.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // The same reference skips the whole field walk.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Enums compare by number, so aliases such as UploadTransfer and Upload, both 6, count as
      // equal here.
      if (Type != other.Type) return false;
      if (State != other.State) return false;
      if (CanRemove != other.CanRemove) return false;
      if (AllItems != other.AllItems) return false;
      if (CompletedItems != other.CompletedItems) return false;
      if (SuccessfulItems != other.SuccessfulItems) return false;
      if (TotalBytes != other.TotalBytes) return false;
      if (CompletedBytes != other.CompletedBytes) return false;
      if (RemainingTime != other.RemainingTime) return false;
      // object.Equals treats two nulls as equal and a null against a present message as different.
      // A present but empty nested message is therefore not equal to an absent one.
      if (!object.Equals(Error, other.Error)) return false;
      // Nested messages compare by value through their own Equals, so two separate instances with
      // the same contents count as equal.
      if (!object.Equals(InitLiveLinkFromLocalQuery, other.InitLiveLinkFromLocalQuery)) return false;
      if (!object.Equals(InitLiveLinkFromLocalResult, other.InitLiveLinkFromLocalResult)) return false;
      if (!object.Equals(DownloadToSyncPathQuery, other.DownloadToSyncPathQuery)) return false;
      if (!object.Equals(DownloadToSyncPathResult, other.DownloadToSyncPathResult)) return false;
      if (!object.Equals(DownloadFileQuery, other.DownloadFileQuery)) return false;
      if (!object.Equals(DownloadItemsQuery, other.DownloadItemsQuery)) return false;
      if (!object.Equals(UploadQuery, other.UploadQuery)) return false;
      if (!object.Equals(DeleteQuery, other.DeleteQuery)) return false;
      if (!object.Equals(RemoveQuery, other.RemoveQuery)) return false;
      if (!object.Equals(RestoreQuery, other.RestoreQuery)) return false;
      if (!object.Equals(MoveQuery, other.MoveQuery)) return false;
      if (!object.Equals(CopyQuery, other.CopyQuery)) return false;
      if (!object.Equals(DownloadLiveLinkAccessLogsQuery, other.DownloadLiveLinkAccessLogsQuery)) return false;
      if (!object.Equals(UploadFileRequestQuery, other.UploadFileRequestQuery)) return false;
      if (!object.Equals(DownloadFileRequestLinkFilesQuery, other.DownloadFileRequestLinkFilesQuery)) return false;
      if (!object.Equals(AcceptFileRequestLinkFilesQuery, other.AcceptFileRequestLinkFilesQuery)) return false;
      if (!object.Equals(MoveBetweenTresorsQuery, other.MoveBetweenTresorsQuery)) return false;
      if (!object.Equals(DecodeEncryptedEmailReplyQuery, other.DecodeEncryptedEmailReplyQuery)) return false;
      if (!object.Equals(DecodeEncryptedEmailReplyBodyQuery, other.DecodeEncryptedEmailReplyBodyQuery)) return false;
      if (!object.Equals(DecodeEncryptedEmailReplyInlineAttachmentsQuery, other.DecodeEncryptedEmailReplyInlineAttachmentsQuery)) return false;
      if (!object.Equals(DecodeEncryptedEmailReplyAttachmentsQuery, other.DecodeEncryptedEmailReplyAttachmentsQuery)) return false;
      if (!object.Equals(DecodeEncryptedEmailReplyResult, other.DecodeEncryptedEmailReplyResult)) return false;
      if (!object.Equals(DecodeEncryptedEmailQuery, other.DecodeEncryptedEmailQuery)) return false;
      if (!object.Equals(DecodeEncryptedEmailResult, other.DecodeEncryptedEmailResult)) return false;
      if (!object.Equals(DecodeEncryptedEmailFromLinkQuery, other.DecodeEncryptedEmailFromLinkQuery)) return false;
      if (!object.Equals(DecodeEncryptedEmailBodyFromLinkQuery, other.DecodeEncryptedEmailBodyFromLinkQuery)) return false;
      if (!object.Equals(DecodeEncryptedEmailInlineAttachmentsFromLinkQuery, other.DecodeEncryptedEmailInlineAttachmentsFromLinkQuery)) return false;
      if (!object.Equals(DecodeEncryptedEmailAttachmentsFromLinkQuery, other.DecodeEncryptedEmailAttachmentsFromLinkQuery)) return false;
      if (!object.Equals(DecodeEncryptedEmailFromLinkResult, other.DecodeEncryptedEmailFromLinkResult)) return false;
      if (!object.Equals(RemoveEncryptedEmailQuery, other.RemoveEncryptedEmailQuery)) return false;
      if (!object.Equals(CreateEncryptedEmailReplyQuery, other.CreateEncryptedEmailReplyQuery)) return false;
      if (!object.Equals(DownloadLiveLinkSignaturesQuery, other.DownloadLiveLinkSignaturesQuery)) return false;
      if (!object.Equals(CopyBetweenTresorsQuery, other.CopyBetweenTresorsQuery)) return false;
      // Unknown fields take part in equality. Messages that differ only in fields this class does
      // not know are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Combines the hashes of all non-default fields with XOR. Its skip conditions match those in
    /// WriteTo, so two instances that Equals reports as equal get the same hash. For example, with
    /// Type set to UploadTransfer (6) and nothing else, the result is 1 ^ 6 = 7, because an
    /// int-backed enum hashes to its number.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Stays 1 when no field is set and there are no unknown fields. Each XOR step below changes
      // it only for a present value.
      int hash = 1;
      // Invalid is the zero value of Type, so it counts as unset both here and on the wire.
      if (Type != global::Zenlavo.AsyncApi.Messages.TransferGroupState.Types.Type.Invalid) hash ^= Type.GetHashCode();
      // Active is the zero value of State. An Active group is indistinguishable from one whose
      // state was never set.
      if (State != global::Zenlavo.AsyncApi.Messages.TransferGroupState.Types.State.Active) hash ^= State.GetHashCode();
      // A true bool hashes to 1, and this branch runs only for true. A message with only CanRemove
      // set therefore hashes to 1 ^ 1 = 0.
      if (CanRemove != false) hash ^= CanRemove.GetHashCode();
      // A ulong hashes to its low 32 bits XOR its high 32 bits, so AllItems = 3 contributes 3.
      // Equal contributions cancel: AllItems = 3 together with CompletedItems = 3 leaves the hash
      // at 1. Such a collision is allowed, because Equals still tells the two messages apart.
      if (AllItems != 0UL) hash ^= AllItems.GetHashCode();
      if (CompletedItems != 0UL) hash ^= CompletedItems.GetHashCode();
      if (SuccessfulItems != 0UL) hash ^= SuccessfulItems.GetHashCode();
      if (TotalBytes != 0UL) hash ^= TotalBytes.GetHashCode();
      if (CompletedBytes != 0UL) hash ^= CompletedBytes.GetHashCode();
      if (RemainingTime != 0UL) hash ^= RemainingTime.GetHashCode();
      // The null check reads the field and the hash reads the property, and both see the same
      // reference. An empty nested message is present and still contributes its own hash.
      if (error_ != null) hash ^= Error.GetHashCode();
      if (initLiveLinkFromLocalQuery_ != null) hash ^= InitLiveLinkFromLocalQuery.GetHashCode();
      if (initLiveLinkFromLocalResult_ != null) hash ^= InitLiveLinkFromLocalResult.GetHashCode();
      if (downloadToSyncPathQuery_ != null) hash ^= DownloadToSyncPathQuery.GetHashCode();
      if (downloadToSyncPathResult_ != null) hash ^= DownloadToSyncPathResult.GetHashCode();
      if (downloadFileQuery_ != null) hash ^= DownloadFileQuery.GetHashCode();
      if (downloadItemsQuery_ != null) hash ^= DownloadItemsQuery.GetHashCode();
      if (uploadQuery_ != null) hash ^= UploadQuery.GetHashCode();
      if (deleteQuery_ != null) hash ^= DeleteQuery.GetHashCode();
      if (removeQuery_ != null) hash ^= RemoveQuery.GetHashCode();
      if (restoreQuery_ != null) hash ^= RestoreQuery.GetHashCode();
      if (moveQuery_ != null) hash ^= MoveQuery.GetHashCode();
      if (copyQuery_ != null) hash ^= CopyQuery.GetHashCode();
      if (downloadLiveLinkAccessLogsQuery_ != null) hash ^= DownloadLiveLinkAccessLogsQuery.GetHashCode();
      if (uploadFileRequestQuery_ != null) hash ^= UploadFileRequestQuery.GetHashCode();
      if (downloadFileRequestLinkFilesQuery_ != null) hash ^= DownloadFileRequestLinkFilesQuery.GetHashCode();
      if (acceptFileRequestLinkFilesQuery_ != null) hash ^= AcceptFileRequestLinkFilesQuery.GetHashCode();
      if (moveBetweenTresorsQuery_ != null) hash ^= MoveBetweenTresorsQuery.GetHashCode();
      if (decodeEncryptedEmailReplyQuery_ != null) hash ^= DecodeEncryptedEmailReplyQuery.GetHashCode();
      if (decodeEncryptedEmailReplyBodyQuery_ != null) hash ^= DecodeEncryptedEmailReplyBodyQuery.GetHashCode();
      if (decodeEncryptedEmailReplyInlineAttachmentsQuery_ != null) hash ^= DecodeEncryptedEmailReplyInlineAttachmentsQuery.GetHashCode();
      if (decodeEncryptedEmailReplyAttachmentsQuery_ != null) hash ^= DecodeEncryptedEmailReplyAttachmentsQuery.GetHashCode();
      if (decodeEncryptedEmailReplyResult_ != null) hash ^= DecodeEncryptedEmailReplyResult.GetHashCode();
      if (decodeEncryptedEmailQuery_ != null) hash ^= DecodeEncryptedEmailQuery.GetHashCode();
      if (decodeEncryptedEmailResult_ != null) hash ^= DecodeEncryptedEmailResult.GetHashCode();
      if (decodeEncryptedEmailFromLinkQuery_ != null) hash ^= DecodeEncryptedEmailFromLinkQuery.GetHashCode();
      if (decodeEncryptedEmailBodyFromLinkQuery_ != null) hash ^= DecodeEncryptedEmailBodyFromLinkQuery.GetHashCode();
      if (decodeEncryptedEmailInlineAttachmentsFromLinkQuery_ != null) hash ^= DecodeEncryptedEmailInlineAttachmentsFromLinkQuery.GetHashCode();
      if (decodeEncryptedEmailAttachmentsFromLinkQuery_ != null) hash ^= DecodeEncryptedEmailAttachmentsFromLinkQuery.GetHashCode();
      if (decodeEncryptedEmailFromLinkResult_ != null) hash ^= DecodeEncryptedEmailFromLinkResult.GetHashCode();
      if (removeEncryptedEmailQuery_ != null) hash ^= RemoveEncryptedEmailQuery.GetHashCode();
      if (createEncryptedEmailReplyQuery_ != null) hash ^= CreateEncryptedEmailReplyQuery.GetHashCode();
      if (downloadLiveLinkSignaturesQuery_ != null) hash ^= DownloadLiveLinkSignaturesQuery.GetHashCode();
      if (copyBetweenTresorsQuery_ != null) hash ^= CopyBetweenTresorsQuery.GetHashCode();
      // Unknown fields feed the hash just as they feed Equals, which keeps the two methods
      // consistent.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Produces diagnostic JSON from the descriptor. It is meant for logs and debugging, not as a
      // stable format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes each non-default field as a tag followed by its value, in ascending field-number
    /// order, and then the unknown fields. The bytes must match CalculateSize, because helpers such
    /// as ToByteArray size their buffer from CalculateSize first. A field written here but not
    /// counted there would not fit.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Type != global::Zenlavo.AsyncApi.Messages.TransferGroupState.Types.Type.Invalid) {
        // A tag byte is (field number << 3) | wire type. For Type: (1 << 3) | 0 = 8.
        output.WriteRawTag(8);
        // WriteEnum writes the number as a varint. For UploadTransfer (6) that is the single byte
        // 6, so the whole field is the two bytes 8, 6.
        output.WriteEnum((int) Type);
      }
      if (State != global::Zenlavo.AsyncApi.Messages.TransferGroupState.Types.State.Active) {
        // The byte written is the constant's value, 16. That equals the tag of field 2 as a
        // varint: (2 << 3) | 0 = 16. The output stays correct only while
        // DownloadFileQueryFieldNumber stays 16.
        output.WriteRawTag(DownloadFileQueryFieldNumber);
        // State values 1 and 2 each take one varint byte after the tag.
        output.WriteEnum((int) State);
      }
      if (CanRemove != false) {
        // Likewise the value 24 is the varint tag of field 3: (3 << 3) | 0 = 24. The output
        // depends on CopyQueryFieldNumber staying 24.
        output.WriteRawTag(CopyQueryFieldNumber);
        // WriteBool writes one byte. Here that byte is 1, because false never enters this branch.
        output.WriteBool(CanRemove);
      }
      if (AllItems != 0UL) {
        // Likewise the value 32 is the varint tag of field 4: (4 << 3) | 0 = 32.
        output.WriteRawTag(DecodeEncryptedEmailReplyInlineAttachmentsQueryFieldNumber);
        // Writes the count as a varint. For AllItems = 300, the bytes after the tag are 172, 2:
        // the low seven bits are 44, plus the continuation bit gives 172, and 300 >> 7 gives 2.
        output.WriteUInt64(AllItems);
      }
      if (CompletedItems != 0UL) {
        // Likewise the value 40 is the varint tag of field 5: (5 << 3) | 0 = 40.
        output.WriteRawTag(DecodeEncryptedEmailAttachmentsFromLinkQueryFieldNumber);
        output.WriteUInt64(CompletedItems);
      }
      if (SuccessfulItems != 0UL) {
        // Tag 48 is (6 << 3) | 0, the varint tag of field 6.
        output.WriteRawTag(48);
        output.WriteUInt64(SuccessfulItems);
      }
      if (TotalBytes != 0UL) {
        // Tag 56 is (7 << 3) | 0, the varint tag of field 7.
        output.WriteRawTag(56);
        output.WriteUInt64(TotalBytes);
      }
      if (CompletedBytes != 0UL) {
        // Tag 64 is (8 << 3) | 0, the varint tag of field 8.
        output.WriteRawTag(64);
        output.WriteUInt64(CompletedBytes);
      }
      if (RemainingTime != 0UL) {
        // Tag 72 is (9 << 3) | 0, for the last scalar field.
        output.WriteRawTag(72);
        output.WriteUInt64(RemainingTime);
      }
      if (error_ != null) {
        // Nested messages use wire type 2, meaning a length-delimited payload. For Error: (10 <<
        // 3) | 2 = 82.
        output.WriteRawTag(82);
        // WriteMessage writes the nested message's size as a varint and then its bytes. An empty
        // Error comes out as 82, 0.
        output.WriteMessage(Error);
      }
      if (initLiveLinkFromLocalQuery_ != null) {
        // Tag 90 is (11 << 3) | 2.
        output.WriteRawTag(90);
        output.WriteMessage(InitLiveLinkFromLocalQuery);
      }
      if (initLiveLinkFromLocalResult_ != null) {
        // Tag 98 is (12 << 3) | 2. Field 13 has no branch, so the next tag written is 114.
        output.WriteRawTag(98);
        output.WriteMessage(InitLiveLinkFromLocalResult);
      }
      if (downloadToSyncPathQuery_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(DownloadToSyncPathQuery);
      }
      if (downloadToSyncPathResult_ != null) {
        output.WriteRawTag(122);
        output.WriteMessage(DownloadToSyncPathResult);
      }
      if (downloadFileQuery_ != null) {
        // Field numbers 16 and above need a two-byte varint tag. For field 16: (16 << 3) | 2 =
        // 130, written as 0x82 0x01, which is 130, 1.
        output.WriteRawTag(130, 1);
        output.WriteMessage(DownloadFileQuery);
      }
      if (downloadItemsQuery_ != null) {
        // Field 17 gives (17 << 3) | 2 = 138. Because 138 lies between 128 and 255, its low seven
        // bits plus the continuation bit give 138, and the high part gives 1.
        output.WriteRawTag(138, 1);
        output.WriteMessage(DownloadItemsQuery);
      }
      if (uploadQuery_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(UploadQuery);
      }
      if (deleteQuery_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(DeleteQuery);
      }
      if (removeQuery_ != null) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(RemoveQuery);
      }
      if (restoreQuery_ != null) {
        output.WriteRawTag(170, 1);
        output.WriteMessage(RestoreQuery);
      }
      if (moveQuery_ != null) {
        output.WriteRawTag(178, 1);
        output.WriteMessage(MoveQuery);
      }
      if (copyQuery_ != null) {
        // Field 24 gives (24 << 3) | 2 = 194. No branch writes field 23, whose tag would be 186,
        // 1.
        output.WriteRawTag(194, 1);
        output.WriteMessage(CopyQuery);
      }
      if (downloadLiveLinkAccessLogsQuery_ != null) {
        output.WriteRawTag(202, 1);
        output.WriteMessage(DownloadLiveLinkAccessLogsQuery);
      }
      if (uploadFileRequestQuery_ != null) {
        output.WriteRawTag(210, 1);
        output.WriteMessage(UploadFileRequestQuery);
      }
      if (downloadFileRequestLinkFilesQuery_ != null) {
        output.WriteRawTag(218, 1);
        output.WriteMessage(DownloadFileRequestLinkFilesQuery);
      }
      if (acceptFileRequestLinkFilesQuery_ != null) {
        output.WriteRawTag(226, 1);
        output.WriteMessage(AcceptFileRequestLinkFilesQuery);
      }
      if (moveBetweenTresorsQuery_ != null) {
        output.WriteRawTag(234, 1);
        output.WriteMessage(MoveBetweenTresorsQuery);
      }
      if (decodeEncryptedEmailReplyQuery_ != null) {
        output.WriteRawTag(242, 1);
        output.WriteMessage(DecodeEncryptedEmailReplyQuery);
      }
      if (decodeEncryptedEmailReplyBodyQuery_ != null) {
        // Field 31 gives (31 << 3) | 2 = 250. This is the last tag here below 256, and so the last
        // one whose second byte is 1.
        output.WriteRawTag(250, 1);
        output.WriteMessage(DecodeEncryptedEmailReplyBodyQuery);
      }
      if (decodeEncryptedEmailReplyInlineAttachmentsQuery_ != null) {
        // For field 32: (32 << 3) | 2 = 258, written as varint bytes 130, 2. This is the first
        // field whose tag needs the value 2 in the second byte.
        output.WriteRawTag(130, 2);
        output.WriteMessage(DecodeEncryptedEmailReplyInlineAttachmentsQuery);
      }
      if (decodeEncryptedEmailReplyAttachmentsQuery_ != null) {
        // Field 33 gives (33 << 3) | 2 = 266. Its low seven bits, 10, plus the continuation bit
        // give 138, and 266 >> 7 gives 2.
        output.WriteRawTag(138, 2);
        output.WriteMessage(DecodeEncryptedEmailReplyAttachmentsQuery);
      }
      if (decodeEncryptedEmailReplyResult_ != null) {
        output.WriteRawTag(146, 2);
        output.WriteMessage(DecodeEncryptedEmailReplyResult);
      }
      if (decodeEncryptedEmailQuery_ != null) {
        output.WriteRawTag(154, 2);
        output.WriteMessage(DecodeEncryptedEmailQuery);
      }
      if (decodeEncryptedEmailResult_ != null) {
        output.WriteRawTag(162, 2);
        output.WriteMessage(DecodeEncryptedEmailResult);
      }
      if (decodeEncryptedEmailFromLinkQuery_ != null) {
        output.WriteRawTag(170, 2);
        output.WriteMessage(DecodeEncryptedEmailFromLinkQuery);
      }
      if (decodeEncryptedEmailBodyFromLinkQuery_ != null) {
        output.WriteRawTag(178, 2);
        output.WriteMessage(DecodeEncryptedEmailBodyFromLinkQuery);
      }
      if (decodeEncryptedEmailInlineAttachmentsFromLinkQuery_ != null) {
        output.WriteRawTag(186, 2);
        output.WriteMessage(DecodeEncryptedEmailInlineAttachmentsFromLinkQuery);
      }
      if (decodeEncryptedEmailAttachmentsFromLinkQuery_ != null) {
        output.WriteRawTag(194, 2);
        output.WriteMessage(DecodeEncryptedEmailAttachmentsFromLinkQuery);
      }
      if (decodeEncryptedEmailFromLinkResult_ != null) {
        output.WriteRawTag(202, 2);
        output.WriteMessage(DecodeEncryptedEmailFromLinkResult);
      }
      if (removeEncryptedEmailQuery_ != null) {
        output.WriteRawTag(210, 2);
        output.WriteMessage(RemoveEncryptedEmailQuery);
      }
      if (createEncryptedEmailReplyQuery_ != null) {
        output.WriteRawTag(218, 2);
        output.WriteMessage(CreateEncryptedEmailReplyQuery);
      }
      if (downloadLiveLinkSignaturesQuery_ != null) {
        output.WriteRawTag(226, 2);
        output.WriteMessage(DownloadLiveLinkSignaturesQuery);
      }
      if (copyBetweenTresorsQuery_ != null) {
        // Field 45 gives (45 << 3) | 2 = 362, written as (362 & 127) | 128 = 234 followed by 362
        // >> 7 = 2.
        output.WriteRawTag(234, 2);
        output.WriteMessage(CopyBetweenTresorsQuery);
      }
      if (_unknownFields != null) {
        // Unknown fields are written last, after all known fields, so their original order among
        // themselves is kept.
        _unknownFields.WriteTo(output);
      }
    }

    /// <summary>
    /// Returns the byte count that WriteTo produces, adding tag length plus value length for each
    /// field WriteTo would write. Each branch condition here must stay identical to the matching
    /// one in WriteTo, or the two will disagree.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Type != global::Zenlavo.AsyncApi.Messages.TransferGroupState.Types.Type.Invalid) {
        // Counts one tag byte plus the enum's varint length. UploadTransfer (6) gives 1 + 1 = 2.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Type);
      }
      if (State != global::Zenlavo.AsyncApi.Messages.TransferGroupState.Types.State.Active) {
        // Removing (2) adds 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) State);
      }
      if (CanRemove != false) {
        // A bool always takes one tag byte and one value byte, and it is only counted when true.
        size += 1 + 1;
      }
      if (AllItems != 0UL) {
        // ComputeUInt64Size gives the varint length, from 1 to 10 bytes. AllItems = 300 adds 1 + 2
        // = 3, and ulong.MaxValue adds 1 + 10 = 11.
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
      if (RemainingTime != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(RemainingTime);
      }
      if (error_ != null) {
        // ComputeMessageSize includes the length prefix of the nested message as well as its body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Error);
      }
      if (initLiveLinkFromLocalQuery_ != null) {
        // Fields 11 to 15 still count one tag byte.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(InitLiveLinkFromLocalQuery);
      }
      if (initLiveLinkFromLocalResult_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(InitLiveLinkFromLocalResult);
      }
      if (downloadToSyncPathQuery_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DownloadToSyncPathQuery);
      }
      if (downloadToSyncPathResult_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DownloadToSyncPathResult);
      }
      if (downloadFileQuery_ != null) {
        // The tag length is 2 here because field 16 and above no longer fit in a one-byte tag.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DownloadFileQuery);
      }
      if (downloadItemsQuery_ != null) {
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
      if (copyQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CopyQuery);
      }
      if (downloadLiveLinkAccessLogsQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DownloadLiveLinkAccessLogsQuery);
      }
      if (uploadFileRequestQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(UploadFileRequestQuery);
      }
      if (downloadFileRequestLinkFilesQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DownloadFileRequestLinkFilesQuery);
      }
      if (acceptFileRequestLinkFilesQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(AcceptFileRequestLinkFilesQuery);
      }
      if (moveBetweenTresorsQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MoveBetweenTresorsQuery);
      }
      if (decodeEncryptedEmailReplyQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DecodeEncryptedEmailReplyQuery);
      }
      if (decodeEncryptedEmailReplyBodyQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DecodeEncryptedEmailReplyBodyQuery);
      }
      if (decodeEncryptedEmailReplyInlineAttachmentsQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DecodeEncryptedEmailReplyInlineAttachmentsQuery);
      }
      if (decodeEncryptedEmailReplyAttachmentsQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DecodeEncryptedEmailReplyAttachmentsQuery);
      }
      if (decodeEncryptedEmailReplyResult_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DecodeEncryptedEmailReplyResult);
      }
      if (decodeEncryptedEmailQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DecodeEncryptedEmailQuery);
      }
      if (decodeEncryptedEmailResult_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DecodeEncryptedEmailResult);
      }
      if (decodeEncryptedEmailFromLinkQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DecodeEncryptedEmailFromLinkQuery);
      }
      if (decodeEncryptedEmailBodyFromLinkQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DecodeEncryptedEmailBodyFromLinkQuery);
      }
      if (decodeEncryptedEmailInlineAttachmentsFromLinkQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DecodeEncryptedEmailInlineAttachmentsFromLinkQuery);
      }
      if (decodeEncryptedEmailAttachmentsFromLinkQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DecodeEncryptedEmailAttachmentsFromLinkQuery);
      }
      if (decodeEncryptedEmailFromLinkResult_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DecodeEncryptedEmailFromLinkResult);
      }
      if (removeEncryptedEmailQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(RemoveEncryptedEmailQuery);
      }
      if (createEncryptedEmailReplyQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CreateEncryptedEmailReplyQuery);
      }
      if (downloadLiveLinkSignaturesQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DownloadLiveLinkSignaturesQuery);
      }
      // The last nested field, 45, still has a two-byte tag. A field numbered 2048 or higher would
      // need a three-byte tag, and this constant would then have to change as well.
      if (copyBetweenTresorsQuery_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(CopyBetweenTresorsQuery);
      }
      if (_unknownFields != null) {
        // Unknown fields report their own encoded size, tags included.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Copies into this instance each field of other that is set. Scalars are overwritten only when
    /// the source value is non-default, so a merge cannot clear anything: with AllItems 10 here and
    /// 0 in other, AllItems stays 10. Nested messages are merged field by field rather than
    /// replaced.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(TransferGroupState other) {
      // A null source is ignored rather than throwing an exception.
      if (other == null) {
        return;
      }
      // Only a nonzero Type in other overwrites this one. A source holding Invalid leaves this
      // Type as it is.
      if (other.Type != global::Zenlavo.AsyncApi.Messages.TransferGroupState.Types.Type.Invalid) {
        Type = other.Type;
      }
      // Because Active is the zero value, a merge can move State to Finished or Removing but never
      // back to Active.
      if (other.State != global::Zenlavo.AsyncApi.Messages.TransferGroupState.Types.State.Active) {
        State = other.State;
      }
      // A true source sets the flag, and a false source cannot reset it.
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
      if (other.RemainingTime != 0UL) {
        RemainingTime = other.RemainingTime;
      }
      if (other.error_ != null) {
        // A missing nested message is created first, so merging into it copies the source's
        // contents without sharing the source instance.
        if (error_ == null) {
          Error = new global::Zenlavo.AsyncApi.Messages.Error();
        }
        // MergeFrom on the nested message applies the same rules one level down, so defaults
        // inside other's nested message do not clear values here either.
        Error.MergeFrom(other.Error);
      }
      if (other.initLiveLinkFromLocalQuery_ != null) {
        if (initLiveLinkFromLocalQuery_ == null) {
          // Creating the instance through the property setter stores it before MergeFrom fills it.
          InitLiveLinkFromLocalQuery = new global::Zenlavo.AsyncApi.Messages.InitLiveLinkFromLocal();
        }
        InitLiveLinkFromLocalQuery.MergeFrom(other.InitLiveLinkFromLocalQuery);
      }
      if (other.initLiveLinkFromLocalResult_ != null) {
        if (initLiveLinkFromLocalResult_ == null) {
          InitLiveLinkFromLocalResult = new global::Zenlavo.AsyncApi.Messages.InitLiveLinkResultInner();
        }
        InitLiveLinkFromLocalResult.MergeFrom(other.InitLiveLinkFromLocalResult);
      }
      if (other.downloadToSyncPathQuery_ != null) {
        if (downloadToSyncPathQuery_ == null) {
          DownloadToSyncPathQuery = new global::Zenlavo.AsyncApi.Messages.DownloadToSyncPath();
        }
        DownloadToSyncPathQuery.MergeFrom(other.DownloadToSyncPathQuery);
      }
      if (other.downloadToSyncPathResult_ != null) {
        if (downloadToSyncPathResult_ == null) {
          DownloadToSyncPathResult = new global::Zenlavo.AsyncApi.Messages.DownloadToSyncPathResultInner();
        }
        DownloadToSyncPathResult.MergeFrom(other.DownloadToSyncPathResult);
      }
      if (other.downloadFileQuery_ != null) {
        if (downloadFileQuery_ == null) {
          DownloadFileQuery = new global::Zenlavo.AsyncApi.Messages.DownloadFile();
        }
        DownloadFileQuery.MergeFrom(other.DownloadFileQuery);
      }
      if (other.downloadItemsQuery_ != null) {
        if (downloadItemsQuery_ == null) {
          DownloadItemsQuery = new global::Zenlavo.AsyncApi.Messages.DownloadItems();
        }
        DownloadItemsQuery.MergeFrom(other.DownloadItemsQuery);
      }
      if (other.uploadQuery_ != null) {
        if (uploadQuery_ == null) {
          UploadQuery = new global::Zenlavo.AsyncApi.Messages.Upload();
        }
        UploadQuery.MergeFrom(other.UploadQuery);
      }
      if (other.deleteQuery_ != null) {
        if (deleteQuery_ == null) {
          DeleteQuery = new global::Zenlavo.AsyncApi.Messages.DeleteChildren();
        }
        DeleteQuery.MergeFrom(other.DeleteQuery);
      }
      if (other.removeQuery_ != null) {
        if (removeQuery_ == null) {
          RemoveQuery = new global::Zenlavo.AsyncApi.Messages.RemoveChildren();
        }
        RemoveQuery.MergeFrom(other.RemoveQuery);
      }
      if (other.restoreQuery_ != null) {
        if (restoreQuery_ == null) {
          RestoreQuery = new global::Zenlavo.AsyncApi.Messages.RestoreChildren();
        }
        RestoreQuery.MergeFrom(other.RestoreQuery);
      }
      if (other.moveQuery_ != null) {
        if (moveQuery_ == null) {
          MoveQuery = new global::Zenlavo.AsyncApi.Messages.Move();
        }
        MoveQuery.MergeFrom(other.MoveQuery);
      }
      if (other.copyQuery_ != null) {
        if (copyQuery_ == null) {
          CopyQuery = new global::Zenlavo.AsyncApi.Messages.Copy();
        }
        CopyQuery.MergeFrom(other.CopyQuery);
      }
      if (other.downloadLiveLinkAccessLogsQuery_ != null) {
        if (downloadLiveLinkAccessLogsQuery_ == null) {
          DownloadLiveLinkAccessLogsQuery = new global::Zenlavo.AsyncApi.Messages.DownloadLiveLinkAccessLogs();
        }
        DownloadLiveLinkAccessLogsQuery.MergeFrom(other.DownloadLiveLinkAccessLogsQuery);
      }
      if (other.uploadFileRequestQuery_ != null) {
        if (uploadFileRequestQuery_ == null) {
          UploadFileRequestQuery = new global::Zenlavo.AsyncApi.Messages.UploadFileRequest();
        }
        UploadFileRequestQuery.MergeFrom(other.UploadFileRequestQuery);
      }
      if (other.downloadFileRequestLinkFilesQuery_ != null) {
        if (downloadFileRequestLinkFilesQuery_ == null) {
          DownloadFileRequestLinkFilesQuery = new global::Zenlavo.AsyncApi.Messages.DownloadFileRequestLinkFiles();
        }
        DownloadFileRequestLinkFilesQuery.MergeFrom(other.DownloadFileRequestLinkFilesQuery);
      }
      if (other.acceptFileRequestLinkFilesQuery_ != null) {
        if (acceptFileRequestLinkFilesQuery_ == null) {
          AcceptFileRequestLinkFilesQuery = new global::Zenlavo.AsyncApi.Messages.AcceptFileRequestLinkFiles();
        }
        AcceptFileRequestLinkFilesQuery.MergeFrom(other.AcceptFileRequestLinkFilesQuery);
      }
      if (other.moveBetweenTresorsQuery_ != null) {
        if (moveBetweenTresorsQuery_ == null) {
          MoveBetweenTresorsQuery = new global::Zenlavo.AsyncApi.Messages.MoveBetweenTresors();
        }
        MoveBetweenTresorsQuery.MergeFrom(other.MoveBetweenTresorsQuery);
      }
      if (other.decodeEncryptedEmailReplyQuery_ != null) {
        if (decodeEncryptedEmailReplyQuery_ == null) {
          DecodeEncryptedEmailReplyQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReply();
        }
        DecodeEncryptedEmailReplyQuery.MergeFrom(other.DecodeEncryptedEmailReplyQuery);
      }
      if (other.decodeEncryptedEmailReplyBodyQuery_ != null) {
        if (decodeEncryptedEmailReplyBodyQuery_ == null) {
          DecodeEncryptedEmailReplyBodyQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReply();
        }
        DecodeEncryptedEmailReplyBodyQuery.MergeFrom(other.DecodeEncryptedEmailReplyBodyQuery);
      }
      if (other.decodeEncryptedEmailReplyInlineAttachmentsQuery_ != null) {
        if (decodeEncryptedEmailReplyInlineAttachmentsQuery_ == null) {
          DecodeEncryptedEmailReplyInlineAttachmentsQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment();
        }
        DecodeEncryptedEmailReplyInlineAttachmentsQuery.MergeFrom(other.DecodeEncryptedEmailReplyInlineAttachmentsQuery);
      }
      if (other.decodeEncryptedEmailReplyAttachmentsQuery_ != null) {
        if (decodeEncryptedEmailReplyAttachmentsQuery_ == null) {
          DecodeEncryptedEmailReplyAttachmentsQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment();
        }
        DecodeEncryptedEmailReplyAttachmentsQuery.MergeFrom(other.DecodeEncryptedEmailReplyAttachmentsQuery);
      }
      if (other.decodeEncryptedEmailReplyResult_ != null) {
        if (decodeEncryptedEmailReplyResult_ == null) {
          DecodeEncryptedEmailReplyResult = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner();
        }
        DecodeEncryptedEmailReplyResult.MergeFrom(other.DecodeEncryptedEmailReplyResult);
      }
      if (other.decodeEncryptedEmailQuery_ != null) {
        if (decodeEncryptedEmailQuery_ == null) {
          DecodeEncryptedEmailQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmail();
        }
        DecodeEncryptedEmailQuery.MergeFrom(other.DecodeEncryptedEmailQuery);
      }
      if (other.decodeEncryptedEmailResult_ != null) {
        if (decodeEncryptedEmailResult_ == null) {
          DecodeEncryptedEmailResult = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner();
        }
        DecodeEncryptedEmailResult.MergeFrom(other.DecodeEncryptedEmailResult);
      }
      if (other.decodeEncryptedEmailFromLinkQuery_ != null) {
        if (decodeEncryptedEmailFromLinkQuery_ == null) {
          DecodeEncryptedEmailFromLinkQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailFromLink();
        }
        DecodeEncryptedEmailFromLinkQuery.MergeFrom(other.DecodeEncryptedEmailFromLinkQuery);
      }
      if (other.decodeEncryptedEmailBodyFromLinkQuery_ != null) {
        if (decodeEncryptedEmailBodyFromLinkQuery_ == null) {
          DecodeEncryptedEmailBodyFromLinkQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailFromLink();
        }
        DecodeEncryptedEmailBodyFromLinkQuery.MergeFrom(other.DecodeEncryptedEmailBodyFromLinkQuery);
      }
      if (other.decodeEncryptedEmailInlineAttachmentsFromLinkQuery_ != null) {
        if (decodeEncryptedEmailInlineAttachmentsFromLinkQuery_ == null) {
          DecodeEncryptedEmailInlineAttachmentsFromLinkQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailAttachmentFromLink();
        }
        DecodeEncryptedEmailInlineAttachmentsFromLinkQuery.MergeFrom(other.DecodeEncryptedEmailInlineAttachmentsFromLinkQuery);
      }
      if (other.decodeEncryptedEmailAttachmentsFromLinkQuery_ != null) {
        if (decodeEncryptedEmailAttachmentsFromLinkQuery_ == null) {
          DecodeEncryptedEmailAttachmentsFromLinkQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailAttachmentFromLink();
        }
        DecodeEncryptedEmailAttachmentsFromLinkQuery.MergeFrom(other.DecodeEncryptedEmailAttachmentsFromLinkQuery);
      }
      if (other.decodeEncryptedEmailFromLinkResult_ != null) {
        if (decodeEncryptedEmailFromLinkResult_ == null) {
          DecodeEncryptedEmailFromLinkResult = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner();
        }
        DecodeEncryptedEmailFromLinkResult.MergeFrom(other.DecodeEncryptedEmailFromLinkResult);
      }
      if (other.removeEncryptedEmailQuery_ != null) {
        if (removeEncryptedEmailQuery_ == null) {
          RemoveEncryptedEmailQuery = new global::Zenlavo.AsyncApi.Messages.RemoveEncryptedEmail();
        }
        RemoveEncryptedEmailQuery.MergeFrom(other.RemoveEncryptedEmailQuery);
      }
      if (other.createEncryptedEmailReplyQuery_ != null) {
        if (createEncryptedEmailReplyQuery_ == null) {
          CreateEncryptedEmailReplyQuery = new global::Zenlavo.AsyncApi.Messages.CreateEncryptedEmailInner();
        }
        CreateEncryptedEmailReplyQuery.MergeFrom(other.CreateEncryptedEmailReplyQuery);
      }
      if (other.downloadLiveLinkSignaturesQuery_ != null) {
        if (downloadLiveLinkSignaturesQuery_ == null) {
          DownloadLiveLinkSignaturesQuery = new global::Zenlavo.AsyncApi.Messages.DownloadLiveLinkSignatures();
        }
        DownloadLiveLinkSignaturesQuery.MergeFrom(other.DownloadLiveLinkSignaturesQuery);
      }
      if (other.copyBetweenTresorsQuery_ != null) {
        if (copyBetweenTresorsQuery_ == null) {
          CopyBetweenTresorsQuery = new global::Zenlavo.AsyncApi.Messages.CopyBetweenTresors();
        }
        CopyBetweenTresorsQuery.MergeFrom(other.CopyBetweenTresorsQuery);
      }
      // Unknown fields from both sides are combined.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads tag-value pairs until ReadTag returns 0, which happens at the end of the input or of
    /// the current length limit. Fields may arrive in any order and more than once. A repeated
    /// scalar tag overwrites the earlier value, and existing values in this instance are kept
    /// unless the input replaces them.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognized tags, including those for fields 13 and 23 or for a known field with an
            // unexpected wire type, are kept rather than rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, input);
            break;
          case 8: {
            // The int is cast straight to the enum. Numbers outside the declared members are kept
            // as numeric values and not mapped to Invalid.
            type_ = (global::Zenlavo.AsyncApi.Messages.TransferGroupState.Types.Type) input.ReadEnum();
            break;
          }
          case 16: {
            // Assigning the field directly and assigning through the property have the same effect
            // here, because the setters do no checking.
            state_ = (global::Zenlavo.AsyncApi.Messages.TransferGroupState.Types.State) input.ReadEnum();
            break;
          }
          case 24: {
            // ReadBool treats any nonzero varint as true.
            CanRemove = input.ReadBool();
            break;
          }
          case 32: {
            // Tags 32 through 72 read plain varints into the counters. A later occurrence of the
            // same tag replaces the earlier value.
            AllItems = input.ReadUInt64();
            break;
          }
          // Tag 40 is field 5, read as a varint.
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
          case 72: {
            RemainingTime = input.ReadUInt64();
            break;
          }
          case 82: {
            // An existing instance is reused, so a second occurrence of tag 82 merges into the
            // first instead of replacing it.
            if (error_ == null) {
              // A new instance is created only the first time this tag is seen.
              Error = new global::Zenlavo.AsyncApi.Messages.Error();
            }
            // ReadMessage reads the length prefix, limits reading to that many bytes and merges
            // them into the nested instance. It then restores the outer limit, so the loop
            // continues with the next tag after the nested message.
            input.ReadMessage(Error);
            break;
          }
          case 90: {
            if (initLiveLinkFromLocalQuery_ == null) {
              InitLiveLinkFromLocalQuery = new global::Zenlavo.AsyncApi.Messages.InitLiveLinkFromLocal();
            }
            input.ReadMessage(InitLiveLinkFromLocalQuery);
            break;
          }
          case 98: {
            if (initLiveLinkFromLocalResult_ == null) {
              InitLiveLinkFromLocalResult = new global::Zenlavo.AsyncApi.Messages.InitLiveLinkResultInner();
            }
            input.ReadMessage(InitLiveLinkFromLocalResult);
            break;
          }
          case 114: {
            if (downloadToSyncPathQuery_ == null) {
              DownloadToSyncPathQuery = new global::Zenlavo.AsyncApi.Messages.DownloadToSyncPath();
            }
            input.ReadMessage(DownloadToSyncPathQuery);
            break;
          }
          case 122: {
            if (downloadToSyncPathResult_ == null) {
              DownloadToSyncPathResult = new global::Zenlavo.AsyncApi.Messages.DownloadToSyncPathResultInner();
            }
            input.ReadMessage(DownloadToSyncPathResult);
            break;
          }
          // The switch sees the whole varint tag value, here 130 for field 16, not the two encoded
          // bytes.
          case 130: {
            // Cases 130 through 250 belong to fields 16 through 31. Each arrives as two bytes
            // whose second byte is 1.
            if (downloadFileQuery_ == null) {
              DownloadFileQuery = new global::Zenlavo.AsyncApi.Messages.DownloadFile();
            }
            input.ReadMessage(DownloadFileQuery);
            break;
          }
          case 138: {
            if (downloadItemsQuery_ == null) {
              DownloadItemsQuery = new global::Zenlavo.AsyncApi.Messages.DownloadItems();
            }
            input.ReadMessage(DownloadItemsQuery);
            break;
          }
          case 146: {
            if (uploadQuery_ == null) {
              UploadQuery = new global::Zenlavo.AsyncApi.Messages.Upload();
            }
            input.ReadMessage(UploadQuery);
            break;
          }
          case 154: {
            if (deleteQuery_ == null) {
              DeleteQuery = new global::Zenlavo.AsyncApi.Messages.DeleteChildren();
            }
            input.ReadMessage(DeleteQuery);
            break;
          }
          case 162: {
            if (removeQuery_ == null) {
              RemoveQuery = new global::Zenlavo.AsyncApi.Messages.RemoveChildren();
            }
            input.ReadMessage(RemoveQuery);
            break;
          }
          case 170: {
            if (restoreQuery_ == null) {
              RestoreQuery = new global::Zenlavo.AsyncApi.Messages.RestoreChildren();
            }
            input.ReadMessage(RestoreQuery);
            break;
          }
          case 178: {
            if (moveQuery_ == null) {
              MoveQuery = new global::Zenlavo.AsyncApi.Messages.Move();
            }
            input.ReadMessage(MoveQuery);
            break;
          }
          // Tag 194 is field 24. The two bytes read from the stream have already been combined
          // into this single value.
          case 194: {
            if (copyQuery_ == null) {
              CopyQuery = new global::Zenlavo.AsyncApi.Messages.Copy();
            }
            input.ReadMessage(CopyQuery);
            break;
          }
          case 202: {
            if (downloadLiveLinkAccessLogsQuery_ == null) {
              DownloadLiveLinkAccessLogsQuery = new global::Zenlavo.AsyncApi.Messages.DownloadLiveLinkAccessLogs();
            }
            input.ReadMessage(DownloadLiveLinkAccessLogsQuery);
            break;
          }
          case 210: {
            if (uploadFileRequestQuery_ == null) {
              UploadFileRequestQuery = new global::Zenlavo.AsyncApi.Messages.UploadFileRequest();
            }
            input.ReadMessage(UploadFileRequestQuery);
            break;
          }
          case 218: {
            if (downloadFileRequestLinkFilesQuery_ == null) {
              DownloadFileRequestLinkFilesQuery = new global::Zenlavo.AsyncApi.Messages.DownloadFileRequestLinkFiles();
            }
            input.ReadMessage(DownloadFileRequestLinkFilesQuery);
            break;
          }
          case 226: {
            if (acceptFileRequestLinkFilesQuery_ == null) {
              AcceptFileRequestLinkFilesQuery = new global::Zenlavo.AsyncApi.Messages.AcceptFileRequestLinkFiles();
            }
            input.ReadMessage(AcceptFileRequestLinkFilesQuery);
            break;
          }
          case 234: {
            if (moveBetweenTresorsQuery_ == null) {
              MoveBetweenTresorsQuery = new global::Zenlavo.AsyncApi.Messages.MoveBetweenTresors();
            }
            input.ReadMessage(MoveBetweenTresorsQuery);
            break;
          }
          case 242: {
            if (decodeEncryptedEmailReplyQuery_ == null) {
              DecodeEncryptedEmailReplyQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReply();
            }
            input.ReadMessage(DecodeEncryptedEmailReplyQuery);
            break;
          }
          case 250: {
            if (decodeEncryptedEmailReplyBodyQuery_ == null) {
              DecodeEncryptedEmailReplyBodyQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReply();
            }
            input.ReadMessage(DecodeEncryptedEmailReplyBodyQuery);
            break;
          }
          // Tag 258 is (32 << 3) | 2, the first value above 255 in this switch.
          case 258: {
            if (decodeEncryptedEmailReplyInlineAttachmentsQuery_ == null) {
              DecodeEncryptedEmailReplyInlineAttachmentsQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment();
            }
            input.ReadMessage(DecodeEncryptedEmailReplyInlineAttachmentsQuery);
            break;
          }
          // Tag 266 is field 33. Like every case above 255, it arrives as two bytes whose second
          // byte is 2.
          case 266: {
            if (decodeEncryptedEmailReplyAttachmentsQuery_ == null) {
              DecodeEncryptedEmailReplyAttachmentsQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailReplyAttachment();
            }
            input.ReadMessage(DecodeEncryptedEmailReplyAttachmentsQuery);
            break;
          }
          case 274: {
            if (decodeEncryptedEmailReplyResult_ == null) {
              DecodeEncryptedEmailReplyResult = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner();
            }
            input.ReadMessage(DecodeEncryptedEmailReplyResult);
            break;
          }
          case 282: {
            if (decodeEncryptedEmailQuery_ == null) {
              DecodeEncryptedEmailQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmail();
            }
            input.ReadMessage(DecodeEncryptedEmailQuery);
            break;
          }
          case 290: {
            if (decodeEncryptedEmailResult_ == null) {
              DecodeEncryptedEmailResult = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner();
            }
            input.ReadMessage(DecodeEncryptedEmailResult);
            break;
          }
          case 298: {
            if (decodeEncryptedEmailFromLinkQuery_ == null) {
              DecodeEncryptedEmailFromLinkQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailFromLink();
            }
            input.ReadMessage(DecodeEncryptedEmailFromLinkQuery);
            break;
          }
          case 306: {
            if (decodeEncryptedEmailBodyFromLinkQuery_ == null) {
              DecodeEncryptedEmailBodyFromLinkQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailFromLink();
            }
            input.ReadMessage(DecodeEncryptedEmailBodyFromLinkQuery);
            break;
          }
          case 314: {
            if (decodeEncryptedEmailInlineAttachmentsFromLinkQuery_ == null) {
              DecodeEncryptedEmailInlineAttachmentsFromLinkQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailAttachmentFromLink();
            }
            input.ReadMessage(DecodeEncryptedEmailInlineAttachmentsFromLinkQuery);
            break;
          }
          case 322: {
            if (decodeEncryptedEmailAttachmentsFromLinkQuery_ == null) {
              DecodeEncryptedEmailAttachmentsFromLinkQuery = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailAttachmentFromLink();
            }
            input.ReadMessage(DecodeEncryptedEmailAttachmentsFromLinkQuery);
            break;
          }
          case 330: {
            if (decodeEncryptedEmailFromLinkResult_ == null) {
              DecodeEncryptedEmailFromLinkResult = new global::Zenlavo.AsyncApi.Messages.DecodeEncryptedEmailResultInner();
            }
            input.ReadMessage(DecodeEncryptedEmailFromLinkResult);
            break;
          }
          case 338: {
            if (removeEncryptedEmailQuery_ == null) {
              RemoveEncryptedEmailQuery = new global::Zenlavo.AsyncApi.Messages.RemoveEncryptedEmail();
            }
            input.ReadMessage(RemoveEncryptedEmailQuery);
            break;
          }
          case 346: {
            if (createEncryptedEmailReplyQuery_ == null) {
              CreateEncryptedEmailReplyQuery = new global::Zenlavo.AsyncApi.Messages.CreateEncryptedEmailInner();
            }
            input.ReadMessage(CreateEncryptedEmailReplyQuery);
            break;
          }
          case 354: {
            if (downloadLiveLinkSignaturesQuery_ == null) {
              DownloadLiveLinkSignaturesQuery = new global::Zenlavo.AsyncApi.Messages.DownloadLiveLinkSignatures();
            }
            input.ReadMessage(DownloadLiveLinkSignaturesQuery);
            break;
          }
          // Tag 362, field 45, is the highest tag this switch knows. Any higher tag goes to the
          // default branch and is kept as an unknown field.
          case 362: {
            if (copyBetweenTresorsQuery_ == null) {
              CopyBetweenTresorsQuery = new global::Zenlavo.AsyncApi.Messages.CopyBetweenTresors();
            }
            input.ReadMessage(CopyBetweenTresorsQuery);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>
    /// Holds the two nested enums, reached as TransferGroupState.Types.Type and
    /// TransferGroupState.Types.State next to the properties of the same names.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static class Types {
      /// <summary>
      /// Kind of operation the group performs. The member values are wire numbers and must not be
      /// renumbered.
      /// </summary>
      public enum Type {
        /// <summary>
        /// The zero value is also the proto3 default, so an unset or missing Type reads as Invalid.
        /// </summary>
        [pbr::OriginalName("Invalid")] Invalid = 0,
        /// <summary>
        /// Second name for 0. PreferredAlias = false marks it as an alias, so name-based formatting
        /// such as JSON uses Invalid, and in C# Undefined == Invalid is true.
        /// </summary>
        [pbr::OriginalName("Undefined", PreferredAlias = false)] Undefined = 0,
        /// <summary>
        /// In this run, each number from 1 through 26 has one preferred name. Later members other
        /// than the sentinel 27 either reuse one of these numbers as an alias or take a number of
        /// 29 or more.
        /// </summary>
        [pbr::OriginalName("InitLiveLinkFromLocalTransfer")] InitLiveLinkFromLocalTransfer = 1,
        [pbr::OriginalName("DownloadLiveLinkTransfer")] DownloadLiveLinkTransfer = 2,
        [pbr::OriginalName("DownloadToSyncPathTransfer")] DownloadToSyncPathTransfer = 3,
        [pbr::OriginalName("DownloadFileTransfer")] DownloadFileTransfer = 4,
        [pbr::OriginalName("DownloadItemsTransfer")] DownloadItemsTransfer = 5,
        [pbr::OriginalName("UploadTransfer")] UploadTransfer = 6,
        /// <summary>
        /// Alias of 6. Reading 6 from the wire gives a value equal to UploadTransfer, Upload,
        /// AdhocUpload, Encryption and UploadQuery alike, because C# enums compare by number.
        /// </summary>
        [pbr::OriginalName("Upload", PreferredAlias = false)] Upload = 6,
        [pbr::OriginalName("DeletePermanentlyTransfer")] DeletePermanentlyTransfer = 7,
        [pbr::OriginalName("MoveToTrashTransfer")] MoveToTrashTransfer = 8,
        [pbr::OriginalName("MoveFromTrashTransfer")] MoveFromTrashTransfer = 9,
        [pbr::OriginalName("EmptyTrashTransfer")] EmptyTrashTransfer = 10,
        /// <summary>
        /// Emptytrash and EmptyTrash are two more names for 10 and differ only in case. TrashDelete
        /// and EmptyTrashQuery below also equal 10.
        /// </summary>
        [pbr::OriginalName("Emptytrash", PreferredAlias = false)] Emptytrash = 10,
        [pbr::OriginalName("EmptyTrash", PreferredAlias = false)] EmptyTrash = 10,
        [pbr::OriginalName("MoveTransfer")] MoveTransfer = 11,
        /// <summary>
        /// Alias of 11, as are AdhocMove, LocalMove and MoveQuery further down.
        /// </summary>
        [pbr::OriginalName("Move", PreferredAlias = false)] Move = 11,
        /// <summary>
        /// SyncTransfer is 12, and SyncTresor below is its alias.
        /// </summary>
        [pbr::OriginalName("SyncTransfer")] SyncTransfer = 12,
        [pbr::OriginalName("CopyTransfer")] CopyTransfer = 13,
        /// <summary>
        /// Alias of 13, and CopyQuery below is another.
        /// </summary>
        [pbr::OriginalName("Copy", PreferredAlias = false)] Copy = 13,
        /// <summary>
        /// The member name is spelled exactly as the schema spells it, and the OriginalName string
        /// must keep matching the schema for JSON and reflection.
        /// </summary>
        [pbr::OriginalName("DownloadLiveLinkAccessLogsTansfer")] DownloadLiveLinkAccessLogsTansfer = 14,
        [pbr::OriginalName("DriveTransfer")] DriveTransfer = 15,
        [pbr::OriginalName("UploadFileRequestTransfer")] UploadFileRequestTransfer = 16,
        [pbr::OriginalName("DownloadFileRequestLinkFilesTransfer")] DownloadFileRequestLinkFilesTransfer = 17,
        [pbr::OriginalName("AcceptFileRequestLinkFilesTransfer")] AcceptFileRequestLinkFilesTransfer = 18,
        [pbr::OriginalName("MoveBetweenTresorsTransfer")] MoveBetweenTresorsTransfer = 19,
        [pbr::OriginalName("DecodeEncryptedEmailTransfer")] DecodeEncryptedEmailTransfer = 20,
        [pbr::OriginalName("DecodeEncryptedEmail", PreferredAlias = false)] DecodeEncryptedEmail = 20,
        [pbr::OriginalName("DecodeEncryptedEmailReplyTransfer")] DecodeEncryptedEmailReplyTransfer = 21,
        [pbr::OriginalName("DecodeEncryptedEmailReply", PreferredAlias = false)] DecodeEncryptedEmailReply = 21,
        [pbr::OriginalName("DecodeEncryptedEmailFromLinkTransfer")] DecodeEncryptedEmailFromLinkTransfer = 22,
        [pbr::OriginalName("DecodeEncryptedEmailFromLink", PreferredAlias = false)] DecodeEncryptedEmailFromLink = 22,
        [pbr::OriginalName("RemoveEncryptedEmailTransfer")] RemoveEncryptedEmailTransfer = 23,
        [pbr::OriginalName("CreateEncryptedEmailReplyTransfer")] CreateEncryptedEmailReplyTransfer = 24,
        [pbr::OriginalName("DownloadLiveLinkSignaturesTransfer")] DownloadLiveLinkSignaturesTransfer = 25,
        [pbr::OriginalName("CopyBetweenTresorsTransfer")] CopyBetweenTresorsTransfer = 26,
        /// <summary>
        /// Sentinel member taken from the schema. Switches over Type should still have a default
        /// branch, because parsing can produce numbers beyond this list.
        /// </summary>
        [pbr::OriginalName("_ThisEnumIsNonExhaustiveUseDefaultClause_TransferGroupState_Type")] ThisEnumIsNonExhaustiveUseDefaultClauseTransferGroupStateType = 27,
        /// <summary>
        /// From here on, aliases that carry PreferredAlias = false and an earlier number are mixed
        /// with new members that get a number of their own. AdhocDelete is 8, the same value as
        /// MoveToTrashTransfer and Remove, so a C# switch can hold only one case label for that
        /// number.
        /// </summary>
        [pbr::OriginalName("AdhocDelete", PreferredAlias = false)] AdhocDelete = 8,
        [pbr::OriginalName("AdhocDeletePermanently", PreferredAlias = false)] AdhocDeletePermanently = 7,
        /// <summary>
        /// AdhocDownload takes the new number 29 and is its only name.
        /// </summary>
        [pbr::OriginalName("AdhocDownload")] AdhocDownload = 29,
        [pbr::OriginalName("AdhocDownloadCancellingWithNotify")] AdhocDownloadCancellingWithNotify = 30,
        [pbr::OriginalName("AdhocDownloadCancellingWithoutNotify")] AdhocDownloadCancellingWithoutNotify = 31,
        [pbr::OriginalName("AdhocMove", PreferredAlias = false)] AdhocMove = 11,
        [pbr::OriginalName("AdhocRename")] AdhocRename = 33,
        [pbr::OriginalName("AdhocRestore", PreferredAlias = false)] AdhocRestore = 9,
        [pbr::OriginalName("AdhocSharingMove")] AdhocSharingMove = 35,
        [pbr::OriginalName("AdhocTresorCreate")] AdhocTresorCreate = 36,
        [pbr::OriginalName("AdhocTresorRename")] AdhocTresorRename = 37,
        [pbr::OriginalName("AdhocUpload", PreferredAlias = false)] AdhocUpload = 6,
        [pbr::OriginalName("AdhocUploadCancellingWithNotify")] AdhocUploadCancellingWithNotify = 39,
        [pbr::OriginalName("AdhocUploadCancellingWithoutNotify")] AdhocUploadCancellingWithoutNotify = 40,
        [pbr::OriginalName("AdhocUploadForce")] AdhocUploadForce = 41,
        [pbr::OriginalName("AdhocUploadInplace")] AdhocUploadInplace = 42,
        /// <summary>
        /// Backup, Decryption, Delete and DeleteQuery take the new numbers 43 to 46. DeleteQuery is
        /// therefore not an alias of any earlier member, unlike CopyQuery and MoveQuery.
        /// </summary>
        [pbr::OriginalName("Backup")] Backup = 43,
        [pbr::OriginalName("CopyQuery", PreferredAlias = false)] CopyQuery = 13,
        [pbr::OriginalName("Decryption")] Decryption = 44,
        [pbr::OriginalName("Delete")] Delete = 45,
        [pbr::OriginalName("DeleteQuery")] DeleteQuery = 46,
        [pbr::OriginalName("DownErrored")] DownErrored = 47,
        /// <summary>
        /// Download and DownloadFileQuery are aliases of 4, DownloadFileTransfer.
        /// </summary>
        [pbr::OriginalName("Download", PreferredAlias = false)] Download = 4,
        /// <summary>
        /// DownloadAPI takes 49 as its own number.
        /// </summary>
        [pbr::OriginalName("DownloadAPI")] DownloadAPI = 49,
        [pbr::OriginalName("DownloadFileQuery", PreferredAlias = false)] DownloadFileQuery = 4,
        [pbr::OriginalName("DownloadItemsQuery", PreferredAlias = false)] DownloadItemsQuery = 5,
        /// <summary>
        /// Downloadzip shares 5 with DownloadItemsTransfer and DownloadItemsQuery.
        /// </summary>
        [pbr::OriginalName("Downloadzip", PreferredAlias = false)] Downloadzip = 5,
        [pbr::OriginalName("EmptyTrashQuery", PreferredAlias = false)] EmptyTrashQuery = 10,
        [pbr::OriginalName("Encryption", PreferredAlias = false)] Encryption = 6,
        [pbr::OriginalName("LocalMove", PreferredAlias = false)] LocalMove = 11,
        [pbr::OriginalName("MkLink")] MkLink = 53,
        [pbr::OriginalName("MoveQuery", PreferredAlias = false)] MoveQuery = 11,
        [pbr::OriginalName("PermanentDelete", PreferredAlias = false)] PermanentDelete = 7,
        [pbr::OriginalName("Remove", PreferredAlias = false)] Remove = 8,
        /// <summary>
        /// RemoveQuery has its own number, 55, while Remove is an alias of 8.
        /// </summary>
        [pbr::OriginalName("RemoveQuery")] RemoveQuery = 55,
        /// <summary>
        /// Restore, RestoreQuery and AdhocRestore all equal 9, the number of MoveFromTrashTransfer.
        /// </summary>
        [pbr::OriginalName("Restore", PreferredAlias = false)] Restore = 9,
        [pbr::OriginalName("RestoreQuery", PreferredAlias = false)] RestoreQuery = 9,
        [pbr::OriginalName("SyncAndDown")] SyncAndDown = 57,
        [pbr::OriginalName("SyncAndUp")] SyncAndUp = 58,
        [pbr::OriginalName("SyncTresor", PreferredAlias = false)] SyncTresor = 12,
        [pbr::OriginalName("TrashDelete", PreferredAlias = false)] TrashDelete = 10,
        [pbr::OriginalName("UploadAPI")] UploadAPI = 60,
        [pbr::OriginalName("UploadQuery", PreferredAlias = false)] UploadQuery = 6,
        /// <summary>
        /// Wipe is another alias of 7, alongside DeletePermanentlyTransfer, AdhocDeletePermanently
        /// and PermanentDelete.
        /// </summary>
        [pbr::OriginalName("Wipe", PreferredAlias = false)] Wipe = 7,
      }

      /// <summary>
      /// Lifecycle of a group. Active is 0, so it is the value that any group reads as when the
      /// state was never set.
      /// </summary>
      public enum State {
        /// <summary>
        /// Because Active is the zero value, it is the value that WriteTo, CalculateSize,
        /// GetHashCode and MergeFrom all skip.
        /// </summary>
        [pbr::OriginalName("Active")] Active = 0,
        /// <summary>
        /// Finished is 1. Completed and Done below are aliases of it, so all three compare equal.
        /// </summary>
        [pbr::OriginalName("Finished")] Finished = 1,
        /// <summary>
        /// Removing is 2 and has no alias.
        /// </summary>
        [pbr::OriginalName("Removing")] Removing = 2,
        [pbr::OriginalName("Completed", PreferredAlias = false)] Completed = 1,
        [pbr::OriginalName("Done", PreferredAlias = false)] Done = 1,
      }

    }
    #endregion

  }
}

#endregion Designer generated code
