using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;

namespace Prisarix.CAE.Project.Ifc;

public interface IIfcTypesService
{
    /// <summary>
    /// Получает тип IFC-элемента, используемого для указанного объекта MEP.
    /// </summary>
    /// <param name="net">Текущая сеть.</param>
    /// <param name="modelObject">Проверяемый объект MEP.</param>
    /// <returns>Информация об используемом типе IFC.</returns>
    IIfcTypeInfo GetIfcType(IAcadNet net, IBuildingModelObject modelObject);

    /// <summary>
    /// Получает тип IFC-элемента, используемого для указанного типа MEP.
    /// </summary>
    /// <param name="cwType">Проверяемый тип MEP.</param>
    /// <returns>Информация об используемом типе IFC.</returns>
    IIfcTypeInfo GetIfcType(Type cwType);

    /// <summary>
    /// Возвращает перечень типов IFC-элементов, поддерживаемого проектом.
    /// </summary>
    ReadOnlyCollection<IfcTypeAllPossibleTypes> IfcTypes { get; }

    /// <summary>
    /// Возвращает перечень типов MEP, на основе которого доступен выбор типов IFC-элементов.
    /// </summary>
    ReadOnlyCollection<Type> CwTypes { get; }

    /// <summary>
    /// Cache of resolved IFC type info keyed by MEP type.
    /// </summary>
    Dictionary<Type, IIfcTypeInfo> IfcTypeByCwTypeCache { get; }
        
    /// <summary>
    /// Records the IFC4 object and special types for an MEP type; the special type value is
    /// optional.
    /// </summary>
    void SetIfcTypeInfoFromIfc4(Type cwType, Type ifcObjectType, Type ifcSpecialType, string ifcSpecialTypeValue = null);
    /// <summary>
    /// Persists the type assignments made through SetIfcTypeInfoFromIfc4.
    /// </summary>
    void Save();
}
