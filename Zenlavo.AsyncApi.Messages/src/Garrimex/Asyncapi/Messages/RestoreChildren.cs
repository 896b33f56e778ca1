/*
 * Holds a directory path, a list of Child strings and two collision-handling enum values typed
 * from Move.Types, as protobuf fields 1 to 4. Zero is the default for both enums and an empty
 * string is the default for DirPath; default values are never written, never hashed and never
 * carried over by a merge, so a reader cannot tell an explicit default from a missing field. Child
 * entries go out one tag each and are appended on read and on merge. CalculateSize mirrors WriteTo
 * field for field, because an enclosing message uses its result as a length prefix.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  public sealed class RestoreChildren : pb::IMessage<RestoreChildren> {
    private static readonly pb::MessageParser<RestoreChildren> _parser = new pb::MessageParser<RestoreChildren>(() => new RestoreChildren());
    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pb::MessageParser<RestoreChildren> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Garrimex.Asyncapi.Messages.MessagesReflection.Descriptor.MessageTypes[184]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public RestoreChildren() {
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public RestoreChildren(RestoreChildren other) : this() {
      // The path string and both enum values copy as plain values, and the list is cloned, so
      // edits to one instance's Child do not reach the other.
      dirPath_ = other.dirPath_;
      child_ = other.child_.Clone();
      fileCollisionHandling_ = other.fileCollisionHandling_;
      directoryCollisionHandling_ = other.directoryCollisionHandling_;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public RestoreChildren Clone() {
      return new RestoreChildren(this);
    }

    /// <summary>Field number for the "dirPath" field.</summary>
    public const int DirPathFieldNumber = 1;
    /// <summary>
    /// Never null: it starts empty and the setter throws on null via CheckNotNull.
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
    /// Tag 18 is 2 &lt;&lt; 3 | 2, so each string is written as its own length-delimited entry and
    /// read back by the same codec.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_child_codec
        = pb::FieldCodec.ForString(18);
    /// <summary>
    /// The list can be edited through Child but not replaced, because the field is readonly.
    /// </summary>
    private readonly pbc::RepeatedField<string> child_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCode]
    public pbc::RepeatedField<string> Child {
      get { return child_; }
    }

    /// <summary>Field number for the "fileCollisionHandling" field.</summary>
    public const int FileCollisionHandlingFieldNumber = 3;
    /// <summary>
    /// A zero value is the default and counts as unset for writing, hashing and merging.
    /// </summary>
    private global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling fileCollisionHandling_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling FileCollisionHandling {
      get { return fileCollisionHandling_; }
      set {
        fileCollisionHandling_ = value;
      }
    }

    /// <summary>Field number for the "directoryCollisionHandling" field.</summary>
    public const int DirectoryCollisionHandlingFieldNumber = 4;
    private global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling directoryCollisionHandling_;
    [global::System.Diagnostics.DebuggerNonUserCode]
    public global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling DirectoryCollisionHandling {
      get { return directoryCollisionHandling_; }
      set {
        directoryCollisionHandling_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as RestoreChildren);
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public bool Equals(RestoreChildren other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (DirPath != other.DirPath) return false;
      // Compared element by element in order, so reordered Child entries make two instances
      // unequal.
      if(!child_.Equals(other.child_)) return false;
      if (FileCollisionHandling != other.FileCollisionHandling) return false;
      if (DirectoryCollisionHandling != other.DirectoryCollisionHandling) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public override int GetHashCode() {
      int hash = 1;
      if (DirPath.Length != 0) hash ^= DirPath.GetHashCode();
      hash ^= child_.GetHashCode();
      // Zero enum values add nothing to the hash, so an instance with default values hashes the
      // same as one where the fields were never set.
      if (FileCollisionHandling != 0) hash ^= FileCollisionHandling.GetHashCode();
      if (DirectoryCollisionHandling != 0) hash ^= DirectoryCollisionHandling.GetHashCode();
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
      if (FileCollisionHandling != 0) {
        // 24 is 3 << 3 | 0, wire type 0 for a varint; the enum goes out as its int value.
        output.WriteRawTag(24);
        output.WriteEnum((int) FileCollisionHandling);
      }
      if (DirectoryCollisionHandling != 0) {
        // 32 is 4 << 3 | 0 for field 4, again a varint.
        output.WriteRawTag(32);
        output.WriteEnum((int) DirectoryCollisionHandling);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (DirPath.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(DirPath);
      }
      size += child_.CalculateSize(_repeated_child_codec);
      if (FileCollisionHandling != 0) {
        // ComputeEnumSize gives the varint length of the int value, so a value of 1 costs 1 tag
        // byte + 1 = 2 bytes, and values from 128 up need a second varint byte.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) FileCollisionHandling);
      }
      if (DirectoryCollisionHandling != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) DirectoryCollisionHandling);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCode]
    public void MergeFrom(RestoreChildren other) {
      if (other == null) {
        return;
      }
      if (other.DirPath.Length != 0) {
        DirPath = other.DirPath;
      }
      // Entries from other are appended after the local ones, so merging twice duplicates them.
      child_.Add(other.child_);
      // A zero enum in other counts as unset, so merging can never reset a nonzero local value
      // back to zero.
      if (other.FileCollisionHandling != 0) {
        FileCollisionHandling = other.FileCollisionHandling;
      }
      if (other.DirectoryCollisionHandling != 0) {
        DirectoryCollisionHandling = other.DirectoryCollisionHandling;
      }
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
            // Uses the null-checking setter; if field 1 repeats, the last value read wins.
            DirPath = input.ReadString();
            break;
          }
          case 18: {
            child_.AddEntriesFrom(input, _repeated_child_codec);
            break;
          }
          case 24: {
            // The int read from the wire is cast directly, so a number with no named member in the
            // enum is kept as that number instead of being rejected.
            fileCollisionHandling_ = (global::Garrimex.Asyncapi.Messages.Move.Types.FileCollisionHandling) input.ReadEnum();
            break;
          }
          case 32: {
            // Same handling as field 3; the last occurrence in the input wins.
            directoryCollisionHandling_ = (global::Garrimex.Asyncapi.Messages.Move.Types.DirectoryCollisionHandling) input.ReadEnum();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
