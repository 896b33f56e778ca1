/*
 * Design-time subclass that fills the settings view model with fixed sample values: long file
 * name, destination and error text, and an expiry that is set and over the limit, 30 days from
 * now. The base constructor receives null for all eight dependencies.
 */
using System;
using WinGuiV5.Utilities;

namespace WinGuiV5.ViewModel.SignRequest
{
    public class SignRequestCreateSettingsViewModelDesignTime : SignRequestCreateSettingsViewModel
    {
        protected override void Init()
        {
            // Do nothing here. Designtime initialization happens in the constructor.
        }

        public SignRequestCreateSettingsViewModelDesignTime()
            : base(null, null, null, null, null, null, null, null)
        {
            // Each sample string gets a padded token appended thirty times, giving text much
            // longer than real values.
            FileName = "Employee Contract.pdf" + " xxxxxxxxxxxxxxx ".Repeat(30);
            DestinationLabel = "Location: " + "All Files / Contracts / Files " + " xxxxxxxxxxxxxxx ".Repeat(30);
            ExpireRelatedErrorText = "xxxxxxxxxxxxxxx ".Repeat(30);
            IsExpirationDateSet = true;
            ExpireLimitSettingExceeded = true;
            // ExpireDays and ExpireDateString both use 30 days, so the sample count and the date
            // agree.
            ExpireDays = "30";
            ExpireDateString = DateTimeFormatter.ToYearMonthDayWithNumbers(DateTime.Now.AddDays(30));
        }
    }
}
