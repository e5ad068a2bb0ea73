/*
 * Binds the generic shape cache to SphereViewPart. The attribute names the view part type this
 * cache serves, and spheres not yet cached come from the injected sphere factory.
 */
using Prisarix.Acad;
using Prisarix.EBimTools.Attributes;
using Prisarix.EBimSerializer.Serialize.Shapes;

namespace Prisarix.EBimTools.ShapeFactories.CachedFactories
{
    /// <inheritdoc />
    [EBimShapeFactory(typeof(SphereViewPart))]
    public sealed class EBimSphereCachedFactory : EBimShapeCashedFactory<SphereViewPart, EBimSphere>
    {
        #region Constructors

        public EBimSphereCachedFactory(IEBimGraphicFactory<SphereViewPart, EBimSphere> innerFactory)
            : base(innerFactory)
        {
        }

        #endregion
    }
}
