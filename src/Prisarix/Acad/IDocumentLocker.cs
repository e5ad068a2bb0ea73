namespace Prisarix.Acad;

/// <summary>
/// Блокировщик документов.
/// </summary>
public interface IDocumentLocker
{
    /// <summary>
    /// Locks the current document; pair each call with UnlockCurrentDocument.
    /// </summary>
    void LockCurrentDocument();

    void UnlockCurrentDocument();

    /// <summary>
    /// Reports whether a document is locked.
    /// </summary>
    bool HasLockedDocument();
}
