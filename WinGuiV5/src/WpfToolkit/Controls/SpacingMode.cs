namespace WpfToolkit.Controls
{
  /// <summary>
  /// Specifies the spacing mode of the <see cref="VirtualizingItemsControl"/>.
  /// </summary>
  public enum SpacingMode
  {
    /// <summary>
    /// None is value 0 and the default when unset.
    /// </summary>
    None,
    Uniform,
    BetweenItemsOnly,
    StartAndEndOnly
  }
}
