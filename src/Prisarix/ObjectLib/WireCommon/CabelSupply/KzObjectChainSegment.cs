/*
 * A chain segment that stands for a network item rather than a wire run. It carries only a
 * description and, when the item is a fider, the fider itself.
 */
using Prisarix.CAE;
using Prisarix.Et;

namespace Prisarix.ObjectLib.WireCommon.CabelSupply
{
	public sealed class KzObjectChainSegment : IChainSegment
	{
		#region Создание

		public KzObjectChainSegment(EtConnNetItem kzObject)
		{
			// The description is chosen in order: the fider's label and board name, else the
			// marking comment and marking, else the item's own ToString text.
			var fider = kzObject.ItemObject as CAE.CaeFider;
			if (fider != null)
			{
				FiderItem = fider;
				Description = $"{fider.Label} {fider.BoardName}";
			}
			else if (kzObject.MarkingObject != null)
			{
				Description = $"{kzObject.MarkingObject.Comment} {kzObject.MarkingObject.Marking}";
			}
			else
			{
				Description = kzObject.ItemObject.ToString();
			}
		}

		#endregion

		#region Реализация IChainSegment

		public string Description { get; }
		/// <summary>
		/// These values are get-only and never assigned, so they stay 0.
		/// </summary>
		public double R0 { get; }
		public double R1 { get; }
		public double X0 { get; }
		public double X1 { get; }
		public double ZNull { get; }

		public CAE.CaeFider FiderItem { get; }

		/// <summary>
		/// Never merges: this returns false, and CollapseWith always throws.
		/// </summary>
		public bool CanBeCollapsedWith(IChainSegment other) => false;

		public IChainSegment CollapseWith(IChainSegment next)
		{
			throw new System.ArgumentException($"{GetType()} couldn't be collapsed with {next.GetType()}");
		}

		#endregion
	}
}
