/*
 * Wraps one installation node instance so rename and delete act on it through the model's node
 * list. A false answer from the list becomes a "refused" ToolFailure, and the name given back is
 * the node's instance name.
 */
using Prisarix.ASU.Bridge.Contract.Tools;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.CAE.AiBridge.Contract;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.Assistant.Targets;

/// <summary>
/// The target is an installation node: its instance name names it.
/// </summary>
public sealed class NodeTarget : ProjectTarget
{
    private readonly DbAsuNodeInstance _node;

    public NodeTarget(AsuProjectModel model, DbAsuNodeInstance node) : base(model)
    {
        ThrowIf.Argument.IsNull(model, nameof(model));
        ThrowIf.Argument.IsNull(node, nameof(node));
        _node = node;
    }

    public override string Rename(RenameArgs args)
    {
        ThrowIf.Argument.IsNull(args, nameof(args));
        var name = NameOf(args);
        // RenameNode answers false when it refuses; the message offers both reasons the tool
        // reports, an empty name or one already taken.
        if (!Model.Nodes.RenameNode(_node, name))
            throw new ToolFailure("refused", "Name '" + name.Trim() + "' is empty or taken by another node");
        // Read back from the node, so the reply shows the name the model stored.
        return _node.InstanceName;
    }

    public override string Delete()
    {
        // Kept before the delete so the reply can still name the node after it is gone.
        var name = _node.InstanceName;
        if (!Model.Nodes.DeleteNode(_node))
            throw new ToolFailure("refused",
                "The project's database did not let node " + name + " go");
        return "Node " + name;
    }
}
