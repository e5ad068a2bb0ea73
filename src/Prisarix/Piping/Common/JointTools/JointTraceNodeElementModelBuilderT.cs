/*
 * Trace builder for node elements that takes the element's position from
 * AcadTrace.GetPositionOnTrace.
 */
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Utils.Point3d;

namespace Prisarix.Piping.Common.JointTools;

/// <summary>
///     Класс для автоматического присоединения устройства с узлами на трубопроводе
/// </summary>
public abstract class JointTraceNodeElementModelBuilderT<T> : JointTraceElementModelBuilderT<T> where T : AcadNode, IAutoOrientedObject {
    /// <inheritdoc />
    protected JointTraceNodeElementModelBuilderT(IJointBranchResolver jointFittingBranchResolver, IAcadNetService netService) 
        : base(jointFittingBranchResolver, netService) { }
    /// <inheritdoc />
    protected override Point3d GetPositionOnTrace(T element) {
        // The position is computed from the element itself, while the traces in the base class
        // come from its main node owner.
        return AcadTrace.GetPositionOnTrace(element);
    }
}
