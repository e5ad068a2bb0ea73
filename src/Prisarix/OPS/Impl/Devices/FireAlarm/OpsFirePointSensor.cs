/*
 * Models a point fire sensor on a drawing. The sensor type in its database record chooses the
 * icon, label mark, default layer, 3D body and whether it may join a KZ chain. Its protection zone
 * is drawn in 2D either as a circle from ZoneRadius or, once SetZoneContour has stored an outline
 * as flat X/Y pairs, as a hatch on a layer chosen by InstalationPlace. ShowSoundZone toggles the
 * zone graphics and calls DrawZone, which redraws only when a room contour is found. Supply,
 * current and battery values come from the record, with fixed fallbacks when it is missing.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Data;
using Prisarix.Data.UI;
using Prisarix.Kit.Reflection;
using Prisarix.OPS.Attributes;
using Prisarix.OPS.Db.DbTables.DbAnnunciators;
using Prisarix.OPS.Db.DbTables.DbDevices;
using Prisarix.OPS.Db.Enums;
using Prisarix.OPS.Enums;
using Prisarix.OPS.Impl.PropertyVisible;
using Prisarix.OPS.Interfaces.OpsDeviceShells;
using Prisarix.OPS.Interfaces.OpsDeviceShells.FireAlarm;
using Prisarix.OPS.Interfaces.OpsSubjectArea;
using Prisarix.OPS.Localization;
using Prisarix.OPS.Module.PointSensorZones;
using Prisarix.OPS.OpsImages;
using Prisarix.Reflection;
using Prisarix.SCS;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Impl.Devices.FireAlarm;

[Acad.UgoType(5002, Version = 33, Text = ObjectLibOpsLocalizationDictionary.P_FPS_NAME)]
[DbMapType(typeof(DbOpsFirePointSensor))]
[MainImplementedInterface(typeof(IOpsFirePointSensor),DeviceCreateType.SingleElectricalObject)]
public sealed class OpsFirePointSensor : OpsFireSensor,IOpsFirePointSensor
{
    public const int Version = 33;

    /// <summary>
    /// Null when the record is not a DbOpsFirePointSensor; members such as Image, KzChainAllowed
    /// and MarkVariantId read it directly and so need a record of this type.
    /// </summary>
    public new DbOpsFirePointSensor Db => (DbRef as DbOpsFirePointSensor);

    protected override IDbObject EmptyDbRef() => DbOpsFirePointSensor.EmptyObjRef;

    /// <summary>
    /// Zone outline stored flat as X, Y, X, Y and so on, two entries per vertex; Z is not kept.
    /// </summary>
    [UgoProperty]
    public List<double> ZoneVerticesData { get; set; } = new List<double>();

    [UgoProperty]
    [Property(Category = ObjectLibOpsLocalizationDictionary.P_FPS_CATEGORY_HEIGHT_CHARACHTERISTICS,
        Text = ObjectLibOpsLocalizationDictionary.P_TXT_HEIGHTS)]
    [DynamicPropertyFilter(typeof(IsManualFirePointSensor))]
    public string ManualFireAlarmFireZone { get; set; } = string.Empty;

    /// <summary>
    /// Backing field, so that the FireProtectionZoneType setter can also clear FireProtectionZone.
    /// </summary>
    private string _fireProtectionZoneType = string.Empty;

    [UgoProperty, PropertyOrder(211)]
    [Property(Category = ObjectLibOpsLocalizationDictionary.P_FPS_CATEGORY_HEIGHT_CHARACHTERISTICS,
        Text = CaeProjectLocalizationDictionary.P_TXT_FIRE_PROTECTION_ZONE,
        TypeConverter = typeof(FireProtectionZoneNamesConverter))]
    [DynamicPropertyFilter(typeof(IsRemoteStartDeviceFirePointSensor))]
    public string FireProtectionZone { get; set; } = string.Empty;

    public OpsFirePointSensor(IAcadNet net) : base(net)
    {
    }

    protected override void OnMountingHeightChanged()
    {
        // The base handling runs first, then SetInstallPlace is called with the updated height.
        base.OnMountingHeightChanged();
        this.SetInstallPlace();
    }

    /// <summary>
    /// Only the Handpoint type is excluded; every other type, HandStartPoint included, may join a
    /// KZ chain.
    /// </summary>
    public override bool KzChainAllowed => Db.FirePointSensorType != OpsFirePointSensorTypeEnum.Handpoint;

    [UgoProperty, Property(
        Text = ObjectLibOpsLocalizationDictionary.PI_DOYL,
        Category = ObjectLibOpsLocalizationDictionary.P_FPS_CATEGORY_HEIGHT_CHARACHTERISTICS)]
    public OpsFpsInstPlace InstalationPlace { get; set; }

    /// <summary>
    /// A missing record counts as not autonomous.
    /// </summary>
    public override bool GetAutonomousMode() => Db?.IsStandAloneMode ?? false;

    public override System.Enum Image
    {
        get
        {
            // Default icon; types not listed, such as HandStartPoint, keep it, and spGas maps to
            // it explicitly.
            var result = OpsImages.OpsImages.PointSensor;
            switch (Db.FirePointSensorType)
            {
                case OpsFirePointSensorTypeEnum.Point:
                    result = OpsImages.OpsImages.PointSensor;
                    break;
                case OpsFirePointSensorTypeEnum.HeatPoint:
                    result = OpsImages.OpsImages.HeatSensor;
                    break;
                case OpsFirePointSensorTypeEnum.SmokePoint:
                    result = OpsImages.OpsImages.SmokeSensor;
                    break;
                case OpsFirePointSensorTypeEnum.Handpoint:
                    result = OpsImages.OpsImages.HandFirePointSensor;
                    break;
                case OpsFirePointSensorTypeEnum.spGas:
                    result = OpsImages.OpsImages.PointSensor;
                    break;
            }
            return result;
        }
    }

    public override List<IDbSpecificationObject> GetChildReportObjects(IMarkersFiltersInfo specFiltersInfo)
    {
        var result = base.GetChildReportObjects(specFiltersInfo);

        // The sensor base is added only when the base flag is set, the id resolves to a record and
        // the filter shows this sensor; a null list from the base stays null.
        if (HasBase && SensorBase != null && specFiltersInfo.ShowObject(this))
            result?.Add(SensorBase);

        return result;
    }

    string ILabeledObjectEx.MarkVariantId
    {
        get
        {
            // Handpoint and HandStartPoint get their own mark variants; all other types share the
            // point sensor mark.
            if (Db.FirePointSensorType == OpsFirePointSensorTypeEnum.Handpoint)
                return OpsSettingFields.MARK_HAND_POINT_SENSOR;

            if (Db.FirePointSensorType == OpsFirePointSensorTypeEnum.HandStartPoint)
                return OpsSettingFields.MARK_HAND_START_POINT_SENSOR;

            return OpsSettingFields.MARK_POINT_SENSOR;
        }
    }

    /// <summary>
    /// Both currents fall back to 0 when the record is missing.
    /// </summary>
    double ICurrentProvider.IstandBy => Db?.DutyCurrent ?? 0;

    double ICurrentProvider.Ialarm => Db?.FireCurrent ?? 0;

    /// <summary>
    /// Unlike battery supply, this defaults to true when no record exists.
    /// </summary>
    public bool IsTrainSupply => Db?.TrainSupply ?? true;

    public bool IsBatterySupply => Db?.IsBatterySupply ?? false;
    /// <summary>
    /// Same value as IsBatterySupply.
    /// </summary>
    public bool HasBatteries => IsBatterySupply;

    [UgoProperty, PropertyOrder(105)]
    [Property(Text = ObjectLibOpsLocalizationDictionary.PI_BATT_TYPE, Category = ObjectLibOpsLocalizationDictionary.P_CATEGORY_SUPPLY,
        EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.OpsDeviceHasBattery))]
    [TypeConverter(typeof(DbIdConverter<DbOpsStorageBattery>))]
    public int BatteryDbId { get; set; }

    /// <summary>
    /// Resolves BatteryDbId against the net's database objects; null when the lookup finds no
    /// storage battery record.
    /// </summary>
    public DbOpsStorageBattery Battery => Net.DatabaseObjects.GetDataObject(typeof(DbOpsStorageBattery), BatteryDbId)?.Object as DbOpsStorageBattery;

    [PropertyOrder(106)]
    [Property(Text = ObjectLibOpsLocalizationDictionary.PI_BATT_COUNT, Category = ObjectLibOpsLocalizationDictionary.P_CATEGORY_SUPPLY, EditorType = typeof(DbIdEditorT<DbOpsStorageBattery>), HasResetMenuItem = true)]
    [DynamicPropertyFilter(typeof(PropertyVisible.PropertyVisible.OpsDeviceHasBattery))]
    public int BatteryCount => Db.BatteryCount;


    private Point3d BoxSize
    {
        get
        {
            // A missing record or a width or height of 10 or less yields the zero point, which
            // GetOpsDevice3DViews treats as no body.
            if (Db == null || Db.DbWidth <= 10 || Db.DbHeight <= 10)
                return new Point3d(0, 0, 0);

            // Width is used for both X and Y, giving a square footprint; width 100 and height 50
            // give (100, 100, 50).
            return new Point3d(Db.DbWidth, Db.DbWidth, Db.DbHeight);
        }
    }

    protected override List<IViewPart> GetOpsDevice3DViews()
    {
        // Only Point and HeatPoint sensors get this body; all other types use the base views.
        if (Db is { FirePointSensorType: OpsFirePointSensorTypeEnum.Point or OpsFirePointSensorTypeEnum.HeatPoint})
        {

            var result = new List<IViewPart>();
            var box = BoxSize;
            // A zero box leaves the list empty, so these types then have no 3D view at all.
            if (box!=new Point3d(0,0,0))
            {
                var depth = box.Y;
                var height = box.Z;
                // Radius is half the width and the position is Z = -height/2: width 100 and height
                // 50 give radius 50 at Z -25.
                var cyindre = ConeViewPart.GetCylinder(new Point3d(0, 0, -height / 2), depth / 2, height, true, 0, 0, 0);
                result.Add(cyindre);
            }

            return result;
        }

        return base.GetOpsDevice3DViews();
    }

    [PropertyOrder(200)]
    [Property(Category =ObjectLibOpsLocalizationDictionary.P_FPS_CATEGORY_HEIGHT_CHARACHTERISTICS,
       Text = ObjectLibOpsLocalizationDictionary.P_SHOW_SOUND_ZONE)]
    [DynamicPropertyFilter(typeof(IsHaveFireProtectionZone))]
    public bool ShowSoundZone
    {
        // A missing record counts as having a zone; the result also needs the graphics context to
        // be visible.
        get => (Db?.IsHaveProtectionZone ?? true) && WoGraphicContext.IsWoGraphicsVisible;
        set
        {
            // Compares against the context flag rather than the getter, so a sensor without a
            // protection zone still switches the flag.
            if(WoGraphicContext.IsWoGraphicsVisible == value)
                return;

            WoGraphicContext.IsWoGraphicsVisible = value;

            // Turning on redraws the zone; turning off only changes the flag here.
            if(value)
                DrawZone();
        }
    }

    public void SetZoneVisibility(bool visible)
    {
        ShowSoundZone = visible;
    }

    private double _zoneRadius = 0;
    [Acad.UgoProperty, PropertyOrder(201)]
    [Property(Category =ObjectLibOpsLocalizationDictionary.P_FPS_CATEGORY_HEIGHT_CHARACHTERISTICS,
       Text = ObjectLibOpsLocalizationDictionary.P_TXT_FIRE_PROTECTION_ZONE_RADIUS, ReadOnly = true)]
    [DynamicPropertyFilter(typeof(IsHaveFireProtectionZone))]
    public double ZoneRadius
    {
        // Reads 0 whenever the record says the sensor has no protection zone, whatever was stored.
        get => (Db?.IsHaveProtectionZone ?? true) ? _zoneRadius : 0;
        // Negative values are stored as 0, e.g. -2.5 becomes 0.
        set => _zoneRadius = value > 0 ? value : 0;
    }

    [UgoProperty, PropertyOrder(210)]
    [Property(Category = ObjectLibOpsLocalizationDictionary.P_FPS_CATEGORY_HEIGHT_CHARACHTERISTICS,
        Text = CaeProjectLocalizationDictionary.P_TXT_FIRE_PROTECTION_ZONE_TYPE,
        TypeConverter = typeof(FireProtectionZonesConverter))]
    [DynamicPropertyFilter(typeof(IsRemoteStartDeviceFirePointSensor))]
    public string FireProtectionZoneType
    {
        get => _fireProtectionZoneType;
        set
        {
            _fireProtectionZoneType = value;
            
            // A new zone type resets the chosen zone name, except while serialization is in
            // progress, so a loaded zone name is not wiped.
            if (!SerializationInProgress)
                FireProtectionZone = string.Empty;
        }
    }

    public void SetZoneContour(IReadOnlyList<Point3d> sensorZoneContour)
    {
        // Replaces the whole outline; an empty list leaves no vertices, so Redraw2D falls back to
        // the circle.
        ZoneVerticesData.Clear();
        ZoneVerticesData.AddRange(ConvertPointsToData(sensorZoneContour));
    }
    public IEnumerable<double> ConvertPointsToData(IReadOnlyList<Point3d> vertices)
    {
        // Lazy iterator; the Z of each vertex is dropped.
        foreach (var vertex in vertices)
        {
            yield return vertex.X;
            yield return vertex.Y;
        }
    }
    private IReadOnlyList<Point3d> GetZoneVertices()
    {
        // Integer division drops a trailing unpaired value, e.g. 7 entries give 3 vertices.
        var pointCount = ZoneVerticesData.Count / 2;
        var result = new List<Point3d>(pointCount);

        for (int i = 0; i < pointCount; i++)
        {
            result.Add(new Point3d(ZoneVerticesData[2 * i], ZoneVerticesData[2 * i + 1], 0));
        }

        return result;
    }

    public void DrawZone()
    {
        // Without a room contour for this sensor nothing is redrawn.
        if (this.GetContour<RoomContour>() is null)
            return;
            
        UpdateView();
        // After the view update the object is moved to the bottom of the draw order.
        SendToBottomZOrder();
    }

    protected override void Redraw2D()
	{
        Point3d center = new Point3d(0, 0, 0);
		// Circle only when a radius exists and no outline is stored; the sweep stops at 1.999π,
		// just short of a full turn, and the radius is multiplied by 1000, e.g. 3 gives 3000.
		if (ZoneRadius > 0 && !(ZoneVerticesData.Count > 0))
		{
			WoGraphicContext.WoGraphicsAddArc(center, new Point3d(0, 0, 1), 0, 1.999 * System.Math.PI, this.ZoneRadius * 1000, OpsSettingFields.ConeLayerName, localCs: true);
		}
		if (ZoneRadius > 0 && ZoneVerticesData.Count > 0)
		{
            var contour = GetZoneVertices();
            // Outlines of three vertices or fewer are not hatched, so nothing is drawn for them.
            if(contour.Count > 3)
			    WoGraphicContext.WoGraphicsAddHatch(contour, GetZoneLayer(), true);
		}
	}

    /// <summary>
    /// Layer names match the three zone layers the default layer setter creates; any other
    /// placement value throws.
    /// </summary>
    private string GetZoneLayer() => InstalationPlace switch
    {
        OpsFpsInstPlace.Wall => "OPS_FIRE_SENSOR_ZONE",
        OpsFpsInstPlace.Ceiling => "OPS_CEIL_FIRE_SENSOR_ZONE",
        OpsFpsInstPlace.Floor => "OPS_FLOOR_FIRE_SENSOR_ZONE",
        _ => throw new System.ArgumentOutOfRangeException()
    };

    #region ExplicitInterfaceImplementations

    /// <summary>
    /// Both explicit implementations forward to the base members.
    /// </summary>
    string IOpsDevice.ObjectLabel
    {
        get => base.ObjectLabel;
        set => base.ObjectLabel = value;
    }

    IDbObject IBusDevice.Db => base.Db;

    #endregion
}
