/*
 * Records on each cabling port which cabinet, panel and panel port it belongs to. The list entry
 * point first resets the binding of workplace ports, then walks every panel in every cabinet. For
 * each switch panel, the slave ports are sorted, the port table is rebuilt, and each port is
 * matched to a panel port and gets its marks and binding fields saved; the panel is then saved and
 * notified.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.Module.MarkableService;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.SCS.Db.Localization;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.Studio;
using Prisarix.Utils;
using static Prisarix.Platform.Localization.LocalizationManagerExtension;
using static Prisarix.Platform.Localization.LocalizationManager;

namespace Prisarix.SCS;

[Component]
public sealed class ScsLanPortAttacher: IScsLanPortAttacher
{
    /// <summary>
    /// Распределение портов в панели оборудования по панелям
    /// </summary>
    /// <param name="shellList"></param>
    /// <param name="wpList"></param>
    public void AttachPorts(List<ScsShellDistr> shellList, List<ScsWorkPlace> wpList)
    {
        ClearScsPorts(wpList);
        
        foreach (ScsShellDistr shell in shellList)
        {
            AttachPorts(shell);
        }
    }

    /// <summary>
    /// Очищает информацию о привязке портов.
    /// </summary>
    /// <param name="wpList">Список рабочих мест.</param>
    private void ClearScsPorts(List<ScsWorkPlace> wpList)
    {
        foreach (ScsWorkPlace wp in wpList)
        {
            foreach (ScsPort port in wp.WpPorts)
            {
                // Only ports with no master, or whose master is a panel, are reset. Ports held by
                // any other master keep their binding.
                if (port.Master == null || port.Master is IScsPanel)
                {
                    port.MasterPort = "-";
                    port.MasterPanelName = GetLocalizedString(ObjectLibScsLocalizationDictionary.NotBelongingToAnyPanel);
                    port.MasterPanelMarkName = GetLocalizedString(ObjectLibScsLocalizationDictionary.NotBelongingToAnyPanel);
                    port.MasterShellName = GetLocalizedString(ObjectLibScsLocalizationDictionary.NotBelongingToAnyPanel);
                    port.MasterPanelId = -1;
                    port.MasterShellId = -1;
                    port.SaveMe();
                }
            }
        }
    }
    
    /// <summary>
    /// Распределение портов в шкафу по панелям
    /// </summary>
    /// <param name="shell"></param>
    public void AttachPorts(ScsShellDistr shell)
    {
        foreach (IAcadObject obj in shell.ContentList)
        {
            if (obj is IScsPanel panel)
            {
                // The panel's own PanelIndex becomes the panel id stored on its ports.
                AttachPorts(shell, panel, panel.PanelIndex);
            }
        }
    }

    /// <summary>
    /// Распределение портов в панели по портам
    /// </summary>
    /// <param name="shell"></param>
    /// <param name="panel"></param>
    /// <param name="panelId"></param>
    public void AttachPorts(ScsShellDistr shell, IScsPanel panel, int panelId)
    {
        // The slave list is sorted in place before the switch-panel check, so non-switch panels
        // are also reordered but are not saved.
        CollectionUtills.InsertionSort(panel.SlaveList, new ScsPortComparer().Compare);
        List<ScsPort> portlist = new();
        foreach (AcadObjectRef slaveRef in panel.SlaveList)
        {
            if (slaveRef.RefObject is ScsPort port)
            {
                portlist.Add(port);
            }
        }
            
        var switchPanel = panel as ScsSwitchPanel;
        if (switchPanel == null)
            return;
            
        // The panel port table is rebuilt before GetPanelPortForPort, so the lookup sees the
        // current ports.
        switchPanel.FillPanelPorts();

        foreach (var port in portlist)
        {
            var панельный = switchPanel.GetPanelPortForPort(port);
            // A port with no matching panel port is marked XX but still gets the cabinet and panel
            // fields below.
            port.MasterPort = панельный != null ? DoubleFormatPort(панельный.Number) : "XX";

            if (панельный != null)
            {
                // A port with more inlets than the panel's port type spans two consecutive panel
                // ports, e.g. marks 07 and 08 for panel port 7. A duplex port on a panel with at
                // least as many inlets gets 07A and 07B instead, with no hyphen.
                if (switchPanel.PortType.InletCordCount < port.PortType.InletCordCount)
                {
                    MultipleMarkUtil.AddMarkData(port, "MasterPort", 0, DoubleFormatPort(панельный.Number));
                    MultipleMarkUtil.AddMarkData(port, "MasterPort", 1, DoubleFormatPort(панельный.Number + 1));
                }
                else if (port.PortType.InletCordCount == 2)
                {
                    MultipleMarkUtil.AddMarkData(port, "MasterPort", 0, DoubleFormatPort(панельный.Number) + "A");
                    MultipleMarkUtil.AddMarkData(port, "MasterPort", 1, DoubleFormatPort(панельный.Number) + "B");

                }
            }

            port.MasterShellName = shell.Label;
            port.MasterPanelName = panel.DescriptionName;
            port.MasterPanelMarkName = panel.PanelMarking;
            port.MasterShellId = shell.ShellIndex;
            port.MasterPanelId = panelId;
            port.SaveMe();
        }

        // The panel is saved once, after all its ports.
        panel.SaveMe();
        panel.OnObjectStructChanged();
    }
    
    /// <summary>
    /// Pads 0 to 9 to two digits, the same as ScsAutoPanelCuprumFillerSrv.DoubleFormatPort.
    /// </summary>
    private string DoubleFormatPort(int portNum)
    {
        if (portNum is < 10 and >= 0)
            return "0" + portNum;
        return portNum.ToString();
    }
}
