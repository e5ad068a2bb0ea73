using System;
using Prisarix.Acad;
using Prisarix.CAE.Model.Markers;
using Prisarix.CAE.Objects.Sets;

namespace Prisarix.CAE
{
    /// <summary>
    /// Базовый интерфейс для единичного оборудования.
    /// </summary>
    public interface ICaePersonalUtilitySet: IAcadObject
    {
        /// <summary>
        /// Тип значения
        /// </summary>
        Type PersonalUtilityType { get; }

        /// <summary>
        /// Контейнер.
        /// </summary>
        AcadUtilitySet PersonalUtility { get; }
    }
}
