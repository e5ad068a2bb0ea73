/*
 * Binds the generic shape cache to BoxViewPart. The attribute names the view part type this cache
 * serves, and shapes not yet cached come from the injected box factory.
 */
using Prisarix.Acad;
using Prisarix.EBimTools.Attributes;
using Prisarix.EBimSerializer.Serialize.Shapes;

namespace Prisarix.EBimTools.ShapeFactories.CachedFactories
{
    /// <inheritdoc />
    [EBimShapeFactory(typeof(BoxViewPart))]
    public sealed class EBimBoxCachedFactory : EBimShapeCashedFactory<BoxViewPart, EBimBox>
    {
        #region Constructors

        public EBimBoxCachedFactory(IEBimGraphicFactory<BoxViewPart, EBimBox> innerFactory)
            : base(innerFactory)
        {
        }

        #endregion
    }
}
