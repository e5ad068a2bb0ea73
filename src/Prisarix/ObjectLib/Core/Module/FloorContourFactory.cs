using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.BuildingModel.IFaces;
using Prisarix.Acad.Net;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.ObjectLib.Core.Module;

/// <summary>
///     Класс представляет собой фабрику контура этажа.
/// </summary>
[ComponentAttribute]
public sealed class FloorContourFactory : IFloorContourFactory
{
    #region Fields (2)

    /// <summary>
    /// Both dependencies are checked in the constructor, so CreateFloor can use them without null
    /// checks.
    /// </summary>
    private readonly IWoObjectFactory _woObjectFactory;
    private readonly IAcadNetFactory _netFactory;

    #endregion Fields

    #region Constructors (1)

    /// <summary>
    ///     Создает класс фабрики контура этажа.
    /// </summary>
    /// <exception cref="ArgumentNullException"></exception>
    public FloorContourFactory(IWoObjectFactory woObjectFactory, IAcadNetFactory netFactory)
    {
        // Null arguments fail here at construction rather than later inside CreateFloor.
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
        _woObjectFactory = woObjectFactory;
        _netFactory = netFactory;
    }

    #endregion Constructors

    #region Methods (1)

    /// <summary>
    ///     Фабричный метод, в котором производится создание контура этаже.
    /// </summary>
    /// <param name="contourList">Точки, по которым происходит создание контура.</param>
    /// <returns>Возвращается созданный контур.</returns>
    public IBuildingModelFloorContour CreateFloor(IReadOnlyList<Point3d> contourList)
    {
        // Every contour gets its own new net, and the points are copied into a list before being
        // handed to the object factory.
        var contour = _woObjectFactory.CreateContour<ScsFloorContour>(_netFactory.NewNet(), contourList.ToList());
        // A null result from the factory is turned into an exception, so callers never receive a
        // null contour.
        Guard.ThrowIf.Variable.IsNull(contour, nameof(contour));
        return contour;
    }

    #endregion Methods
}
