/*
 * Declares resolving a file system path into a pair of tresor id and relative path.
 */
using System;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Services
{
    public interface IFsPathResolverService
    {
        Tuple<TresorId, string> ResolvePath(string fsPath, bool ignoreFileExistenceCheck = false);
    }
}
