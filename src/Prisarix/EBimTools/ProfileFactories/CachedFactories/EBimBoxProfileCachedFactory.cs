/*
 * Binds the generic profile cache to BoxSectionItem. The attribute is the key
 * EBimSectionTraceGraphicFactory uses to pick this cache, and results not yet cached come from the
 * injected inner factory.
 */
using Prisarix.Acad;
using Prisarix.EBimTools.Attributes;
using Prisarix.EBimSerializer.Serialize.Profiles;

namespace Prisarix.EBimTools.ProfileFactories.CachedFactories
{
    /// <inheritdoc />
    [EBimProfileFactory(typeof(BoxSectionItem))]
    public sealed class EBimBoxProfileCachedFactory : EBimProfileCachedFactory<BoxSectionItem, EBimPolyLineProfile>
    {
        #region Constructors

        public EBimBoxProfileCachedFactory(IEBimProfileFactory<BoxSectionItem, EBimPolyLineProfile> innerFactory)
            : base(innerFactory)
        {
        }

        #endregion
    }
}
