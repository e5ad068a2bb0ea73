/*
 * Attribute that marks record properties as fields in the cabling schemas.
 */
using Prisarix.Reflection;

namespace Prisarix.SCS.Reports.Cabling;

public class CablingFieldAttribute : ItemAttribute
{
    public CablingFieldAttribute()
    {
    }
}
