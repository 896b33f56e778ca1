/*
 * Three states of tresor creation; SilentCreating is first, value 0, so an unset field of this
 * type reads as SilentCreating.
 */
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.ServiceLocation;
using Zenlavo.AsyncApi.Messages;
using WinGuiV5.Commands;
using WinGuiV5.Model;
using MessageBox = WinGuiV5.View.MessageBox;
using Path = WorkingWithFiles.Path;

using WinGui.Utilities.Localization;

using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel
{
    public enum CreateTresorViewModelState
    {
        SilentCreating,
        Creating,
        Error
    }

}
