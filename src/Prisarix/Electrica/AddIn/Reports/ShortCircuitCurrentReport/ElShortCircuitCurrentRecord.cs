/*
 * Holds one report row: two text cells plus nine arrays of nullable numbers. Each array is paired
 * with a read-only string property, and that string is what the attributed columns show. Assigning
 * an array makes ConcatValues format every element with the DoubleExtensions rules and join the
 * results with line breaks, so one cell can list several values. The string is built only when the
 * array is assigned. Editing elements in place leaves the text unchanged, so assign a new array
 * instead.
 */
using System;
using System.Text;
using Prisarix.Extensions;
using System.Globalization;

namespace Prisarix.Electrica.AddIn.Reports.ShortCircuitCurrentReport
{
    [ElShortCircuitCurrentTable(Text = @"Элемент цепи ТКЗ")]
    public sealed class ElShortCircuitCurrentRecord
    {
        private double?[] _ikz1;
        private double?[] _ikz2;
        private double?[] _ikz3;
        private double?[] _r1;
        private double?[] _r0;
        private double?[] _x1;
        private double?[] _x0;
        private double?[] _kud;
        private double?[] _ikzUd;

        [ElShortCircuitCurrentField(Text = @"Шкаф")]
        public string Name { get; set; }
        [ElShortCircuitCurrentField(Text = @"Элемент цепи")]
        public string ElementName { get; set; }
        [ElShortCircuitCurrentField(Text = @"Iкз 1")]
        public string IKZ1String { get; private set; }
        [ElShortCircuitCurrentField(Text = @"Iкз 2")]
        public string IKZ2String { get; private set; }
        [ElShortCircuitCurrentField(Text = @"Iкз 3")]
        public string IKZ3String { get; private set; }
        [ElShortCircuitCurrentField(Text = @"R1")]
        public string R1String { get; private set; }
        [ElShortCircuitCurrentField(Text = @"R0")]
        public string R0String { get; private set; }
        [ElShortCircuitCurrentField(Text = @"X1")]
        public string X1String { get; private set; }
        [ElShortCircuitCurrentField(Text = @"X0")]
        public string X0String { get; private set; }
        [ElShortCircuitCurrentField(Text = @"Куд")]
        public string KudString { get; private set; }
        [ElShortCircuitCurrentField(Text = @"Iкз уд")]
        public string IkzUdString { get; private set; }

        /// <summary>
        /// Two decimals, with canBeZero set to true: null prints as "-", but zero prints as "0.00".
        /// IKZ2 and IKZ3 use the same rule.
        /// </summary>
        public double?[] IKZ1
        {
            get => _ikz1;
            set
            {
                _ikz1 = value;
                IKZ1String = ConcatValues(x=>x.FormatDouble(2,false,true), value);
            }
        }
        public double?[] IKZ2
        {
            get => _ikz2;
            set
            {
                _ikz2 = value;
                IKZ2String = ConcatValues(x => x.FormatDouble(2,false,true), value);
            }
        }
        public double?[] IKZ3
        {
            get => _ikz3;
            set
            {
                _ikz3 = value;
                IKZ3String = ConcatValues(x => x.FormatDouble(2,false,true), value);
            }
        }

        /// <summary>
        /// Three decimals, with isNullable set to false, so both null and zero print as "-". For
        /// example, 0.1234 gives 0.123 in the current culture's separator. R0, X1, X0 and Kud use
        /// the same rule.
        /// </summary>
        public double?[] R1
        {
            get => _r1;
            set
            {
                _r1 = value;
                R1String = ConcatValues(x => x.FormatDouble(3, false), value);
            }
        }

        public double?[] R0
        {
            get => _r0;
            set
            {
                _r0 = value;
                R0String = ConcatValues(x => x.FormatDouble(3, false), value);
            }
        }


        public double?[] X1
        {
            get => _x1;
            set
            {
                _x1 = value;
                X1String = ConcatValues(x => x.FormatDouble(3, false), value);
            }
        }
        public double?[] X0
        {
            get => _x0;
            set
            {
                _x0 = value;
                X0String = ConcatValues(x => x.FormatDouble(3, false), value);
            }
        }

        public double?[] Kud
        {
            get => _kud;
            set
            {
                _kud = value;
                KudString = ConcatValues(x => x.FormatDouble(3,false), value);
            }
        }
        /// <summary>
        /// Same rule as R1 but with two decimals.
        /// </summary>
        public double?[] IkzUd
        {
            get => _ikzUd;
            set
            {
                _ikzUd = value;
                IkzUdString = ConcatValues(x => x.FormatDouble(2, false), value);
            }
        }

        /// <summary>
        /// A null array returns formater(null), which is "-" for every caller here. An empty array
        /// returns an empty string. Otherwise values are joined by Environment.NewLine with no
        /// trailing break. For example, {1.5, null} with the R1 formatter gives 1.500, a newline,
        /// then "-".
        /// </summary>
        private string ConcatValues(Func<double?,string> formater, double?[] values)
        {
            var sb = new StringBuilder();
            bool isFirst = true;
            if (values == null)
            {
                return formater(null);
            }
            foreach (double? value in values)
            {
                if (!isFirst) { sb.Append(Environment.NewLine); }
                else isFirst = false;
                sb.Append(formater(value));
            }
            return sb.ToString();
        }
    }

    internal static class DoubleExtensions
    {
        /// <summary>
        /// Passes isNullable as canBeZero too. With false, both null and zero give "-". With true,
        /// null gives an empty string and zero is formatted.
        /// </summary>
        public static string FormatDouble(this double? val, int digits, bool isNullable)
        {
            return FormatDouble(val, digits, isNullable, isNullable);
        }
        public static string FormatDouble(this double? val, int digits, bool isNullable, bool canBeZero)
        {
            if (!val.HasValue)
            {
                if (!isNullable) return @"-";
                return string.Empty;
            }

            // The zero test uses EqualsWithEpsilon with tolerance 1e-05 rather than exact
            // equality.
            if (Prisarix.Extensions.DoubleExtensions.EqualsWithEpsilon(val!.Value, 0, 1e-05) && !canBeZero)
            {
                return @"-";
            }

            return FormatDouble(val.Value, digits);
        }

        public static string FormatDouble(this double val, int digits)
        {
            var builder = new StringBuilder("0.");
            // For digits of 0 or less, Math.Round's default round-to-even applies, so 2.5 gives 2
            // and 3.5 gives 4.
            if (digits <= 0)
                return Math.Round(val, 0).ToString(CultureInfo.CurrentCulture);
            // Builds a custom format such as "0.000" for 3 digits: at least one integer digit and
            // exactly that many decimals, in the current culture.
            builder.Append('0', digits);
            return val.ToString(builder.ToString());
        }
    }
}
