using System;

namespace Prisarix.Utils.Geometry
{
	/// <summary>
	/// A closed range of numbers from Minimum to Maximum. A range whose Minimum is above its
	/// Maximum is empty.
	/// </summary>
	[Serializable]
	public readonly struct Interval : IEquatable<Interval>
	{
		/// <summary>
		/// The range from 0 to 1.
		/// </summary>
		public static readonly Interval Unit = new Interval(0, 1);

		public Interval(double minimum, double maximum)
		{
			Minimum = minimum;
			Maximum = maximum;
		}

		public double Minimum { get; }

		public double Maximum { get; }

		/// <summary>
		/// True when Minimum is above Maximum: the range holds no number.
		/// </summary>
		public bool IsEmpty => Minimum > Maximum;

		/// <summary>
		/// True when value lies in the range, ends included.
		/// </summary>
		public bool Contains(double value) => value >= Minimum && value <= Maximum;

		/// <summary>
		/// True when value lies in the range, ends excluded.
		/// </summary>
		public bool ContainsStrictly(double value) => value > Minimum && value < Maximum;

		public bool Equals(Interval other) => Minimum.Equals(other.Minimum) && Maximum.Equals(other.Maximum);

		public override bool Equals(object obj) => obj is Interval other && Equals(other);

		public override int GetHashCode()
		{
			unchecked
			{
				return (Minimum.GetHashCode() * 397) ^ Maximum.GetHashCode();
			}
		}

		public override string ToString() => FormattableString.Invariant($"[{Minimum}; {Maximum}]");
	}
}
