using Autodesk.Revit.DB.Analysis;
using Prisarix.RBim.RPlatform.Analysis;

namespace Prisarix.RPlatform.Realization.Analysis
{
    /// <summary>
    /// Класс, который используется для создания класса <see cref="AnalysisDisplayColoredSurfaceSettings"/> 
    /// и <see cref="AnalysisDisplayStyle"/>. При создании нового объекта все параметры инициализируются используя 
    /// параметры по умолчанию, задаваемые в конструкторах классов. 
    /// </summary>
    public sealed class AnalysisDisplaySettingsFactory : IAnalysisDisplaySettingsFactory
    {
        /// <summary>
        /// Создать настройки раскраски поверхностей
        /// </summary>
        /// <returns>Результат анализа</returns>
        public IAnalysisDisplayColoredSurfaceSettings CreateColoredSurfaceSettings()
        {
            // Each call makes new Revit settings with that class's defaults, so nothing is shared
            // between callers.
            return new RevitAnalysisDisplayColoredSurfaceSettings(new Autodesk.Revit.DB.Analysis.AnalysisDisplayColoredSurfaceSettings());
        }

        /// <summary>
        /// Создать настройки цветов
        /// </summary>
        /// <returns>Цвета для визуализации результатов</returns>
        public IAnalysisDisplayColorSettings CreateColorSettings()
        {
            // A new color-settings object is made on every call, with Revit's defaults.
            return new RevitAnalysisDisplayColorSettings(new AnalysisDisplayColorSettings());
        }

        /// <summary>
        /// Создать настройки обозначений
        /// </summary>
        /// <returns>Обозначения</returns>
        public IAnalysisDisplayLegendSettings CreateLegendSettings()
        {
            // A new legend-settings object is made on every call, with Revit's defaults.
            return new RevitAnalysisDisplayLegendSettings(new AnalysisDisplayLegendSettings());
        }
    }
}
