/*
 * Rebuilds the panel-to-panel line table of a switch panel. FillShell clears the table, and only
 * for UTP switch panels with a real port type does it let the filler service write lines onto each
 * panel port. FillPanelToPanelLines then concatenates those per-port lines in port order and adds
 * placeholder rows for ports that got none.
 */
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.SCS.Db;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.SCS.Localization;
using Prisarix.Utils;
using static Prisarix.Platform.Localization.LocalizationManagerExtension;
using static Prisarix.Platform.Localization.LocalizationManager;
using DbPorts = Prisarix.ObjectLib.SCS.Db.DbPorts;

namespace Prisarix.SCS;

/// <summary>
/// Сервис для автоматического заполнения линий между панелями
/// </summary>
[Component]
public sealed class ScsAutoPanelFillerService: IScsAutoPanelFillerService
{
    private readonly IScsAutoPanelCuprumFillerSrv _panelToPanelCuprumFillerService;

    public ScsAutoPanelFillerService(IScsAutoPanelCuprumFillerSrv panelToPanelCuprumFillerService)
    {
        _panelToPanelCuprumFillerService = panelToPanelCuprumFillerService;
    }

    /// <summary>
    /// Заполнение таблицы портов в панели
    /// </summary>
    /// <param name="shell"></param>
    /// <param name="switchPanel"></param>
    public void FillShell(ScsShellDistr shell, ScsSwitchPanel switchPanel)
    {
        Guard.ThrowIf.Argument.IsNull(switchPanel);
        Guard.ThrowIf.Argument.IsNull(shell);
        switchPanel.ClearPanelToPanelLines();
        switchPanel.PanelToPanelLines = new List<ScsPanelToPanelLine>();
        if (switchPanel is ScsSwitchUtpPanel)
        {
            if (switchPanel.PortType == DbPorts.ScsPortType.EmptyPortType)
                return;
            // The panel's own medium selects the copper or optic routine of the filler.
            _panelToPanelCuprumFillerService.FillShell(shell, switchPanel, switchPanel.PortType.EnvType);
            FillPanelToPanelLines(shell, switchPanel);
        }
    }

    private void FillPanelToPanelLines(AcadVerticalTraceObject shell, ScsSwitchPanel switchPanel)
    {
        RoomContour shellRoom = shell.GetContour<RoomContour>();
        
        // Becomes true at the first port that already has lines.
        bool isFilling = false;

        foreach (ScsPanelPort panelPort in switchPanel.PanelPorts)
        {
            if (panelPort.PanelToPanelLines.Count > 0)
            {
                switchPanel.PanelToPanelLines.AddRange(panelPort.PanelToPanelLines);
                isFilling = true;
            }
            else
            {
                // An unconnected port gets one placeholder row per inlet. When it has more than
                // one inlet the rows get -A/-B suffixes, e.g. 03-A and 03-B for a duplex port 3.
                var conductorsInletCount = panelPort.PortType.InletCordCount;
                for (var k = 0; k < conductorsInletCount; k++)
                {
                    var patchWarePattern = new ScsPanelToPanelLine
                    {
                        Pos = string.Empty,
                        Cab_N = "-",
                        Port_From = ScsAutoPanelCuprumFillerSrv.DoubleFormatPort(panelPort.Number)
                    };

                    if (conductorsInletCount > 1)
                    {
                        if (k == 0)
                            patchWarePattern.Port_From += "-A";
                        else
                            patchWarePattern.Port_From += "-B";
                    }

                    patchWarePattern.Pan_From = switchPanel.PanelMarking;
                    patchWarePattern.Shell_From = shell.Label;
                    patchWarePattern.ShellFromId = shell.AcId;
                    patchWarePattern.Room_From = shellRoom != null ? shellRoom.RoomName: "-";
                    patchWarePattern.Port_To = string.Empty;
                    patchWarePattern.Pan_To = string.Empty;
                    patchWarePattern.Cab_Name = "-";
                    patchWarePattern.UPairs = string.Empty;
                    patchWarePattern.Cab_Lenght = string.Empty;
                    patchWarePattern.Pourpose = GetLocalizedString(ScsCoreLocalizationDictionary.Магист_);
                    patchWarePattern.Label = string.Empty;
                    switchPanel.PanelToPanelLines.Add(patchWarePattern);
                }

                // Until some port has had lines, the whole table is cleared after each placeholder
                // batch. So placeholders survive only for ports after the first connected one, and
                // a panel with no connections ends with an empty table. Example: if ports 1 and 2
                // are empty, 3 is connected and 4 is empty, the table holds the lines of 3
                // followed by a placeholder for 4.
                if (!isFilling)
                {
                    switchPanel.PanelToPanelLines.Clear();
                }
            }
        }
    }
}
