/*
 * Shows a property only for fire point sensors of the remote start device type, rereading the Db
 * type each time Visible is read.
 */
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Impl.Devices.FireAlarm;
using Prisarix.OPS.Db.Enums;

namespace Prisarix.OPS.Impl.PropertyVisible
{
	public sealed class IsRemoteStartDeviceFirePointSensor : IFilterPropertyProvider
	{
		private readonly OpsFirePointSensor _firePointSensor;

		public IsRemoteStartDeviceFirePointSensor(OpsFirePointSensor firePointSensor)
		{
			_firePointSensor = firePointSensor;
		}

		public bool Visible
		{
			get
			{
				var db = _firePointSensor.Db;
				// A null Db hides the property; a null sensor is not rejected in the constructor
				// and fails only when Visible is first read.
				if (db == null)
					return false;
				return db.FirePointSensorType == OpsFirePointSensorTypeEnum.RemoteStartDevice;
			}
		}
	}
}
