/*
 * Carries the outcome of a new-tresor dialog: chosen folder and name, RMS setting, whether it was
 * accepted, and whether the tresor was created because of RMS initialisation. All values come
 * through the constructor, and only subclasses can change them later, except SelectiveSyncConfig,
 * which has a public setter.
 */
using System.Collections.Generic;

namespace WinGuiV5.ViewModel
{
    public class NewTresorDialogResultOld
    {
        public string ChosenFolderPath { get; protected set; }
        public bool IsRmsEnabled { get; protected set; }
        public string ChosenTresorName { get; protected set; }
        public bool IsDialogAccepted { get; protected set; }
        public bool IsTresorCreatedBecauseOfRmsInit { get; protected set; }
        public IDictionary<string, KeyValuePair<bool, bool>> SelectiveSyncConfig { get; set; }

        public NewTresorDialogResultOld(string chosenFolderPath, bool isRmsEnabled, string chosenTresorName, bool isDialogAccepted, bool isTresorCreatedBecauseOfRmsInit, IDictionary<string, KeyValuePair<bool, bool>> selSyncConf)
        {
            ChosenFolderPath = chosenFolderPath;
            IsRmsEnabled = isRmsEnabled;
            ChosenTresorName = chosenTresorName;
            IsDialogAccepted = isDialogAccepted;
            IsTresorCreatedBecauseOfRmsInit = isTresorCreatedBecauseOfRmsInit;
            SelectiveSyncConfig = selSyncConf;
        }
    }
}
