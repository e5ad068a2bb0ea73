/*
 * Unit settings of a document, queried for format options per unit type.
 */
namespace Prisarix.RBim.RPlatform.General
{
    public interface IRevitUnits
    {
        IRevitFormatOptions GetFormatOptions(RevitUnitType unitType);
    }
}
