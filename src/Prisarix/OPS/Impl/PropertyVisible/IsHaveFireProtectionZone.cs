/*
 * Shows a fire point sensor's protection-zone property when its Db reports IsHaveProtectionZone; a
 * null Db falls back to true through ??, so the property stays visible.
 */
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Impl.Devices.FireAlarm;

namespace Prisarix.OPS.Impl.PropertyVisible
{
	internal sealed class IsHaveFireProtectionZone : IFilterPropertyProvider
	{
		private readonly OpsFirePointSensor _firePointSensor;

		public IsHaveFireProtectionZone(OpsFirePointSensor firePointSensor)
		{
			Guard.ThrowIf.Argument.IsNull(firePointSensor, nameof(firePointSensor));

			_firePointSensor = firePointSensor;
		}

		public bool Visible => _firePointSensor.Db?.IsHaveProtectionZone ?? true;
	}

}
