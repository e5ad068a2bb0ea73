using JetBrains.Annotations;

namespace Prisarix.ObjectLib.SP130.Tables;

/// <summary>
/// Exposes a table's display name; implementers must never return null.
/// </summary>
public interface INamedTable
{
    /// <summary>
    ///     Name of the table
    /// </summary>
    [NotNull]
    string Name { get; }
}
