/*
 * Lists the seven cloud browser columns, valued 0 for Name through 6 for Path in declaration
 * order. Inserting or reordering members changes the value of every member after it.
 */
using System.Windows;
using System.Windows.Controls;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.Model;
using WinGuiV5.ZenlavoModel;
using WinGuiV5.Utilities;

using StateLiveLink = Zenlavo.AsyncApi.Messages.LiveLinkState;

namespace WinGuiV5.ViewModel.CloudItemViewModels
{
    public enum CloudBrowserColumns
    {
        Name,
        Sharing,
        ModificationDate,
        Size,
        Lock,
        Datacenter,
        Path
    }
}
