namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// Identifies a kind of warning or error the host can post during a transaction.
    /// </summary>
    public interface IFailureDefinitionId
    {
    }
}
