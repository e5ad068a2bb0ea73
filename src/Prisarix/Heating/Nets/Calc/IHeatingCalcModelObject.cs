using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Piping.Common.Ifaces;

namespace Prisarix.Heating.Nets.Calc;

/// <summary>
/// Описывает модельный объект в тепловых сетях.
/// </summary>
public interface IHeatingCalcModelObject: ITemperatureLossObject, ILocalResistanceObject
{
    /// <summary>
    /// Возвращает модельный объект.
    /// </summary>
    IBuildingModelObject ModelObject { get; }

    /// <summary> Возвращает контур здания. </summary>
    /// <typeparam name="TContour"> Тип контура здания. </typeparam>
    TContour GetContour<TContour>() where TContour : class, IAreaContour;

    /// <summary>
    /// Возвращает представление модельного объекта.
    /// </summary>
    /// <param name="net">Экран, на котором находится объект.</param>
    IBuildingModelObjectView GetModelObjectView(IAcadNet net);
    
    /// <summary>
    /// Настоящий объект в модели
    /// </summary>
    IAcadObject RealNode { get; }

    /// <summary> Копирует параметры прибора в представление. </summary>
    /// <param name="net"> Шема. </param>
    void CopyParamsToView(IAcadNet net);

    /// <summary> Копирует параметры прибора в хозяина. </summary>
    void CopyParamsToOwner();

    /// <summary> Возвращает дочерние модельные объекты схемы. </summary>
    List<IHeatingCalcModelObject> ChildrenVertices { get; }

    /// <summary> Возвращает родительские модельные объекты схемы. </summary>
    List<IHeatingCalcModelObject> ParentsVertices { get; }

    /// <summary> Начало холодного потока. </summary>
    int BeginCpInd { get; }


    /// <summary>
    /// Добавляет указанный объект в список дочерних объектов.
    /// </summary>
    /// <param name="key">Добавляемый объект.</param>
    void AddChild(IHeatingCalcModelObject key);
}
