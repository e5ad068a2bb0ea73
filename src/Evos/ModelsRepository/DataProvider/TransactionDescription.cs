namespace Evos.ModelsRepository.DataProvider;

/// <summary>
/// What a write transaction of the repository did, as its history shows it.
/// </summary>
public enum TransactionDescription
{
    /// <summary> A model published to the repository. </summary>
    Publish,
}
