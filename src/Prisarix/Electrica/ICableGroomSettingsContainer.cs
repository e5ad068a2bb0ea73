/*
 * Holds the cable-in-canal restriction setting separately for cables and for tubes.
 */
using Prisarix.SCS;

namespace Prisarix.Electrica
{
    public interface ICableGroomSettingsContainer
    {
        ScsRestrictionCablesInCanalEnum RestrictCablesTypeCable { get; set; }
        ScsRestrictionCablesInCanalEnum RestrictCablesTypeTube { get; set; }
    }
}
