/*
 * Exposes the read-only fitting type of a cable-canal fitting.
 */
namespace Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.CableCanal.DbJointUnits
{
    public interface IDbScsCableFitting
    {
        ScsCableFittingTypeEnum FittingType { get; }
    }
}
