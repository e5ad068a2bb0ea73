/*
 * Tree node for a port master or slave. Build subscribes through the base, sets text, color and
 * image, then builds child port nodes. For a slave, Object is its SlaveOwner, so events, menu
 * providers and show-on-plan target the owner. EtNodeObject, which the cycle checks use, stays the
 * slave itself. When the parent is an EtNodePort, the menu also offers detaching this object from
 * that port.
 */
using System;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils;

namespace Prisarix.Et
{
    [ItemSerializable]
    internal sealed class EtNodeMasterSlave : EtNode
    {
        /// <summary>
        /// The prefix is applied only when UpdateText runs, so a later change shows after the next
        /// object change.
        /// </summary>
        public string TextPrefix { get; set; } = string.Empty;

        public EtNodeMasterSlave(IPortMasterSlave portMasterSlave, EtModel etModel)
            : base(etModel)
        {
            PortMasterSlave = portMasterSlave;
            EtNodeObject = PortMasterSlave;
        }

        public override void Build(List<EtNode>? upNodes)
        {
            // The base subscription runs first and uses Object, which is the owner for a slave.
            base.Build(upNodes);
            UpdateText();
            SetTextColor();
            SetImage();
            BuildChildren(upNodes);
        }

        private void SetTextColor()
        {
            // The checks run in order, so a master with at least one port ends up Violet even if
            // it is also a slave. A slave without ports is Green, and anything else keeps its
            // color.
            if (PortMasterSlave is IPortSlave)
            {
                TextColor = CwColors.Green;
            }

            if (PortMasterSlave is IPortMaster { PortList.Count: > 0 })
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

        protected override void BuildChildren(List<EtNode>? upNodes)
        {
            // By default the object's own ports become children. A slave whose owner is an
            // expandable master shows the owner's ports instead, while a slave with a
            // non-expandable owner that is not itself a master gets no children.
            IPortMaster? portMaster = PortMasterSlave as IPortMaster;

            if (PortMasterSlave is IPortSlave {SlaveOwner: { } masterFider})
            {
                if (masterFider is IPortMaster {IsPortExpandable: true} pm)
                {
                    portMaster = pm;
                }
            }

            if (portMaster is not null)
            {
                foreach (var port in portMaster.PortList)
                {
                    // A port already on the path returns null and is skipped.
                    var node = EtModelNet.CreateEtNodePort(port, upNodes);
                    if (node != null)
                    {
                        Children.Add(node);
                    }
                }
            }

            base.BuildChildren(upNodes!);
        }

        private void UpdateText()
        {
            var text = string.Empty;
            // A slave named "A" with database name "B" shows as "A [B]". Ports use their port
            // name, other acad objects their TitleName, and anything else gets only the prefix.
            if (PortMasterSlave is IPortSlave slave)
            {
                text = slave.SlaveName;
                if (!string.IsNullOrEmpty(slave.SlaveDbName))
                {
                    text += " [" + slave.SlaveDbName + "]";
                }

                Image = slave.Image;
            }
            else if (PortMasterSlave is IPort port)
            {
                text = port.GetPortName();
                Image = port.Image;
            }
            else if (PortMasterSlave is IAcadObject acadObject)
            {
                text = acadObject.TitleName;
            }

            Text = TextPrefix + text;
        }

        protected override void OnAcadObjectChanged(object? sender, EventArgs e)
        {
            base.OnAcadObjectChanged(sender, e);
            // An object change refreshes only the text and image; color and children stay as they
            // are.
            UpdateText();
        }

        public IPortMasterSlave? PortMasterSlave
        {
            set;
            get;
        }

        public override string ToString()
        {
            if (PortMasterSlave is IAcadObject acadObject)
            {
                return acadObject.TitleName;
            }

            return string.Empty;
        }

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
        /// This is non-null only while the node sits directly under a port node.
        /// </summary>
        public EtNodePort? EtNodePort => Parent as EtNodePort;

        protected override List<ContextMenuCommandItem> BuildContextMenu()
        {
            List<ContextMenuCommandItem> commandItems = base.BuildContextMenu();

            // Nodes without a port parent, such as the top-level shells, get no detach item.
            if (EtNodePort == null)
            {
                return commandItems;
            }

            var detachMenu = new ContextMenuCommandItem("_detachMenuItem", LocalizationManagerExtension.GetLocalizedString(CaeProjectLocalizationDictionary.DetachMenu))
            {
                ClickDelegate = OnDetachMenuItemClick
            };
            commandItems.Add(detachMenu);
            return commandItems;
        }
        
        private void OnDetachMenuItemClick(MenuItemClickEventArgs eventArgs)
        {
            List<IAcadMasterSlaveObject> detachObjectsList = new() {(PortMasterSlave as IAcadMasterSlaveObject)!};
            // This node's master-slave is removed from the parent port and the net is saved. If
            // the port raises OnRemoveSlave, the parent port node then drops this child.
            EtNodePort!.Port.Remove(detachObjectsList);
            SaveAcadNet();
        }
    }
}
