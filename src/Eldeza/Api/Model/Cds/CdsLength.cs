using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Api.Model.Cds;

/// <summary>
/// A length as the CDS model carries it.
/// </summary>
public sealed class CdsLength
{
    public CdsLength(Length value)
    {
        Value = value;
    }

    public Length Value { get; }
}
