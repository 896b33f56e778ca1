/*
 * Sign request error codes; serializers that honour EnumMemberAttribute write the snake_case
 * strings instead of the member names.
 */
using System.Runtime.Serialization;

namespace WinGuiV5.ViewModel.SignRequest
{
    public enum Error
    {
        [EnumMember(Value = "pdf_is_invalid")]
        PDFisInvalid,

        [EnumMember(Value = "pdf_is_encrypted")]
        PDFisEncrypted,

        [EnumMember(Value = "pdf_is_signed")]
        PDFisSigned,

        /// <summary>
        /// NoError has value 3, so default(Error) is PDFisInvalid, not NoError.
        /// </summary>
        [EnumMember(Value = "no_error")]
        NoError,

        [EnumMember(Value = "signature_quota_reached")]
        SignatureQuotaReached,

        [EnumMember(Value = "file_size_limit_reached")]
        FileSizeLimitReached,

        [EnumMember(Value = "unknown_error")]
        UnknownError,
    }
}
