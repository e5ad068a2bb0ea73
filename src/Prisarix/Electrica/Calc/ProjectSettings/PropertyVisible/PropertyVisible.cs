/*
 * Supplies visibility predicates for settings properties. Each nested provider reads one
 * restriction mode, for cables or for tubes, from a cable groom settings container. It reports
 * visible only when that mode is BY_NUMBER. The container is held by reference, so Visible
 * reflects its current value on every read.
 */
using System.ComponentModel.Design;
using Prisarix.Electrica.Calc.Localization;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Guard;

namespace Prisarix.Electrica.Calc.ProjectSettings.PropertyVisible
{
	public class PropertyVisible
	{

		public sealed class CableRestrictByNumber : IFilterPropertyProvider
		{
			private readonly ICableGroomSettingsContainer _cable;
			public CableRestrictByNumber(ICableGroomSettingsContainer cable)
			{
				Guard.ThrowIf.Argument.IsNull(cable, nameof(cable));
				_cable = cable;
			}

			public bool Visible
			{
				get
				{
					return _cable.RestrictCablesTypeCable == Prisarix.SCS.ScsRestrictionCablesInCanalEnum.BY_NUMBER;
				}
			}
		}

		public sealed class TubeRestrictByNumber:IFilterPropertyProvider
		{
			private readonly ICableGroomSettingsContainer _container;
			public TubeRestrictByNumber(ICableGroomSettingsContainer container)
			{
				Guard.ThrowIf.Argument.IsNull(container, nameof(container));
				_container = container;
			}

			public bool Visible
			{
				get
				{
					return _container.RestrictCablesTypeTube == Prisarix.SCS.ScsRestrictionCablesInCanalEnum.BY_NUMBER;
				}
			}
		}
	}
}
