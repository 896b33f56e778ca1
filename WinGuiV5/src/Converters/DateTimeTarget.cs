namespace WinGuiV5
{
    /// <summary>
    /// How IntelligentDateTimeToStringConverter formats a date.
    /// </summary>
    public enum DateTimeTarget
    {
        CloudBrowser,
        FileVersion,
        EncryptedLinkPast,
        EncryptedLinkFuture,
        PastInterval,
        CreditCardExpiration,
        Date,
        TimeOrDate,
        Past,
        Relative
    }
}
