/*
 * Nested IFilterPropertyProvider implementations for DWG views. Each one takes its source object
 * in the constructor and guards it with Argument.IsNull. Each one then works out Visible again on
 * every read from that object's live state, so the answer follows later changes without the
 * provider being rebuilt.
 */
using static Guard.ThrowIf;
using Prisarix.Kit.Reflection;
using System.Reflection;

namespace Prisarix.Heating.Nets.Calc.Dwg.PropertyVisible
{
	public class PropertyVisible
	{
		public sealed class HeatingCirculatingRingDwgIsNotMain : IFilterPropertyProvider
		{
			private readonly IHeatingCirculatingRingDwg _circulatingRingDwg;

			public HeatingCirculatingRingDwgIsNotMain( IHeatingCirculatingRingDwg circulatingRingDwg )
			{
				Argument.IsNull( circulatingRingDwg, nameof(circulatingRingDwg) );

				_circulatingRingDwg = circulatingRingDwg;
			}

			/// <summary>
			/// True only when IsMain is false, so a property filtered by this provider shows only
			/// on rings that are not the main one.
			/// </summary>
			public bool Visible => _circulatingRingDwg.IsMain == false;
		}

		#region CollectorDwgView

		public sealed class CollectorAcsoSubNetFieldIsActive : IFilterPropertyProvider
		{
			private readonly Piping.Common.Module.IHtSettingService _htSettingService;

			public CollectorAcsoSubNetFieldIsActive(
				Collector.Collector collector,
				Piping.Common.Module.IHtSettingService htSettingService )
			{
				Argument.IsNull( htSettingService, nameof(htSettingService) );
				Argument.IsNull( collector, nameof(collector) );

				_htSettingService = htSettingService;
			}

			/// <summary>
			/// Settings is read again on each access, so a change to
			/// AfterCollectorSystemVisibleIn3D takes effect at once; the property is visible while
			/// that flag is false.
			/// </summary>
			public bool Visible => _htSettingService.Settings.AfterCollectorSystemVisibleIn3D == false;
		}

		#endregion
	}
}
