/*
 * Adds an ElFiderUtilityTypeEnum utility type to everything IDbElDevice exposes.
 */
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IDbElFiderUtilities : IDbElDevice
    {
        ElFiderUtilityTypeEnum FiderUtilityType { get; }
    }
}
