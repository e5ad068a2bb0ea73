/*
 * Creates IFC extruded area solids from a profile. One overload sweeps the profile along a
 * polyline, making one solid per segment. The other makes a single solid from a direction, length,
 * local X axis and start point that the caller supplies. In both, the placement maps local Z onto
 * the sweep direction and the extrusion runs along local +Z, so the profile lies across the sweep.
 */
namespace Prisarix.IfcTools.Graphics
{
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad.ObjectsStuff;
using Prisarix.Extensions;
using Prisarix.Utils.Point3d;
using Xbim.Ifc4.Interfaces;
    internal sealed class ExtrudedAreaSolidFactory
{
    public List<IIfcRepresentationItem> CreateExtrudedSolid(IIfcProfileDef profileDef,
        ReadOnlyCollection<Point3d> points, IIfcModelDecorator model)
    {
        var extrudedAreaSolidForPart = new List<IIfcRepresentationItem>();
        // Segment i runs from points[i] to points[i+1], so n points give n-1 solids and fewer than
        // two points give an empty list.
        for (var i = 0; i < points.Count - 1; i++)
        {
            var firstPoint = points[i];
            var endPoint = points[i + 1];
            var es = model.InstanceFactory.ExtrudedAreaSolid(x =>
            {
            });

            // Depth is the segment length; e.g. from (0,0,0) to (3,4,0) it is 5.
            es.Depth = (firstPoint - endPoint).Length();
            es.SweptArea = profileDef;
            var premDirection = endPoint - firstPoint;
            // For duplicate consecutive points the direction stays zero-length and is not
            // normalized, and the depth is 0.
            if (!premDirection.IsZeroLength)
            { 
                premDirection = premDirection.Normalize();
            }

            var znp = premDirection;
            // The reference X direction is derived from the sweep direction, which fixes how the
            // profile is turned around the segment.
            var xnp = premDirection.GetXAxisForThis();
            es.Position = model.InstanceFactory.Axis2Placement3D(x =>
            {
            });

            var l = model.CreatePoint(firstPoint.X, firstPoint.Y, firstPoint.Z);
            es.Position.Location = l;
            es.Position.RefDirection = model.CreateDirection(xnp);
            es.Position.Axis = model.CreateDirection(znp);
            // The extrusion runs along local +Z, and the placement Axis above maps that onto the
            // segment direction.
            es.ExtrudedDirection = model.CreateDirection(0, 0, 1);
            extrudedAreaSolidForPart.Add(es);
        }

        return extrudedAreaSolidForPart;
    }
    /// <summary>
    /// Direction and xAxis are written as given, without normalizing here, and the returned list
    /// always holds exactly one solid.
    /// </summary>
    public List<IIfcRepresentationItem> CreateExtrudedSolid(IIfcProfileDef profileDef,
        Point3d direction, double length, Point3d xAxis,
        IIfcModelDecorator model, Point3d location)
    {
        var extrudedAreas = new List<IIfcRepresentationItem>();
        var es = model.InstanceFactory.ExtrudedAreaSolid(x =>
        {
        });

        es.Depth = length;
        es.SweptArea = profileDef;
        es.Position = model.InstanceFactory.Axis2Placement3D(x =>
        {
        });

        var point = model.CreatePoint(location);
        es.Position.Location = point;
        es.Position.RefDirection = model.CreateDirection(xAxis);
        es.Position.Axis = model.CreateDirection(direction);
        es.ExtrudedDirection = model.CreateDirection(0, 0, 1);
        extrudedAreas.Add(es);
        return extrudedAreas;
    }
}
}
