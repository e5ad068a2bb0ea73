using Prisarix.ValueObjects.Common;

namespace Prisarix.RBim.RPlatform.Analysis {
    /// <summary>
    /// Настройки отображения маркеров и текста для анализов.
    /// </summary>
    public interface IAnalysisDisplayMarkersAndTextSettings: IAnalysisDisplaySettings {
        /// <summary>
        /// Размер маркера.
        /// </summary>
        Distance MarkerSize {
            // Write-only marker size, expressed as a Distance instead of a raw number.
            set;
        }
    }
}
