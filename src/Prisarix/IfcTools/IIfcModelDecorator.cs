/*
 * Declares the operations the IFC export code needs on one model: building entities through
 * InstanceFactory or NewInstance, grouping changes in transactions and commits, recording errors,
 * nesting products, and making points and directions from coordinates.
 */
using System;
using Xbim.Ifc4.Interfaces;
using Prisarix.CAE.Project.Ifc;
using Prisarix.Utils.Point3d;
using Xbim.Common;
using Xbim.Ifc4;

namespace Prisarix.IfcTools;

internal interface IIfcModelDecorator : IDisposable
{
    IfcSupportVersions IfcVersion { get; }

    /// <summary>
    /// The shell factory builds faces, bounds, poly loops and surface models through this factory.
    /// </summary>
    Create InstanceFactory { get; }

    T NewInstance<T>(Type t) where T : IPersistEntity;

    IIfcPersonAndOrganization DefaultOwningUser { get; }

    IIfcApplication DefaultOwningApplication { get; }

    IfcTransaction BeginTransaction();

    /// <summary>
    /// Called in batches and at the end by the shell factory while building large meshes.
    /// </summary>
    bool Commit();

    void SetModelContext(IIfcShapeRepresentation shape);

    void AddError(string message, object acadObject);

    void AddBuilding(IIfcBuilding building);

    void NestObject(IIfcProduct child, IIfcProduct parent);

    IIfcDirection CreateDirection(Point3d point);

    IIfcDirection CreateDirection(double x, double y, double z);

    IIfcDirection CreateDirection(double x, double y);

    /// <summary>
    /// The shell factory turns each kept, rotated and centred vertex into a polygon point with this
    /// overload.
    /// </summary>
    IIfcCartesianPoint CreatePoint(Point3d point);

    IIfcCartesianPoint CreatePoint(double x, double y, double z);

    IIfcCartesianPoint CreatePoint(double x, double y);
}
