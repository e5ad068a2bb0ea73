namespace Prisarix.ASU.Arrangement;

/// <summary>
/// A run of rack units stood against each other: the first unit of one and its length.
/// </summary>
public readonly record struct UnitSpan(int First, int Size)
{
	/// <summary>The last unit of the run.</summary>
	public int Last => First + Size - 1;

	/// <summary>
	/// Whether this run and another share a unit.
	/// </summary>
	public bool Overlaps(UnitSpan other) => First <= other.Last && other.First <= Last;
}
