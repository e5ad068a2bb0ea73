// ReSharper disable once CheckNamespace

namespace Prisarix.OPS.Module.PointSensorZones
{
	using CAE.RoomsAndFloors;
	using OPS;
	using OPS.Enums;
	using OPS.Interfaces.OpsDeviceShells.FireAlarm;
	using OPS.OpsContours;
	using SensorInstaller;
	using Utils;

	/// <summary>
	/// Decides whether a point fire sensor sits in the raised ceiling, the raised floor or the room
	/// proper, and sets its zone radius from the height of that space.
	/// </summary>
	public static class OpsFirePointSensorInstallationPlaceAdapter
	{
		/// <summary>
		/// Resolved on first use and then reused by every later call.
		/// </summary>
		private static IOpsFirePointSensorDistances _sensorDistances;

		private static IOpsFirePointSensorDistances GetSensorDistances()
		{
			if (_sensorDistances != null)
			{
				return _sensorDistances;
			}
			_sensorDistances = CwPlatform.ResolveNotNull<IOpsFirePointSensorDistances>();
			Guard.ThrowIf.Variable.IsNull(_sensorDistances, nameof(_sensorDistances));
			return _sensorDistances;
		}

		/// <summary>
		/// Finds the room at the sensor's area position on its paper, and a sensor that lies
		/// outside every room keeps its current place and radius.
		/// </summary>
		public static void SetInstallPlace(this IOpsFirePointSensor fps)
		{
			Guard.ThrowIf.Argument.IsNull(fps, nameof(fps));
			RoomContour roomContour = fps.Net.ModelAreaData.GetAreaForPoint<RoomContour>(fps.AreaPosition, fps.AcId.paperId, true);
			if (roomContour is null)
			{
				return;
			}
			SetInstallPlace(fps, roomContour);
		}

		/// <summary>
		/// Ceiling is tested before floor, so a sensor that matches both gets Ceil. Example: with a
		/// 3000 mm room, a 400 mm raised ceiling and a 300 mm raised floor, a sensor above 2600
		/// gets Ceil with a 400 mm zone, one at or below 300 gets Floor with a 300 mm zone, and one
		/// in between gets Room with 3000 - 400 - 300 = 2300 mm. Rooms without an OPS extension are
		/// left unchanged.
		/// </summary>
		public static void SetInstallPlace(IOpsFirePointSensor fps, IRoomContour roomContour)
		{
			Guard.ThrowIf.Argument.IsNull(roomContour, nameof(roomContour));
			Guard.ThrowIf.Argument.IsNull(fps, nameof(fps));
			OpsRoomExtension roomExtension = roomContour.GetExtension<OpsRoomExtension>();
			if (roomExtension is null)
			{
				return;
			}
			double mountingHeightMm = fps.MountingHeightMm;

			if (roomExtension.HasRaisedCeil && mountingHeightMm > roomContour.RoomHeightMm - roomExtension.RaisedCeilHeightMm)
			{
				fps.InstalationPlace = OpsFpsInstPlace.Ceil;
				SetZoneRadius(fps, roomExtension.RaisedCeilHeightMm);
				return;
			}
			if (roomExtension.HasRaisedFloor && mountingHeightMm <= roomExtension.RaisedFloorHeightMm)
			{
				fps.InstalationPlace = OpsFpsInstPlace.Floor;
				SetZoneRadius(fps, roomExtension.RaisedFloorHeightMm);
				return;
			}
			
			fps.InstalationPlace = OpsFpsInstPlace.Room;
            double zoneHeightInMm = roomContour.RoomHeightMm;

            if (roomExtension.HasRaisedCeil)
            {
                zoneHeightInMm -= roomExtension.RaisedCeilHeightMm;
            }
			if (roomExtension.HasRaisedFloor)
			{
				zoneHeightInMm -= roomExtension.RaisedFloorHeightMm;
			}

			SetZoneRadius(
				fps,
				zoneHeightInMm);
		}

		/// <summary>
		/// Heights are passed on in metres, so 2300 mm becomes 2.3. Without a Db entry the W24_19m
		/// type is assumed, and an unsupported type leaves both the radius and the sensor
		/// untouched.
		/// </summary>
		private static void SetZoneRadius(IOpsFirePointSensor fps, double zoneHeightInMm)
		{
			var sensorType = fps.Db?.FirePointSensorType ?? Db.Enums.OpsFirePointSensorTypeEnum.W24_19m;
			if (!GetSensorDistances()
				.SupportSensorType(sensorType))
			{
				return;
			}
			double coverRadius = GetSensorDistances()
				.GetPointSensorDistances(sensorType, zoneHeightInMm / 1000).CoverRadius;
			fps.ZoneRadius = coverRadius;
			fps.Modify();
		}
	}
}
