/*
 * Carries the outcome of a new-tresor dialog: chosen folder path, tresor name, whether the dialog
 * was accepted, two RMS-related flags, and a selective-sync map from strings to pairs of booleans.
 * The constructor sets every value. All setters are protected except SelectiveSyncConfig, which
 * any caller can replace.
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
