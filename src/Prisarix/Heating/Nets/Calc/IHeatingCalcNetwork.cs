using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.CAE.Module.BuildingModel.IFaces;
using Prisarix.Heating.Nets.Calc.IFaces;
using Prisarix.Heating.Nets.Radiators;

namespace Prisarix.Heating.Nets.Calc;

/// <summary>
/// Результат расчетов тепловой сети.
/// </summary>
public interface IHeatingCalcNetwork
{
    /// <summary> Возвращает модельный объект здания. </summary>
    IBuildingModelBuilding BuildingModel { get; }

    /// <summary>
    /// Вершины графа.
    /// </summary>
    List<IHeatingCalcModelObject> ModelObjects { get; }
    
    /// <summary>
    /// Список все циркуляционных колец.
    /// </summary>
    List<IHeatingCirculatingRing> Rings { get; }

    /// <summary>
    /// Основное циркуляционное кольцо.
    /// </summary>
    IHeatingCirculatingRing MainRing { get; }

    /// <summary>
    /// Возвращает и задает расчетное циркуляционное кольцо для увязки
    /// </summary>
    List<IHeatingCirculatingRing> BalancingRings { get; set; }

    /// <summary>
    /// Возвращает название тепловой сети.
    /// </summary>
    string Name { get; }

    /// <summary> Тепловой ввод. </summary>
    IHeatingInput Input { get; }

    /// <summary> Тепловой выход. </summary>
    IHeatingOutput Output { get; }
    /// <summary>
    /// The heating input and output as building model objects, the same type as
    /// NetMasterObjectForRings and ReachableObjects.
    /// </summary>
    IBuildingModelObject InputModel { get; }
    /// <summary>
    /// Paired with InputModel. The building model object for the output side.
    /// </summary>
    IBuildingModelObject OutputModel { get; }

    /// <summary>
    /// Возвращает до какого объекта строить кольца. Кольца считаются от потребителей до данного объекта в обратку.
    /// </summary>
    IBuildingModelObject NetMasterObjectForRings { get; }

    /// <summary> Достижимые объекты, относящиеся к потребителям централизованного отопления.  </summary>
    List<IBuildingModelObject> ReachableObjects { get; }

    /// <summary> Запорно-регулирующая арматура по проекту. </summary>
    IEnumerable<IHeatingCalcRegulationFixtureModelObject> RegulationFixtures { get; }
  
    /// <summary>
    /// Строит схему.
    /// </summary>
    /// <param name="building">Модель здания.</param>
    void Build(IBuildingModelBuilding building);
    
    /// <summary> Выолняет расчет тепловой сети. </summary>
    /// <param name="calculators"> Набор калькуляторов. </param>
    void Calculate(IEnumerable<IHeatingCalcNetworkCalculator> calculators);

    /// <summary> Была ли выявлена ошибка хотя бы в одной из проверок.  </summary>
    bool HasCriticalErrors { get; set; }

    /// <summary>
    /// A single calc model object of the same type as the vertices in ModelObjects. Those vertices
    /// link through ChildrenVertices and ParentsVertices.
    /// </summary>
    IHeatingCalcModelObject Root { get; }
}
