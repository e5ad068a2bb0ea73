/*
 * Generates the outline of a section item at a given angle, as a circle or a closed polyline, and
 * caches each result by item and angle. GenerateProfile checks the cache first and otherwise
 * dispatches on the item's run-time type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Extensions;
using Prisarix.Utils.Point3d;

namespace CadLibTools.ViewParts;

public class ProfileInfo
{
}

public sealed class CircleProfileInfo : ProfileInfo
{
    public Point3d Center { get; set; }
    public double Radius { get; set; }
}

public sealed class PolylineProfileInfo : ProfileInfo
{
    public List<Point3d> ProfilePoints { get; } = new();
}

public sealed class SectionItemProfileGenerator
{
    /// <summary>
    /// Ключ по параметрам для генерации профиля сечения
    /// </summary>
    private readonly struct ProfileInfoKey : IEquatable<ProfileInfoKey>
    {
        private readonly SectionItem _sectionItem;
        private readonly double _angle;

        public ProfileInfoKey(SectionItem sectionItem, double angle)
        {
            _sectionItem = sectionItem;
            _angle = angle;
        }

        public bool Equals(ProfileInfoKey other)
        {
            // Angles closer than 1e-05 count as the same, so nearly equal angles share one cached
            // profile.
            return _sectionItem.Equals(other._sectionItem) && _angle.EqualsWithEpsilon(other._angle, 1e-05);
        }

        /// <summary>
        /// A default key, as FirstOrDefault returns when nothing matches, has no section item and
        /// so reads as empty.
        /// </summary>
        public bool IsEmpty => _sectionItem == null;
    }

    private readonly List<KeyValuePair<ProfileInfoKey, ProfileInfo>>
        _cache = new();

    public ProfileInfo GenerateProfile(SectionItem sectionItem, double angle)
    {
        var profileKey = new ProfileInfoKey(sectionItem, angle);

        var cacheEntry = _cache.FirstOrDefault(kv => kv.Key.Equals(profileKey));
        
        if (!cacheEntry.Key.IsEmpty)
        {
            return cacheEntry.Value;
        }
        
        // The dynamic argument picks the overload by the item's actual type; any other type has no
        // matching overload and the call fails at run time.
        var r = GenerateProfileBySectionItem(sectionItem as dynamic, angle);
        _cache.Add(new KeyValuePair<ProfileInfoKey, ProfileInfo>(profileKey, r));
        return r;
    }

    private ProfileInfo GenerateProfileBySectionItem(CircleSectionItem sectionItem, double angle)
    {
        return new CircleProfileInfo
        {
            Center = new Point3d(sectionItem.ShiftX, -sectionItem.ShiftY, 0),
            Radius = sectionItem.Radius
        };
    }

    private ProfileInfo GenerateProfileBySectionItem(BoxSectionItem sectionItem, double angle)
    {
        var profile = new PolylineProfileInfo();
        var c = new Point3d(sectionItem.ShiftX, -sectionItem.ShiftY, 0);

        // Corners are rotated a quarter turn past the angle and only then offset by the shift; at
        // angle 0, a box with X 2 and Y 1 spans 1 along X and 2 along Y.
        profile.ProfilePoints.Add(c + new Point3d(-sectionItem.X / 2, sectionItem.Y / 2, 0)
            .GetRotated(Point3d.AxeZ, angle + Math.PI/2)); //tl
        profile.ProfilePoints.Add(c + new Point3d(sectionItem.X / 2, sectionItem.Y / 2, 0)
            .GetRotated(Point3d.AxeZ, angle + Math.PI/2)); //tr
        profile.ProfilePoints.Add(c + new Point3d(sectionItem.X / 2, -sectionItem.Y / 2, 0)
            .GetRotated(Point3d.AxeZ, angle + Math.PI/2)); //br
        profile.ProfilePoints.Add(c + new Point3d(-sectionItem.X / 2, -sectionItem.Y / 2, 0)
            .GetRotated(Point3d.AxeZ, angle + Math.PI/2)); //bl
        // Repeating the first corner closes the outline, giving five points.
        profile.ProfilePoints.Add(profile.ProfilePoints.First());
        return profile;
    }

    private ProfileInfo GenerateProfileBySectionItem(PolyLineSectionItem sectionItem, double angle)
    {
        var profile = new PolylineProfileInfo();

        sectionItem.Points.ForEach(p =>
        {
            profile.ProfilePoints.Add(new Point3d(p.X, p.Y, p.Z)
                .GetRotated(Point3d.AxeZ, angle + Math.PI/2));
        });

        // The closing point is added only when the list is not already closed; an empty point list
        // makes First throw.
        if (profile.ProfilePoints.First() != profile.ProfilePoints.Last())
        {
            profile.ProfilePoints.Add(profile.ProfilePoints.First());
        }

        return profile;
    }
}
