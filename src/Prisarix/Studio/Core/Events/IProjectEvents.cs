/*
 * Declares project and document events alongside public Raise methods, one for each of the five
 * events. As a result, the same interface serves both the subscribers and the code that fires
 * them.
 */
using Prisarix.Studio.Solution;

namespace Prisarix.Studio.Core.Events;

public interface IProjectEvents
{
    event DocumentHandler DocumentRemoving;
    event DocumentHandler DocumentAdded;
    event ProjectHandler ProjectCreated;
    event ProjectHandler ProjectOpened;
    event ProjectHandler ProjectClosing;

    void RaiseDocumentRemoving(IDocument doc);
    void RaiseDocumentAdded(IDocument doc);
    void RaiseProjectCreated(IProject prj);
    void RaiseProjectOpened(IProject prj);
    void RaiseProjectClosing(IProject prj);
}
