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
}
