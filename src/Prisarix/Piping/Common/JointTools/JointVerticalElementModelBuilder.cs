/*
 * Base for builders of elements on vertical pipes. It finds the element's joint through the
 * subclass and gathers branches from the vertical pipe parts and trace segments meeting there.
 * When a closed floor segment leaves that joint, it also gathers branches at the joint on the
 * segment's far side and shifts them by the height difference between the two joints. A floor
 * segment is neither a vertical pipe part nor a TbTrace segment. It links a joint of the given
 * direction to a joint of the opposite direction, and the two joints have different main node
 * owners. If an opened floor segment meets the joint, the element counts as processed with no
 * branches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Common.Nets;
using Prisarix.Extensions;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Studio;
using Prisarix.Studio.Utils;
using Prisarix.Utils.Point3d;
using Prisarix.WS.DbObjects;

namespace Prisarix.Piping.Common.JointTools;

/// <summary>
///     Класс для разрешения тройников на вертикальных элементах
/// </summary>
public abstract class JointVerticalElementModelBuilder<T> : JointElementModelBuilderT<T> where T : class, ITbVerticalPipeObject, IAutoOrientedObject {    
    /// <inheritdoc />
    protected JointVerticalElementModelBuilder(IJointBranchResolver jointBranchResolver, IAcadNetService netService) 
        : base(jointBranchResolver, netService) { }

    /// <summary>
    ///     Возвращает узел присоединения элемента
    /// </summary>
    protected abstract IDataJoint? GetElementJoint(T element);

    /// <inheritdoc />
    protected sealed override Boolean TryProcessElement(T element, out List<PipeBranch>? branches) {
        // The list is created first, so every true return carries a list, possibly empty; false is
        // returned only when no joint is found.
        branches = new List<PipeBranch>();
        IDataJoint? joint = GetElementJoint(element);

        if (joint is null) {
            return false;
        }

        // Существует ли перекрытие в актуальном стояке ?
        if (joint.Nodes.OfType<ITraceSegment>().FirstOrDefault(s => IsFloorSegment(s, joint, AcadJointType.Opened)) != null) {
            return true;
        }

        // Trace branches are linked at this threaded position, while pipe-part branches are
        // matched against joint.Position.Z.
        Point3d jointPosition = element.GetThreadedPosition(joint);

        GetJointBranches(branches, joint, jointPosition, element);

        // Существует ли перекрытие в конце :
        if (joint.Nodes.OfType<ITraceSegment>().FirstOrDefault(s => IsFloorSegment(s, joint, AcadJointType.Closed)) is not ITraceSegment end) {
            return true;
        }

        IJointObject? endJoint = GetNextSegmentJoint(end, joint);

        if (endJoint is null) {
            return true;
        }

        List<PipeBranch> endBranches = new();
        GetJointBranches(endBranches, endJoint, endJoint.Position, element);

        foreach (PipeBranch item in endBranches) {
            // The offset is the element joint's Z minus the far joint's Z; for example, 3.0 and
            // 0.0 give (0, 0, 3.0) for every far-end branch passed to GetMovedCopy.
            branches.Add(item.GetMovedCopy(new Point3d(0d, 0d, joint.Position.Z - endJoint.Position.Z)));
        }

        return true;
    }

    // Все узлы присоединений floor
    private static List<IJointObject> GetAllJointObjects(T element) {
        // Returns the joint objects below MainOwner when it is an IAcadNode, plus, for an
        // IAcadComplex owner, the joint objects among its internal-connection children. An owner
        // that is neither yields an empty list, and duplicates are possible.
        List<IJointObject> joints = (element.MainOwner as IAcadNode)?.GetChildrenRecursively<IJointObject>() ?? new List<IJointObject>();
        if (element.MainOwner is IAcadComplex complex) {
            IEnumerable<IJointObject> complexJoints = complex.GetChildren<IObjectWithInternalJointConnection>().SelectMany(jc => jc.Nodes.OfType<IJointObject>());
            joints.AddRange(complexJoints);
        }

        return joints;
    }

    private void GetJointBranches(List<PipeBranch> branches, IJointObject joint, Point3d linkupPosition, T element) {
        Double                   height          = joint.Position.Z;
        List<ITraceSegment>      jointsToProcess = joint.Nodes.OfType<ITraceSegment>().ToList();

        // Если работаем на модели, то не нужно искать фиттинги на соседних соединениях
        // так как все разрешено сразу на них
        if (ApplicationInformation.ApplicationType == ApplicationTypeEnum.Model) {
            IEnumerable<TraceSegment> allSegements = GetAllJointObjects(element).SelectMany(j => j.Nodes.OfType<TraceSegment>());
            jointsToProcess.AddRange(allSegements);
            jointsToProcess = jointsToProcess.Distinct().ToList();
        }

        // Only TraceSegment instances contribute traces here, and each RealTrace appears once.
        List<IAcadObject> allTraceObj = jointsToProcess.OfType<TraceSegment>().Select(seg => seg.RealTrace).Distinct().ToList();
        foreach (ITraceSegment seg in jointsToProcess) {
            // Трубная часть
            if (seg is TbVerticalPipePart verticalPipe) {
                PipeBranch? branch = GetVerticalPipePartBranch(verticalPipe, height);
                branches.Add(branch);
            }

            // Обычный кусок трубопровода
            if (seg is TraceSegment traceSegment) {
                PipeBranchResult? pipeResult = GetTraceBranch(traceSegment, linkupPosition, allTraceObj);
                pipeResult?.AddResultTo(branches);
            }
        }
    }

    /// <summary>
    /// OneWay is never a floor direction, and values outside the three handled ones throw. The
    /// joint's own type must equal direction, and the segment's other joint must have the opposite
    /// type.
    /// </summary>
    private Boolean IsFloorSegment(ITraceSegment segment, IDataJoint inJoint, AcadJointType direction) {
        // Если это трубная часть.
        if (segment is TbVerticalPipePart) {
            return false;
        }

        // Если это трубопровод
        if (segment.RealTrace is TbTrace) {
            return false;
        }

        AcadJointType invertedDir;
        switch (direction) {
            case AcadJointType.OneWay:
                return false;
            case AcadJointType.Opened:
                invertedDir = AcadJointType.Closed;
                break;
            case AcadJointType.Closed:
                invertedDir = AcadJointType.Opened;
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(direction), direction, null);
        }

        if (inJoint.JointTraceType != direction) {
            return false;
        }

        IDataJoint? otherInJoint = GetNextSegmentJoint(segment, inJoint);
        if (otherInJoint is null) {
            return false;
        }

        if (otherInJoint.JointTraceType != invertedDir) {
            return false;
        }

        // Для работы мультистояков
        return inJoint.MainAcadNodeOwner != otherInJoint.MainAcadNodeOwner;
    }

    private IDataJoint? GetNextSegmentJoint(INode segment, INode inJoint) {
        // A next joint exists only for segments with exactly two nodes.
        if (segment.Nodes.Count != 2) {
            return null;
        }

        // Returns the first IDataJoint node other than inJoint, or null if there is none.
        return segment.Nodes.OfType<IDataJoint>().FirstOrDefault(j => j != inJoint);
    }

    /// <summary>
    /// Returns null when the part has no pipe database entry, has zero height, or neither of its
    /// ends lies within 1e-5 of the given height. The branch runs from the matching end to the
    /// opposite end, and HeightUp is checked first. For example, HeightUp 2.5, HeightDown 0 and
    /// height 2.5 give a branch from (0, 0, 2.5) to (0, 0, 0).
    /// </summary>
    private PipeBranch? GetVerticalPipePartBranch(TbVerticalPipePart verticalPipePart, Double height) {
        DbPipe? db = verticalPipePart.PipeDb;
        if (db is null) {
            return null;
        }

        // Трубная часть нулевой высоты
        if (verticalPipePart.HeightUp.EqualsWithEpsilon(verticalPipePart.HeightDown, Point3d.Tolerance)) {
            return null;
        }

        // Для трубной части это должно быть равенство на 10 микрон
        if (verticalPipePart.HeightUp.EqualsWithEpsilon(height, 1e-5)) {
            return new PipeBranch(db, new Point3d(0d, 0d, verticalPipePart.HeightUp), new Point3d(0d, 0d, verticalPipePart.HeightDown), verticalPipePart);
        }

        // Для трубной части это должно быть равенство на 10 микрон
        if (verticalPipePart.HeightDown.EqualsWithEpsilon(height, 1e-5)) {
            return new PipeBranch(db, new Point3d(0d, 0d, verticalPipePart.HeightDown), new Point3d(0d, 0d, verticalPipePart.HeightUp), verticalPipePart);
        }

        return null;
    }
}
