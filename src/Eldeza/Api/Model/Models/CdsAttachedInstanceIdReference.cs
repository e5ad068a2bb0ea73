namespace Eldeza.Api.Model.Models;

/// <summary>
/// A reference to a repository instance as the CDS clients carry it: the serialized instance id.
/// </summary>
public sealed class CdsAttachedInstanceIdReference
{
    public string SerializedValue { get; set; } = string.Empty;
}
