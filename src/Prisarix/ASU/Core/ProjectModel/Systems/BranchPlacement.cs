using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.ASU.Core.ProjectModel.Store;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ObjectLib.ASU.Db;
using Prisarix.ObjectLib.ASU.Db.Kinds;
using Prisarix.ObjectLib.ASU.Db.Marking;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Core.ProjectModel.Systems;

/// <summary>
/// One placement serves a whole move or copy into a single target, so codes and sort orders chosen
/// for earlier branches stay taken for later ones.
/// </summary>
internal sealed class BranchPlacement
{
    private readonly List<string> _codes;
    private readonly IMarkingSettings _marking;
    private readonly ProjectMarks _marks;

    private int _nextElementOrder;
    private int _nextNodeOrder;

    /// <summary>
    /// Ставит ветви в элемент <paramref name="target"/>: подбирает коды заново и продолжает
    /// порядок ветвей, занятый у всех, кто там уже стоит.
    /// </summary>
    public BranchPlacement(ProjectTree tree, DbAsuSystemElement target, ProjectMarksCache marks)
    {
        Guard.ThrowIf.Argument.IsNull(tree);
        Guard.ThrowIf.Argument.IsNull(target);
        Guard.ThrowIf.Argument.IsNull(marks);

        Target = target;
        _marking = marks.Settings;
        _marks = marks.Of(tree);

        var children = tree.ChildrenOf(target.DbId);
        // Starts from the codes of existing children; every code handed out is appended, so two
        // branches placed together never get the same code.
        _codes = children.Select(child => child.Code).ToList();
        // Elements and nodes under the target keep separate order counters, each continuing after
        // the orders already used there.
        _nextElementOrder = SortOrders.Next(children.Select(child => child.SortOrder));
        _nextNodeOrder = SortOrders.Next(tree.NodesOf(target.DbId).Select(node => node.SortOrder));
    }

    public DbAsuSystemElement Target { get; }

    /// <summary>
    /// Код элемента вида <paramref name="kind"/> в <see cref="Target"/>: если <paramref name="code"/>
    /// пуст — следующий по <see cref="SystemElementKindExtensions.NextCode"/>, если уже занят — тот же
    /// код со счётчиком, иначе сам <paramref name="code"/>.
    /// </summary>
    public string CodeFor(SystemElementKind kind, string code)
    {
        Guard.ThrowIf.Argument.IsNull(code);

        // A blank or whitespace-only code gets a fresh code by kind; a code already present,
        // compared case-insensitively in the current culture, gets a numbered variant; otherwise
        // the code is kept.
        var chosen = code.Trim().Length == 0
            ? kind.NextCode(_marking, _codes)
            : _codes.Any(taken => string.Equals(taken, code, StringComparison.CurrentCultureIgnoreCase))
                ? NumberedNames.NextLike(code, _codes)
                : code;

        // Recorded before returning so the next call sees it as taken.
        _codes.Add(chosen);
        return chosen;
    }

    /// <summary>
    /// Post-increment: returns the current value and advances, so consecutive calls give
    /// consecutive orders.
    /// </summary>
    public int NextElementOrder() => _nextElementOrder++;

    public int NextNodeOrder() => _nextNodeOrder++;

    /// <summary>
    /// Марка шкафа: в <see cref="Target"/>, если <paramref name="inElement"/>, иначе вне элемента.
    /// </summary>
    public NumberedMark CabinetMark(bool inElement) => _marks.Cabinet(inElement ? Target : null);

    /// <summary>
    /// Марка узла <paramref name="node"/> под <see cref="Target"/>.
    /// </summary>
    public NumberedMark NodeMark(DbAsuNodeInstance node)
    {
        Guard.ThrowIf.Argument.IsNull(node);

        return _marks.Of(node, Target);
    }

    /// <summary>
    /// Марка устройства вида <paramref name="kind"/>: в <see cref="Target"/>, если
    /// <paramref name="inElement"/>, иначе вне элемента.
    /// </summary>
    public NumberedMark CabinetDeviceMark(bool inElement, CabinetDeviceKind kind) => _marks.CabinetDevice(inElement ? Target : null, kind);
}
