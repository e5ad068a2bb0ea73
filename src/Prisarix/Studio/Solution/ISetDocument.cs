namespace Prisarix.Studio.Solution
{
    /// <summary>
    /// Lets an object be bound to a document after it has been constructed.
    /// </summary>
    public interface ISetDocument
    {
        void SetDocument(IDocument document);

        IDocument Document { get; }
    }
}
