using System.Collections.Generic;

namespace Prisarix.SCS
{
	using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGcSystem;

	/// <summary>
	///  Класс для привязки лотков по веткам концов верт.лотков.
	/// </summary>
	public sealed partial class GcAutoLinker
	{
		/// <summary>
		///  Ветка и привязанные к ней лотки.
		/// </summary>
		internal sealed class GutterBranch
		{
			/// <summary>
			///  Плечо фитинга.
			/// </summary>
			public FittingData.FittingArmData Arm { get; set; }

			/// <summary>
			///  Список привязанных лотков.
			/// </summary>
			public List<DbGcSystemGutter> Gutters { get; set; } = new List<DbGcSystemGutter>();
		}
	}
}
