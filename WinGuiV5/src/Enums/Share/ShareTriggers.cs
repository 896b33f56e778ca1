namespace WinGuiV5.Enums.Share
{
    /// <summary>
    /// Triggers of the share dialog's state machine (ShareViewModel); each leads to the ShareStates member of the same name.
    /// </summary>
    public enum ShareTriggers
    {
        ShareFolderTrigger,
        InviteUsersTrigger,
        ShareInvitationLinkTrigger,
        ShowSubfolderMembersTrigger,
        FakeDoorTrigger,
        LiveLinkPrepareTrigger,
        LiveLinkSettingsTrigger,
        LiveLinkCreatedTrigger,
        ErrorTrigger,
        CancelTrigger
    }
}
