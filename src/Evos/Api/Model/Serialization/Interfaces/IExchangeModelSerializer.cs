using System.IO;

namespace Evos.Api.Model.Serialization.Interfaces;

/// <summary>
/// Writes a built exchange model in the exchange format.
/// </summary>
public interface IExchangeModelSerializer
{
    /// <summary> Writes <paramref name="model"/> to <paramref name="stream"/>. </summary>
    void Serialize(IReadOnlyExchangeModel model, Stream stream);

    /// <summary> Writes <paramref name="model"/> to the file <paramref name="fileFullPath"/>, replacing it. </summary>
    void Serialize(IReadOnlyExchangeModel model, string fileFullPath);
}
