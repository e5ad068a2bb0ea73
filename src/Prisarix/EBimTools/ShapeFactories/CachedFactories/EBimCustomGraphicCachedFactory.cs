/*
 * Binds the generic shape cache to GraphicsViewPart. The attribute names the view part type this
 * cache serves, and graphics not yet cached come from the injected custom graphic factory.
 */
using Prisarix.Acad.ViewParts;
using Prisarix.EBimTools.Attributes;
using Prisarix.EBimSerializer.Serialize.Shapes;

namespace Prisarix.EBimTools.ShapeFactories.CachedFactories
{
    /// <inheritdoc />
    [EBimShapeFactory(typeof(GraphicsViewPart))]
    public sealed class EBimCustomGraphicCachedFactory : EBimShapeCashedFactory<GraphicsViewPart, EBimCustomGraphic>
    {
        #region Constructors

        public EBimCustomGraphicCachedFactory(IEBimGraphicFactory<GraphicsViewPart, EBimCustomGraphic> innerFactory)
            : base(innerFactory)
        {
        }

        #endregion
    }
}
