/*
 * Document events for opened and saved documents, plus a cancellable opening event for any file.
 */
namespace Prisarix.Studio.Core.Events;

public interface IDocumentEvents
{
    event DocumentHandler DocumentOpened;
    event DocumentHandler DocumentSaved;
    event AnyFileDocumentHandler AnyFileDocumentOpening;
}
