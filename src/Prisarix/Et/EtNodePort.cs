/*
 * Tree node for one IPort. Its children are a node for each inner port when the port is a master
 * and, unless IEtPortEx hides them, a node for each slave marked IsSlaveNode. When the port is
 * also an IAcadMasterSlaveObject, the node subscribes to its append and remove events. It then
 * adds or removes single children instead of rebuilding, and refreshes its text after each change.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.ObjectLib.WireCommon.Db.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Et
{
    [ItemSerializable]
    internal sealed class EtNodePort : EtNode
    {
        /// <summary>
        /// The four delegates are stored so FreeEvents removes exactly the handlers that Build
        /// added.
        /// </summary>
        private EventHandler<SlaveCollectionChangedEventArgs>? _onRemoveSlave;
        private EventHandler<SlaveCollectionChangedEventArgs>? _onAppendSlave;
        private EventHandler<SlaveCollectionChangedEventArgs>? _onRemovePort;
        private EventHandler<SlaveCollectionChangedEventArgs>? _onAppendPort;

        public EtNodePort(IPort port, EtModel etModel)
            : base(etModel)
        {
            Port = port;
            EtNodeObject = port;
        }

        public override void Build(List<EtNode>? upNodes)
        {
            base.Build(upNodes);
            Image = Port.Image;
            TextColor = CwColors.Blue;
            BuildChildren(upNodes);
            // Text is set after the children are built.
            SetText();

            // Only ports that are also IAcadMasterSlaveObject get these incremental updates; other
            // ports change only through UpdateStruct when their structure changes.
            if (Port is IAcadMasterSlaveObject masterSlaveObj)
            {
                _onRemoveSlave = OnMasterSlaveObjectOnRemoveSlave;
                masterSlaveObj.OnRemoveSlave += _onRemoveSlave;
                _onAppendSlave = OnMasterSlaveObjectOnAppendSlave;
                masterSlaveObj.OnAppendSlave += _onAppendSlave;
                _onRemovePort = OnMasterSlaveObjectOnRemovePort;
                masterSlaveObj.OnRemovePort += _onRemovePort;
                _onAppendPort = OnMasterSlaveObjectOnAppendPort;
                masterSlaveObj.OnAppendPort += _onAppendPort;
            }
        }

        private void SetText()
        {
            Text = Port.GetPortName();
        }

        protected override void BuildChildren(List<EtNode>? upNodes)
        {
            if (Port is IPortMaster portMaster)
            {
                foreach (var innerPort in portMaster.PortList)
                {
                    // Inner ports share the same path, so a port reachable from itself is cut off
                    // there.
                    var node = EtModelNet.CreateEtNodePort(innerPort, upNodes);
                    if (node != null)
                    {
                        Children.Add(node);
                    }
                }
            }

            // Slaves are shown by default; only an IEtPortEx can hide them.
            bool isShowSlaves = true;
            if (Port is IEtPortEx etPortEx)
            {
                isShowSlaves = etPortEx.IsShowSlaves;
            }

            if (isShowSlaves)
            {
                foreach (var slave in Port.Slaves)
                {
                    var node = EtModelNet.CreateEtNodeFider(slave, upNodes!);
                    if (node != null)
                    {
                        node.IsSlaveNode = true;
                        Children.Add(node);
                    }
                }
            }
            base.BuildChildren(upNodes!);
        }

        public override void FreeEvents()
        {
            // The base releases the object change handlers first, then the four collection
            // handlers are removed.
            base.FreeEvents();
            if (Port is IAcadMasterSlaveObject masterSlaveObj)
            {
                masterSlaveObj.OnRemoveSlave -= _onRemoveSlave;
                masterSlaveObj.OnAppendSlave -= _onAppendSlave;
                masterSlaveObj.OnRemovePort -= _onRemovePort;
                masterSlaveObj.OnAppendPort -= _onAppendPort;
            }
        }

        public IPort Port { get; }

        public override object? Object => Port;

        #region Обработка удаления объектов из порта.

        public void AttachObj(List<IAcadMasterSlaveObject> roomSlaveList)
        {
            // The given objects are added to the port as slaves; the tree follows through
            // OnAppendSlave if the port raises it.
            Port.AddSlave(roomSlaveList);
        }
        
        protected override List<ContextMenuCommandItem> BuildContextMenu()
        {
            List<ContextMenuCommandItem> commandItems = base.BuildContextMenu();

            // The item is offered for every port, but its click does nothing unless the port is an
            // IAcadMasterSlaveObject.
            var detachMenu = new ContextMenuCommandItem("_detachAllMenuItem", LocalizationManagerExtension.GetLocalizedString(WireCommonLocalizationDictionary.DetachAllMenu))
            {
                ClickDelegate = OnDetachAllMenuItemClick
            };
            commandItems.Add(detachMenu);
            return commandItems;
        }

        private void OnDetachAllMenuItemClick(MenuItemClickEventArgs eventArgs)
        {
            if (Port is not IAcadMasterSlaveObject acadPort)
            {
                return;
            }

            _treeControl?.BeginUpdate();
            // The cursor is disposed when the method ends, after the finally block has already
            // resumed tree updates.
            using var cursor = CwPlatform.ResolveNotNull<ICursor>().SetCursor(Cursors.WaitCursor);
            try
            {
                acadPort.RemoveAll();
                SaveAcadNet();
            }
            finally
            {
                _treeControl?.EndUpdate();
            }
        }

        protected override void OnAcadObjectChanged(object? sender, EventArgs e)
        {
            base.OnAcadObjectChanged(sender, e);
            Text = Port.GetPortName();
            Image = Port.Image;
        }

        private void OnMasterSlaveObjectOnAppendSlave(object? sender, SlaveCollectionChangedEventArgs e)
        {
            // This is the same visibility rule BuildChildren uses, so incremental adds match a
            // full rebuild.
            bool isShowSlaves = true;
            if (Port is IEtPortEx etPortEx)
            {
                isShowSlaves = etPortEx.IsShowSlaves;
            }

            if (!isShowSlaves)
            {
                return;
            }

            // With an empty path nothing can match in IsExistUpChild, so the factory returns a
            // node and never null.
            var newNode = EtModelNet!.CreateEtNodeFider((e.Object as IPortMasterSlave)!, []);
            newNode!.IsSlaveNode = true;
            ETNodes!.Add(newNode);
            SetText();
        }

        private void OnMasterSlaveObjectOnRemoveSlave(object? sender, SlaveCollectionChangedEventArgs e)
        {
            foreach (var node in ETNodes!)
            {
                if (node is EtNodeMasterSlave masterSlaveNode && masterSlaveNode.PortMasterSlave == e.Object)
                {
                    // The loop breaks right after Remove so enumeration does not continue over the
                    // modified collection; only the first matching child is dropped.
                    ETNodes!.Remove(masterSlaveNode);
                    masterSlaveNode.FreeEvents();
                    break;
                }
            }

            SetText();
        }

        private void OnMasterSlaveObjectOnAppendPort(object? sender, SlaveCollectionChangedEventArgs e)
        {
            // A null event or an object that is not an IPort is ignored.
            if (e?.Object is not IPort newPort)
            {
                return;
            }

            var newNode = EtModelNet!.CreateEtNodePort(newPort, []);
            if (newNode != null)
            {
                ETNodes!.Add(newNode);
            }

            SetText();
        }

        private void OnMasterSlaveObjectOnRemovePort(object? sender, SlaveCollectionChangedEventArgs e)
        {
            foreach (var node in ETNodes!)
            {
                // A child port node is matched when its Port equals the removed object.
                if (node is EtNodePort nodePort && nodePort.Port == e.Object)
                {
                    ETNodes!.Remove(nodePort);
                    nodePort.FreeEvents();
                    break;
                }
            }
            
            SetText();
        }

        #endregion
    }
}
