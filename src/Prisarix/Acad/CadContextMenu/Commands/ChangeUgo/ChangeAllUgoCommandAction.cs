/*
 * Replaces the Ugo of every node in the current document whose Ugo name matches that of the first
 * selected node. Invoke takes the first selected object as the root. It asks the Ugo base
 * component to show a choice for the root type's id and stops if that call returns false.
 * GetObjectsForChange then loads a fresh net of the current document and collects the matching
 * nodes. Those nodes are passed as one group to ChangeUgoForElementGroup.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Net;

namespace Prisarix.Acad.CadContextMenu.Commands.ChangeUgo;

public sealed class ChangeAllUgoCommandAction
{
    #region Fields

    private readonly IUgoBaseComponent _ugoBaseComponent;
    private readonly IUgoTypes         _ugoTypes;
    private readonly IAcadNetFactory _netFactory;

    #endregion

    #region Interface Implementations

    #region {Ctor}

    public ChangeAllUgoCommandAction(
        IUgoBaseComponent  ugoBaseComponent,
        IUgoTypes ugoTypes,
        IAcadNetFactory netFactory)
    {
        Guard.ThrowIf.Argument.IsNull(netFactory);
        Guard.ThrowIf.Argument.IsNull(ugoBaseComponent);
        Guard.ThrowIf.Argument.IsNull(ugoTypes);

        _ugoBaseComponent = ugoBaseComponent;
        _ugoTypes = ugoTypes;
        _netFactory = netFactory;
    }

    #endregion

    #endregion

    public void Invoke(IReadOnlyList<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);

        // An empty selection, or a first object that is not a node, ends the command without
        // showing anything.
        if (objects.FirstOrDefault() is not IAcadNode root)
        {
            return;
        }

        var id = _ugoTypes.GetTypeId(root.GetType());
        bool result;
        WoUgoData ugoData;
        result = _ugoBaseComponent.ShowUgoBase(out ugoData, id, false, false);
        if (!result)
        {
            return;
        }

        var objectsForChange = GetObjectsForChange(root);
        _ugoBaseComponent.ChangeUgoForElementGroup(ugoData, objectsForChange);
    }

    private IReadOnlyList<IAcadNode> GetObjectsForChange(IAcadNode acadNode)
    {
        var net = _netFactory.NewNet();
        net.LoadCurrentDocument();

        var result = new List<IAcadNode>();
        // ErrCode.Null marks a successful read here. If the root's own Ugo data cannot be read, an
        // empty list is returned, so the group change runs with no nodes.
        if (acadNode.GetUgoData(out var ugoData) != ErrCode.Null)
        {
            return result;
        }

        var n = net.Nodes.OfType<IAcadNode>();
        foreach (var node in n)
        {
            // Nodes whose Ugo data fails to load are skipped. The root is matched too if the
            // loaded net contains it.
            if (node.GetUgoData(out var nodeUgoData) == ErrCode.Null &&
                ugoData.UgoName == nodeUgoData.UgoName)
            {
                result.Add(node);
            }
        }

        return result;
    }
}
