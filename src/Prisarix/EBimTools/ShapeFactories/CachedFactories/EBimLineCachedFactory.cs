/*
 * Binds the generic shape cache to LineViewPart. The attribute names the view part type this cache
 * serves, and lines not yet cached come from the injected line factory.
 */
using Prisarix.Acad;
using Prisarix.EBimTools.Attributes;
using Prisarix.EBimSerializer.Serialize.Shapes;

namespace Prisarix.EBimTools.ShapeFactories.CachedFactories
{
    /// <inheritdoc />
    [EBimShapeFactory(typeof(LineViewPart))]
    public sealed class EBimLineCachedFactory : EBimShapeCashedFactory<LineViewPart, EBimLine>
    {
        #region Constructors

        public EBimLineCachedFactory(IEBimGraphicFactory<LineViewPart, EBimLine> innerFactory)
            : base(innerFactory)
        {
        }

        #endregion
    }
}
