namespace WinGuiV5.Updater
{
    /// <summary>
    /// One requirement of a signer subject (UpdateHelpers.ValidateSubject): the abbreviation
    /// ("o", "cn", "c" …) and the values it may have.
    /// </summary>
    internal class SubjectRequirement<TAbbr, TValues>
    {
        public SubjectRequirement(TAbbr abbr, TValues allowedValues)
        {
            Abbr = abbr;
            AllowedValues = allowedValues;
        }

        public TAbbr Abbr { get; }

        public TValues AllowedValues { get; }
    }
}
