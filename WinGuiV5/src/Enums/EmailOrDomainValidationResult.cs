namespace WinGuiV5.Enums
{
    /// <summary>
    /// Result of checking an e-mail address or @domain before it is added to a link allow list or invited to a tresor.
    /// </summary>
    public enum EmailOrDomainValidationResult
    {
        Valid,
        InvalidFormat,
        NotAllowedByPolicy,
        CannotInvite
    }
}
