/*
 * Resets automatic orientation across a net that is newly created from the factory and loaded.
 * Each segment thread has its gap segments reset, is saved, and has its owner's view updated. Then
 * each auto-oriented object has its orientation cleared, is flagged as auto-oriented again,
 * receives null in BindToDb, and is saved.
 */
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.Acad.Objects;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Utils;

namespace Prisarix.Piping.Common.JointTools;

/// <summary>
/// Сервис для сброса автооринетации 
/// </summary>
[Component]
public sealed class ResetAutoJointElementsService : IResetAutoJointElementsService {

    /// <summary>
    ///     Сбрасывает ориентацию объекта
    /// </summary>
    public void ResetAutoJointElements(IAcadNetFactory acadNetFactory) {
        // The net comes from the factory rather than from an existing model, and it is loaded
        // before any nodes are queried.
        IAcadNet net = acadNetFactory.NewNet();
        net.Load();

        foreach (ISystemSegmentThread segment in net.GetNodes<ISystemSegmentThread>()) {
            // Сбрасываем все уклонои и разрежения
            segment.ResetGapSegments();

            segment.SaveMe();
            // Threads without a main node owner are saved but get no view update.
            segment.MainAcadNodeOwner?.UpdateView(false);
        }

        foreach (IAutoOrientedObject item in net.GetNodes<IAutoOrientedObject>()) {
            item.SetOrientation(null);
            item.IsAutoOriented = true;
            item.BindToDb(null);
            item.SaveMe();
        }
    }
}
