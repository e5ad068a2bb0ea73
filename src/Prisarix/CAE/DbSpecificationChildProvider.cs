#region using

using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Prisarix.CAE.Db.Space;
using Prisarix.CAE.Model.BoM;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Objects.Sets;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Extensions;
using Prisarix.Reflection;
using Prisarix.Studio.DocCore;

#endregion

namespace Prisarix.CAE;

/// <summary>
///  Описывает поставщика дочерних объектов для объектов ИС.
/// </summary>
public sealed class DbSpecificationChildProvider : IChildProvider
{
    #region поля

    private readonly IMarkersFiltersInfo _specFiltersInfo;

    #endregion

    /// <summary>
    ///  Инициализт новый экземпляр класса <see cref="DbSpecificationChildProvider"/>.
    /// </summary>
    /// <param name="specFiltersInfo">Фильтер структуры ИС для спецификаций.</param>
    public DbSpecificationChildProvider(IMarkersFiltersInfo specFiltersInfo)
    {
        _specFiltersInfo = specFiltersInfo;
    }

    #region методы

    /// <summary>
    ///   Возвращает дочерние объекты объекта ИС (внутренняя структура для свойств и строк таблиц).
    /// </summary>
    /// <param name="obj"> </param>
    public IList GetChildren(object obj)
    {
        // A non-specification object yields an empty list, never null.
        List<IDbSpecificationObject> childObjects = new List<IDbSpecificationObject>();

        // получить дочерний объект в соответствии с типом объекта ИС
        if (obj is not IDbSpecificationObject specificationObject)
        {
            return childObjects;
        }

        // Kit elements are collected first; personal and standard utility children are then
        // appended.
        ProcessKit(obj, childObjects, specificationObject);

        //получить Personal Utility
        if (obj is ICaePersonalUtilitySet parentCaeUtilitySet && parentCaeUtilitySet.PersonalUtility != null)
        {
            childObjects.AddRange(parentCaeUtilitySet.PersonalUtility.GetChildReportObjects(_specFiltersInfo));
        }

        //получить DbUtility
        if (obj is ICaeStandartUtilitySet standartCaeUtilitySet && standartCaeUtilitySet.DbUtility != null)
        {
            childObjects.AddRange(standartCaeUtilitySet.DbUtility.GetChildReportObjects(_specFiltersInfo));
        }

        // Children take the parent's markers only when they have none of their own, so markers set
        // on a child are kept.
        if (obj is IMarkableObject markableParent)
        {
            childObjects.OfType<IMarkableObject>().ForEach(c =>
            {
                c.CopyMarkersFromObjectIfEmpty(markableParent);
            });
        }

        //проверка типов childObjects
        childObjects = childObjects.Where(c => c is not AcadUtilityUnit).ToList();

        return childObjects;
    }

    private void ProcessKit(object obj, List<IDbSpecificationObject> childObjects, IDbSpecificationObject specificationObject)
    {
        //извлекаем все элементы обстановки из комплекта
        ConstantList<DbSpaceElement> kitElements = KitElementsHelper.GetKitElements(obj);
        // A kit's own elements replace the object's regular report children; the two are never
        // combined.
        if (kitElements.Count > 0)
        {
            childObjects.AddRange(kitElements.AsEnumerable());
        }
        else
        {
            childObjects.AddRange(specificationObject.GetChildReportObjects(_specFiltersInfo));
        }
    }

    #endregion
}
