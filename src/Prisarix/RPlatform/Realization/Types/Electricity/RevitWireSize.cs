/*
 * Wraps a Revit wire size, converting diameter and ampacity to value objects. Equality and hashing
 * use only the size name, so separate wrappers of the same size act as one dictionary key.
 */
namespace Prisarix.RPlatform.Realization.Types.Electricity
{
	using Autodesk.Revit.DB.Electrical;
	using ValueObjects.Common;
	using RBim.RPlatform.Types.Electricity;
	using ValueObjects.Electricity;

	#region Class RevitWireSize

	internal sealed class RevitWireSize : IWireSize
	{
		#region Fields

		private readonly WireSize _wireSize;

		#endregion Fields
		#region Constructors

		public RevitWireSize(WireSize wireSize)
		{
			Guard.ThrowIf.Argument.IsNull(wireSize, nameof(wireSize));
			_wireSize = wireSize;
		}

		#endregion Constructors
		#region IWireSize Members

		public string Size => _wireSize.Size;
		public Distance Diameter => Distance.FromFt(_wireSize.Diameter);
		public Current Ampacity => Current.FromAmperes(_wireSize.Ampacity);
		public bool InUse => _wireSize.InUse;

		#endregion IWireSize Members
		#region Methods

		/// <summary>
		/// A reference match short-circuits. Otherwise two wrappers are equal when their size names
		/// match, whatever their diameter or ampacity.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(this, obj))
			{
				return true;
			}
			return obj is RevitWireSize ws && ws.Size == Size;
		}
		public override int GetHashCode()
		{
			// Hashes the same Size string that Equals compares, keeping hash codes consistent with
			// equality for dictionary use.
			return Size.GetHashCode();
		}

		#endregion Methods
	}

	#endregion Class RevitWireSize
}
