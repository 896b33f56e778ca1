/*
 * Annotation field kinds; inside this namespace the name Type resolves to this enum, not
 * System.Type.
 */
namespace WinGuiV5.Windows.PdfAnnotation
{
    public enum Type
    {
        NoType,
        Sign,
        Initials,
        Name,
        Email,
        Date,
        CheckBox
    }
}
