/*
 * Builds an IFC sphere for a SphereViewPart as a revolved area solid. The caller uses TryGetCached
 * and AddToCache around Generate. Results are kept in a list and found by a linear scan using the
 * view part's Equals. The solid is placed at the sphere's center, and its circle profile sits at
 * the local origin.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Prisarix.Acad;
using Xbim.Ifc4.Interfaces;

namespace Prisarix.IfcTools.Graphics.ViewPartFactories;

internal sealed class SphereViewPartRepresentationFactory : IViewPartRepresentationFactory
{
    /// <summary>
    /// Revolving a full disk half a turn about one of its diameters sweeps the whole sphere.
    /// </summary>
    private const double HalfCircleAngle = Math.PI;

    public bool TryGetCached(IViewPart viewPart, out ReadOnlyCollection<IIfcRepresentationItem> result)
    {
        var sphereTraceViewPart = (SphereViewPart)viewPart;
        var cacheResult = _cache.FirstOrDefault(kv => kv.Key.Equals(sphereTraceViewPart));
        // A stored null collection looks the same as a miss here.
        if (cacheResult.Value != null) { result = cacheResult.Value; return true; }
        result = null;
        return false;
    }

    public void AddToCache(IViewPart viewPart, ReadOnlyCollection<IIfcRepresentationItem> result)
    {
        _cache.Add(new KeyValuePair<SphereViewPart, ReadOnlyCollection<IIfcRepresentationItem>>((SphereViewPart)viewPart, result));
    }

    public ReadOnlyCollection<IIfcRepresentationItem> Generate(IViewPart viewPart, IIfcModelDecorator model)
    {
        var sphere = (SphereViewPart)viewPart;
        IIfcRevolvedAreaSolid solid = model.InstanceFactory.RevolvedAreaSolid();
        solid.Angle = HalfCircleAngle;
        IIfcAxis1Placement axis = model.InstanceFactory.Axis1Placement();
        axis.Location = model.CreatePoint(0, 0, 0);
        // The local Y axis passes through the center of the profile disk, which lies at the origin
        // of the local XY plane, so it acts as the revolving diameter.
        axis.Axis = model.CreateDirection(0, 1, 0);
        solid.Axis = axis;
        solid.Position = model.InstanceFactory.Axis2Placement3D();
        // Only the location is set, so the sphere's center comes from the view part while the
        // profile stays centered at the local origin.
        solid.Position.Location = model.CreatePoint(sphere.Center);
        IIfcCircleProfileDef profile = model.InstanceFactory.CircleProfileDef();
        profile.ProfileType = IfcProfileTypeEnum.AREA;
        profile.Radius = sphere.Radius;
        profile.Position = model.InstanceFactory.Axis2Placement2D();
        profile.Position.Location = model.CreatePoint(0, 0);
        solid.SweptArea = profile;
        return new List<IIfcRepresentationItem> { solid }.AsReadOnly();
    }

    private readonly List<KeyValuePair<SphereViewPart, ReadOnlyCollection<IIfcRepresentationItem>>> _cache = [];
}
