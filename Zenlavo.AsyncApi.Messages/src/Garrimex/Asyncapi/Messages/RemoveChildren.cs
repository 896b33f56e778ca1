/*
 * Holds a directory path string and a list of Child strings as protobuf fields 1 and 2. An empty
 * DirPath counts as unset: it is not written, sized or hashed, and merging an empty one leaves the
 * local path alone. Child entries are written one tag each through a shared codec, and reading
 * appends them in input order. Merging appends, so Child only grows unless a caller edits the list
 * directly.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  public sealed class RemoveChildren : pb::IMessage<RemoveChildren> {
    private static readonly pb::MessageParser<RemoveChildren> _parser = new pb::MessageParser<RemoveChildren>(() => new RemoveChildren());
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<RemoveChildren> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[182]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public RemoveChildren() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public RemoveChildren(RemoveChildren other) : this() {
      // The string is shared as-is because strings are immutable, while the list is cloned so the
      // two instances can change their Child entries independently.
      dirPath_ = other.dirPath_;
      child_ = other.child_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public RemoveChildren Clone() {
      return new RemoveChildren(this);
    }

    /// <summary>Field number for the "dirPath" field.</summary>
    public const int DirPathFieldNumber = 1;
    /// <summary>
    /// Starts empty and the setter rejects null through CheckNotNull, so the Length checks below
    /// never meet a null DirPath.
    /// </summary>
    private string dirPath_ = "";
    [global::System.Diagnostics.DebuggerNonUserCode]
    public string DirPath {
      get { return dirPath_; }
      set {
        dirPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "child" field.</summary>
    public const int ChildFieldNumber = 2;
    /// <summary>
    /// Each element is written as its own tag 18 (2 &lt;&lt; 3 | 2, length-delimited) plus a
    /// length-prefixed string, and the same codec reads them back.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_child_codec
        = pb::FieldCodec.ForString(18);
    /// <summary>
    /// Readonly, so callers change the contents through Child but can never swap the list itself.
    /// </summary>
    private readonly pbc::RepeatedField<string> child_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<string> Child {
      get { return child_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as RemoveChildren);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(RemoveChildren other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (DirPath != other.DirPath) return false;
      // RepeatedField equality compares count and elements in order, so the same strings in a
      // different order are unequal.
      if(!child_.Equals(other.child_)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      // An empty path adds nothing, in step with empty being treated as unset.
      if (DirPath.Length != 0) hash ^= DirPath.GetHashCode();
      hash ^= child_.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void WriteTo(pb::CodedOutputStream output) {
      if (DirPath.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(DirPath);
      }
      child_.WriteTo(output, _repeated_child_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (DirPath.Length != 0) {
        // Example: DirPath "ab" costs 1 tag byte + 1 length byte + 2 = 4 bytes; an empty path
        // costs 0.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DirPath);
      }
      size += child_.CalculateSize(_repeated_child_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(RemoveChildren other) {
      if (other == null) {
        return;
      }
      // A nonempty path in other replaces the local one. Child entries are appended, never
      // replaced, so merging the same message twice duplicates them.
      if (other.DirPath.Length != 0) {
        DirPath = other.DirPath;
      }
      child_.Add(other.child_);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Goes through the null-checking setter; if field 1 repeats, the last value read wins.
            DirPath = input.ReadString();
            break;
          }
          case 18: {
            // Each tag 18 adds one string to the end of the list, keeping the input order.
            child_.AddEntriesFrom(input, _repeated_child_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
