/*
 * Clears the cached paper scales and unit sizes whenever a drawing scale update is raised or the
 * project starts closing, so later lookups read fresh values. Both subscriptions are made once, in
 * the constructor.
 */
using Prisarix.Acad;
using Prisarix.CAE.Project.DwgDocument;
using Prisarix.Studio.Core.Events;
using Prisarix.Utils;

namespace Prisarix.CAE.Module;

[Component(AutoActivate = true)]
public sealed class DocScaleCacheReseter
{
    private readonly ICadDocumentScale _documentScale;
    private readonly IProjectEvents _projectEvents;

    public DocScaleCacheReseter(ICadDocumentScale documentScale, IProjectEvents projectEvents)
    {
        _documentScale = documentScale;
        _projectEvents = projectEvents;
        SubscribeEvents();
    }

    private void SubscribeEvents()
    {
        UpdateDwgScaleCommand.WoScaleUpdated += (_, _) => { _documentScale.Reset(); };
        _projectEvents.ProjectClosing += _ => { _documentScale.Reset(); };
    }
}
