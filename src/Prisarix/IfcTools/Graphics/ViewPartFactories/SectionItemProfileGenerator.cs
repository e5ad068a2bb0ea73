/*
 * Turns a SectionItem into an IFC 2D area profile, choosing a polyline, circle or rectangle
 * profile from the item's runtime type. GenerateProfile is the single entry point. It checks a
 * list cache keyed by the item and angle, and on a miss builds the profile and stores it. Repeated
 * requests for an equal item and angle therefore reuse the same profile entity in the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xbim.Ifc4.Interfaces;
using Prisarix.Acad;
using Prisarix.Utils.Point3d;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Extensions;

namespace Prisarix.IfcTools.Graphics.ViewPartFactories;

internal sealed class SectionItemProfileGenerator
{
    public ProfileInfo GenerateProfile(SectionItem sectionItem, double angle, IIfcModelDecorator model)
    {
        var profileKey = new ProfileInfoKey(sectionItem, angle);
        // Linear scan of the cache. When nothing matches, FirstOrDefault yields a default pair
        // whose key holds a null item, which IsEmpty reports as a miss.
        var cacheResult = _cache.FirstOrDefault(kv => kv.Key.Equals(profileKey));
        if (!cacheResult.Key.IsEmpty) return cacheResult.Value;
        // The dynamic cast picks the overload from the item's runtime type. A subtype with none of
        // the overloads below fails to bind at run time.
        var profileInfo = GenerateProfileDefBySectionItem((dynamic)sectionItem, angle, model);
        _cache.Add(new KeyValuePair<ProfileInfoKey, ProfileInfo>(profileKey, profileInfo));
        return profileInfo;
    }

    private ProfileInfo GenerateProfileDefBySectionItem(PolyLineSectionItem sectionItem, double angle, IIfcModelDecorator model)
    {
        var profile = model.InstanceFactory.ArbitraryClosedProfileDef();
        profile.ProfileType = IfcProfileTypeEnum.AREA;
        var polyLine = model.InstanceFactory.Polyline();
        profile.OuterCurve = polyLine;
        foreach (Point3d p in sectionItem.Points)
            polyLine.Points.Add(model.CreatePoint(p.X, p.Y));
        // Re-adding the first point closes the outer curve. An item with no points makes First()
        // throw.
        polyLine.Points.Add(polyLine.Points.First());
        return new ProfileInfo(profile);
    }

    private ProfileInfo GenerateProfileDefBySectionItem(CircleSectionItem sectionItem, double angle, IIfcModelDecorator model)
    {
        var profile = model.InstanceFactory.CircleProfileDef();
        profile.ProfileType = IfcProfileTypeEnum.AREA;
        profile.Radius = sectionItem.Radius;
        var location = model.InstanceFactory.CartesianPoint();
        // The shift is turned a quarter turn into profile coordinates, so ShiftX=2 and ShiftY=5
        // give location (-5, 2). The angle is not used here.
        location.SetXY(-sectionItem.ShiftY, sectionItem.ShiftX);
        profile.Position = model.InstanceFactory.Axis2Placement2D();
        profile.Position.Location = location;
        return new ProfileInfo(profile);
    }

    private ProfileInfo GenerateProfileDefBySectionItem(BoxSectionItem sectionItem, double angle, IIfcModelDecorator model)
    {
        var profile = model.InstanceFactory.RectangleProfileDef();
        profile.ProfileType = IfcProfileTypeEnum.AREA;
        profile.XDim = sectionItem.X;
        profile.YDim = sectionItem.Y;
        var location = model.CreatePoint(-sectionItem.ShiftY, sectionItem.ShiftX);
        profile.Position = model.InstanceFactory.Axis2Placement2D();
        profile.Position.Location = location;
        // The rectangle's local X axis is the global X axis rotated by angle about Z, so its sides
        // follow the requested rotation.
        Point3d dir = Point3d.AxeX.RotateBy(angle, Point3d.AxeZ);
        profile.Position.RefDirection = model.CreateDirection(dir.X, dir.Y);
        return new ProfileInfo(profile);
    }

    private readonly List<KeyValuePair<ProfileInfoKey, ProfileInfo>> _cache = [];

    /// <summary>
    /// Cache key. The angle is compared within 1e-05, so angles that differ only by rounding share
    /// one cached profile.
    /// </summary>
    private readonly struct ProfileInfoKey(SectionItem sectionItem, double angle) : IEquatable<ProfileInfoKey>
    {
        private readonly SectionItem _sectionItem = sectionItem;
        private readonly double _angle = angle;

        public bool Equals(ProfileInfoKey other) => _sectionItem.Equals(other._sectionItem) && _angle.EqualsWithEpsilon(other._angle, 1e-05);

        /// <summary>
        /// Used only to recognise the default key that FirstOrDefault returns on a miss.
        /// </summary>
        public bool IsEmpty => _sectionItem == null;
    }
}
