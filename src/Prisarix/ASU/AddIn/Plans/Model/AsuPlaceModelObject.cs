using System;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.Common.Guard;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Platform.Localization;
using Prisarix.Reflection;

namespace Prisarix.ASU.AddIn.Plans.Model;

/// <summary>
/// Общая часть модельных объектов выгрузки плана в IFC: данные элемента
/// по записи модели плана и ссылка на связанную запись базы.
/// </summary>
public abstract class AsuPlaceModelObject : IIfcObjectDataProvider, IBuildingModelObjectSubId, IRefToDb
{
    private readonly ModelEntry _entry;

    /// <summary>Тип элемента IFC — локализованное название вида объекта.</summary>
    public abstract string IfcObjectType { get; }

    /// <summary>
    /// The record may be null: IfcDescription then gives an empty string and Type null.
    /// </summary>
    protected AsuPlaceModelObject(ModelEntry entry, IDbObject record)
    {
        Guard.ThrowIf.Argument.IsNull(entry);
        _entry = entry;
        RefToDb = record;
    }

    /// <summary>Имя элемента IFC — обозначение объекта на плане.</summary>
    public string IfcName => _entry.Label;

    /// <summary>Описание элемента IFC — имя связанной записи базы или пустая строка.</summary>
    public string IfcDescription => RefToDb?.DbName ?? string.Empty;

    /// <summary>Дополнительный идентификатор объекта модели.</summary>
    public int SubId => _entry.SubId;

    /// <summary>Шкаф, в который установлен объект на плане (пусто, если объект
    /// вне шкафа).</summary>
    [Property(Text = AsuAddinLocalizationDictionary.Шкаф, Category = PlatformLocalizationDictionary.Refs)]
    [DynamicPropertyFilter(typeof(InCabinet))]
    public string Cabinet => _entry.Cabinet;

    /// <summary>Пустая ссылка на запись базы.</summary>
    public IDbObject EmptyDbRef => null;

    public IDbObject RefToDb { get; }

    public Type Type => RefToDb?.GetType();

    /// <summary>
    /// Показывает свойство шкафа только при непустом значении.
    /// </summary>
    public sealed class InCabinet : IFilterPropertyProvider
    {
        private readonly AsuPlaceModelObject _model;

        public InCabinet(AsuPlaceModelObject model)
        {
            Guard.ThrowIf.Argument.IsNull(model);
            _model = model;
        }

        /// <summary>
        /// Requires Cabinet to be non-null; an empty string hides the cabinet property.
        /// </summary>
        public bool Visible => _model.Cabinet.Length > 0;
    }
}
