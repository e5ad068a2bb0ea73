using System.Collections.Generic;
using Prisarix.CAE.Model.BoM;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbMountSystem;

namespace Prisarix.SCS;

/// <summary>
/// Defines the <see cref="ITbAutoLinker" />
/// </summary>
public interface ITbAutoLinker
{
    /// <summary>
    /// Method GetTriple
    /// </summary>
    /// <param name="sizes">The sizes<see cref="FittingArmSizes"/></param>
    /// <param name="ms">The ms<see cref="DbTbMountSystem"/></param>
    /// <returns>The <see cref="DbScsTubeFitting"/></returns>
    DbScsTubeFitting GetTriple(FittingArmSizes sizes, DbTbMountSystem ms);

    /// <summary>
    /// Method GetCross
    /// </summary>
    /// <param name="sizes">The sizes<see cref="FittingArmSizes"/></param>
    /// <param name="ms">The ms<see cref="DbTbMountSystem"/></param>
    /// <returns>The <see cref="DbScsTubeFitting"/></returns>
    DbScsTubeFitting GetCross(FittingArmSizes sizes, DbTbMountSystem ms);

    /// <summary>
    /// The AttachTubeFitting
    /// </summary>
    /// <param name="fData">The fData<see cref="FittingData"/></param>
    void AttachTubeFitting(FittingData fData);

    /// <summary>
    /// Method GetFittingDbObjects
    /// </summary>
    /// <param name="fitting">The fitting<see cref="ScsTubeFitting"/></param>
    /// <param name="ms">The ms<see cref="DbTbMountSystem"/></param>
    /// <param name="objCount">The objCount<see cref="int"/></param>
    /// <returns>The <see cref="List{IDbSpecificationObject}"/></returns>
    List<IDbSpecificationObject> GetFittingDbObjects(ScsTubeFitting fitting, DbTbMountSystem ms, int objCount);
}
