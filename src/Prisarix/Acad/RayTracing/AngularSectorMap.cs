/*
 * Buckets obstacle segment indices by the angular sector they cover as seen from an origin point,
 * so a ray from that origin toward a target is tested only against its sector's bucket. The table
 * is built on the first query and rebuilt whenever the query origin differs from the cached one,
 * reusing the existing sector lists. Each segment's angular range is widened by one sector on both
 * sides and wrapped around the 0/2π seam, and a segment with an endpoint at the origin goes into
 * every sector.
 */
using System;
using System.Collections.Generic;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Extensions;
using Prisarix.Utils;

namespace Prisarix.Acad.RayTracing;

/// <summary>
/// Разбивает углы вокруг источника излучения на секторы и хранит сегменты, которые могут пересекать эти секторы.
/// </summary>
internal sealed class AngularSectorMap
{
    private const double TwoPi = Math.PI * 2.0;
    private const int SectorsPerSegment = 4;
    private const int MinSectorCount = 64;
    private const int MaxSectorCount = 4096;
    /// <summary>
    /// Shared empty bucket handed out for sectors never filled and for rays with no direction.
    /// </summary>
    private static readonly List<int> EmptySector = new List<int>();

    private readonly PlanarSegments _segments;
    private readonly int _sectorCount;
    private readonly double _sectorsPerRadian;
    private List<int>[] _segmentsBySector;
    private double _originX;
    private double _originY;

    /// <summary>
    /// Инициализирует карту секторов для сегментированной геометрии препятствий.
    /// </summary>
    public AngularSectorMap(PlanarSegments segments)
    {
        Guard.ThrowIf.Argument.IsNull(segments);

        _segments = segments;
        _sectorCount = GetSectorCount(segments.Count);
        _sectorsPerRadian = _sectorCount / TwoPi;
    }

    /// <summary>
    /// Возвращает заранее рассчитанные сегменты для сектора, покрывающего луч от источника.
    /// </summary>
    public bool TryGetSegmentsToward(double originX, double originY, double targetX, double targetY,
        out ReadOnlyList<int> segments)
    {
        EnsureBuilt(originX, originY);

        // A target coinciding with the origin has no direction, so the caller gets an empty list
        // and false.
        if (!TryGetAngle(targetX - originX, targetY - originY, out double angle))
        {
            segments = EmptySector.ToReadOnly();
            return false;
        }

        segments = (_segmentsBySector?[SectorOfAngle(angle)] ?? EmptySector).ToReadOnly();
        return true;
    }

    /// <summary>
    /// Four sectors per segment, clamped: 10 segments give 40, raised to 64; 2000 segments give
    /// 8000, cut to 4096.
    /// </summary>
    private static int GetSectorCount(int segmentCount) =>
        Math.Clamp(segmentCount * SectorsPerSegment, MinSectorCount, MaxSectorCount);

    private void EnsureBuilt(double originX, double originY)
    {
        // Exact double comparison: any change of origin, however small, rebuilds every sector.
        if (_segmentsBySector is not null && originX.Equals(_originX) && originY.Equals(_originY))
        {
            return;
        }

        Build(originX, originY);
        _originX = originX;
        _originY = originY;
    }

    private void Build(double originX, double originY)
    {
        if (_segmentsBySector is null)
        {
            _segmentsBySector = new List<int>[_sectorCount];
        }
        else
        {
            ClearSectors();
        }

        for (int i = 0; i < _segments.Count; i++)
        {
            bool startHasDirection = TryGetAngle(_segments.StartX(i) - originX,
                _segments.StartY(i) - originY, out double startAngle);
            bool endHasDirection = TryGetAngle(_segments.EndX(i) - originX,
                _segments.EndY(i) - originY, out double endAngle);

            if (!startHasDirection || !endHasDirection)
            {
                AddToAllSectors(i);
                continue;
            }

            double minAngle = Math.Min(startAngle, endAngle);
            double maxAngle = Math.Max(startAngle, endAngle);
            double span = maxAngle - minAngle;
            // Seen from a point off the segment's line, a segment subtends less than π, so a span
            // of π means the origin lies on the segment between its ends and the segment is placed
            // in every sector.
            if (span.EqualsWithEpsilon(Math.PI))
            {
                AddToAllSectors(i);
            }
            else if (span > Math.PI)
            {
                AddToSectorRange(i, maxAngle, TwoPi);
                AddToSectorRange(i, 0.0, minAngle);
            }
            else
            {
                AddToSectorRange(i, minAngle, maxAngle);
            }
        }
    }

    private void ClearSectors()
    {
        for (int i = 0; i < _sectorCount; i++)
        {
            _segmentsBySector?[i]?.Clear();
        }
    }

    private void AddToSectorRange(int segment, double fromAngle, double toAngle)
    {
        // Widening by one sector on each side lets a ray near a sector border still see the
        // segment; -1 and sectorCount wrap through the modulo below to the last and first sectors.
        int first = SectorOfAngle(fromAngle) - 1;
        int last = SectorOfAngle(toAngle) + 1;
        for (int sector = first; sector <= last; sector++)
        {
            int normalizedSector = ((sector % _sectorCount) + _sectorCount) % _sectorCount;
            AddToSector(normalizedSector, segment);
        }
    }

    private void AddToAllSectors(int segment)
    {
        for (int sector = 0; sector < _sectorCount; sector++)
        {
            AddToSector(sector, segment);
        }
    }

    private void AddToSector(int sector, int segment)
    {
        // Build adds all sectors of one segment before moving to the next, so comparing with the
        // last entry keeps each segment once per sector even when padded or wrapped ranges
        // overlap.
        var sectorSegments = _segmentsBySector![sector] ??= new List<int>();
        if (sectorSegments.Count > 0 && sectorSegments[^1] == segment)
        {
            return;
        }

        sectorSegments.Add(segment);
    }

    private static bool TryGetAngle(double deltaX, double deltaY, out double angle)
    {
        if (deltaX.IsZero() && deltaY.IsZero())
        {
            angle = 0.0;
            return false;
        }

        // Atan2 returns (-π, π]; negatives are shifted so every angle falls in [0, 2π).
        angle = Math.Atan2(deltaY, deltaX);
        if (angle < 0.0)
        {
            angle += TwoPi;
        }

        return true;
    }

    private int SectorOfAngle(double angle)
    {
        // With 64 sectors, π/2 times 64/2π gives 16; an angle that rounds up to 2π would give 64
        // and is clamped to the last sector.
        int sector = (int)(angle * _sectorsPerRadian);
        if (sector < 0)
        {
            return 0;
        }

        return sector < _sectorCount ? sector : _sectorCount - 1;
    }
}
