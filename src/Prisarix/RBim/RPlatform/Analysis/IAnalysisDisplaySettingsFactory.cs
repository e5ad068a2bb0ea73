namespace Prisarix.RBim.RPlatform.Analysis {
    /// <summary>
    /// Фабрика для создания настроец отображения анализа, связанных с цветом.
    /// </summary>
    public interface IAnalysisDisplaySettingsFactory {
        /// <summary>
        /// Создает и возвращает настройки для поверхности, окрашенной в соответствии с анализом.
        /// </summary>
        /// <returns>Настройки для поверхности, окрашенной в соответствии с анализом.</returns>
        IAnalysisDisplayColoredSurfaceSettings CreateColoredSurfaceSettings();

        /// <summary>
        /// Создает и возвращает настройки окрашивания для анализа.
        /// </summary>
        /// <returns>Настройки окрашивания для анализов.</returns>
        IAnalysisDisplayColorSettings CreateColorSettings();

        /// <summary>
        /// Создает и возвращает настройки отображения легенды для анализов.
        /// </summary>
        /// <returns>Настройки отображения легенды для анализов.</returns>
        IAnalysisDisplayLegendSettings CreateLegendSettings();
    }
}
