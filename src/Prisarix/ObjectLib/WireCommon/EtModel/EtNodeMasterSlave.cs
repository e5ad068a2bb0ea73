/*
 * Tree node for a master/slave port object. It shows the slave or port name, colours slaves green
 * and masters that have ports violet, and lists a master's ports as child nodes created by the
 * model. A slave whose owner is an expandable master shows that owner's ports instead. Under a
 * port node, its context menu gets a detach command that removes the object from that port and
 * saves the net.
 */
using Prisarix.CAE.Localization;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using System;
using System.Collections.Generic;
using System.Reflection;
using Prisarix.Kit.ItemComposite;
using Prisarix.Studio.Reflection;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

[ItemSerializable]
sealed internal class EtNodeMasterSlave : EtNode, IChildrenExpander
{
    public IPortMasterSlave PortMasterSlave { get; set; }
    /// <summary>
    /// Put in front of the computed name in Text. A change takes effect at the next UpdateText,
    /// which runs in Build or when the object changes.
    /// </summary>
    public string TextPrefix { get; set; } = string.Empty;

    public EtNodeMasterSlave(IPortMasterSlave portMasterSlave, Hierarchy.EtModel? etModel)
        : base(etModel)
    {
        PortMasterSlave = portMasterSlave;
        EtNodeObject = PortMasterSlave;
    }

    public override void Build(List<EtNode>? upNodes)
    {
        base.Build(upNodes);

        UpdateText();
        SetTextColor();
        SetImage();
        // upNodes may be null here; it is passed on to CreateEtNodePort as is.
        BuildChildren(upNodes!);
    }

    /// <summary>
    /// A slave is green, and a master with at least one port is violet. The master check comes
    /// second, so it wins for an object that is both.
    /// </summary>
    private void SetTextColor()
    {
        if (PortMasterSlave is IPortSlave)
        {
            TextColor = CwColors.Green;
        }

        if (PortMasterSlave is IPortMaster master && master.PortList.Count > 0)
        {
            TextColor = CwColors.Violet;
        }
    }

    private void SetImage()
    {
        if (PortMasterSlave is IPortSlave slave)
        {
            Image = slave.Image;
        }
    }

    /// <summary>
    /// The ports to list come from the master itself, or from a slave's owner when that owner is an
    /// expandable master. For example, a slave owned by an expandable master with three ports gets
    /// up to three port children.
    /// </summary>
    protected override void BuildChildren(List<EtNode> upNodes)
    {
        IPortMaster? master = PortMasterSlave as IPortMaster;
        if (PortMasterSlave is IPortSlave portSlave && portSlave.SlaveOwner is IPortMaster slaveOwner && slaveOwner.IsPortExpandable)
        {
            master = slaveOwner;
        }

        if (master is not null)
        {
            foreach (var port in master.PortList)
            {
                // Ports for which no node is returned are skipped.
                EtNodePort childNode = EtModelNet!.CreateEtNodePort(port, upNodes);
                if (childNode is not null)
                {
                    Children.Add(childNode);
                }
            }
        }

        base.BuildChildren(upNodes);
    }

    /// <summary>
    /// For example, slave name "Pump" with database name "P1" and an empty prefix gives "Pump
    /// [P1]". A slave is checked before IPort, and IPort before a plain CAD object title. If none
    /// of these match, Text is just the prefix.
    /// </summary>
    private void UpdateText()
    {
        string res = string.Empty;

        if (PortMasterSlave is IPortSlave portSlave)
        {
            res = portSlave.SlaveName;
            if (!string.IsNullOrEmpty(portSlave.SlaveDbName))
            {
                res += " [" + portSlave.SlaveDbName + "]";
            }

            Image = portSlave.Image;
        }
        else
        {
            if (PortMasterSlave is IPort port)
            {
                res = port.GetPortName();
                Image = port.Image;
            }
            else
            {
                if (PortMasterSlave is IAcadObject acadObject)
                {
                    res = acadObject.TitleName;
                }
            }
        }

        Text = string.Format("{0}{1}", TextPrefix, res);
    }

    protected override void OnAcadObjectChanged(object sender, EventArgs e)
    {
        base.OnAcadObjectChanged(sender, e);
        UpdateText();
    }

    public override string ToString()
    {
        if (PortMasterSlave is IAcadObject obj)
        {
            return obj.TitleName;
        }

        return string.Empty;
    }

    /// <summary>
    /// For a slave this returns the owner, so event subscription, the context menu provider and
    /// show-on-plan all act on the owner object.
    /// </summary>
    public override object? Object
    {
        get
        {
            if (PortMasterSlave is IPortSlave portSlave)
            {
                return portSlave.SlaveOwner;
            }

            return PortMasterSlave;
        }
    }

    /// <summary>
    /// Non-null only when the parent tree item is a port node, and that decides whether the detach
    /// command appears.
    /// </summary>
    public EtNodePort? EtNodePort
    {
        get
        {
            return Parent as EtNodePort;
        }
    }

    protected override List<ContextMenuCommandItem> BuildContextMenu()
    {
        var menu = base.BuildContextMenu();
        if (EtNodePort is null)
        {
            return menu;
        }

        ContextMenuCommandItem detachMenuItem = new("_detachMenuItem", CaeProjectLocalizationDictionary.MenPortDetach.GetLocalizedString())
        {
            ClickDelegate = OnDetachMenuItemClick
        };

        menu.Add(detachMenuItem);
        return menu;
    }

    /// <summary>
    /// Removes this node's object from the parent port, then saves the net's modified objects.
    /// </summary>
    private void OnDetachMenuItemClick(MenuItemClickEventArgs eventArgs)
    {
        List<IAcadMasterSlaveObject> masterSlaveObjects = [(PortMasterSlave as IAcadMasterSlaveObject)!];
        EtNodePort!.Port.Remove(masterSlaveObjects);

        SaveAcadNet();
    }

    /// <summary>
    /// True when the runtime type of Object carries ChildrenExpanderAttribute, and false when
    /// Object is null.
    /// </summary>
    public bool ShouldExpandChildren => Object?.GetType().GetCustomAttribute<ChildrenExpanderAttribute>() is not null;
}
