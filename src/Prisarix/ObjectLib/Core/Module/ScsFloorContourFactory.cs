using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.ObjectLib.WireCommon.BuildingModel;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.Core.Module;

/// <summary>
///     Класс предоставляет собой фабрику контура этажа.
/// </summary>
[ComponentAttribute]
public sealed class ScsFloorContourFactory : IScsFloorContourFactory
{
    #region Fields (2)

    /// <summary>
    /// These are set once in the constructor and never null after it, so Create uses them
    /// unchecked.
    /// </summary>
    private readonly IWoObjectFactory _woObjectFactory;
    private readonly IAcadNetFactory _netFactory;

    #endregion Fields

    #region Constructors (1)

    /// <summary>
    ///     Создает класс фабрики контура этажа.
    /// </summary>
    /// <param name="woObjectFactory"></param>
    /// <param name="netFactory"></param>
    /// <exception cref="ArgumentNullException"></exception>
    public ScsFloorContourFactory(IWoObjectFactory woObjectFactory, IAcadNetFactory netFactory)
    {
        // Null arguments are rejected here, before any contour can be requested.
        Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
        Guard.ThrowIf.Argument.IsNull(netFactory, nameof(netFactory));
        _woObjectFactory = woObjectFactory;
        _netFactory = netFactory;
    }

    #endregion Constructors

    #region Methods (1)

    /// <summary>
    ///     Фабричный метод, в котором производится создается контура этажа.
    /// </summary>
    /// <returns></returns>
    public IScsFloorContour Create()
    {
        // Builds a contour with no points, each in a fresh net; any null result goes straight back
        // to the caller.
        return _woObjectFactory.CreateContour<ScsFloorContour>(_netFactory.NewNet());
    }

    #endregion Methods
}
