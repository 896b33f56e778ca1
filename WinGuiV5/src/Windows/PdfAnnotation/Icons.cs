/*
 * Internal icons for PDF annotation: remove and close.
 */
namespace WinGuiV5.Windows.PdfAnnotation
{
    enum Icons
    {
        Remove,
        Close
    }
}
