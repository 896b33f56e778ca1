/*
 * A multi-value converter that compares the first two bound values and returns the third value on
 * success or the fourth otherwise. Operation picks the comparison. Deriving from MarkupExtension
 * lets XAML create it inline where a converter is expected.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;

namespace WinGuiV5.Converters
{
    internal class IsThanConverter : MarkupExtension, IMultiValueConverter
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

        /// <summary>
        /// Example: values {5, 3, "A", "B"} with IsGreater give "A". Exactly four values are
        /// required. A null or non-IComparable operand gives the false value. Operands of different
        /// types can make CompareTo throw, as built-in numeric types compare only with their own
        /// type.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 4)
            {
                throw new ArgumentOutOfRangeException();
            }

            object trueValue = values[2];
            object falseValue = values[3];

            IComparable firstValue = values[0] as IComparable;
            if (firstValue == null)
            {
                return falseValue;
            }

            IComparable secondValue = values[1] as IComparable;
            if (secondValue == null)
            {
                return falseValue;
            }

            bool result;

            switch (Operation)
            {
                case OperationType.IsGreater:
                    result = firstValue.CompareTo(secondValue) > 0;
                    break;

                case OperationType.IsLess:
                    result = firstValue.CompareTo(secondValue) < 0;
                    break;

                case OperationType.IsLessOrEqual:
                    result = firstValue.CompareTo(secondValue) <= 0;
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }

            return result ? trueValue : falseValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
