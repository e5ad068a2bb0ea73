/*
 * Binds the generic profile cache to PolyLineSectionItem. The attribute is the key
 * EBimSectionTraceGraphicFactory uses to pick this cache, and results not yet cached come from the
 * injected polyline factory.
 */
using Prisarix.Acad;
using Prisarix.EBimTools.Attributes;
using Prisarix.EBimSerializer.Serialize.Profiles;

namespace Prisarix.EBimTools.ProfileFactories.CachedFactories
{
    /// <inheritdoc />
    [EBimProfileFactory(typeof(PolyLineSectionItem))]
    public sealed class EBimPolyLineProfileCachedFactory : EBimProfileCachedFactory<PolyLineSectionItem, EBimPolyLineProfile>
    {
        #region Constructors

        public EBimPolyLineProfileCachedFactory(IEBimProfileFactory<PolyLineSectionItem, EBimPolyLineProfile> innerFactory)
            : base(innerFactory)
        {
        }

        #endregion
    }
}
