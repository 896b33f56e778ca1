/*
 * Extension helpers for the PDF annotation window: colour shading, placing and sizing WPF elements
 * on a Canvas, relative scrolling, fading windows in and out, mapping the local field Type to the
 * DocumentSigningField message type and to a localized label, and reading a window's position in
 * device-independent units. The class holds no fields, so the helpers share no state and need no
 * call order. CloseWithAnimation is the exception in timing: it returns at once and closes the
 * window later through the dispatcher.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using WinGuiV5.Properties;
using Zenlavo.AsyncApi.Messages;
using Point = System.Windows.Point;
using Color = System.Windows.Media.Color;

namespace WinGuiV5.Windows.PdfAnnotation;

internal static class Extensions
{
    #region ColorExtensions

    /// <summary>
    /// Scales each colour channel by rate and truncates, so R=200 at the default 0.6 gives 120;
    /// FromRgb sets alpha to 255, so any transparency in the input is dropped.
    /// </summary>
    public static Color ToDarker(this Color color, double rate = 0.6d)
    {
        return Color.FromRgb((byte)(color.R * rate), (byte)(color.G * rate), (byte)(color.B * rate));
    }

    /// <summary>
    /// Alpha is 255 * opacity truncated to a byte, so 0.5 gives 127; the RGB channels are copied
    /// unchanged.
    /// </summary>
    public static Color ToOpacity(this Color color, double opacity)
    {
        return Color.FromArgb((byte)(255 * opacity), color.R, color.G, color.B);
    }

    #endregion

    #region FrameworkElementExtensions

    public static Point GetMousePosition(this FrameworkElement frameworkElement)
    {
        return Mouse.GetPosition(frameworkElement);
    }

    public static void UpdatePositionOnCanvas(this FrameworkElement frameworkElement, Point position)
    {
        Canvas.SetLeft(frameworkElement, position.X);
        Canvas.SetTop(frameworkElement, position.Y);
    }

    public static void SetZIndex(this FrameworkElement frameworkElement, int zIndex)
    {
        Panel.SetZIndex(frameworkElement, zIndex);
    }

    /// <summary>
    /// Thickness is a struct, so the margin is copied, changed and assigned back; changing only the
    /// copy would leave the element's margin unchanged.
    /// </summary>
    public static void SetLeftMargin(this FrameworkElement frameworkElement, double margin)
    {
        var thickness = frameworkElement.Margin;
        thickness.Left = margin;
        frameworkElement.Margin = thickness;
    }
    
    public static void SetRightMargin(this FrameworkElement frameworkElement, double margin)
    {
        var thickness = frameworkElement.Margin;
        thickness.Right = margin;
        frameworkElement.Margin = thickness;
    }

    public static void SetTopMargin(this FrameworkElement frameworkElement, double margin)
    {
        var thickness = frameworkElement.Margin;
        thickness.Top = margin;
        frameworkElement.Margin = thickness;
    }

    /// <summary>
    /// Measuring against an infinite size lets the element report its natural DesiredSize without a
    /// layout constraint.
    /// </summary>
    public static void Measure(this FrameworkElement frameworkElement)
    {
        frameworkElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
    }

    public static void SetX(this FrameworkElement frameworkElement, double x)
    {
        Canvas.SetLeft(frameworkElement, x);
    }
    
    public static void SetY(this FrameworkElement frameworkElement, double y)
    {
        Canvas.SetTop(frameworkElement, y);
    }

    #endregion

    #region ScrollViewerExtensions

    /// <summary>
    /// The offset is relative: it is added to the current VerticalOffset, so a negative value
    /// scrolls up.
    /// </summary>
    public static void ScrollWithVerticalOffset(this ScrollViewer scrollViewer, double offset)
    {
        scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset + offset);
    }

    public static void ScrollWithHorizontalOffset(this ScrollViewer scrollViewer, double offset)
    {
        scrollViewer.ScrollToHorizontalOffset(scrollViewer.HorizontalOffset + offset);
    }

    #endregion

    #region ShowWithAnimation

    public static void ShowWithAnimation(this Window window,
        DoubleAnimation animation = null)
    {
        // A caller-supplied animation replaces the default 0-to-1 fade over 250 ms; the animation
        // starts before Show so the window first appears at the starting opacity.
        window.BeginAnimation(UIElement.OpacityProperty, animation ?? new DoubleAnimation
        {
            From = 0,
            To = 1,
            Duration = TimeSpan.FromMilliseconds(250)
        });

        window.Show();
    }

    #endregion

    #region ClosingWithAnimation

    public static void CloseWithAnimation(this Window window,
        DoubleAnimation animation = null)
    {
        window.BeginAnimation(UIElement.OpacityProperty, animation ?? new DoubleAnimation
        {
            From = 1,
            To = 0,
            Duration = TimeSpan.FromMilliseconds(250)
        });

        // The close is scheduled after a fixed 250 ms on a thread-pool task, so the fade can
        // finish first; Close must be marshalled back through the dispatcher because WPF windows
        // may only be touched on the UI thread.
        Task.Run(async () =>
        {
            await Task.Delay(250);
            Application.Current.Dispatcher.Invoke(window.Close);
        });
    }

    #endregion

    /// <summary>
    /// NoType and any value not listed throw, so only real field types can be sent as a
    /// DocumentSigningField type.
    /// </summary>
    public static DocumentSigningField.Types.Type ToDocumentSigningFieldType(this Type type)
    {
        switch (type)
        {
            case Type.NoType: throw new Exception();
            case Type.Sign: return DocumentSigningField.Types.Type.Sign;
            case Type.Name: return DocumentSigningField.Types.Type.Name;
            case Type.Email: return DocumentSigningField.Types.Type.Email;
            case Type.Date: return DocumentSigningField.Types.Type.Date;
            case Type.CheckBox: return DocumentSigningField.Types.Type.Checkbox;
            case Type.Initials: return DocumentSigningField.Types.Type.Initials;
            default: throw new Exception();
        }
    }

    /// <summary>
    /// Unlike the conversion above, NoType and unknown values produce an empty label rather than an
    /// exception.
    /// </summary>
    public static string GetName(this Type type)
    {
        switch (type)
        {
            case Type.NoType: return "";
            case Type.Sign: return Resources.CreateSignRequest_Type_Signature;
            case Type.Name: return Resources.CreateSignRequest_Type_Name;
            case Type.Email: return Resources.CreateSignRequest_Type_Email;
            case Type.Date: return Resources.CreateSignRequest_Type_Date;
            case Type.CheckBox: return Resources.CreateSignRequest_Type_Checkbox;
            case Type.Initials: return Resources.CreateSignRequest_Type_Initials;
            default: return "";
        }
    }

    /// <summary>
    /// Left edge of the window in device-independent units; a maximized window reports its real
    /// screen position rather than its restored Left.
    /// </summary>
    public static double GetWindowLeft(this Window window) => window.WindowState == WindowState.Maximized ? window.GetScreenOrigin().X : window.Left;

    public static double GetWindowTop(this Window window) => window.WindowState == WindowState.Maximized ? window.GetScreenOrigin().Y : window.Top;

    private static Point GetScreenOrigin(this Window window)
    {
        // PointToScreen gives device pixels; TransformFromDevice converts them to
        // device-independent units, so at 150% scaling a pixel position of 300 becomes 200.
        var origin = window.PointToScreen(new Point(0, 0));
        var source = PresentationSource.FromVisual(window);
        // Without a composition target the raw device-pixel point is returned unconverted.
        return source?.CompositionTarget != null ? source.CompositionTarget.TransformFromDevice.Transform(origin) : origin;
    }
}
