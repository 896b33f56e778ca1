using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using WinGuiV5.Utilities.AsyncApiExtensions;
using static WinGuiV5.Utilities.AsyncApiExtensions.GamificationExtensions;
using Step = Zenlavo.AsyncApi.Messages.UserspaceState.Types.GamificationCampaign.Types.Step;

namespace WinGuiV5.ViewModel
{
    /// <summary>
    /// The getting-started checklist of the navigation bar: one GameItemViewModel per non-virtual
    /// campaign step, in item-number order.
    /// </summary>
    public class MasteringZenlavoGameViewModel : ViewModelBase
    {
        public ObservableCollection<GameItemViewModel> GameItems { get; } = new ObservableCollection<GameItemViewModel>();

        public ICommand RefreshCommand { get; set; }
        public ICommand ShowNewTresorCommand { get; set; }
        public ICommand ExecuteNewTresorCommand { get; set; }
        public ICommand UploadFileCommand { get; set; }
        public ICommand ShowFileLinkSendCommand { get; set; }
        public ICommand ShowTresorShareCommand { get; set; }
        public ICommand ShowVisitMyAccountCommand { get; set; }
        public ICommand ExecuteVisitMyAccountCommand { get; set; }
        public ICommand ZenlavoMobileCommand { get; set; }
        public ICommand ZenlavoWebCommand { get; set; }
        public ICommand ShowAdminCenterCommand { get; set; }
        public ICommand ExecuteAdminCenterCommand { get; set; }
        public ICommand ShowUserAssignCommand { get; set; }
        public ICommand HideTooltipCommand { get; set; }

        /// <summary>
        /// Finished and total step counts, e.g. "3/10".
        /// </summary>
        public static string GetSuccessString(int finishedCount, int totalCount)
        {
            return $"{finishedCount}/{totalCount}";
        }

        /// <summary>
        /// Row index of the step in the checklist; -1 when it is not listed.
        /// </summary>
        public int IndexOfStep(GamificationEvent gamificationEvent)
        {
            var item = this.GameItems.FirstOrDefault(x => x.Event == gamificationEvent);
            return item == null ? -1 : this.GameItems.IndexOf(item);
        }

        internal void Initialize(Step[] steps)
        {
            this.GameItems.Clear();
            foreach (var step in steps.Where(x => !x.IsVirtualGamificationEvent()).OrderBy(x => x.ConvertEventToItemNo()))
            {
                this.GameItems.Add(new GameItemViewModel
                {
                    Event = step.ConvertToGamificationEvent(),
                    ItemNumber = step.ConvertEventToItemNo(),
                    Name = step.ConvertEventToNameString(),
                    Description = step.ConvertEventToDescriptionString(),
                    IsDone = step.Done,
                    IsSelfClickable = step.IsSelfClickable()
                });
            }
        }
    }
}
