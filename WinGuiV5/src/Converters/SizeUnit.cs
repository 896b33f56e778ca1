namespace WinGuiV5.Converters
{
    /// <summary>
    /// Size units in 1024 steps; the value is the number of steps from bytes (FileSizeConverter.GetAsString).
    /// </summary>
    public enum SizeUnit
    {
        B,
        KiB,
        MiB,
        GiB,
        TiB,
        PiB,
        EiB
    }
}
