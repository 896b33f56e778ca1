namespace WinGuiV5.Controls
{
  /// <summary>
  /// <see cref="ImageAnimation"/> class providing sync check icon (13px blue).
  /// </summary>
  internal class GlobalSyncStatusCheckingBlueImageAnimation : ImageAnimation
  {
    /// <inheritdoc/>
    protected override int GetImageCount()
    {
      // All three checking animations use 17 frames.
      return 17;
    }
    
    /// <inheritdoc/>
    protected override string GetId()
    {
      return "checking-blue";
    }
    
    /// <inheritdoc/>
    protected override bool HasHdpi()
    {
      return true;
    }
    
    /// <inheritdoc/>
    protected override string GetPath()
    {
      // Same checking animation as the other two. Only the id and the resource path differ.
      return "badge/globalsyncstatus/checking-13px-blue";
    }
  }

  /// <summary>
  /// <see cref="ImageAnimation"/> class providing sync check icon (13px white).
  /// </summary>
  internal class GlobalSyncStatusCheckingWhiteImageAnimation : ImageAnimation
  {
    /// <inheritdoc/>
    protected override int GetImageCount()
    {
      return 17;
    }
    
    /// <inheritdoc/>
    protected override string GetId()
    {
      return "checking-white";
    }
    
    /// <inheritdoc/>
    protected override bool HasHdpi()
    {
      return true;
    }
    
    /// <inheritdoc/>
    protected override string GetPath()
    {
      // Same frames and high-DPI setting as the blue 13px animation, with white images.
      return "badge/globalsyncstatus/checking-13px-white";
    }
  }
  
  /// <summary>
  /// <see cref="ImageAnimation"/> class providing sync check icon (21px blue).
  /// </summary>
  internal class GlobalSyncStatusCheckingBlueBigImageAnimation : ImageAnimation
  {
    /// <inheritdoc/>
    protected override int GetImageCount()
    {
      return 17;
    }
    
    /// <inheritdoc/>
    protected override string GetId()
    {
      return "checking-big";
    }
    
    /// <inheritdoc/>
    protected override bool HasHdpi()
    {
      return true;
    }
    
    /// <inheritdoc/>
    protected override string GetPath()
    {
      // The 21px blue variant. Its id and path must stay distinct from the 13px ones.
      return "badge/globalsyncstatus/checking-21px-blue";
    }
  }
}
