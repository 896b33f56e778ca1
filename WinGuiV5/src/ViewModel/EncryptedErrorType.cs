/*
 * Error kinds for encrypted link files, each with a key string in its Description attribute; the
 * member and key names can differ, as MonthlyLimit carries a QuotaError key.
 */
using System.ComponentModel;
using WinGui.Utilities.Localization;

namespace WinGuiV5.ViewModel
{
    public enum EncryptedErrorType
    {
        [Description("EncryptedLink_FileError_FileSizeError")]
        FileSize,
        [Description("EncryptedLink_FileError_QuotaError")]
        MonthlyLimit,
        [Description("EncryptedLink_FileError_PolicyConflict")]
        PolicyConflict,
        [Description("EncryptedLink_FileError_UploadFailed")]
        UploadFailed,
        [Description("EncryptedLink_FileError_EarlyCheckError")]
        EarlyCheckError
    }
}
