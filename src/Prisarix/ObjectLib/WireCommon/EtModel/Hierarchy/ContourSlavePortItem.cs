/*
 * Tree leaf for one port of a room device. Build sets its text and subscribes to the port's
 * changes, each change refreshes both this item and its parent ContourSlaveItem, and Free detaches
 * the handler.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Studio.Tree;

namespace Prisarix.ObjectLib.WireCommon.EtModel.Hierarchy;

public sealed class ContourSlavePortItem : Item
{
    private EventHandler? _objectChanged;

    public ContourSlavePortItem(IAcadObject contourSlavePort)
    {
        ContourSlavePort = contourSlavePort;
    }
    
    public IAcadObject ContourSlavePort { get; }

    public void Build()
    {
        SetText();
        _objectChanged = OnAcadObjectChanged;
        ContourSlavePort.ObjectChanged += _objectChanged;
    }
    
    public override IEnumerable<Enum> Images => new List<Enum> { ContourSlavePort.Image };

    private void SetText()
    {
        // Port slaves supply a name and a color; any other object shows its title and keeps its
        // current color.
        if (ContourSlavePort is IPortSlave portSlave)
        {
            TextColor = portSlave.TextColor;
            Text = portSlave.SlaveName;
        }
        else
        {
            Text = ContourSlavePort.TitleName;
        }
    }

    private void OnAcadObjectChanged(object? sender, EventArgs e)
    {
        SetText();
        (Parent as ContourSlaveItem)?.OnObjectChanged(sender, e);
    }

    public void Free()
    {
        ContourSlavePort.ObjectChanged -= _objectChanged;
    }
}
