/*
 * Holds the Revit colored-surface settings object so callers working with the platform interfaces
 * can later hand it back to Revit through RevitSettings.
 */
using Autodesk.Revit.DB.Analysis;

using Prisarix.RBim.RPlatform.Analysis;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.Analysis
{
    /// <summary>
    /// Настройки раскраски поверхностей
    /// </summary>
    public sealed class RevitAnalysisDisplayColoredSurfaceSettings : IAnalysisDisplayColoredSurfaceSettings, IAnalysisDisplaySettings
    {
        /// <summary>
        /// Настройки
        /// </summary>
        public AnalysisDisplayColoredSurfaceSettings RevitSettings { get; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public RevitAnalysisDisplayColoredSurfaceSettings(AnalysisDisplayColoredSurfaceSettings revitSettings)
        {
            // The reference is stored as given, with no guard here.
            RevitSettings = revitSettings;
        }
    }
}
