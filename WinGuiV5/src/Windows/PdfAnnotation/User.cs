using System.Windows.Media;

namespace WinGuiV5.Windows.PdfAnnotation;

/// <summary>
/// A signer of the sign request being annotated: the e-mail the fields are assigned to and the
/// colour its fields are drawn in, picked by the signer's position in the list.
/// </summary>
public class User
{
    private static readonly Color[] SignerColors =
    {
        Colors.SteelBlue, Colors.DarkOrange, Colors.SeaGreen, Colors.MediumPurple,
        Colors.IndianRed, Colors.Teal, Colors.Goldenrod, Colors.SlateGray
    };

    public User(string email, int index)
    {
        Email = email;
        Index = index;
        Color = SignerColors[System.Math.Abs(index) % SignerColors.Length];
    }

    public string Email { get; }

    public int Index { get; }

    public Color Color { get; }

    public override string ToString() => Email;
}
