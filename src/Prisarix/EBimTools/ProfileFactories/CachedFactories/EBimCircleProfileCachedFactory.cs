/*
 * Binds the generic profile cache to CircleSectionItem. The attribute is the key
 * EBimSectionTraceGraphicFactory uses to pick this cache, and results not yet cached come from the
 * injected inner factory.
 */
using Prisarix.Acad;
using Prisarix.EBimTools.Attributes;
using Prisarix.EBimSerializer.Serialize.Profiles;

namespace Prisarix.EBimTools.ProfileFactories.CachedFactories
{
    /// <inheritdoc />
    [EBimProfileFactory(typeof(CircleSectionItem))]
    public sealed class EBimCircleProfileCachedFactory : EBimProfileCachedFactory<CircleSectionItem, EBimCircleProfile>
    {
        #region Constructors

        public EBimCircleProfileCachedFactory(IEBimProfileFactory<CircleSectionItem, EBimCircleProfile> innerFactory)
            : base(innerFactory)
        {
        }

        #endregion
    }
}
