/*
 * Returns a single bound line between the graphic's two points. The material name is only
 * null-checked, and no material is created.
 */
using System.Collections.Generic;
using static Guard.ThrowIf;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.RBim.RPlatform.General;
using Prisarix.RBim.RPlatform.Geometry;

namespace Prisarix.RbimExchange.Import.GraphicFactory
{
    /// <summary>
    /// Реализует фабрику для создания объекта линии
    /// </summary>
    [GraphicFactoryAttribute(typeof(EBimLine))]
    public sealed class LineGraphicFactory : GraphicFactory<EBimLine>
    {
        /// <inheritdoc />
        public override IReadOnlyList<IGeometryObject> Create(EBimLine lineGraphic,
                                                              IRevitDocument document, string materialName)
        {
            Argument.IsNull(lineGraphic, nameof(lineGraphic));
            Argument.IsNull(document, nameof(document));
            Argument.IsNull(materialName, nameof(materialName));

            ILineFactory lineFactory = document.GeometryFactory.LineFactory;
            // The points are passed as given, with no transform or Center offset applied.
            return new[] {lineFactory.CreateBound(lineGraphic.FirstPoint, lineGraphic.SecondPoint)};
        }
    }
}
