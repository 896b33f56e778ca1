/*
 * Serializes a protobuf message into unmanaged memory so that native functions can receive it by
 * value as a pointer and a length. The constructor writes the message through a CodedOutputStream
 * into a MemoryStream, copies the bytes into a block from AllocHGlobal and records the byte count.
 * Dispose frees that block. Because this is a struct, every copy shares the same pointer, so only
 * one copy should be disposed.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Google.Protobuf;

namespace Zenlavo.AsyncCore.ManagedWrapper.Native
{
    internal struct NativeBuffer : IDisposable
    {
        public IntPtr Buffer;
        public uint Length;

        public NativeBuffer(IMessage message)
        {
            using (var stream = new MemoryStream())
            {
                using (var codedOutStream = new CodedOutputStream(stream))
                {
                    message.WriteTo(codedOutStream);
                    // Flush moves the coded stream's buffered bytes into the MemoryStream. Without
                    // it, ToArray could miss the end of the message.
                    codedOutStream.Flush();

                    byte[] bytes = stream.ToArray();

                    // It might be good to have a ByteArrayToIntPtr() function but we need the Length as well.
                    IntPtr bufferPointer = Marshal.AllocHGlobal(bytes.Length);

                    Marshal.Copy(bytes, 0, bufferPointer, bytes.Length);
                    Buffer = bufferPointer;
                    Length = (uint) bytes.Length;
                }
            }
        }

        public void Dispose()
        {
            Marshal.FreeHGlobal(Buffer);
            // After zeroing, a second Dispose on this same copy passes IntPtr.Zero, and
            // FreeHGlobal ignores that value.
            Buffer = IntPtr.Zero;
            Length = 0;
        }
    }
}
