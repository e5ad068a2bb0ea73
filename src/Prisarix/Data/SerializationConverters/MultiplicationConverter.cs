/*
 * Scales numeric values by a numeric parameter: Convert multiplies, ConvertBack divides, and both
 * return a value of the input's own type. Both go through TryGetNumbers, which reads value and
 * parameter as doubles in the invariant culture. It refuses null, DBNull and anything that is not
 * a numeric primitive, and a refused pair is returned untouched.
 */
using System;
using System.Globalization;

namespace Prisarix.Data.SerializationConverters
{
    /// <summary>
    /// Умножает число из базы данных на параметр при чтении и делит на него при записи; пустые значения
    /// и значения, не являющиеся числами, передаются как есть.
    /// </summary>
    public sealed class MultiplicationConverter : IDataSerializationConverter
    {
        /// <inheritdoc/>
        public object Convert(object value, object parameter)
        {
            if (!TryGetNumbers(value, parameter, out double number, out double factor))
                return value;

            // Example: an Int32 value 25 with parameter 10 gives the Int32 250, and a Double 0.5
            // with parameter 100 gives 50.0.
            return ToValueType(number * factor, value.GetType());
        }

        /// <inheritdoc/>
        public object ConvertBack(object value, object parameter)
        {
            // A zero factor returns the value unchanged instead of dividing.
            if (!TryGetNumbers(value, parameter, out double number, out double factor) || factor == 0)
                return value;

            return ToValueType(number / factor, value.GetType());
        }

        private static bool TryGetNumbers(object value, object parameter, out double number, out double factor)
        {
            number = 0;
            factor = 0;
            // Strings count as non-numbers even when they hold digits, so a parameter "10" leaves
            // values as they are.
            if (value == null || value == DBNull.Value || parameter == null || !IsNumber(value) || !IsNumber(parameter))
                return false;

            number = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            factor = System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
            return true;
        }

        private static bool IsNumber(object value)
        {
            switch (Type.GetTypeCode(value.GetType()))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        private static object ToValueType(double result, Type valueType)
        {
            // Integer columns keep their type, rounding the scaled value.
            if (valueType == typeof(double))
                return result;
            // Decimal values pass through double, so they keep only double precision.
            if (valueType == typeof(float) || valueType == typeof(decimal))
                return System.Convert.ChangeType(result, valueType, CultureInfo.InvariantCulture);
            // Math.Round sends midpoints to the even neighbour: 7 with parameter 0.5 gives 3.5,
            // which becomes 4, while 2.5 becomes 2. A result outside the target type's range makes
            // ChangeType throw OverflowException.
            return System.Convert.ChangeType(Math.Round(result), valueType, CultureInfo.InvariantCulture);
        }
    }
}
