/*
 * Compares a bound value against the converter parameter and returns a bool, using the comparison
 * chosen by Operation. Because it is a MarkupExtension that returns itself, it can be created
 * inline in XAML with Operation set there.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace WinGuiV5.Converters
{
    class ComparisonConverter : MarkupExtension, IValueConverter
    {
        public enum OperationType
        {
            IsGreater,
            IsLess,
            IsLessOrEqual
        }

        public OperationType Operation { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A value that is not IComparable, including null, gives false.
            if (!(value is IComparable first))
            {
                return false;
            }

            // A string parameter from XAML stays a string, so it is converted to the value's type
            // before comparing, which lets CompareTo work numerically.
            if (parameter is IConvertible && value is IConvertible && parameter.GetType() != value.GetType())
            {
                // Example: value 5 (int) with parameter "3" turns the parameter into 3, so
                // IsGreater yields true; a parameter that cannot be parsed into the value's type
                // makes ChangeType throw.
                parameter = System.Convert.ChangeType(parameter, value.GetType(), CultureInfo.InvariantCulture);
            }

            // A null parameter fails this check and gives false.
            if (!(parameter is IComparable second))
            {
                return false;
            }

            switch (Operation)
            {
                case OperationType.IsGreater:
                    return first.CompareTo(second) > 0;
                case OperationType.IsLess:
                    return first.CompareTo(second) < 0;
                case OperationType.IsLessOrEqual:
                    return first.CompareTo(second) <= 0;
            }

            // Reached only for an Operation value outside the three named members.
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
