/*
 * Holds visibility filters for displayed properties. Each nested provider rejects a null item at
 * construction and reads Visible from a flag on the item on every access: the real device's
 * section-radiator status, or the fixture's auto-select flag.
 */
using Prisarix.Kit.Reflection;

namespace Prisarix.Heating.Nets.Calc.SelectEquipmentModeling.Groups.PropertyVisible;

public class PropertyVisible
{
	public sealed class HeatingCalcDeviceGroupItemIsSectionRadiator : IFilterPropertyProvider
	{
		private readonly IHeatingCalcDeviceGroupItem _item;

		public HeatingCalcDeviceGroupItemIsSectionRadiator(IHeatingCalcDeviceGroupItem item)
		{
			Guard.ThrowIf.Argument.IsNull(item, "item");
			_item = item;
		}

		public bool Visible => _item.RealDevice.IsSectionRadiator;
	}

	public sealed class HeatingFixtureDeviceGroupItemFixtureIsAutoSelect : IFilterPropertyProvider
	{
		private readonly IHeatingFixtureDeviceGroupItem _item;

		public HeatingFixtureDeviceGroupItemFixtureIsAutoSelect(IHeatingFixtureDeviceGroupItem item)
		{
			Guard.ThrowIf.Argument.IsNull(item, "item");
			_item = item;
		}

		public bool Visible => _item.Fixture.AutoSelect;
	}
}
