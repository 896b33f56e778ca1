/*
 * Declares registering a map from page keys to types.
 */
using System;
using System.Collections.Generic;
using WinGuiV5.ViewModel;

namespace WinGuiV5.Services
{
    public interface IPageAssociation
    {
        void AssociatePages(Dictionary<string, Type> pageKeys);
    }
}
