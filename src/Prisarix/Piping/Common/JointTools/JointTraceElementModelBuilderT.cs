/*
 * Base for builders whose elements sit on pipeline traces. It opens the TbTrace objects linked to
 * the element's main node owner and asks the subclass where the element lies on them. It then
 * merges the branches that GetTraceBranch returns for each trace into one list. An element with no
 * linked traces counts as not processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Objects;
using Prisarix.Piping.Common.JointTools.ConfigModel;
using Prisarix.Piping.Common.Pipes;
using Prisarix.Utils.Point3d;

namespace Prisarix.Piping.Common.JointTools;

/// <summary>
///     Класс для разрешения тройников на трубопроводе
/// </summary>
public abstract class JointTraceElementModelBuilderT<T> : JointElementModelBuilderT<T> where T : AcadObject, IAutoOrientedObject {
    /// <inheritdoc />
    protected JointTraceElementModelBuilderT(IJointBranchResolver jointFittingBranchResolver, IAcadNetService netService) 
        : base(jointFittingBranchResolver, netService) { }
    /// <inheritdoc />
    protected override Boolean TryProcessElement(T element, out List<PipeBranch>? branches) {
        // branches stays null whenever false is returned.
        branches = null;
        // A missing MainAcadNodeOwner throws instead of returning false.
        IReadOnlyList<TbTrace> traceList = GetTraces(element.MainAcadNodeOwner ?? throw new NullReferenceException());
        if (traceList.Count == 0) {
            return false;
        }
        Point3d              position    = GetPositionOnTrace(element);
        // Every GetTraceBranch call receives this same list of all linked traces, so each call
        // also sees the other traces.
        List<IAcadObject>    allTraceObj = traceList.OfType<IAcadObject>().ToList();
        List<PipeBranch> result    = new();

        foreach (TbTrace trace in traceList) {
            PipeBranchResult? branchResult = GetTraceBranch(trace, position, allTraceObj);
            // A trace that yields no result adds nothing.
            branchResult?.AddResultTo(result);
        }

        branches = result;
        return true;
    }

    /// <summary>
    /// Возвращает положение элемента в трубопроводе
    /// </summary>
    protected abstract Point3d GetPositionOnTrace(T element);

    /// <summary>
    /// Возвращает список трубопроводов для расчета присоединений
    /// </summary>
    private IReadOnlyList<TbTrace> GetTraces(IAcadNode element) {
        // Null ids give an empty list, and ids that open to anything other than a TbTrace are
        // dropped by OfType.
        GlobalId[]?                    ids    = AcadTrace.GetTraceIds(element);
        return ids?.Select(id => element.Net.OpenObject(id)).OfType<TbTrace>().ToList() ?? new List<TbTrace>();
    }
}
