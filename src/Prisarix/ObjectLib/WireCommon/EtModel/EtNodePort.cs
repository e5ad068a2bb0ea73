/*
 * Tree node for a terminal-device port in the ET model. Build sets the image and blue text, then
 * adds child nodes for the sub-ports of a master port. It also adds nodes for the port's slaves,
 * unless the port turns slave display off. When the port is a master-slave object, Build
 * subscribes handlers that add or remove child nodes as slaves and ports change, refreshing the
 * text each time. The handlers are kept in fields so that FreeEvents removes the same delegates. A
 * context menu item detaches all slaves and saves the net.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.Common.Extensions;
using Prisarix.Et;
using Prisarix.Kit.ItemComposite;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.ObjectLib.WireCommon.EtModel;

/// <summary>
/// Представляет порт концевого устройства.
/// </summary>
[ItemSerializable]
internal sealed class EtNodePort : EtNode, IExpandableByParent
{

    #region constructors

    /// <summary>
    /// Создает новый экземпляр объекта.
    /// </summary>
    /// <param name="port">порт концевого устройства</param>
    /// <param name="etModel">ET-модель</param>
    public EtNodePort(IPort port, EtModel.Hierarchy.EtModel etModel)
        : base(etModel)
    {
        // The port is also stored as EtNodeObject, which the selection models read to reach the
        // owning ACAD object.
        Port = port;
        EtNodeObject = port;
    }

    #endregion

    #region properties

    /// <summary>
    /// Возвращает порт концевого устройства.
    /// </summary>
    public IPort Port { get; }

    #endregion

    #region protected methods

    public override void Build(List<EtNode> upNodes)
    {
        // The text is set once the children are built, and every collection handler below calls
        // SetText again after it changes the children.
        base.Build(upNodes);
        Image = Port.Image;
        TextColor = CwColors.Blue;
        BuildChildren(upNodes);
        SetText();
        if (Port is IAcadMasterSlaveObject masterSlaveObject)
        {
            // Each handler is stored in a field before it is subscribed, so FreeEvents can
            // unsubscribe the very same delegate instance.
            _onRemoveSlave = OnMasterSlaveObjectOnRemoveSlave;
            masterSlaveObject.OnRemoveSlave += _onRemoveSlave;
            _onAppendSlave = OnMasterSlaveObjectOnAppendSlave;
            masterSlaveObject.OnAppendSlave += _onAppendSlave;
            _onRemovePort = OnMasterSlaveObjectOnRemovePort;
            masterSlaveObject.OnRemovePort += _onRemovePort;
            _onAppendPort = OnMasterSlaveObjectOnAppendPort;
            masterSlaveObject.OnAppendPort += _onAppendPort;
        }
    }

    private void SetText()
    {
        Text = Port.GetPortName();
    }

    /// <summary>
    /// Sub-ports of a master port are added first, then slaves, then whatever the base class adds.
    /// Null nodes returned by the factory are skipped.
    /// </summary>
    protected override void BuildChildren(List<EtNode> upNodes)
    {
        if (Port is IPortMaster masterPort)
        {
            foreach (var port in masterPort.PortList)
            {
                var node = EtModelNet.CreateEtNodePort(port, upNodes);
                if (node != null)
                    Children.Add(node);
            }
        }

        // Slaves are shown by default. Only an IEtPortEx can hide them, through IsShowSlaves, and
        // the append-slave handler repeats the same rule.
        var isShowSlaves = true;
        if (Port is IEtPortEx etPortEx)
            isShowSlaves = etPortEx.IsShowSlaves;
        if (isShowSlaves)
            foreach (var masterSlave in Port.Slaves)
            {
                var node = EtModelNet.CreateEtNodeFider(masterSlave, upNodes);
                if (node != null)
                {
                    // Marks the node as a slave child of this port, as opposed to a sub-port
                    // child.
                    node.IsSlaveNode = true;
                    Children.Add(node);
                }
            }

        base.BuildChildren(upNodes);
    }

    /// <summary>
    /// Unsubscribes from the same four master-slave events that Build attached, using the stored
    /// delegates.
    /// </summary>
    public override void FreeEvents()
    {
        base.FreeEvents();
        if (Port is IAcadMasterSlaveObject masterSlaveObject)
        {
            masterSlaveObject.OnRemoveSlave -= _onRemoveSlave;
            masterSlaveObject.OnAppendSlave -= _onAppendSlave;
            masterSlaveObject.OnRemovePort -= _onRemovePort;
            masterSlaveObject.OnAppendPort -= _onAppendPort;
        }
    }

    #endregion

    #region members

    private EventHandler<SlaveCollectionChangedEventArgs> _onRemoveSlave;
    private EventHandler<SlaveCollectionChangedEventArgs> _onAppendSlave;
    private EventHandler<SlaveCollectionChangedEventArgs> _onRemovePort;
    private EventHandler<SlaveCollectionChangedEventArgs> _onAppendPort;

    #endregion

    #region IEtNodeWrapper

    public override object Object => Port;

    #endregion

    /// <summary>
    /// Hands the whole list to the port's AddSlave in one call.
    /// </summary>
    public void AttachObj(List<IAcadMasterSlaveObject> roomSlaveList)
    {
        Port.AddSlave(roomSlaveList);
    }

    #region calbacks

    /// <summary>
    /// Формирует список пунктов контекстного меню.
    /// </summary>
    protected override List<ContextMenuCommandItem> BuildContextMenu()
    {
        var items = base.BuildContextMenu();
        var detachAllMenuItem = new ContextMenuCommandItem("_detachAllMenuItem",
            Prisarix.ObjectLib.WireCommon.Db.Localization.WireCommonLocalizationDictionary.PortDetach);
        detachAllMenuItem.ClickDelegate = OnDetachAllMenuItemClick;
        items.Add(detachAllMenuItem);
        return items;
    }

    /// <summary>
    /// Вызывается после нажатия соответствующего пункта меню.
    /// </summary>
    /// <param name="eventArgs">Объект, содержащий данные обрабатываемого события. 
    /// </param>
    private void OnDetachAllMenuItemClick(MenuItemClickEventArgs eventArgs)
    {
        // Ports that are not master-slave objects have nothing to detach, so the click does
        // nothing for them.
        if (!(Port is IAcadMasterSlaveObject slaveObject))
            return;
        // Tree updates are suspended and a wait cursor is shown while all slaves are removed and
        // the net is saved. The finally block resumes the tree even if removing or saving throws.
        _treeControl?.BeginUpdate();
        using (CwPlatform.ResolveNotNull<ICursor>().SetCursor(Cursors.WaitCursor))
            try
            {
                slaveObject.RemoveAll();
                SaveAcadNet();
            }
            finally
            {
                _treeControl?.EndUpdate();
            }
    }

    #endregion

    #region callbacks

    protected override void OnAcadObjectChanged(object sender, EventArgs e)
    {
        base.OnAcadObjectChanged(sender, e);
        Text = Port.GetPortName();
        Image = Port.Image;
    }

    /// <summary>
    /// Mirrors BuildChildren: a new slave gets a node only when slaves are shown. The node is built
    /// with an empty upNodes list and marked as a slave.
    /// </summary>
    private void OnMasterSlaveObjectOnAppendSlave(object sender, SlaveCollectionChangedEventArgs e)
    {
        var isShowSlaves = true;
        if (Port is IEtPortEx etPortEx)
            isShowSlaves = etPortEx.IsShowSlaves;
        if (!isShowSlaves)
            return;

        var node = EtModelNet.CreateEtNodeFider(e.Object as IPortMasterSlave, new List<EtNode>());
        node.IsSlaveNode = true;
        ETNodes.Add(node);
        SetText();
    }

    /// <summary>
    /// Removes the first child that wraps the removed slave, compared by reference, and frees its
    /// events. Breaking right after the removal stops the foreach from continuing over the changed
    /// collection.
    /// </summary>
    private void OnMasterSlaveObjectOnRemoveSlave(object sender, SlaveCollectionChangedEventArgs e)
    {
        foreach (EtNode node in ETNodes)
            if (node is EtNodeMasterSlave slave && slave.PortMasterSlave == e.Object)
            {
                ETNodes.Remove(slave);
                slave.FreeEvents();
                break;
            }

        SetText();
    }

    /// <summary>
    /// Ignores events with no arguments or whose object is not a port. Otherwise it adds a node for
    /// the new port when the factory returns one.
    /// </summary>
    private void OnMasterSlaveObjectOnAppendPort(object sender, SlaveCollectionChangedEventArgs e)
    {
        var port = e?.Object as IPort;
        if (port == null)
            return;
        var node = EtModelNet.CreateEtNodePort(port, new List<EtNode>());
        if (node != null)
            ETNodes.Add(node);

        SetText();
    }

    /// <summary>
    /// Follows the same pattern as slave removal, but matches sub-port nodes by their Port
    /// reference.
    /// </summary>
    private void OnMasterSlaveObjectOnRemovePort(object sender, SlaveCollectionChangedEventArgs e)
    {
        foreach (EtNode node in ETNodes)
            if (node is EtNodePort port && port.Port == e.Object)
            {
                ETNodes.Remove(port);
                port.FreeEvents();
                break;
            }

        SetText();
    }

    #endregion

    #region IExpandableByParent

    /// <summary>
    /// True when the runtime type of the wrapped port carries ExpandableByParentAttribute. False
    /// when Object is null.
    /// </summary>
    public bool MustBeExpanded =>
        Object?.GetType().GetCustomAttribute<ExpandableByParentAttribute>() != null;

    #endregion
}
