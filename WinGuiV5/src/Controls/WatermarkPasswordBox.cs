namespace WinGuiV5.Controls
{
    /// <summary>
    /// Password box with a watermark, as ChangePasswordDialog and ContextEnvironment name it:
    /// the same control as DarkWatermarkPasswordBox (its ContentPasswordBox holds the password).
    /// </summary>
    public class WatermarkPasswordBox : DarkWatermarkPasswordBox
    {
    }
}
