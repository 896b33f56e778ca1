/*
 * Loads a native shared library and resolves exported symbols by name, with one implementation per
 * operating system. Windows uses kernel32 LoadLibrary, GetProcAddress and FreeLibrary, Linux uses
 * dlopen, dlsym and dlclose from libdl, and macOS uses the same three calls from libSystem. Each
 * sealed class opens the library in a static Load, hands the resulting handle to the NativeLibrary
 * base constructor, and then reads it back through NativeLibraryPtr when looking up symbols or
 * freeing. The Free overrides convert each platform's result to a bool that is true on success.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

namespace Zenlavo.AsyncCore.ManagedWrapper.Native.System
{
  internal interface INativeLibrary : IDisposable
  {
    bool Disposed { get; }
    INativeMethod<T> GetNativeMethod<T>(string name) where T : Delegate;
  }

  internal interface INativeMethod<out T> : IDisposable where T : Delegate
  {
    T Method { get; }
  }

  [SecurityCritical]
  internal static class Kernel32
  {
    const string KERNEL32 = "kernel32.dll";

    [SecurityCritical]
    [DllImport(KERNEL32, CallingConvention = CallingConvention.StdCall)]
    public static extern IntPtr LoadLibrary(string name);

    [SecurityCritical]
    [DllImport(KERNEL32, CallingConvention = CallingConvention.StdCall)]
    public static extern IntPtr GetProcAddress(IntPtr ptr, string name);

    [SecurityCritical]
    [DllImport(KERNEL32, CallingConvention = CallingConvention.StdCall)]
    public static extern bool FreeLibrary(IntPtr ptr);
  }

  [SecurityCritical]
  internal sealed class WinNativeLibrary : NativeLibrary
  {
    [SecurityCritical]
    public WinNativeLibrary(string name, string path = "") : base(name, Load(Path.Combine(path, name)))
    {
    }

    [SecurityCritical]
    static IntPtr Load(string name)
    {
      // LoadLibrary returns IntPtr.Zero when loading fails, and that value is passed on as-is to
      // the base constructor.
      return Kernel32.LoadLibrary(name);
    }

    [SecurityCritical]
    protected internal override IntPtr GetNativeMethodPtr(string name)
    {
      // GetProcAddress yields IntPtr.Zero when the library has no export with this name.
      return Kernel32.GetProcAddress(NativeLibraryPtr, name);
    }

    [SecurityCritical]
    protected override bool Free()
    {
      return Kernel32.FreeLibrary(NativeLibraryPtr);
    }
  }

  [Flags]
  internal enum LinuxDlOpenFlags
  {
    /// <summary>
    /// These are the glibc values: RTLD_NOW resolves every symbol during dlopen instead of on first
    /// call, and RTLD_GLOBAL makes the library's symbols visible to libraries loaded after it.
    /// </summary>
    RTLD_NOW = 2,
    RTLD_GLOBAL = 256
  }

  [SecurityCritical]
  internal static class LibDl
  {
    /// <summary>
    /// The versioned soname is used because the unversioned libdl.so is typically present only with
    /// development packages.
    /// </summary>
    const string LIBDL = "libdl.so.2";

    [SecurityCritical]
    [DllImport(LIBDL, CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr dlopen(string name, int flags);

    [SecurityCritical]
    [DllImport(LIBDL, CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr dlsym(IntPtr ptr, string name);

    [SecurityCritical]
    [DllImport(LIBDL, CallingConvention = CallingConvention.Cdecl)]
    public static extern int dlclose(IntPtr ptr);
  }

  [SecurityCritical]
  internal sealed class UnixNativeLibrary : NativeLibrary
  {
    [SecurityCritical]
    public UnixNativeLibrary(string name, string path = "") : base(name, Load(Path.Combine(path, name)))
    {
    }

    [SecurityCritical]
    static IntPtr Load(string name)
    {
      // The combined flags are 2 | 256 = 258.
      return LibDl.dlopen(name, (int)(LinuxDlOpenFlags.RTLD_NOW | LinuxDlOpenFlags.RTLD_GLOBAL));
    }

    [SecurityCritical]
    protected internal override IntPtr GetNativeMethodPtr(string name)
    {
      return LibDl.dlsym(NativeLibraryPtr, name);
    }

    [SecurityCritical]
    protected override bool Free()
    {
      // dlclose returns 0 on success, so comparing with zero matches the true-on-success meaning
      // of FreeLibrary.
      return LibDl.dlclose(NativeLibraryPtr) == 0;
    }
  }

  [Flags]
  internal enum OsxDlOpenFlags
  {
    RTLD_NOW = 2,
    /// <summary>
    /// macOS gives RTLD_GLOBAL the value 8 rather than 256, which is why the Linux flags cannot be
    /// reused here.
    /// </summary>
    RTLD_GLOBAL = 8
  }

  [SecurityCritical]
  internal static class LibSystem
  {
    const string LIBSYSTEM = "libSystem.B.dylib";

    [SecurityCritical]
    [DllImport(LIBSYSTEM, CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr dlopen(string name, int flags);

    [SecurityCritical]
    [DllImport(LIBSYSTEM, CallingConvention = CallingConvention.Cdecl)]
    public static extern IntPtr dlsym(IntPtr ptr, string name);

    [SecurityCritical]
    [DllImport(LIBSYSTEM, CallingConvention = CallingConvention.Cdecl)]
    public static extern int dlclose(IntPtr ptr);
  }

  [SecurityCritical]
  internal sealed class OsxNativeLibrary : NativeLibrary
  {
    [SecurityCritical]
    public OsxNativeLibrary(string name, string path = "") : base(name, Load(Path.Combine(path, name)))
    {
    }

    [SecurityCritical]
    static IntPtr Load(string name)
    {
      // The combined flags here are 2 | 8 = 10.
      return LibSystem.dlopen(name, (int)(OsxDlOpenFlags.RTLD_NOW | OsxDlOpenFlags.RTLD_GLOBAL));
    }

    [SecurityCritical]
    protected internal override IntPtr GetNativeMethodPtr(string name)
    {
      return LibSystem.dlsym(NativeLibraryPtr, name);
    }

    [SecurityCritical]
    protected override bool Free()
    {
      return LibSystem.dlclose(NativeLibraryPtr) == 0;
    }
  }
}
