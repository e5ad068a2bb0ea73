/*
 * Holds one cable support from the route lists: a name, a size and an optional length that can be
 * accumulated. Equality uses the name and size only, so repeats of the same support merge into one
 * dictionary entry.
 */
using System;
using System.Globalization;
using Prisarix.Extensions;

namespace Prisarix.Electrica.Reports
{
    public sealed class TraceCanalInfo : IEquatable<TraceCanalInfo>
    {
        private double? _length;

        public TraceCanalInfo(string name, string length, string size)
        {
            Name = name;
            if (string.IsNullOrEmpty(length))
            {
                _length = null;
            }
            else
            {
                // Commas become dots before invariant parsing, so "1,5" and "1.5" both give 1.5,
                // and non-numeric text throws. An empty length becomes null and prints as "-".
                string str = length.Replace(',', '.');
                _length = double.Parse(str, NumberFormatInfo.InvariantInfo);
            }

            Size = size;
        }

        public string Name { get; }

        public string Length
        {
            get
            {
                if (_length.HasValue)
                {
                    // Rounding to 10 digits makes a sum such as 0.1 + 0.2 print as 0.3 rather than
                    // 0.30000000000000004. The current culture may print a comma, which the
                    // constructor reads back correctly.
                    return Math.Round(_length.Value, 10).ToString(CultureInfo.CurrentCulture);
                }

                return "-";
            }
        }

        public string Size { get; }

        public void IncreaseLength(string length)
        {
            if (DoubleParser.TryParse(length, out double l))
            {
                // Lifted addition leaves a null length null, and text that fails to parse is
                // skipped without error.
                _length += l;
            }
        }

        public bool Equals(TraceCanalInfo other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return string.Equals(Name, other.Name) && string.Equals(Size, other.Size);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is TraceCanalInfo info && Equals(info);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The hash combines only name and size, matching Equals; unchecked lets the
                // multiplication wrap on overflow.
                return (Name != null ? Name.GetHashCode() : 0) * 397 ^ (Size != null ? Size.GetHashCode() : 0);
            }
        }
    }
}
