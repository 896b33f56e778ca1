/*
 * Carries the tresor id handed to an activity wall model when it is initialized.
 */
using System.Windows;
using Zenlavo.AsyncApi.Messages;
using Zenlavo.AsyncCore.ManagedWrapper;
using WinGuiV5.UI;
using WinGuiV5.ViewModel.TresorExplorer;

namespace WinGuiV5.Model
{
    class ActivityWallModelInputParameters : IModelInputParameters
    {
        public TresorId TresorId;
    }
}
