namespace Eldeza.Api.Model.Models;

/// <summary>
/// The identifier of a repository model as the CDS clients carry it: the serialized model id.
/// </summary>
public sealed class CdsModelId
{
    public string SerializedValue { get; set; } = string.Empty;
}
