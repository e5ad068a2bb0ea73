using System;

namespace Prisarix.Data;

/// <summary>
/// An object bound to a database record that may be of one of several record types; it keeps the
/// type of the record it is bound to.
/// </summary>
public interface IDbIdMultipleTypeProvider
{
    /// <summary>
    /// Type of the bound record; setting it switches the object to the matching kind.
    /// </summary>
    Type DbType { get; set; }
}
