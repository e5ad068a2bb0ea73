/*
 * Binds the generic shape cache to SectionTraceViewPart. The attribute names the view part type
 * this cache serves, and traces not yet cached come from the injected section trace graphic
 * factory.
 */
using Prisarix.Acad;
using Prisarix.EBimSerializer.Serialize.Shapes;
using Prisarix.EBimTools.Attributes;

namespace Prisarix.EBimTools.ShapeFactories.CachedFactories
{
    /// <inheritdoc />
    [EBimShapeFactory(typeof(SectionTraceViewPart))]
    public sealed class EBimSectionTraceGraphicCachedFactory
        : EBimShapeCashedFactory<SectionTraceViewPart, EBimSectionTraceGraphic>
    {
        #region Constructors

        public EBimSectionTraceGraphicCachedFactory(
            IEBimGraphicFactory<SectionTraceViewPart, EBimSectionTraceGraphic> innerFactory)
            : base(innerFactory)
        {
        }

        #endregion
    }
}
