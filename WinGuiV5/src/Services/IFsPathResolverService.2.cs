/*
 * Declares turning a file-system path into a pair of a tresor id and a path string.
 */
using System;
using Zenlavo.AsyncCore.ManagedWrapper;

namespace WinGuiV5.Services
{
    public interface IFsPathResolverService
    {
        Tuple<TresorId, string> ResolvePath(string fsPath);
    }
}
