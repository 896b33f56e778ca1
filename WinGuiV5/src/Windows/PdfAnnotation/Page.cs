using PdfSharp.Pdf;

namespace WinGuiV5.Windows.PdfAnnotation;

/// <summary>
/// One page of the PDF being annotated (SignRequestAnnotationViewModel.Pages); DialogOverlayWebView
/// renders each page on its own, and the original size is in PDF points.
/// </summary>
public class Page
{
    public Page(PdfPage pdfPage, int index)
    {
        PdfPage = pdfPage;
        Index = index;
    }

    public PdfPage PdfPage { get; }

    public int Index { get; }

    public double ZoomFactor { get; set; }

    public double HeightOriginal => PdfPage.Height.Point;

    public double WidthOriginal => PdfPage.Width.Point;

    /// <summary>
    /// The page's web view size at ZoomFactor, with the gap below it that GetPageFromY counts (a
    /// web view has no size of its own).
    /// </summary>
    public double Width => WidthOriginal * ZoomFactor;

    public double Height => HeightOriginal * ZoomFactor;

    public System.Windows.Thickness Margin => new(0, 0, 0, SignRequestPdfAnnotationWindow.PdfGapBetweenPages * ZoomFactor);
}
