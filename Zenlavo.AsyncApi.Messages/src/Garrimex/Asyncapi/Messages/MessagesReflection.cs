/*
 * Holds one static Protocol Buffers file descriptor and exposes it through a read-only property.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Garrimex.Asyncapi.Messages {

  #region Messages reflection
  public static partial class MessagesReflection {
    #region Descriptor
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Returns the field as is, with no null check or lazy construction, so callers see whatever
    /// the field currently holds.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    #endregion
  }
  #endregion

}

#endregion Designer generated code
