/*
 * Builds a tree of nodes over port objects for display. NodeBase holds the backing object in
 * RealObj and keeps its children as NodeBase items. PortMasterNode takes its text and image from
 * the object and recursively adds a child node for each port of a port master. Ports marked with
 * IAttacherViewDisableObj are skipped. GetDefaultSelectedItem decides which node should start
 * selected.
 */
using System.Collections.Generic;
using System.Drawing;
using Prisarix.Acad;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using System.Linq;

namespace Prisarix.CAE.AttacherComponent;

public class NodeBase : ItemCompositeSingleImage
{
    protected override IItemCollection<IItem> CreateItemCollection()
    {
        // Children are created as NodeBase items, so GetDefaultSelectedItem can read RealObj on
        // each child.
        return new ItemCollection<NodeBase>(this);
    }

    public virtual NodeBase GetDefaultSelectedItem()
    {
        return this;
    }
        
    public IAcadObject RealObj { get; set; }
}

public sealed class PortMasterNode : NodeBase
{
    public PortMasterNode(IPortArchitecture portPart)
    {
        // If the part is not an IAcadObject, RealObj stays null and the port's own name and image
        // are used instead. If the part is neither an IAcadObject nor an IPort, Text and Image are
        // left unset.
        RealObj = portPart as IAcadObject;

        if (RealObj != null)
        {
            Text  = RealObj.TreeText;
            Image = RealObj.Image;
        }
        else
        {
            if (portPart is IPort port)
            {
                Text = port.GetPortName();
                Image = port.Image;
            }
        }

        if (portPart is IPortMaster)
        {
            // Each child is also built through this constructor, so the whole port hierarchy is
            // built here in one recursive pass.
            BuildChildren(portPart as IPortMaster);
        }
    }

    private void BuildChildren(IPortMaster portMaster)
    {
        if (portMaster == null)
        {
            return;
        }

        foreach (IPort childPort in portMaster.PortList)
        {
            if (childPort is IAttacherViewDisableObj)
            {
                continue;
            }
            PortMasterNode childNode = new PortMasterNode(childPort);
            Children.Add(childNode);
        }
    }

    public override NodeBase GetDefaultSelectedItem()
    {
        // Example: a root that is not a port, with exactly one child that is a port and has no
        // children, returns that child. Selection then lands straight on the single port. Any
        // other shape of tree selects this node.
        if (RealObj is not IPort)
        {
            List<NodeBase> childrenPorts = GetChildren<NodeBase>()
                .Where(x => x.RealObj is IPort)
                .ToList();

            if (childrenPorts.Count == 1 &&
                Children.Count == 1 &&
                childrenPorts[0].Children.Count == 0)
            {
                return childrenPorts[0];
            }
        }

        return this;
    }
}
