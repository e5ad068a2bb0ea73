using System;
using Prisarix.Reflection;

namespace Prisarix.CAE.GraphEditor
{
    /// <summary>
    /// Типы шкалы, используемые для редактирования графиков.
    /// </summary>
    [Enum(ScaleTypes.Linear, Prisarix.Controls.UI.Localization.ControlsUILocalizationDictionary.БезМасштаба, ScaleTypes.Logarithmic, Prisarix.Controls.UI.Localization.ControlsUILocalizationDictionary.ЛогорифмическийМасштаб)]
    public enum ScaleTypes
    {
        /// <summary>
        /// Без масштаба.
        /// </summary>
        Linear,

        /// <summary>
        /// Логорифмический масштаб.
        /// </summary>
        Logarithmic
    }
}
