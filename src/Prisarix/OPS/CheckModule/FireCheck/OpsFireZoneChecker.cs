/*
 * Checks that each room zone of a floor fire zone is covered by enough point detectors. The
 * required count comes from the zone's installation algorithm. Each room rectangle is sampled on a
 * grid with spacing no coarser than GridStep, and every sample inside the room contour must be
 * within reach of that many detectors. CheckZone drives the work by passing a coverage predicate
 * to RectGridIterator, and each room zone yields one success or one error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.PointSensorZones.ZoneBuilder;
using Prisarix.Platform.Localization;
using Prisarix.Utils.Point3d;
// ReSharper disable CompareOfFloatsByEqualityOperator

namespace Prisarix.OPS.CheckModule.FireCheck
{
	internal sealed class OpsFireZoneChecker : OpsFireZoneAlgorithmBaseCheck
	{
		/// <summary>
		/// Upper bound on grid spacing: an edge's length is divided by the rounded-up step count,
		/// so the real spacing never exceeds this.
		/// </summary>
		private const double GridStep = 100.0;

		public OpsFireZoneChecker(IAcadNet net, OpsNetFireZones netFireZones)
			: base(net, netFireZones)
		{
			Text = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.AlgorithmSensorAreaCheck);
			NameOfCheck = LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.AlgorithmSensorAreaCheck);
		}

		protected override bool ZoneFilter(FloorFireRoomZonePart zone)
		{
			return true;
		}

		protected override void CheckZone(FloorFireRoomZonePart floorFireZone)
		{
			// Devices of type ПЦН and Кнопка are left out, so they never count toward coverage.
			var sensors = floorFireZone.Sensors
				.Where(x => x.Db.FirePointSensorType != Db.Enums.OpsFirePointSensorTypeEnum.ПЦН &&
					x.Db.FirePointSensorType != Db.Enums.OpsFirePointSensorTypeEnum.Кнопка)
				.ToList();

			var floorContour = floorFireZone.Room.Contour;

			// One non-addressed detector raises the requirement to two for the whole zone, unless
			// the algorithm is AlgorithmNo.
			var hasNotAddressedDevice = sensors.Any(x => x.Db.AddressType == Db.Enums.OpsAddressAnnunciatorTypeEnum.None);

			//Количество извещателей достаточное по алгоритму для покрытия
			int minRequiredSensorsCount = GetRequiredSensorsCount(floorFireZone.Algorithm, hasNotAddressedDevice);

			//Если извещатели по алгоритму не требуются, зона не проверяется
			if (minRequiredSensorsCount <= 0)
				return;

			foreach (var roomZone in floorFireZone.RoomZones)
			{
				List<Point3d> vertecies = roomZone.RectZone.Rect.Vertecies;

				// A room zone passes only if every grid point is covered or lies outside the room
				// contour; the first bad point ends the scan.
				if (RectGridIterator(
						vertecies[0],
						vertecies[1],
						vertecies[2],
						(Point3d position) =>
						{
							// если точка покрыта достаточным количеством извещателей
							if (IsCoveredBySensors(sensors, minRequiredSensorsCount, position))
								return true;

							// если дальше от контура помещения, то не учитывается
							if (floorContour.IsPointInside(position))
								return false;

							return true;
						})
					//Счетчик порождаемых объектов проверки
				)
				{
					CountSuccObject++;
				}
				else
				{
					var error = new CaeCheckErrorObj(string.Format(LocalizationManagerExtension.GetLocalizedString(OpsCoreLocalizationDictionary.ОбнаруженаНезащищеннаяПлощадьПомещения__0__1), floorFireZone.Room.Contour.RoomName, floorFireZone.ZoneName));

					error.AddErrorObj(floorFireZone.Room.Contour);

					ErrorList.Add(error);

					//Счетчик порождаемых объектов проверки
					CountErrorObject++;
				}
			}
		}

		/// <summary>
		/// AlgorithmNo gives 0 and the zone is skipped, any non-addressed detector gives 2,
		/// AlgorithmC gives 2, and any other algorithm gives 1. The AlgorithmNo test runs first, so
		/// it wins over the non-addressed case.
		/// </summary>
		private int GetRequiredSensorsCount(OpsFpInstallAlgorithms algorithm, bool isNotAddress)
		{
			if (algorithm == OpsFpInstallAlgorithms.AlgorithmNo)
				return 0;

			if (isNotAddress)
				return 2;

			if (algorithm == OpsFpInstallAlgorithms.AlgorithmC)
				return 2;

			return 1;
		}


		private bool IsCoveredBySensors(IReadOnlyList<IOpsFirePointSensor> sensors, int minSensors, Point3d checkPoint)
		{
			const double tolerance = 10.0;

			int i = 0;
			foreach (var sensor in sensors)
			{
				// The radius is scaled by 1000 and widened by the tolerance, so a radius of 3.5
				// reaches 3510 and a detector 3505 away counts.
				if (((sensor.AreaPosition - checkPoint).Length() <= (((sensor.ZoneRadius * 1000.0) + tolerance))))
				{
					i++;
					if (i >= minSensors)
						return true;
				}
			}

			return false;
		}

		private bool RectGridIterator(Point3d vertex0, Point3d vertex1, Point3d vertex2, Func<Point3d, bool> validPointFunc)
		{
			var v01 = vertex1 - vertex0;
			var v12 = vertex2 - vertex1;

			if (v01.IsZeroLength || v12.IsZeroLength)
				return true;

			// An edge of 250 gives ceil(2.5) = 3 steps of about 83.3, and the inclusive loops
			// visit 4 positions (0, 83.3, 166.7, 250), so both borders are sampled.
			double step01Count = Math.Ceiling(v01.Length() / GridStep);
			double step12Count = Math.Ceiling(v12.Length() / GridStep);

			// Нормирование
			v01 /= step01Count;
			v12 /= step12Count;

			for (int index01 = 0; index01 <= step01Count; ++index01)
			{
				for (int index12 = 0; index12 <= step12Count; ++index12)
				{
					var checkPoint = vertex0 + (v01 * index01) + (v12 * index12);

					if (!validPointFunc(checkPoint))
						return false;
				}
			}

			return true;
		}

	}
}
