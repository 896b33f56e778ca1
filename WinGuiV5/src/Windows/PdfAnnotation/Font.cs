/*
 * Internal list of annotation fonts, with a single member.
 */
namespace WinGuiV5.Windows.PdfAnnotation
{
    enum Font
    {
        SassyFrass
    }
}
