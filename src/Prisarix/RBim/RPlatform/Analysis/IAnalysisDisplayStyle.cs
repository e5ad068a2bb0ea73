using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RBim.RPlatform.Analysis {
    /// <summary>
    /// Представляет параметры анализа для вида.
    /// </summary>
    public interface IAnalysisDisplayStyle {
        /// <summary>
        /// Уникальный идентификатор.
        /// </summary>
        RevitElementId Id {
            // Identifies the display style as an element.
            get;
        }
    }
}
