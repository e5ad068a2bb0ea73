using System.Collections.Generic;
using Prisarix.Guard;

namespace Prisarix.RbimExchange.Export.Data
{
    /// <summary>
    /// Информация обо всех графических объектах на модели
    /// </summary>
    public sealed class GraphicsInfo
    {
        /// <summary>
        /// Графические объекты модели
        /// </summary>
        public IReadOnlyCollection<GraphicElement> GraphicElements { get; }

        /// <summary>
        /// Графика модели
        /// </summary>
        public IReadOnlyDictionary<int, Graphic> Graphics { get; }

        /// <summary>
        /// Both collections may be empty but not null. Nothing here checks that the ids in
        /// GraphicIds exist as keys in Graphics.
        /// </summary>
        public GraphicsInfo(IReadOnlyCollection<GraphicElement> graphicElements, IReadOnlyDictionary<int, Graphic> graphics)
        {
            ThrowIf.Argument.IsNull(graphicElements, nameof(graphicElements));
            ThrowIf.Argument.IsNull(graphics, nameof(graphics));
            GraphicElements = graphicElements;
            Graphics = graphics;
        }
    }
}
