namespace Eldeza.ModelsRepository.DataProvider.TransactionDescriptions;

/// <summary>
/// What a write transaction of the repository does, as its history shows it.
/// </summary>
public enum TransactionDescription
{
    /// <summary> A catalogue model published to the repository. </summary>
    Publish,
}

/// <summary>
/// How a write transaction is kept in the repository's history.
/// </summary>
public enum TransactionMode
{
    /// <summary> The whole transaction is one step of the history. </summary>
    Single,
}

/// <summary>
/// The description and the mode of a write transaction.
/// </summary>
public sealed class TransactionInfo
{
    public TransactionInfo(TransactionDescription description, TransactionMode mode)
    {
        Description = description;
        Mode = mode;
    }

    public TransactionDescription Description { get; }

    public TransactionMode Mode { get; }

    public override string ToString() => $"{Description} ({Mode})";
}
