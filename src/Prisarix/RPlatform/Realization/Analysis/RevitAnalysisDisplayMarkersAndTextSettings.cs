/*
 * Wraps Revit's markers-and-text settings, and converts a Distance value object into the feet
 * value that Revit stores for marker size.
 */
using Autodesk.Revit.DB.Analysis;

using Prisarix.RBim.RPlatform.Analysis;
using Prisarix.RBim.RPlatform.General;
using Prisarix.ValueObjects.Common;

namespace Prisarix.RPlatform.Realization.Analysis
{
    /// <summary>
    /// Настройки маркеров и текста
    /// </summary>
    public sealed class RevitAnalysisDisplayMarkersAndTextSettings : IAnalysisDisplayMarkersAndTextSettings, IAnalysisDisplaySettings
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        public RevitAnalysisDisplayMarkersAndTextSettings(AnalysisDisplayMarkersAndTextSettings revitSettings)
        {
            // Null is rejected here, so the MarkerSize setter can always write into RevitSettings.
            Guard.ThrowIf.Argument.IsNull(revitSettings, nameof(revitSettings));

            RevitSettings = revitSettings;
        }

        /// <summary>
        /// Settings
        /// </summary>
        public AnalysisDisplayMarkersAndTextSettings RevitSettings { get; }

        /// <summary>
        /// Задать размер маркера
        /// </summary>
        public Distance MarkerSize
        {
            // Revit keeps lengths in internal feet. The Distance is converted with GetValueInFt,
            // and its numeric Value is written. This property can only be set.
            set => RevitSettings.MarkerSize = value.GetValueInFt().Value;
        }
    }
}
