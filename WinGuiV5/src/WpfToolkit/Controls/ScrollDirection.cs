namespace WpfToolkit.Controls
{
  /// <summary>
  /// Specifies the scrolling direction.
  /// </summary>
  public enum ScrollDirection
  {
    /// <summary>
    /// Vertical is value 0, so it is the default.
    /// </summary>
    Vertical,
    Horizontal
  }
}
