using Autodesk.Revit.DB.Analysis;
using Prisarix.RBim.RPlatform.Analysis;

namespace Prisarix.RPlatform.Realization.Analysis
{
    /// <summary>
    /// Легенда визуализации результатов
    /// </summary>
    public sealed class RevitAnalysisDisplayLegendSettings : IAnalysisDisplayLegendSettings
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public RevitAnalysisDisplayLegendSettings(AnalysisDisplayLegendSettings revitSettings)
        {
            Guard.ThrowIf.Argument.IsNull(revitSettings, nameof(revitSettings));

            RevitSettings = revitSettings;
        }

        /// <summary>
        /// Settings
        /// </summary>
        public AnalysisDisplayLegendSettings RevitSettings { get; }

        /// <summary>
        /// Показывать схему цветов
        /// </summary>
        public bool ShowLegend
        {
            // Changes the wrapped Revit settings in place.
            set => RevitSettings.ShowLegend = value;
        }

        /// <summary>
        /// Показать описание данных
        /// </summary>
        public bool ShowDescription
        {
            // Sets Revit's ShowDataDescription.
            set => RevitSettings.ShowDataDescription = value;
        }
    }
}
