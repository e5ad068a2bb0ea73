/*
 * Helps the application work with SCS distribution shells. Activate registers this instance as
 * ScsShellDistr.ShellResolver, so the IAppShellResolver members below are reached that way only
 * after activation. The public methods collect group ports from a shell's switch panels and group
 * UTP switch panels by their multi-panel auto-sort group name. The resolver members build
 * highlight sets and a room text color from those same ports.
 */
namespace Prisarix.SCS
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Prisarix.Acad;
    using Prisarix.CAE;
    using Prisarix.ModuleBase;
    using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
    using Prisarix.Utils;

    [Component]
    public sealed class ScsShellService : CwComponent, IScsShellService, IAppShellResolver
    {
        #region PUBLIC METHODS

        public override void Activate()
        {
            // Static assignment, so the last activated instance is the one used.
            ScsShellDistr.ShellResolver = this;
        }

        /// <summary>
        /// Ports come only from panels that are ScsSwitchPanel; other panel kinds in PanelList are
        /// skipped.
        /// </summary>
        public List<ScsGroupPort> GroupPorts(ScsShellDistr shell)
        {
            var result = new List<ScsGroupPort>();
            foreach (IScsPanel panel in shell.PanelList)
            {
                var switchPanel = panel as ScsSwitchPanel;
                if (switchPanel != null)
                {
                    result.AddRange(switchPanel.OwnPortList);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns distinct group names in first-seen order, for UTP switch panels in multi-panel
        /// auto sort; a name shared by three panels appears once.
        /// </summary>
        public IEnumerable<string> PanelVariants(IEnumerable<IScsPanel> panelList)
        {
            var result = new List<string>();
            foreach (IScsPanel panel in panelList)
            {
                var panel1 = panel as ScsSwitchUtpPanel;
                if ((panel1 != null) &&
                    (panel1.AutoSortValue == ScsPanelAutoSortEnum.AUTO_MULTY_PANEL_SORT) &&
                    (!result.Contains(panel1.AutoSortGroupName)))
                {
                    result.Add(panel1.AutoSortGroupName);
                }
            }
            return result;
        }

        /// <summary>
        /// Only panels that pass both casts, are in multi-panel sort mode and whose group name
        /// equals variant exactly (case-sensitive) are returned.
        /// </summary>
        public List<IScsPanel> GetVariantPanels(string variant, IEnumerable<IScsPanel> panels)
        {
            var result = new List<IScsPanel>();
            foreach (var panel in panels)
            {
                if (!(panel is ScsSwitchPanel))
                {
                    continue;
                }
                var panel1 = panel as ScsSwitchUtpPanel;
                if ((panel1 != null) && (panel1.AutoSortValue == ScsPanelAutoSortEnum.AUTO_MULTY_PANEL_SORT))
                {
                    if (panel1.AutoSortGroupName == variant)
                    {
                        result.Add(panel1);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Distribution shells give a new list gathered from their switch panels, cross shells give
        /// whatever their OwnPortList returns, and any other shell gives an empty list.
        /// </summary>
        public IEnumerable<ScsGroupPort> GetOwnGroupPortList(IScsShell shell)
        {
            var result = new List<ScsGroupPort>();
            if (shell is ScsShellDistr shellDistr)
            {
                foreach (IScsPanel panel in shellDistr.PanelList)
                {
                    if (panel is ScsSwitchPanel)
                    {
                        result.AddRange((panel as ScsSwitchPanel).OwnPortList);
                    }
                }
                return result;
            }

            if (shell is ScsBaseCross crossPanel)
            {
                return crossPanel.OwnPortList;
            }

            return result;
        }

        #endregion

        #region PRIVATE METHODS

        ConnectHighlightInfo IAppShellResolver.GetHighlightShellInfo(
            IAcadObject activePanel,
            ConnectHighlightInfo hlArg,
            ScsShellDistr shell)
        {
            // The shell itself is highlighted yellow; port owners then go green for the active
            // panel and yellow-green for every other panel in the recursive list.
            hlArg.YellowObjects.Add(shell.AcId);
            var oborTornObjectList = new List<GlobalId>();
            foreach (var panel in shell.RecursivePanelList)
            {
                var slaveObjRefList = panel.SlaveList.ToList();
                // One list is reused for every panel, so AddRange below must copy the current
                // panel's owners before the next pass clears it.
                oborTornObjectList.Clear();
                foreach (var objRef in slaveObjRefList)
                {
                    // Only slave references that resolve to a port with a parent object count, and
                    // the id added is that of the port's MainOwner.
                    if ((objRef.RefObject is IScsPort port) && (port.ParentObject != null))
                    {
                        var owner = port.MainOwner;
                        oborTornObjectList.Add(owner.AcId);
                    }
                }
                if (panel == activePanel)
                {
                    hlArg.GreenObjects.AddRange(oborTornObjectList);
                }
                else
                {
                    hlArg.YellowGreenObjects.AddRange(oborTornObjectList);
                }
            }
            return hlArg;
        }

        CwColor IAppShellResolver.RoomTextColor(ScsShellDistr shell)
        {
            // Magenta if any group port has no master, for example one unconnected port among ten;
            // green otherwise, including for a shell with no ports.
            if (GroupPorts(shell).Any(groupPort => groupPort.Master == null))
            {
                return CwColors.Magenta;
            }
            return CwColors.Green;
        }

        List<IAcadObject> IAppShellResolver.RoomSlavePorts(ScsShellDistr shell)
        {
            var result = new List<IAcadObject>();
            // Copies the group ports into a new list typed as IAcadObject.
            result.AddRange(GroupPorts(shell).ToArray());
            return result;
        }

        #endregion
    }
}
