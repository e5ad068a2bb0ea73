namespace Prisarix.RBim.RPlatform.Analysis {
    /// <summary>
    /// Параметры отображения легенды для анализа.
    /// </summary>
    public interface IAnalysisDisplayLegendSettings {
        /// <summary>
        /// Признак отображения легенды.
        /// </summary>
        bool ShowLegend {
            // Write-only; implementations apply the value and cannot report it back.
            set;
        }

        /// <summary>
        /// Признак отображения шкалы легенды.
        /// </summary>
        bool ShowDescription {
            set;
        }
    }
}
