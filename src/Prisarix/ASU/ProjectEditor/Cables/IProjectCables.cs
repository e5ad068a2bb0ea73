/*
 * Exposes the project's cable routes together with a Changed event and a Recalculate call. It also
 * has calls that show a fault by integer id or a route by span key.
 */
using System;
using Prisarix.ASU.Core.ProjectModel.Cables;

namespace Prisarix.ASU.ProjectEditor.Cables;

public interface IProjectCables
{
    CableRoutes Routes { get; }

    event EventHandler Changed;

    void Recalculate();

    void ShowFault(int id);

    void ShowRoute(CableSpanKey span);
}
