namespace Communication
{
    /// <summary>
    /// Imported with using static by the GUI's upload view model; no member of it is read there.
    /// </summary>
    public static class LogLine
    {
    }
}
