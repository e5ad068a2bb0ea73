// Stand-in for Xbim, written from the callers: a point in time as seconds since 1970-01-01 UTC.
using System;
using System.Globalization;

namespace Xbim.Ifc4.DateTimeResource
{
    /// <summary>
    /// Seconds since 1970-01-01 00:00 UTC; a DateTime converts to it.
    /// </summary>
    public readonly struct IfcTimeStamp : IEquatable<IfcTimeStamp>, Xbim.Common.IExpressValueType
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly long _value;

        public IfcTimeStamp(long value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcTimeStamp(long value) => new IfcTimeStamp(value);

        public static implicit operator long(IfcTimeStamp value) => value._value;

        public static implicit operator IfcTimeStamp(DateTime value)
            => new IfcTimeStamp((long)(value.ToUniversalTime() - Epoch).TotalSeconds);

        public DateTime ToDateTime() => Epoch.AddSeconds(_value).ToLocalTime();

        public bool Equals(IfcTimeStamp other) => _value == other._value;

        public override bool Equals(object obj) => obj is IfcTimeStamp other && Equals(other);

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }
}
