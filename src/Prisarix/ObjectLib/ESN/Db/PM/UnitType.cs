/*
 * Lists length units, feet and meters, numbered from one, so 0 names neither.
 */
namespace Prisarix.ObjectLib.ESN.Db.PM
{
    public enum UnitType
    {
        Feet = 1,
        Meters = 2
    }
}
