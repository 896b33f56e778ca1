/*
 * Holds the inputs for a confirm-and-progress operation: the tresor, a relative source directory
 * (empty by default), the selected items, the operation type, a DRM removal flag and a list of
 * link ids that starts empty, added to the CurrentUserInputParameters base.
 */
using System.Collections.Generic;
using System.Windows;
using Zenlavo.AsyncCore.ManagedWrapper;
using Garrimex.Asyncapi.Services;
using Garrimex.Asyncapi.Messages;
using Garrimex.Asyncapi.Messages.Move.Types;
using System.Windows.Threading;
using System.Windows.Controls;
using WinGuiV5.CommService;
using WinGuiV5.ViewModel;
using WinGuiV5.Utilities;
using WinGuiV5.Properties;
using WinGuiV5.View;
using WinGuiV5.View.NotificationPopup;

namespace WinGuiV5.Model
{
    class ConfirmAndProgressModelInputParameters : CurrentUserInputParameters
    {
        public string SourceDirRelPath { get; set; } = "";

        public TresorId TresorId { get; set; }

        public List<FsEntryViewModel> Items { get; set; }

        public ConfirmAndProgressOperationType OperationType { get; set; }

        public bool RemoveDrm { get; set; }

        public List<Id> LinkIds { get; set; } = new List<Id>();
    }
}
