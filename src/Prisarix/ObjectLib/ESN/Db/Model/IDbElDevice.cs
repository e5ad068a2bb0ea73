/*
 * Joins the module, installation-mount, installation and mount-type contracts, and adds three
 * dimension types: overall, facade and inner.
 */
using Prisarix.ObjectLib.ESN.Db.ElsEnums;

namespace Prisarix.ObjectLib.ESN.Db.Model
{
    public interface IDbElDevice : IDbIsModuleProvider, IInstallationMountTypeProvider, IInstallationTypeProvider, IMountTypeProvider
    {
        ElDimensionType DimensionType { get; }
        ElDimensionType FacadeDimensionType { get; }
        ElDimensionType InnerDimensionType { get; }
    }
}
