/*
 * Marks a property as a table column and adds nothing beyond ItemAttribute.
 */
using Prisarix.Reflection;

namespace Prisarix.OPS.Module.VideoObservation
{
    public sealed class OpsVideoObservationTableFieldAttribute : ItemAttribute
    {
        #region Ctor

        public OpsVideoObservationTableFieldAttribute()
        {
        }

#endregion
    }
}
