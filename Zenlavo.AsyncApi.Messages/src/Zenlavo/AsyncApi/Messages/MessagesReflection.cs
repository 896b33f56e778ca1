/*
 * Exposes a protobuf file descriptor through a static read-only property that returns a private
 * static field.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Zenlavo.AsyncApi.Messages {

  /// <summary>Holder for reflection information generated from AsyncApi/messages.proto</summary>
  public static partial class MessagesReflection {

    #region Descriptor
    /// <summary>File descriptor for AsyncApi/messages.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the stored field as it is, with no lookup or construction in the getter.
      get { return descriptor; }
    }
    /// <summary>
    /// Static, so every caller of Descriptor shares this one value.
    /// </summary>
    private static pbr::FileDescriptor descriptor;
    #endregion
  }
}

#endregion Designer generated code
