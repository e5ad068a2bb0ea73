/*
 * Installs objects into a net from Ugo data and returns the created nodes. SetUgoObject shows the
 * property page and uses the default creation mode unless told otherwise. SetWoOnPlan places a
 * single node.
 */
using System.Collections.Generic;
using Prisarix.Acad.Events;
using Prisarix.Acad.Module;

namespace Prisarix.Acad;

/// <summary>
/// Установщик объектов в ugo. 
/// </summary>
public interface IUgoObjectInstaller
{
    List<IAcadNode> SetUgoObject(IAcadNet net, WoUgoData ugoData, MultiplyInstallation multiply, bool isShowDbAgent, bool isShowPp = true, ObjectCreationMode creationMode = ObjectCreationMode.Default);
    IAcadNode SetWoOnPlan(IAcadNet net, WoUgoData ugoData);
    void CheckForcedModifierBehavior(WoUgoData ugoData);
}
