using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Arrangement;

/// <summary>
/// Which way a cabinet's rack units are counted: from the bottom up, the usual way, or from
/// the top down, as some manufacturers number them.  An index is a position from the bottom:
/// zero is the bottom unit.  What the drawings print is <see cref="NumberOf"/>.
/// </summary>
public abstract class UnitOrder
{
	/// <summary>Numbers count down from the top of the cabinet: the top unit is number one.</summary>
	public static UnitOrder TopDown { get; } = new TopDownOrder();

	/// <summary>Numbers count up from the bottom of the cabinet: the bottom unit is number one.</summary>
	public static UnitOrder BottomUp { get; } = new BottomUpOrder();

	/// <summary>The order a cabinet with this numbering counts its units in.</summary>
	public static UnitOrder Of(AsuUnitNumbering numbering) =>
		numbering == AsuUnitNumbering.BottomUp ? BottomUp : TopDown;

	/// <summary>The way of counting these numbers the other way round.</summary>
	public abstract UnitOrder Reversed { get; }

	/// <summary>Where a count anywhere on a cabinet of so many units stands, from zero: the bottom unit.</summary>
	internal abstract int IndexOf(int number, int units);

	/// <summary>The count a position anywhere on a cabinet of so many units is numbered.</summary>
	internal abstract int NumberOf(int index, int units);

	private sealed class TopDownOrder : UnitOrder
	{
		public override UnitOrder Reversed => BottomUp;

		/// <summary>
		/// Index and number invert each other. With 42 units, number 1 is index 41 and index 0 is
		/// number 42, so index 0 stays the bottom unit in either order. No check is made that the
		/// values lie within 1 to units.
		/// </summary>
		internal override int IndexOf(int number, int units) => units - number;
		internal override int NumberOf(int index, int units) => units - index;
	}

	private sealed class BottomUpOrder : UnitOrder
	{
		public override UnitOrder Reversed => TopDown;

		/// <summary>
		/// Counting from the bottom, the number is just the index plus one, and the unit count
		/// plays no part.
		/// </summary>
		internal override int IndexOf(int number, int units) => number - 1;
		internal override int NumberOf(int index, int units) => index + 1;
	}
}
