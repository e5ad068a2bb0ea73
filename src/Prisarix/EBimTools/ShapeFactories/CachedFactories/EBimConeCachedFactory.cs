/*
 * Binds the generic shape cache to ConeViewPart. The attribute names the view part type this cache
 * serves, and shapes not yet cached come from the injected cone factory.
 */
using Prisarix.Acad;
using Prisarix.EBimTools.Attributes;
using Prisarix.EBimSerializer.Serialize.Shapes;

namespace Prisarix.EBimTools.ShapeFactories.CachedFactories
{
    /// <inheritdoc />
    [EBimShapeFactory(typeof(ConeViewPart))]
    public sealed class EBimConeCachedFactory : EBimShapeCashedFactory<ConeViewPart, EBimCone>
    {
        #region Constructors

        public EBimConeCachedFactory(IEBimGraphicFactory<ConeViewPart, EBimCone> innerFactory)
            : base(innerFactory)
        {
        }

        #endregion
    }
}
