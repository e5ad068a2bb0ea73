// Stand-in for Xbim, written from the callers: the defined measure types, each a plain value.
using System;
using System.Globalization;
using Xbim.Ifc4.Interfaces;

namespace Xbim.Ifc4.MeasureResource
{
    /// <summary>
    /// A short text, such as a name.
    /// </summary>
    public readonly struct IfcLabel : IIfcValue, IEquatable<IfcLabel>
    {
        private readonly string _value;

        public IfcLabel(string value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcLabel(string value) => new IfcLabel(value);

        public static implicit operator string(IfcLabel value) => value._value;

        public static bool operator ==(IfcLabel left, IfcLabel right) => left.Equals(right);

        public static bool operator !=(IfcLabel left, IfcLabel right) => !left.Equals(right);

        public bool Equals(IfcLabel other) => string.Equals(_value, other._value, StringComparison.Ordinal);

        public override bool Equals(object obj) => obj is IfcLabel other && Equals(other);

        public override int GetHashCode() => _value?.GetHashCode() ?? 0;

        public override string ToString() => _value ?? string.Empty;
    }

    /// <summary>
    /// A longer text, such as a description.
    /// </summary>
    public readonly struct IfcText : IIfcValue, IEquatable<IfcText>
    {
        private readonly string _value;

        public IfcText(string value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcText(string value) => new IfcText(value);

        public static implicit operator string(IfcText value) => value._value;

        public static bool operator ==(IfcText left, IfcText right) => left.Equals(right);

        public static bool operator !=(IfcText left, IfcText right) => !left.Equals(right);

        public bool Equals(IfcText other) => string.Equals(_value, other._value, StringComparison.Ordinal);

        public override bool Equals(object obj) => obj is IfcText other && Equals(other);

        public override int GetHashCode() => _value?.GetHashCode() ?? 0;

        public override string ToString() => _value ?? string.Empty;
    }

    /// <summary>
    /// An identifying text.
    /// </summary>
    public readonly struct IfcIdentifier : IIfcValue, IEquatable<IfcIdentifier>
    {
        private readonly string _value;

        public IfcIdentifier(string value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcIdentifier(string value) => new IfcIdentifier(value);

        public static implicit operator string(IfcIdentifier value) => value._value;

        public static bool operator ==(IfcIdentifier left, IfcIdentifier right) => left.Equals(right);

        public static bool operator !=(IfcIdentifier left, IfcIdentifier right) => !left.Equals(right);

        public bool Equals(IfcIdentifier other) => string.Equals(_value, other._value, StringComparison.Ordinal);

        public override bool Equals(object obj) => obj is IfcIdentifier other && Equals(other);

        public override int GetHashCode() => _value?.GetHashCode() ?? 0;

        public override string ToString() => _value ?? string.Empty;
    }

    /// <summary>
    /// A length in the model length unit.
    /// </summary>
    public readonly struct IfcLengthMeasure : IIfcValue, IEquatable<IfcLengthMeasure>
    {
        private readonly double _value;

        public IfcLengthMeasure(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcLengthMeasure(double value) => new IfcLengthMeasure(value);

        public static implicit operator double(IfcLengthMeasure value) => value._value;

        public static bool operator ==(IfcLengthMeasure left, IfcLengthMeasure right) => left.Equals(right);

        public static bool operator !=(IfcLengthMeasure left, IfcLengthMeasure right) => !left.Equals(right);

        public bool Equals(IfcLengthMeasure other) => _value.Equals(other._value);

        public override bool Equals(object obj) => obj is IfcLengthMeasure other && Equals(other);

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A length greater than zero.
    /// </summary>
    public readonly struct IfcPositiveLengthMeasure : IIfcValue, IEquatable<IfcPositiveLengthMeasure>
    {
        private readonly double _value;

        public IfcPositiveLengthMeasure(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcPositiveLengthMeasure(double value) => new IfcPositiveLengthMeasure(value);

        public static implicit operator double(IfcPositiveLengthMeasure value) => value._value;

        public static bool operator ==(IfcPositiveLengthMeasure left, IfcPositiveLengthMeasure right) => left.Equals(right);

        public static bool operator !=(IfcPositiveLengthMeasure left, IfcPositiveLengthMeasure right) => !left.Equals(right);

        public bool Equals(IfcPositiveLengthMeasure other) => _value.Equals(other._value);

        public override bool Equals(object obj) => obj is IfcPositiveLengthMeasure other && Equals(other);

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A plane angle in the model angle unit.
    /// </summary>
    public readonly struct IfcPlaneAngleMeasure : IIfcValue, IEquatable<IfcPlaneAngleMeasure>
    {
        private readonly double _value;

        public IfcPlaneAngleMeasure(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcPlaneAngleMeasure(double value) => new IfcPlaneAngleMeasure(value);

        public static implicit operator double(IfcPlaneAngleMeasure value) => value._value;

        public static bool operator ==(IfcPlaneAngleMeasure left, IfcPlaneAngleMeasure right) => left.Equals(right);

        public static bool operator !=(IfcPlaneAngleMeasure left, IfcPlaneAngleMeasure right) => !left.Equals(right);

        public bool Equals(IfcPlaneAngleMeasure other) => _value.Equals(other._value);

        public override bool Equals(object obj) => obj is IfcPlaneAngleMeasure other && Equals(other);

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A ratio from 0 to 1.
    /// </summary>
    public readonly struct IfcNormalisedRatioMeasure : IIfcValue, IIfcColourOrFactor, IEquatable<IfcNormalisedRatioMeasure>
    {
        private readonly double _value;

        public IfcNormalisedRatioMeasure(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcNormalisedRatioMeasure(double value) => new IfcNormalisedRatioMeasure(value);

        public static implicit operator double(IfcNormalisedRatioMeasure value) => value._value;

        public static bool operator ==(IfcNormalisedRatioMeasure left, IfcNormalisedRatioMeasure right) => left.Equals(right);

        public static bool operator !=(IfcNormalisedRatioMeasure left, IfcNormalisedRatioMeasure right) => !left.Equals(right);

        public bool Equals(IfcNormalisedRatioMeasure other) => _value.Equals(other._value);

        public override bool Equals(object obj) => obj is IfcNormalisedRatioMeasure other && Equals(other);

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A real number.
    /// </summary>
    public readonly struct IfcReal : IIfcValue, IEquatable<IfcReal>
    {
        private readonly double _value;

        public IfcReal(double value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcReal(double value) => new IfcReal(value);

        public static implicit operator double(IfcReal value) => value._value;

        public static bool operator ==(IfcReal left, IfcReal right) => left.Equals(right);

        public static bool operator !=(IfcReal left, IfcReal right) => !left.Equals(right);

        public bool Equals(IfcReal other) => _value.Equals(other._value);

        public override bool Equals(object obj) => obj is IfcReal other && Equals(other);

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The number of dimensions, 1 to 3.
    /// </summary>
    public readonly struct IfcDimensionCount : IIfcValue, IEquatable<IfcDimensionCount>
    {
        private readonly long _value;

        public IfcDimensionCount(long value)
        {
            _value = value;
        }

        public object Value => _value;

        public static implicit operator IfcDimensionCount(long value) => new IfcDimensionCount(value);

        public static implicit operator long(IfcDimensionCount value) => value._value;

        public static bool operator ==(IfcDimensionCount left, IfcDimensionCount right) => left.Equals(right);

        public static bool operator !=(IfcDimensionCount left, IfcDimensionCount right) => !left.Equals(right);

        public bool Equals(IfcDimensionCount other) => _value.Equals(other._value);

        public override bool Equals(object obj) => obj is IfcDimensionCount other && Equals(other);

        public override int GetHashCode() => _value.GetHashCode();

        public override string ToString() => _value.ToString(CultureInfo.InvariantCulture);
    }
}
