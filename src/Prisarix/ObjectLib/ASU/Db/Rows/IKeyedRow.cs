namespace Prisarix.ObjectLib.ASU.Db.Rows;

/// <summary>
/// A row of a view that is found again by its key.
/// </summary>
/// <typeparam name="TKey">The type of the key.</typeparam>
public interface IKeyedRow<out TKey>
{
    /// <summary>
    /// The row's key.
    /// </summary>
    TKey Key { get; }
}
