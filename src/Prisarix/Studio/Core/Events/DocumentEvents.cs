/*
 * Relays document notifications: each Raise method invokes its event with the given document, and
 * does nothing when no handler is attached.
 */
using System.ComponentModel;
using Prisarix.Studio.Solution;

namespace Prisarix.Studio.Core.Events;

public class DocumentEvents : IDocumentEvents
{
    #region IDocumentEvents Members

    public event DocumentHandler DocumentOpened;
    public void RaiseDocumentOpened(IDocument doc)
    {
        DocumentOpened?.Invoke(doc);
    }

    public event DocumentHandler DocumentSaved;
    public void RaiseDocumentSaved(IDocument doc)
    {
        DocumentSaved?.Invoke(doc);
    }

    public event AnyFileDocumentHandler AnyFileDocumentOpening;
    /// <summary>
    /// Every handler gets the same args object, so after this returns the caller can read
    /// args.Cancel to see whether any handler set it.
    /// </summary>
    public void RaiseAnyFileDocumentOpening(IDocument doc, CancelEventArgs args)
    {
        AnyFileDocumentOpening?.Invoke(doc, args);
    }
    #endregion
}
