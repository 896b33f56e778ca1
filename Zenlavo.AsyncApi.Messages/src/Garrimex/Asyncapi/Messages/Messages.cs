/*
 * Defines two Google.Protobuf message classes, SearchPathMatches with its nested Match type and
 * TresorId, which copy, compare, hash, size, write and read their own fields in the binary wire
 * format. Values reach a message through property setters or through MergeFrom on a
 * CodedInputStream, which dispatches on each tag. WriteTo emits the same tags, and CalculateSize
 * must agree with it byte for byte. Fields at their default value (zero, false, empty string, null
 * message, empty list) are neither written nor counted, so an all-default message serializes to
 * zero bytes. The static Parser and Descriptor properties tie each class to a shared reflection
 * descriptor by position.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using System.Linq;
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  #region Messages
  /// <summary>
  /// Holds a list of raw ulong ids, lists of added and removed Match entries, a Completed flag and
  /// an optional SearchError. MergeFrom appends to the lists, so folding several messages into one
  /// accumulates added and removed entries rather than replacing them.
  /// </summary>
  public sealed class SearchPathMatches : pb::IMessage<SearchPathMatches> {
    /// <summary>
    /// One parser is shared by every caller; its factory creates an empty message that MergeFrom
    /// then fills.
    /// </summary>
    private static readonly pb::MessageParser<SearchPathMatches> _parser = new pb::MessageParser<SearchPathMatches>(() => new SearchPathMatches());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SearchPathMatches> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this message's descriptor by its position in the shared file descriptor's
      // MessageTypes list, so the index must match the order in which that descriptor declares its
      // types.
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[110]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SearchPathMatches() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SearchPathMatches(SearchPathMatches other) : this() {
      // Deep copy: each repeated field is cloned so the copy's lists can change without touching
      // the source, Completed is copied by value, and SearchError is cloned when present and stays
      // null otherwise.
      notFullyIndexedTresorId_ = other.notFullyIndexedTresorId_.Clone();
      added_ = other.added_.Clone();
      removed_ = other.removed_.Clone();
      completed_ = other.completed_;
      SearchError = other.searchError_ != null ? other.SearchError.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SearchPathMatches Clone() {
      return new SearchPathMatches(this);
    }

    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// Single item in the list of added or removed items to be displayable
      /// </summary>
      public sealed class Match : pb::IMessage<Match> {
        private static readonly pb::MessageParser<Match> _parser = new pb::MessageParser<Match>(() => new Match());

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<Match> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pbr::MessageDescriptor Descriptor {
          // Match's descriptor is the first nested type of SearchPathMatches, so Match must stay
          // at position 0 among the nested types.
          get { return global::Garrimex.Asyncapi.Messages.SearchPathMatches.Descriptor.NestedTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Match() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Match(Match other) : this() {
          // Scalars and the immutable string are copied directly, while Highlight is cloned so
          // that editing the copy's highlight leaves the original unchanged.
          tresorId_ = other.tresorId_;
          relPath_ = other.relPath_;
          isDirectory_ = other.isDirectory_;
          isTrash_ = other.isTrash_;
          score_ = other.score_;
          Highlight = other.highlight_ != null ? other.Highlight.Clone() : null;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Match Clone() {
          return new Match(this);
        }

        /// <summary>Field number for the "TresorId" field.</summary>
        public const int TresorIdFieldNumber = 1;
        private ulong tresorId_;
        /// <summary>
        /// Converts the stored ulong to the wrapper TresorId type through an explicit cast on every
        /// read; nothing is cached.
        /// </summary>
        public global::Zenlavo.AsyncCore.ManagedWrapper.TresorId TresorIdWrapper {
          get { return (global::Zenlavo.AsyncCore.ManagedWrapper.TresorId)TresorId; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ulong TresorId {
          get { return tresorId_; }
          set {
            tresorId_ = value;
          }
        }

        /// <summary>Field number for the "RelPath" field.</summary>
        public const int RelPathFieldNumber = 2;
        /// <summary>
        /// Starts as the empty string rather than null, so the RelPath.Length checks in hashing,
        /// writing and sizing never meet null; an empty string stands for "unset".
        /// </summary>
        private string relPath_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string RelPath {
          get { return relPath_; }
          set {
            // CheckNotNull throws ArgumentNullException for null, which keeps relPath_ non-null.
            relPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "IsDirectory" field.</summary>
        public const int IsDirectoryFieldNumber = 3;
        private bool isDirectory_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsDirectory {
          get { return isDirectory_; }
          set {
            isDirectory_ = value;
          }
        }

        /// <summary>Field number for the "IsTrash" field.</summary>
        public const int IsTrashFieldNumber = 4;
        private bool isTrash_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool IsTrash {
          get { return isTrash_; }
          set {
            isTrash_ = value;
          }
        }

        /// <summary>Field number for the "Score" field.</summary>
        public const int ScoreFieldNumber = 5;
        private int score_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Score {
          get { return score_; }
          set {
            score_ = value;
          }
        }

        /// <summary>Field number for the "Highlight" field.</summary>
        public const int HighlightFieldNumber = 6;
        /// <summary>
        /// Null means the optional submessage is absent, so it is neither written nor counted, and
        /// Equals treats two nulls as equal.
        /// </summary>
        private global::Garrimex.Asyncapi.Messages.HighlightedString highlight_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public global::Garrimex.Asyncapi.Messages.HighlightedString Highlight {
          get { return highlight_; }
          set {
            highlight_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override bool Equals(object other) {
          return Equals(other as Match);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public bool Equals(Match other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (TresorId != other.TresorId) return false;
          if (RelPath != other.RelPath) return false;
          if (IsDirectory != other.IsDirectory) return false;
          if (IsTrash != other.IsTrash) return false;
          if (Score != other.Score) return false;
          // object.Equals handles one or both highlights being null and otherwise defers to
          // HighlightedString.Equals.
          if (!object.Equals(Highlight, other.Highlight)) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override int GetHashCode() {
          // Starts at 1 and XORs in the hash of each non-default field. Skipping defaults keeps
          // the result consistent with Equals: a fresh Match and one whose Score was set to 0 both
          // hash to 1.
          int hash = 1;
          if (TresorId != 0UL) hash ^= TresorId.GetHashCode();
          if (RelPath.Length != 0) hash ^= RelPath.GetHashCode();
          if (IsDirectory != false) hash ^= IsDirectory.GetHashCode();
          if (IsTrash != false) hash ^= IsTrash.GetHashCode();
          if (Score != 0) hash ^= Score.GetHashCode();
          if (highlight_ != null) hash ^= Highlight.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public override string ToString() {
          // Produces a JSON rendering for diagnostics, not the binary wire form.
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output) {
          // Each tag byte is (field number << 3) | wire type. 8 is field 1 varint, 18 is field 2
          // length-delimited, 24, 32 and 40 are fields 3 to 5 varint, and 50 is field 6
          // length-delimited. Fields are written in field-number order.
          if (TresorId != 0UL) {
            output.WriteRawTag(8);
            output.WriteUInt64(TresorId);
          }
          if (RelPath.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(RelPath);
          }
          if (IsDirectory != false) {
            output.WriteRawTag(24);
            output.WriteBool(IsDirectory);
          }
          if (IsTrash != false) {
            output.WriteRawTag(32);
            output.WriteBool(IsTrash);
          }
          if (Score != 0) {
            output.WriteRawTag(40);
            // A negative Score takes ten bytes, because int32 negatives are sign-extended to 64
            // bits on the wire.
            output.WriteInt32(Score);
          }
          if (highlight_ != null) {
            output.WriteRawTag(50);
            output.WriteMessage(Highlight);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize() {
          // Each "1 +" counts the single tag byte, which holds because field numbers up to 15 fit
          // their tag in one byte. Bools always have a one-byte payload, so they add 2. Example:
          // TresorId 300 alone gives 1 + 2 = 3 bytes.
          int size = 0;
          if (TresorId != 0UL) {
            size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TresorId);
          }
          if (RelPath.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(RelPath);
          }
          if (IsDirectory != false) {
            size += 1 + 1;
          }
          if (IsTrash != false) {
            size += 1 + 1;
          }
          if (Score != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Score);
          }
          if (highlight_ != null) {
            // ComputeMessageSize includes the submessage's length prefix as well as its body.
            size += 1 + pb::CodedOutputStream.ComputeMessageSize(Highlight);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(Match other) {
          // A null source is a no-op rather than an error.
          if (other == null) {
            return;
          }
          // Only non-default values overwrite, so a merge can never reset a field to 0, "" or
          // false; clearing a field needs a direct assignment.
          if (other.TresorId != 0UL) {
            TresorId = other.TresorId;
          }
          if (other.RelPath.Length != 0) {
            RelPath = other.RelPath;
          }
          if (other.IsDirectory != false) {
            IsDirectory = other.IsDirectory;
          }
          if (other.IsTrash != false) {
            IsTrash = other.IsTrash;
          }
          if (other.Score != 0) {
            Score = other.Score;
          }
          // Highlight is merged field by field into this message's own instance, which is created
          // empty first if absent, instead of taking over the other message's reference.
          if (other.highlight_ != null) {
            if (highlight_ == null) {
              highlight_ = new global::Garrimex.Asyncapi.Messages.HighlightedString();
            }
            Highlight.MergeFrom(other.Highlight);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // ReadTag returns 0 at the end of the input or of the current length limit, which ends
          // the loop. A scalar tag seen twice simply overwrites the earlier value.
          while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
              default:
                // Unknown tags are skipped and discarded, so fields this class does not define are
                // not kept and are not written back out.
                input.SkipLastField();
                break;
              case 8: {
                TresorId = input.ReadUInt64();
                break;
              }
              case 18: {
                RelPath = input.ReadString();
                break;
              }
              case 24: {
                IsDirectory = input.ReadBool();
                break;
              }
              case 32: {
                IsTrash = input.ReadBool();
                break;
              }
              case 40: {
                Score = input.ReadInt32();
                break;
              }
              case 50: {
                // A repeated occurrence of field 6 merges into the same HighlightedString instead
                // of replacing it.
                if (highlight_ == null) {
                  highlight_ = new global::Garrimex.Asyncapi.Messages.HighlightedString();
                }
                input.ReadMessage(highlight_);
                break;
              }
            }
          }
        }

      }

    }
    #endregion

    /// <summary>Field number for the "NotFullyIndexedTresorId" field.</summary>
    public const int NotFullyIndexedTresorIdFieldNumber = 1;
    /// <summary>
    /// Read-only with only a getter: callers change the list in place through
    /// NotFullyIndexedTresorId but cannot swap it out, which the clone, merge and parse code rely
    /// on.
    /// </summary>
    private readonly pbc::RepeatedField<ulong> notFullyIndexedTresorId_ = new pbc::RepeatedField<ulong>();
    public scg::List<global::Zenlavo.AsyncCore.ManagedWrapper.TresorId> NotFullyIndexedTresors {
      // Builds a new List on every call by casting each ulong to the wrapper type, so adding to or
      // removing from the returned list does not change the message.
      get { return NotFullyIndexedTresorId.Select(f => (global::Zenlavo.AsyncCore.ManagedWrapper.TresorId)f).ToList(); }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<ulong> NotFullyIndexedTresorId {
      get { return notFullyIndexedTresorId_; }
    }

    /// <summary>Field number for the "Added" field.</summary>
    public const int AddedFieldNumber = 2;
    private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.SearchPathMatches.Types.Match> added_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.SearchPathMatches.Types.Match>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.SearchPathMatches.Types.Match> Added {
      get { return added_; }
    }

    /// <summary>Field number for the "Removed" field.</summary>
    public const int RemovedFieldNumber = 3;
    private readonly pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.SearchPathMatches.Types.Match> removed_ = new pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.SearchPathMatches.Types.Match>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Garrimex.Asyncapi.Messages.SearchPathMatches.Types.Match> Removed {
      get { return removed_; }
    }

    /// <summary>Field number for the "Completed" field.</summary>
    public const int CompletedFieldNumber = 4;
    private bool completed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Completed {
      get { return completed_; }
      set {
        completed_ = value;
      }
    }

    /// <summary>Field number for the "SearchError" field.</summary>
    public const int SearchErrorFieldNumber = 5;
    /// <summary>
    /// Null means no error is attached; it is then neither written nor counted.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.Error searchError_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Garrimex.Asyncapi.Messages.Error SearchError {
      get { return searchError_; }
      set {
        searchError_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as SearchPathMatches);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(SearchPathMatches other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField.Equals compares element by element in order, so the same entries in a
      // different order are unequal.
      if(!notFullyIndexedTresorId_.Equals(other.notFullyIndexedTresorId_)) return false;
      if(!added_.Equals(other.added_)) return false;
      if(!removed_.Equals(other.removed_)) return false;
      if (Completed != other.Completed) return false;
      if (!object.Equals(SearchError, other.SearchError)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The lists are hashed whether or not they are empty; equal lists give equal hashes, which
      // keeps the result consistent with Equals.
      hash ^= notFullyIndexedTresorId_.GetHashCode();
      hash ^= added_.GetHashCode();
      hash ^= removed_.GetHashCode();
      if (Completed != false) hash ^= Completed.GetHashCode();
      if (searchError_ != null) hash ^= SearchError.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each list writes itself through its codec, and an empty list writes nothing. The ulong
      // list uses packed tag 10, putting all ids in one length-prefixed block, while the Match
      // lists write one tag 18 or 26 record per element.
      notFullyIndexedTresorId_.WriteTo(output, _repeated_notFullyIndexedTresorId_codec);
      added_.WriteTo(output, _repeated_added_codec);
      removed_.WriteTo(output, _repeated_removed_codec);
      if (Completed != false) {
        // 32 is field 4 varint and 42 below is field 5 length-delimited, matching the cases in the
        // stream MergeFrom.
        output.WriteRawTag(32);
        output.WriteBool(Completed);
      }
      if (searchError_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(SearchError);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // The codec-driven sizes cover tags and length prefixes: one tag and one prefix for the
      // packed id block, and one of each per Match element.
      size += notFullyIndexedTresorId_.CalculateSize(_repeated_notFullyIndexedTresorId_codec);
      size += added_.CalculateSize(_repeated_added_codec);
      size += removed_.CalculateSize(_repeated_removed_codec);
      if (Completed != false) {
        size += 1 + 1;
      }
      if (searchError_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SearchError);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(SearchPathMatches other) {
      if (other == null) {
        return;
      }
      // Lists are appended, not replaced: merging a message with two Added entries into one that
      // already has one leaves three.
      notFullyIndexedTresorId_.Add(other.notFullyIndexedTresorId_);
      added_.Add(other.added_);
      removed_.Add(other.removed_);
      if (other.Completed != false) {
        Completed = other.Completed;
      }
      // SearchError is merged field by field into this message's own Error, which is created empty
      // first if absent.
      if (other.searchError_ != null) {
        if (searchError_ == null) {
          searchError_ = new global::Garrimex.Asyncapi.Messages.Error();
        }
        SearchError.MergeFrom(other.SearchError);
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
          // Field 1 accepts both encodings: tag 10 is the packed block and tag 8 a single unpacked
          // varint. AddEntriesFrom handles either, so input in either form is read.
          case 10:
          case 8: {
            notFullyIndexedTresorId_.AddEntriesFrom(input, _repeated_notFullyIndexedTresorId_codec);
            break;
          }
          case 18: {
            // Each tag 18 or 26 record is parsed into one Match through the codec's parser and
            // appended to the list.
            added_.AddEntriesFrom(input, _repeated_added_codec);
            break;
          }
          case 26: {
            removed_.AddEntriesFrom(input, _repeated_removed_codec);
            break;
          }
          case 32: {
            Completed = input.ReadBool();
            break;
          }
          case 42: {
            if (searchError_ == null) {
              searchError_ = new global::Garrimex.Asyncapi.Messages.Error();
            }
            input.ReadMessage(searchError_);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Built with tag 10, so writes use the packed encoding. The Match codecs below use tags 18 and
    /// 26 and Match.Parser to read each element.
    /// </summary>
    private static readonly pb::FieldCodec<ulong> _repeated_notFullyIndexedTresorId_codec
        = pb::FieldCodec.ForUInt64(10);
    private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.SearchPathMatches.Types.Match> _repeated_added_codec
        = pb::FieldCodec.ForMessage(18, global::Garrimex.Asyncapi.Messages.SearchPathMatches.Types.Match.Parser);
    private static readonly pb::FieldCodec<global::Garrimex.Asyncapi.Messages.SearchPathMatches.Types.Match> _repeated_removed_codec
        = pb::FieldCodec.ForMessage(26, global::Garrimex.Asyncapi.Messages.SearchPathMatches.Types.Match.Parser);

  }

  /// <summary>
  /// Wraps one ulong in field 1. The property is named TresorId_ because C# forbids a member from
  /// sharing its enclosing type's name.
  /// </summary>
  public sealed class TresorId : pb::IMessage<TresorId> {
    private static readonly pb::MessageParser<TresorId> _parser = new pb::MessageParser<TresorId>(() => new TresorId());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TresorId> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[85]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TresorId() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TresorId(TresorId other) : this() {
      // A single value copy is a full clone, since the only field is a ulong.
      tresorId_ = other.tresorId_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public TresorId Clone() {
      return new TresorId(this);
    }

    /// <summary>Field number for the "TresorId" field.</summary>
    public const int TresorId_FieldNumber = 1;
    private ulong tresorId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Zenlavo.AsyncCore.ManagedWrapper.TresorId TresorIdWrapper {
      // Converts the stored ulong to the wrapper type through an explicit cast on each read.
      get { return (global::Zenlavo.AsyncCore.ManagedWrapper.TresorId)TresorId_; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ulong TresorId_ {
      get { return tresorId_; }
      set {
        tresorId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as TresorId);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(TresorId other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (TresorId_ != other.TresorId_) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // A zero id hashes to 1, the same as an empty message, which agrees with Equals because zero
      // is the default.
      if (TresorId_ != 0UL) hash ^= TresorId_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Zero is omitted, so a TresorId of 0 writes no bytes and reads back as 0. A value of 1
      // writes the two bytes 8 and 1, matching CalculateSize's 1 + 1.
      if (TresorId_ != 0UL) {
        output.WriteRawTag(8);
        output.WriteUInt64(TresorId_);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (TresorId_ != 0UL) {
        size += 1 + pb::CodedOutputStream.ComputeUInt64Size(TresorId_);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(TresorId other) {
      if (other == null) {
        return;
      }
      // Only a non-zero id overwrites, so merging an empty TresorId leaves the current value in
      // place.
      if (other.TresorId_ != 0UL) {
        TresorId_ = other.TresorId_;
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
          // Tag 8 is field 1 varint; any other tag is skipped, and the last occurrence of field 1
          // wins.
          case 8: {
            TresorId_ = input.ReadUInt64();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
