/*
 * Static entry points that create model objects and look up implementation types by handing every
 * call to an IModelDeviceCreator resolved from CwPlatform and cached in a static field. Each
 * public generic method passes its arguments through unchanged and gets the service from
 * GetService. The platform container must therefore be able to resolve that service before the
 * first call to any method here.
 */
using Prisarix.Platform;

// ReSharper disable once CheckNamespace

namespace Prisarix.OPS;

using Acad;
using CAE.IFaces;
using System.Collections.Generic;
using System;
using Utils;
using Utils.Point3d;

public static class OpsModelFactory
{
    /// <summary>
    /// Starts null and is filled by the first successful GetService call; it is shared by every
    /// method of the class.
    /// </summary>
    private static IModelDeviceCreator? _creatorService;

    public static T CreateDo<T>(IAcadNet net, int paperId)
        where T : class
    {
        return GetService().CreateDo<T>(net, paperId);
    }

    public static T CreateComplexElement<T>(IAcadNet net, List<ObjectId> subObjIds, Point3d position)
        where T : class
    {
        return GetService().CreateComplexElement<T>(net, subObjIds, position);
    }

    public static T CreateObject<T>(WoUgoData ugoData, IAcadNet net, Point3d position, double objectAngle, Point3d zVec)
        where T : class
    {
        return GetService().CreateObject<T>(ugoData, net, position, objectAngle, zVec);
    }

    public static Type NewT<T>()
        where T : class
        => GetService().NewT<T>();

    public static Type GetImplType<T>()
        where T : class
        => GetService().GetImplType<T>();

    private static IModelDeviceCreator GetService()
    {
        // ReSharper disable once ConditionIsAlwaysTrueOrFalse
        if (_creatorService != null)
        {
            return _creatorService;
        }

        // Resolution happens only while the cache is empty; after that the cached instance is
        // returned directly.
        _creatorService = CwPlatform.Resolve<IModelDeviceCreator>();

        // A null resolution throws here, so the cache stays null and the next call tries to
        // resolve again.
        Guard.ThrowIf.Variable.IsNull(_creatorService);

        return _creatorService;
    }
}
