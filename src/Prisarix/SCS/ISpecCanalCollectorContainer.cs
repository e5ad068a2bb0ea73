using System.Collections.Generic;
using Prisarix.CAE.Model.BoM;
using Prisarix.ObjectLib.WireCommon.Canals;

namespace Prisarix.SCS;

/// <summary>
/// Defines the <see cref="ISpecCanalCollectorContainer" />
/// </summary>
public interface ISpecCanalCollectorContainer
{
    /// <summary>
    /// Method AppendDbObjects
    /// </summary>
    /// <param name="dbSpecificationObjects">The dbSpecificationObjects<see cref="IEnumerable{IDbSpecificationObject}"/></param>
    void AppendDbObjects(IEnumerable<IDbSpecificationObject> dbSpecificationObjects);

    /// <summary>
    /// Gets the HashSet{IDbSpecificationObject}
    /// </summary>
    HashSet<IDbSpecificationObject> ResultData { get; }
}
