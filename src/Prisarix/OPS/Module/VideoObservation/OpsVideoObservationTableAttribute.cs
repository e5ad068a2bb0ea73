/*
 * Table attribute that always sets the base pattern item type to
 * OpsVideoObservationTablePatternTableItem, so every table it marks uses that item type.
 */
using Prisarix.Studio.DocCore;

namespace Prisarix.OPS.Module.VideoObservation
{
    public sealed class OpsVideoObservationTableAttribute : DocSchemaTableAttribute
    {

        #region Ctor

        public OpsVideoObservationTableAttribute()
        {
            base.PatternTableItemType = typeof(Prisarix.OPS.Module.VideoObservation.OpsVideoObservationTablePatternTableItem);
        }

        #endregion

    }
}
