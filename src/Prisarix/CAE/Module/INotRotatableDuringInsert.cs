namespace Prisarix.CAE.Module;

/// <summary>
/// Marks a plan object that keeps its rotation while it is inserted: the insert does not turn it
/// to follow the cursor or the nearest wall.
/// </summary>
public interface INotRotatableDuringInsert
{
}
