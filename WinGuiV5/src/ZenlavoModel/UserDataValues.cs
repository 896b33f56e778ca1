namespace WinGuiV5.ZenlavoModel
{
    /// <summary>
    /// The per-user values kept in the profile (UserData) and as core user variables (CoreService);
    /// each is stored under its name.
    /// </summary>
    public enum UserDataValues
    {
        AccountPortalCountdownShown,
        CoachmarksTutorialShownNew,
        CopyWarningOkayed,
        CreditCardDissmissDate,
        DefaultSaveLoadLastPath,
        DidRecieveNaviagtionAbTest,
        DidRegisterOnCurrentDevice,
        DriveUpgradeDismissCount,
        DriveUpgradeDismissDateTime,
        DrmTurnedOffByUser,
        HasCreatedFileRequest,
        IsCbfsEnableRootTresorInlining,
        IsGamificationHidden,
        IsLinkAutoDeletionWarningDismissed,
        IsOrWasGamificationActive,
        LastTresorBasePath,
        MoveWarningOkayed,
        RenameWarningOkayed,
        UnapuseNotify
    }
}
