/*
 * FileSize is zero, so an unassigned EncryptedErrorType reads as FileSize.
 */
namespace WinGuiV5.ViewModel
{
    public enum EncryptedErrorType
    {
        FileSize,
        MonthlyLimit,
        PolicyConflict,
        UploadFailed,
        EarlyCheckError
    }
}
