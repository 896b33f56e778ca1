using WinGuiV5.Utilities;
using System;
using SmartFormat;
using WinGuiV5.Metrics;

namespace WinGuiV5.ViewModel.Controls
{
    /// <summary>
    /// Holds a share-link expiry as a count of days from now, with a toggle for "no expiry", bounds
    /// for the input and an optional metric that mirrors the current choice.
    /// </summary>
    public class ExpirationViewModel : ViewModelBase
    {
        #region Properties

        /// <summary>
        /// Starts at 30 until Initialize overwrites it. Initialize writes this field directly, so
        /// no change notification is raised for it.
        /// </summary>
        private int days = 30;
        private bool isInputEnabled;
        private bool isLimitExceeded;
        private bool isToggleEnabled;
        private int maximum;
        private int minimum;
        private IMetricProperty metricProperty;
        private bool isExpirationDateSet;

        /// <summary>
        /// Empty when no expiry is set, so ExpirationText is then formatted with an empty date.
        /// </summary>
        public string DateAsString => Expiration.HasValue
            ? DateTimeFormatter.ToYearMonthDayWithNumbers(Expiration.Value)
            : string.Empty;

        /// <summary>
        /// Gets or sets the days input.
        /// </summary>
        public string Days
        {
            get => days.ToString();
            set
            {
                // Text that does not parse as an integer, including empty input, counts as one
                // day.
                if (!int.TryParse(value, out int newValue))
                {
                    newValue = 1;
                }

                // This only clears the flag; a value at or above Maximum leaves the flag as it
                // was.
                if (newValue < Maximum)
                {
                    IsLimitExceeded = false;
                }

                // Zero is excluded from the minimum check.
                if (newValue != 0 && newValue < Minimum)
                {
                    newValue = Minimum;
                    NotifyPropertyChanged(nameof(Expiration));
                    NotifyPropertyChanged(nameof(DateAsString));
                    NotifyPropertyChanged(nameof(ExpirationText));
                    NotifyPropertyChanged(nameof(Days));
                }

                days = newValue;
                NotifyPropertyChanged(nameof(Expiration));
                NotifyPropertyChanged(nameof(DateAsString));
                NotifyPropertyChanged(nameof(ExpirationText));
                NotifyPropertyChanged(nameof(Days));

                // Every accepted input is reported to the metric, if one was given.
                metricProperty?.SetValue(GetExpirationMetricValue());
            }
        }

        /// <summary>
        /// Gets the expiration date, null if no expiration date was set.
        /// </summary>
        public DateTime? Expiration =>
            IsExpirationDateSet
                ? (DateTime?)DateTime.Now.AddDays(days)
                : null;

        /// <summary>
        /// Gets the expiration date as string, formatted to the 'LL_ExpiresDays' resource.
        /// </summary>
        public string ExpirationText => Smart.Format(Properties.Resources.LL_ExpiresDays, DateAsString);

        /// <summary>
        /// true if input control is enabled, otherwise false. (Calendar input is disabled)
        /// </summary>
        public bool IsDaysInputEnabled
        {
            get => isInputEnabled;
            private set
            {
                if (isInputEnabled == value)
                {
                    return;
                }

                isInputEnabled = value;
                NotifyPropertyChanged(nameof(IsDaysInputEnabled));
            }
        }

        public bool IsExpirationDateSet
        {
            get => isExpirationDateSet;
            set
            {
                // Equal values return early, so neither the notifications nor the metric update
                // repeat.
                if (isExpirationDateSet == value) return;
                isExpirationDateSet = value;
                NotifyPropertyChanged(nameof(Expiration));
                NotifyPropertyChanged(nameof(DateAsString));
                NotifyPropertyChanged(nameof(ExpirationText));
                NotifyPropertyChanged(nameof(IsExpirationDateSet));

                // The metric receives "unlimited" or the day count, matching the new toggle state.
                metricProperty?.SetValue(GetExpirationMetricValue());
            }
        }

        /// <summary>
        /// true if inserted date is out of limit, otherwise false.
        /// </summary>
        public bool IsLimitExceeded
        {
            get => isLimitExceeded;
            set
            {
                if (isLimitExceeded == value)
                {
                    return;
                }

                isLimitExceeded = value;
                NotifyPropertyChanged(nameof(IsLimitExceeded));
            }
        }

        /// <summary>
        /// true if input toggle control is enabled, otherwise false. (If true you can switch between different input controls)
        /// </summary>
        public bool IsToggleEnabled
        {
            get => isToggleEnabled;
            private set
            {
                if (isToggleEnabled == value)
                {
                    return;
                }

                isToggleEnabled = value;
                NotifyPropertyChanged(nameof(IsToggleEnabled));
            }
        }

        /// <summary>
        /// Gets the limit exceeded text by the maximum days.
        /// </summary>
        public string LimitExceededText => Smart.Format(Properties.Resources.LL_ExpireDaysReaced_Business, Maximum);

        /// <summary>
        /// Gets the maximum amount of days.
        /// </summary>
        public int Maximum
        {
            get => maximum;
            private set
            {
                if (maximum == value)
                {
                    return;
                }

                maximum = value;
                NotifyPropertyChanged(nameof(LimitExceededText));
                NotifyPropertyChanged(nameof(Maximum));
            }
        }

        /// <summary>
        /// Gets the minimum amount of days.
        /// </summary>
        public int Minimum
        {
            get => minimum;
            private set
            {
                if (minimum == value)
                {
                    return;
                }

                minimum = value;
                NotifyPropertyChanged(nameof(Minimum));
            }
        }

        #endregion

        /// <summary>
        /// Initialize the expiration view model
        /// </summary>
        /// <param name="defaultToggleState">Default toggle state</param>
        /// <param name="defaultValue">Default value</param>
        /// <param name="minimumValue">Minimum value</param>
        /// <param name="maximumValue">Maximum value</param>
        /// <param name="isToggleEnabled">Toggle enabled or disabled</param>
        /// <param name="isInputEnabled">Input enabled or disabled</param>
        public void Initialize(bool defaultToggleState, int defaultValue, int minimumValue, int maximumValue,
            bool isToggleEnabled, bool isInputEnabled, IMetricProperty metric = null)
        {
            // Runs before days and metricProperty are assigned, so any metric update it triggers
            // uses the day count and metric from an earlier Initialize call.
            IsExpirationDateSet = defaultToggleState;
            // Written to the field, bypassing the Days setter: no parsing, no minimum check and no
            // notifications for Days or Expiration.
            days = defaultValue;
            Minimum = minimumValue;
            Maximum = maximumValue;
            IsToggleEnabled = isToggleEnabled;
            IsDaysInputEnabled = isInputEnabled;
            // Assigned last, so a newly given metric receives no value until Days or
            // IsExpirationDateSet changes.
            metricProperty = metric;
        }

        /// <summary>
        /// Returns "unlimited" when no expiry is set, otherwise the day count as text, e.g. 30 days
        /// gives "30".
        /// </summary>
        public string GetExpirationMetricValue()
        {
            if (!isExpirationDateSet)
            {
                return "unlimited";
            }
            else
            {
                return days.ToString();
            }
        }
    }
}
