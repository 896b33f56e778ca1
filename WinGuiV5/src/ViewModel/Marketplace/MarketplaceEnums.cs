/*
 * Lists label color themes and card content kinds for marketplace cards.
 */
namespace WinGuiV5.ViewModel.Marketplace
{
    public enum LabelColorTheme
    {
        Grey,
        Orange,
        Green,
    }

    public enum CardContentType
    {
        Esign,
        EmailEncryption,
        OutlookAddin,
        Teams,
        Gmail,
    }
}
