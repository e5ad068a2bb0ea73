/*
 * Shows a property only for manual fire point sensors, reading the sensor's Db type again on each
 * access.
 */
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Impl.Devices.FireAlarm;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.OPS.Impl.PropertyVisible
{
	public sealed class IsManualFirePointSensor : IFilterPropertyProvider
	{
		private readonly OpsFirePointSensor _firePointSensor;

		public IsManualFirePointSensor(OpsFirePointSensor firePointSensor)
		{
			_firePointSensor = firePointSensor;
		}

		public bool Visible
		{
			get
			{
				var db = _firePointSensor.Db;
				// A null Db hides the property; the constructor has no null check, so a null
				// sensor fails only on the first read.
				if (db == null)
					return false;
				return db.FirePointSensorType == OpsFirePointSensorTypeEnum.ManualFirePointSensor;
			}
		}
	}
}
