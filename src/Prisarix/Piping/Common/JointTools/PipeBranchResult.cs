/*
 * Collects pipeline branches, storing the first in its own field and the rest in a list created
 * only when a second branch arrives. Instances come only from the static AddBranch, which creates
 * one when given null. Callers can therefore start from a null result and keep passing back what
 * it returns.
 */
using System.Collections.Generic;
using Prisarix.Piping.Common.JointTools.ConfigModel;

namespace Prisarix.Piping.Common.JointTools;

/// <summary>
/// Результат получения отвлечения на трубопроводе
/// </summary>
public sealed class PipeBranchResult {
    private PipeBranch?               _firstBranch;
    private List<PipeBranch>? _otherBranches;
    private PipeBranchResult() { }
    /// <summary>
    /// Добавить ветви из другого результата
    /// </summary>
    public void AddBranches(PipeBranchResult branch) {
        // Branches are copied first-then-others, keeping the other result's order, and each one
        // passes through the same null guard.
        if (branch._firstBranch != null) {
            AddBranchInternal(branch._firstBranch);
        }

        if (branch._otherBranches != null) {
            foreach (PipeBranch b in branch._otherBranches) {
                AddBranchInternal(b);
            }
        }
    }
    /// <summary>
    /// Добавляет элемент
    /// </summary>
    public static PipeBranchResult AddBranch(PipeBranchResult? result, PipeBranch newBranch) {
        if (result == null) {
            result = new PipeBranchResult();
        }

        result.AddBranchInternal(newBranch);
        return result;
    }
    private void AddBranchInternal(PipeBranch newBranch) {
        // A null branch throws instead of being stored.
        Guard.ThrowIf.Argument.IsNull(newBranch, nameof(newBranch));
        if (_firstBranch == null) {
            _firstBranch = newBranch;
            return;
        }

        if (_otherBranches == null) {
            _otherBranches = new List<PipeBranch>(1);
        }

        _otherBranches.Add(newBranch);
    }
    /// <summary>
    /// Добавить отвлечения в список
    /// </summary>
    public void AddResultTo(List<PipeBranch> branches) {
        // Appends branches in insertion order; for example, adding A, B and C appends A, B, C.
        if (_firstBranch != null) {
            branches.Add(_firstBranch);
        }

        if (_otherBranches != null) {
            branches.AddRange(_otherBranches);
        }
    }
}
