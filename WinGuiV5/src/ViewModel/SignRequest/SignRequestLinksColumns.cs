/*
 * Columns for the sign request list; None has value 0 and is the default.
 */
namespace WinGuiV5.ViewModel.SignRequest
{
    public enum SignRequestLinksColumns
    {
        None,
        Name,
        CreateDate,
        ExpiryDate,
        Signer,
        Status,
        Creator,
        Type
    }
}
