using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Reports.EmbeddedParts;

/// <summary>
/// Закладные изделия проекта.
/// </summary>
public interface IProjectEmbeddedParts
{
    /// <summary>
    /// Собирает реквизиты закладных изделий.
    /// </summary>
    ImmutableArray<AsuEmbeddedPartsRecord> Collect();
}
