/*
 * Presents one rectangular placement zone of a room, at one install place (room, ceiling or floor
 * volume), as editable properties. The fire zone label and calculation method are read and written
 * in one of two ways. If the room's fire zone structure is EntireRoomZone, they go through the
 * room-level properties for that place. Otherwise they go through an OpsRoomFireZone entry in the
 * room's CustomFireZones, keyed by install place and rectangle name. That entry is created and
 * added on the first write, while reads never add one. Every effective write ends with SaveMe. The
 * zone area is computed lazily from the intersection of the room contour and the rectangle, then
 * cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Localization;
using Prisarix.CAE.RoomsAndFloors.EntityInstaller;
using Prisarix.Extensions;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.OPS.Enums;
using Prisarix.OPS.GostTable;
using Prisarix.OPS.Localization;
using Prisarix.Platform;
using Prisarix.Reflection;
using Prisarix.Utils.Geometry3d;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.OpsContours;

/// <summary>
/// Обёртка для пользовательского интерфейса
/// отображает информацию для расстановшиков (помещения с зонами)
/// </summary>
public sealed class OpsRoomFireZonePrpWrapper
{
    /// <summary>
    /// Owns the fire zone structure, the three room-level label and algorithm pairs,
    /// CustomFireZones and the contour. Every read and write goes through it, and its SaveMe
    /// persists changes.
    /// </summary>
    private readonly OpsRoomExtension _roomExtension;
    /// <summary>
    /// Selects which room-level property pair is used. A value other than RoomVolume, CeilVolume or
    /// FloorVolume makes CreateFireZone and the whole-room setters throw
    /// ArgumentOutOfRangeException. Reads therefore throw too, unless a matching custom entry
    /// already exists.
    /// </summary>
    private readonly OpsFpsInstPlace _instPlace;
    /// <summary>
    /// Holds the cached intersection vertices, null until GetContourPoints first runs. It is never
    /// reset, so later changes to the room contour or rectangle are not picked up.
    /// </summary>
    private IReadOnlyList<Point3d>? _intersectionContour;

    public RoomRectZone RectZone { get; }

    /// <summary>
    /// A value of -1 means not yet computed. Any non-negative value is the cached area in drawing
    /// units squared, before conversion in ZoneArea.
    /// </summary>
    private double _zoneArea = -1;

    public OpsRoomFireZonePrpWrapper(OpsRoomExtension roomExtension, OpsFpsInstPlace instPlace, RoomRectZone rectZone)
    {
        Guard.ThrowIf.Argument.IsNull(rectZone);
        Guard.ThrowIf.Argument.IsNull(roomExtension);

        _roomExtension = roomExtension;
        _instPlace = instPlace;

        // The name string is copied once and, with the install place, is the lookup key for the
        // custom entry.
        RectZoneName = rectZone.RectName;
        RectZone = rectZone;
    }

    /// <summary>
    /// наименование зоны
    /// </summary>
    [PropertyOrder(100)]
    [Property(Text = CaeProjectLocalizationDictionary.Имя_прямоугольной_зоны_расстановщика, Category = ObjectLibOpsLocalizationDictionary.Зона_расстановщика, ReadOnly = true)]
    public string RectZoneName { get; }

    /// <inheritdoc />
    public override string ToString()
    {
        // The result has the form "name [label] method". For example, rectangle "R1" with label
        // "Z2" gives "R1 [Z2] " followed by the enum's string value. Both property reads may build
        // an unsaved zone when no entry exists.
        string sen = EnumManager.GetStringValue(FireSensorAlgorithm);
        return $"{RectZoneName} [{FireZoneName}] {sen}";
    }

    /// <summary>
    /// наименование зоны пожарной сигнализации.
    /// Метки зон в помещении - общие для всех расчётных методик
    /// </summary>
    [PropertyOrder(101)]
    [Property(Text = PlatformLocalizationDictionary.Имя, Category = ObjectLibOpsLocalizationDictionary.Зона_расстановщика)]
    public string FireZoneName
    {
        get
        {
            // In whole-room mode GetRoomFireZone always returns null, so the label comes from a
            // new zone seeded with the room-level label for this place. That zone is not added to
            // CustomFireZones.
            OpsRoomFireZone? roomFireZone = GetRoomFireZone();
            if (roomFireZone != null)
                return roomFireZone.FireZoneName;

            OpsRoomFireZone newZone = CreateFireZone();
            return newZone.FireZoneName;
        }

        set
        {

            // Comparing with the current effective value skips the write and SaveMe when nothing
            // changes.
            if( FireZoneName == value )
                return;

            // Whole-room writes go straight to the room-level label for this install place.
            // Compound writes go to the per-rectangle entry.
            if( _roomExtension.FireZoneStructure == OpsRoomFireZoneStructure.EntireRoomZone )
            {
                switch( _instPlace )
                {
                    case OpsFpsInstPlace.RoomVolume:
                        _roomExtension.RoomFireZoneLabelPrp = value;
                        break;

                    case OpsFpsInstPlace.CeilVolume:
                        _roomExtension.CeilFireZoneLabelPrp = value;
                        break;

                    case OpsFpsInstPlace.FloorVolume:
                        _roomExtension.FloorFireZoneLabelPrp = value;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                // On the first write the entry is created with room-level defaults and added, then
                // overwritten with the new label.
                OpsRoomFireZone zone = GetOrCreateRoomFireZone();
                zone.FireZoneName = value;
            }

            // Runs after either branch so the room extension, including any newly added entry, is
            // persisted.
            _roomExtension.SaveMe();
        }
    }

    /// <summary>
    /// алгоритм расчёта
    /// </summary>
    [PropertyOrder(102)]
    [Property(Text = ObjectLibOpsLocalizationDictionary.Методика_расчёта, Category = ObjectLibOpsLocalizationDictionary.Зона_расстановщика)]
    public OpsFpInstallAlgorithms FireSensorAlgorithm
    {
        get
        {
            OpsRoomFireZone? roomFireZone = GetRoomFireZone();
            if( roomFireZone != null )
                return roomFireZone.FireSensorAlgorithm;

            OpsRoomFireZone newZone = CreateFireZone();
            return newZone.FireSensorAlgorithm;
        }

        set
        {
            // Uses the same unchanged-value shortcut as FireZoneName, so SaveMe only runs on a
            // real change.
            if( FireSensorAlgorithm == value )
                return;

            // Like the label, for a whole-room structure the method goes to the room-level
            // property for this install place.
            if( _roomExtension.FireZoneStructure == OpsRoomFireZoneStructure.EntireRoomZone )
            {
                switch( _instPlace )
                {
                    case OpsFpsInstPlace.RoomVolume:
                        _roomExtension.FireSensorAlgorithm = value;
                        break;

                    case OpsFpsInstPlace.CeilVolume:
                        _roomExtension.CeilFireSensorAlgorithm = value;
                        break;

                    case OpsFpsInstPlace.FloorVolume:
                        _roomExtension.FloorFireSensorAlgorithm = value;
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                OpsRoomFireZone zone = GetOrCreateRoomFireZone();
                zone.FireSensorAlgorithm = value;
            }
            _roomExtension.SaveMe();
        }
    }

    /// <summary>
    /// The only path that adds to CustomFireZones. It is called only from the compound branches of
    /// the setters. Looking up first keeps a second entry with the same key from being added.
    /// </summary>
    private OpsRoomFireZone GetOrCreateRoomFireZone()
    {
        if( GetRoomFireZone() is { } entity )
            return entity;

        OpsRoomFireZone result = CreateFireZone();

        _roomExtension.CustomFireZones.Add(result);

        return result;
    }

    /// <summary>
    /// Builds an unsaved zone with this wrapper's key, seeded from the room-level values for the
    /// install place. An untouched rectangle therefore shows the room's defaults. For example,
    /// CeilVolume copies CeilFireZoneLabelPrp and CeilFireSensorAlgorithm.
    /// </summary>
    private OpsRoomFireZone CreateFireZone()
    {
        var result = new OpsRoomFireZone(_roomExtension.Net)
        {
            InstallPlace = _instPlace,
            RectZoneName = RectZoneName,
        };

        switch( _instPlace )
        {
            case OpsFpsInstPlace.RoomVolume:
                result.FireZoneName = _roomExtension.RoomFireZoneLabelPrp;
                result.FireSensorAlgorithm = _roomExtension.FireSensorAlgorithm;
                break;

            case OpsFpsInstPlace.CeilVolume:
                result.FireZoneName = _roomExtension.CeilFireZoneLabelPrp;
                result.FireSensorAlgorithm = _roomExtension.CeilFireSensorAlgorithm;
                break;

            case OpsFpsInstPlace.FloorVolume:
                result.FireZoneName = _roomExtension.FloorFireZoneLabelPrp;
                result.FireSensorAlgorithm = _roomExtension.FloorFireSensorAlgorithm;
                break;

            default:
                throw new ArgumentOutOfRangeException();
        }

        return result;
    }

    /// <summary>
    /// Returns null in whole-room mode. Otherwise it returns the first entry matching both install
    /// place and rectangle name; if several match, only the first is ever used.
    /// </summary>
    private OpsRoomFireZone? GetRoomFireZone()
    {
        if( _roomExtension.FireZoneStructure == OpsRoomFireZoneStructure.EntireRoomZone )
            return null;

        return _roomExtension.CustomFireZones.FirstOrDefault
            (
                _ => _.InstallPlace == _instPlace 
                     && _.RectZoneName == RectZoneName
            );
    }

    /// <summary>
    /// Проверить, попадает ли элемент в зону
    /// </summary>
    /// <param name="checkPoint">координата элемента</param>
    /// <returns>признак попадания</returns>
    public bool IsPointInside(Point3d checkPoint)
    {
        // Tests against the rectangle's vertices only, not against its intersection with the room
        // contour.
        return IsPointInsideChecker.IsPointInside(checkPoint, RectZone.Rect.Vertecies, true);
    }

    /// <summary>
    /// полезная площадь комнаты в квадратных метрах
    /// </summary>
    [PropertyOrder(103)]
    [Property(Text = CaeProjectLocalizationDictionary.Площадь_комнаты, Category = ObjectLibOpsLocalizationDictionary.Зона_расстановщика, ReadOnly = true)]
    public double ZoneArea
    {
        get
        {
            // GetContourPoints fills _zoneArea as a side effect, so its return value is discarded
            // here.
            if( _zoneArea < 0 )
                _ = GetContourPoints();

            const double scale = 1000;
            // Divides by 1000 squared and rounds to two decimals. For example, 12,345,678 gives
            // 12.35.
            return Math.Round(_zoneArea / (scale * scale), 2);
        }
    }

    private IReadOnlyList<Point3d> GetContourPoints()
    {
        if( _intersectionContour != null )
            return _intersectionContour;

        // Intersects the room outline, or an empty list when the room has no contour, with the
        // rectangle. The result may contain several separate pieces.
        IReadOnlyList<Polyline3d> result =
            ContourIntersectionTool.GetContourIntersection
                (
                    _roomExtension.Contour?.CurvePnts ?? new List<Point3d>(),
                    RectZone.Rect.Vertecies
                );

        // With zero or one piece, takes that piece's vertices or null. The area is then computed
        // further down.
        if( result.Count <= 1 )
        {
            _intersectionContour = result
                .FirstOrDefault()
                ?.Vertices;
        }
        else
        {
            // With several pieces, computes each one's area and keeps only the largest for both
            // outline and area. For example, pieces of 4 and 9 units keep the 9.
            var areas = new List<Tuple<double, Polyline3d>>(result.Count);
            foreach( Polyline3d polyline3d in result )
            {
                double area = PolygonAreaCalculator.CalculateContourArea(polyline3d.Vertices);
                areas.Add(new Tuple<double, Polyline3d>(area, polyline3d));
            }

            Tuple<double, Polyline3d>? maxContour = areas.GetMax(t => t?.Item1 ?? 0);
            Guard.ThrowIf.Variable.IsNull(maxContour);
            _intersectionContour = maxContour.Item2?.Vertices;
            _zoneArea = maxContour.Item1;
        }

        // If no piece was found, an empty list is cached so the property does not recompute on
        // later reads.
        _intersectionContour ??= new List<Point3d>();
        
        // Reached with -1 only on the zero-or-one-piece path. The multi-piece path has already
        // stored the largest area.
        if( _zoneArea < 0 )
            _zoneArea = PolygonAreaCalculator.CalculateContourArea(_intersectionContour);

        return _intersectionContour;
    }
}
