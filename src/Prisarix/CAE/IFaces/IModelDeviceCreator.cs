using Prisarix.Acad;
using Prisarix.Utils.Point3d;
using System.Collections.Generic;

namespace Prisarix.CAE.IFaces;

/// <summary>
/// Creates drawing devices and maps device interfaces to their implementation types.
/// </summary>
public interface IModelDeviceCreator
{
    /// <summary>
    /// Creates an object of type T on the given net for the given paper id.
    /// </summary>
    T CreateDo<T>(IAcadNet net, int paperId) where T : class;

    /// <summary>
    /// 'complex' - штуковины со множеством вытекающих патрубков (горелка, ПСУ, ЗСУ)
    /// </summary>
    T CreateComplexElement<T>(IAcadNet net, List<ObjectId> subObjIds, Point3d position) where T : class;

    /// <summary>
    /// Places an object by symbol data at a position, rotated by deviceAngle around zVec.
    /// </summary>
    T CreateObject<T>(WoUgoData ugoData, IAcadNet net, Point3d position, double deviceAngle, Point3d zVec) where T : class;

    /// <summary>
    /// Returns the type used to create T.
    /// </summary>
    System.Type NewT<T>() where T : class;

    /// <summary>
    /// e.g 'TubeCover' : IModelDevice -> 'TubeCoverElImpl'
    /// </summary>
    System.Type GetImplType<T>() where T : class;

    /// <summary>
    /// Non-generic form of GetImplType for a type known only at run time.
    /// </summary>
    System.Type GetImplType(System.Type iface);
}
