/*
 * Wraps a Revit AnalysisDisplayStyle behind IAnalysisDisplayStyle. The only member it exposes is
 * the style's element id, converted to the platform's RevitElementId.
 */
using Autodesk.Revit.DB.Analysis;

using Prisarix.RBim.RPlatform.Analysis;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization.Extensions;
using Prisarix.RPlatform.Realization.General;

namespace Prisarix.RPlatform.Realization.Analysis
{
    /// <summary>
    /// Обёртка для <see cref="AnalysisDisplayStyle"/>
    /// </summary>
    public sealed class RevitAnalysisDisplayStyle : IAnalysisDisplayStyle
    {

        /// <summary>
        /// Реализация
        /// </summary>
        private AnalysisDisplayStyle RevitStyle { get; }

        /// <summary>
        /// Конструктор
        /// </summary>
        public RevitAnalysisDisplayStyle(AnalysisDisplayStyle revitStyle)
        {
            // A null style is rejected because the Id getter reads through RevitStyle.
            Guard.ThrowIf.Argument.IsNull(revitStyle, nameof(revitStyle));

            this.RevitStyle = revitStyle;
        }

        /// <summary>
        /// Идентификатор
        /// </summary>
        public RevitElementId Id => RevitStyle.Id.ToPrisarixId();
    }
}
