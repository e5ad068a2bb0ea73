/*
 * Declares a point fire sensor for the fire alarm specification table. It combines the fire
 * sensor, base, label, zone placement, current and battery contracts, and narrows Db to
 * DbOpsFirePointSensor. It adds a fire protection zone mark and a coverage zone whose radius,
 * visibility and contour callers set.
 */
using System.Collections.Generic;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.Markable;
using Prisarix.CAE.Model.BoM.Spec;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.Utils.Point3d;
using Prisarix.OPS.Enums;

namespace Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm
{
	[SpecTable(Text = ObjectLibOpsLocalizationDictionary.OpsFirePointSensor,
			   Category = ObjectLibOpsLocalizationDictionary.FireAlarmCategory)]
	public interface IOpsFirePointSensor : IOpsFireSensor, 
		IOpsDeviceWithKzProtection, 
		IOpsDeviceWithBasement,
        ILabeledObjectEx,
	    IOpsFirePointZoneDevice,
	    ICurrentProvider,
		IBatteryCompartment
	{
		[SpecField(Text = PlatformLocalizationDictionary.DbObjectSpecField)]
		new DbOpsFirePointSensor Db { get; }

		[Markable(CaeProjectLocalizationDictionary.FireZone)]
		string FireProtectionZone { get; set; }

		/// <summary>
		/// Радиус зоны покрытия
		/// </summary>
		double ZoneRadius { get; set; }

		/// <summary>
		/// Отображение зоны покрытия
		/// </summary>
		void SetZoneVisibility(bool visible);

		/// <summary>
		/// Takes a read-only list of Point3d, so the caller builds the contour and the
		/// implementation cannot change the passed list through this type.
		/// </summary>
		void SetZoneContour(IReadOnlyList<Point3d> sensorZoneContour);
	}

    public interface IOpsFirePointZoneDevice
    {
        OpsFpsInstPlace InstalationPlace { get; set; }
    }
}
