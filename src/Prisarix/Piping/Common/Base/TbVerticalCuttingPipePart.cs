/*
 * Declares the pipeline cut-in vertical segment as UGO type 6505, version 4, on top of
 * VerticalStructCuttingSegment.
 */
using Prisarix.Acad;
using Prisarix.Acad.NetBuilder;
using Prisarix.Piping.Common.Ifaces;
using Prisarix.PipingDB.Localization;

namespace Prisarix.Piping.Common.Base
{
	[UgoType(6505, Text = PipingDBLocalizationDictionary.Врезка_в_трубопровод, Version = 4)]
	public sealed class TbVerticalCuttingPipePart : VerticalStructCuttingSegment, IStructureCompose, ITbObject, IVerticalPart
	{

		public const int Version = 4;

		public TbVerticalCuttingPipePart(IAcadNet net)
			: base(net)
		{
		}

		/// <summary>
		/// All four IsCan properties return a constant false, so this part reports that it allows
		/// adding, removing and moving up or down.
		/// </summary>
		public bool IsCanAddToObj => false;

		public bool IsCanRemoveObj => false;

		public bool IsCanUpObj => false;

		public bool IsCanDownObj => false;
	}
}
