/*
 * Lists selectable languages; Missing comes first, so it is the default value zero.
 */
namespace WinGuiV5.Utilities
{
    public enum SelectableLanguage
    {
        Missing,
        English,
        German,
        Hungarian,
        Spanish,
        French
    }
}
