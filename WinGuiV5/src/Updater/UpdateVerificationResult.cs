namespace WinGuiV5.Updater
{
    /// <summary>
    /// Outcome of checking an update file's embedded signature and its signer's subject
    /// (UpdateHelpers.VerifyUpdate). Everything but NoError rejects the update.
    /// </summary>
    public enum UpdateVerificationResult
    {
        NoError,
        UnknownError,
        UnverifiedEmbeddedSignature,
        InvalidSignatureAlgorithm,
        SubjectContainsInvalidCharacter,
        SubjectHasNoEqual,
        SubjectKeyIsNull,
        AbbreveationIsInvalid,
        AbbreveationUsedMore,
        AbbreveationInRequirementsInvalid
    }
}
