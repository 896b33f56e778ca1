/*
 * Declares registering page keys, each mapped to a System.Type.
 */
using System.Collections.Generic;

namespace WinGuiV5.Services
{
    public interface IPageAssociation
    {
        void AssociatePages(Dictionary<string, System.Type> pageKeys);
    }
}
