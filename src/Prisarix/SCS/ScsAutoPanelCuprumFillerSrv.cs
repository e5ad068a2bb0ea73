/*
 * Builds the panel-to-panel lines of one switch panel by walking its group ports and pairing its
 * own usable ports with ports on the panel that owns each group port. FillShell takes the first
 * usable inlet port of the requested medium, then hands every group port to the copper or optic
 * routine. Both routines advance the inlet index and port passed by ref, so each group continues
 * where the previous one stopped. Cords are consumed one at a time through GetNextCord, and each
 * pairing is stored as a line on the inlet port.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Common.Guard;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.ScsPanel.Panel;
using Prisarix.Utils;
using Prisarix.CAE.RoomsAndFloors;
using static Prisarix.Platform.Localization.LocalizationManagerExtension;
using Prisarix.SCS.Localization;
using DbWires = Prisarix.ObjectLib.WireCommon.Db.DbWires;
using static Prisarix.Platform.Localization.LocalizationManager;

namespace Prisarix.SCS;

[Component]
public sealed class ScsAutoPanelCuprumFillerSrv: IScsAutoPanelCuprumFillerSrv
{
    public void FillShell(ScsShellDistr shell, ScsSwitchPanel switchPanel, DbWires.CordTypeEnum cordType)
    {
        Guard.ThrowIf.Argument.IsNull(switchPanel);
        Guard.ThrowIf.Argument.IsNull(shell);

        List<ScsGroupPort> groupPorts = switchPanel.GroupPortList;
        List<ScsPanelPort> inPorts = switchPanel.PanelPorts;

        // GetPort returns the index just past the found port, so later calls resume there. When
        // there is no usable port of this medium, the panel gets no lines.
        var inletFromIndex = GetPort(inPorts, 0, out ScsPanelPort inPort, cordType);
        if (inPort == null)
            return;

        var shellRoom = shell.GetContour<RoomContour>();
        // The optic lines already made on the current inlet port carry over to the next group too.
        int inletCordIndex = 0;

        foreach (ScsGroupPort port in groupPorts)
        {
            if (cordType == DbWires.CordTypeEnum.Cuprum)
                ProcessCuprumPort(switchPanel, inPorts, ref inPort, shell, port, shellRoom, ref inletFromIndex);
            else if (cordType == DbWires.CordTypeEnum.Optic)
                ProcessOpticPort(switchPanel, inPorts, ref inPort, shell, port, shellRoom, ref inletFromIndex, ref inletCordIndex);
        }
    }

    private void ProcessCuprumPort(
        IScsPanel switchPanel,
        IReadOnlyList<ScsPanelPort> inPorts,
        ref ScsPanelPort inPort,
        IScsShell shell,
        ScsGroupPort port,
        IRoomContour shellRoom,
        ref int inletFromIndex)
    {
        // Group ports with no pairs, with no parent panel inside a cabinet, or whose panel carries
        // another medium are skipped without moving the inlet position.
        var usingPairs = port.UsingPairs;
        if (usingPairs <= 0)
            return;

        var outPanel = port.ParentObject as ScsSwitchPanel;
        var outShell = outPanel?.ParentObject as ScsShellDistr;
        if (outShell == null)
            return;

        var outRoom = outShell.GetContour<RoomContour>();
        if (outPanel.PortType.EnvType != DbWires.CordTypeEnum.Cuprum)
            return;

        var outPorts = outPanel.PanelPorts;
        // The outlet side starts at the panel port whose Number equals the group's start port.
        // outletFromIndex points one past it, so the next GetPort call finds the following usable
        // port.
        var outPort = GetOutPort(outPanel, port.StartPort);
        if (outPort == null)
            return;

        var outletFromIndex = outPorts.IndexOf(outPort) + 1;

        List<CabelRecord> cords = port.UsingCords;
        int usingRecordIndex = 0;
        int usingCordIndex = 0;
        // Starting from (0, 0), this yields the first cord of the first record that has any cords,
        // or null when there is none.
        ScsCord currentCord = GetNextCord(ref usingRecordIndex, ref usingCordIndex, cords);
        int cordPairCounter = 1;
        int subCabelCounter = 1;
        // Computed once, after the first cord is taken. When the group uses more than one cord,
        // every line name gets a sub-cable suffix such as .1 or .2, even lines on the first cord.
        var hasNextCord = HasNextCord(usingRecordIndex, usingCordIndex, cords);

        for (var i = port.StartPort; i < port.StartPort + port.UsingPorts; i++)
        {
            if (currentCord != null && inPort != null && outPort != null)
            {
                // Each port takes usingPairs consecutive pairs. If they would run past the cord's
                // pair count, the next cord is started at pair 1, and cords too small for
                // usingPairs are passed over the same way. Example: on a 4-pair cord with
                // usingPairs 3, the first port gets 1-3; for the next port endPair is 6, so it
                // gets 1-3 of the next cord.
                int endPair = cordPairCounter + usingPairs - 1;
                while (endPair > currentCord.Db.ConductorsPairNumber)
                {
                    currentCord = GetNextCord(ref usingRecordIndex, ref usingCordIndex, cords);
                    cordPairCounter = 1;
                    subCabelCounter++;
                    endPair = cordPairCounter + usingPairs - 1;
                    if (currentCord == null)
                        break;
                }

                if (currentCord != null)
                {
                    var portInNum = DoubleFormatPort(inPort.Number);
                    var portOutNum = DoubleFormatPort(outPort.Number);

                    ScsPanelToPanelLine patchWare = new()
                    {
                        Pos = string.Empty,
                        Cab_N = GetCurCordMarkName(usingRecordIndex, cords) + (hasNextCord ? $".{subCabelCounter}" : string.Empty),
                        CordNumber = usingCordIndex,
                        Port_From = portInNum,
                        Pan_From = switchPanel.PanelMarking,
                        Shell_From = shell.Label,
                        ShellFromId = shell.AcId,
                        Room_From = shellRoom != null ? shellRoom.RoomName : "-",
                        Port_To = portOutNum,
                        Pan_To = outPanel.PanelMarking,
                        Shell_To = outShell.Label,
                        ShellToId = outShell.AcId,
                        Room_To = outRoom != null ? outRoom.RoomName : "-",
                        Cab_Name = currentCord.Db.ShortName,
                        UPairs = usingPairs == 1 ? $"{cordPairCounter}" : $"{cordPairCounter}-{cordPairCounter + usingPairs - 1}",
                        Cab_Lenght = port.RealCabelLengthInMeters + ",0",
                        Pourpose = GetLocalizedString(ScsCoreLocalizationDictionary.Магист_),
                        Label = string.Empty
                    };

                    // ScsAutoPanelFillerService later gathers these per-port lists into the
                    // panel's table.
                    inPort.PanelToPanelLines.Add(patchWare);

                    // When a cord's pairs are exactly used up, the next cord is taken at once.
                    // Example: usingPairs 2 on a 4-pair cord gives 1-2 and 3-4, then the counter
                    // reaches 5 and moves to pair 1 of the next cord.
                    cordPairCounter += usingPairs;
                    if (cordPairCounter > currentCord.Db.ConductorsPairNumber)
                    {
                        cordPairCounter = 1;
                        subCabelCounter++;
                        currentCord = GetNextCord(ref usingRecordIndex, ref usingCordIndex, cords);
                    }

                    // переход на следующий входной порт
                    inletFromIndex = GetPort(inPorts, inletFromIndex, out inPort, DbWires.CordTypeEnum.Cuprum);
                    // Both sides advance only after a line has been written.
                    outletFromIndex = GetPort(outPorts, outletFromIndex, out outPort, DbWires.CordTypeEnum.Cuprum);
                }
            }
        }
    }

    private void ProcessOpticPort(
        IScsPanel switchPanel,
        IReadOnlyList<ScsPanelPort> inPorts,
        ref ScsPanelPort inPort,
        IScsShell shell,
        ScsGroupPort port,
        IRoomContour shellRoom,
        ref int inletFromIndex,
        ref int inletCordIndex)
    {
        if (port.UsingPairs <= 0)
            return;

        var outPanel = port.ParentObject as ScsSwitchPanel;
        var outShell = outPanel?.ParentObject as ScsShellDistr;
        if (outShell == null)
            return;

        var outRoom = outShell.GetContour<RoomContour>();
        if (outPanel.PortType.EnvType != DbWires.CordTypeEnum.Optic)
            return;

        var outPorts = outPanel.PanelPorts;
        var outPort = GetOutPort(outPanel, port.StartPort);
        if (outPort == null)
            return;

        var outletFromIndex = outPorts.IndexOf(outPort) + 1;

        List<CabelRecord> cords = port.UsingCords;
        int usingRecordIndex = 0;
        int usingCordIndex = 0;
        ScsCord currentCord = GetNextCord(ref usingRecordIndex, ref usingCordIndex, cords);
        int cordPairCounter = 1;
        // Number of fibre inlets on the current inlet port. It is refreshed whenever a new inlet
        // port is taken.
        int inletCordCounter = inPort != null ? inPort.PortType.InletCordCount : 0;
        int subCabelCounter = 1;
        var hasNextCord = HasNextCord(usingRecordIndex, usingCordIndex, cords);

        for (var i = port.StartPort; i < port.StartPort + port.UsingPorts; i++)
        {
            if (outPort != null)
            {
                // Each outlet port takes one line per fibre inlet it has. Each line consumes one
                // inlet slot on the inlet side and one fibre of the current cord.
                for (int k = 0; k < outPort.PortType.InletCordCount; k++)
                {
                    if (currentCord != null && inPort != null)
                    {
                        var portInNum = DoubleFormatPort(inPort.Number);
                        // On a multi-inlet port the first slot gets -A and every later slot gets
                        // -B. Example: duplex inlet ports feeding simplex outlets 01, 02 and 03
                        // give inlet names 01-A, 01-B and 02-A.
                        if (inletCordCounter > 1)
                        {
                            if (inletCordIndex == 0)
                                portInNum += "-A";
                            else
                                portInNum += "-B";
                        }

                        var portOutNum = DoubleFormatPort(outPort.Number);
                        if (outPanel.PortType.InletCordCount > 1)
                        {
                            if (k == 0)
                                portOutNum += "-A";
                            else
                                portOutNum += "-B";
                        }

                        ScsPanelToPanelLine patchWare = new()
                        {
                            Pos = string.Empty,
                            Cab_N = GetCurCordMarkName(usingRecordIndex, cords) + (hasNextCord ? $".{subCabelCounter}" : string.Empty),
                            CordNumber = usingCordIndex,
                            Port_From = portInNum,
                            Pan_From = switchPanel.PanelMarking,
                            Shell_From = shell.Label,
                            ShellFromId = shell.AcId,
                            Room_From = shellRoom != null ? shellRoom.RoomName : "-",
                            Port_To = portOutNum,
                            Pan_To = outPanel.PanelMarking,
                            Shell_To = outShell.Label,
                            ShellToId = outShell.AcId,
                            Room_To = outRoom != null ? outRoom.RoomName : "-",
                            Cab_Name = currentCord.Db.ShortName,
                            UPairs = cordPairCounter.ToString(),
                            Cab_Lenght = port.RealCabelLengthInMeters + ",0",
                            Pourpose = GetLocalizedString(ScsCoreLocalizationDictionary.Магист_),
                            Label = string.Empty
                        };

                        inPort.PanelToPanelLines.Add(patchWare);

                        // FillShell shares this index across group ports, so a duplex inlet left
                        // half-used continues on its B side in the next group.
                        inletCordIndex++;
                        cordPairCounter++;

                        // Fibres are counted up to ConductorsNumberL. Past that limit the next
                        // cord starts at fibre 1 and the sub-cable counter grows.
                        if (cordPairCounter > currentCord.Db.ConductorsNumberL)
                        {
                            cordPairCounter = 1;
                            subCabelCounter++;
                            currentCord = GetNextCord(ref usingRecordIndex, ref usingCordIndex, cords);
                        }

                        // Once all slots of the inlet port are used, the next usable optic inlet
                        // is taken and its inlet count adopted. If none remains, inPort becomes
                        // null and later slots add nothing.
                        if (inletCordIndex >= inletCordCounter)
                        {
                            inletFromIndex = GetPort(inPorts, inletFromIndex, out inPort, DbWires.CordTypeEnum.Optic);
                            if (inPort != null)
                                inletCordCounter = inPort.PortType.InletCordCount;
                            inletCordIndex = 0;
                        }
                    }
                }

                outletFromIndex = GetPort(outPorts, outletFromIndex, out outPort, DbWires.CordTypeEnum.Optic);
            }
        }
    }
        
    #region UTILS
    /// <summary>
    /// The lookup is by port Number, not by list position. The result is null when no port has that
    /// number.
    /// </summary>
    private static ScsPanelPort GetOutPort(ScsSwitchPanel module, int number) => module.PanelPorts.FirstOrDefault(port => port.Number == number);

    /// <summary>
    /// Scans forward for the first port that has the requested medium and is usable, and returns
    /// the index just past it. Example: for ports [optic, unused copper, copper], a copper search
    /// from 0 returns the third port and index 3. When the scan runs off the end, inPort is null
    /// and the index returned is at least the count.
    /// </summary>
    private static int GetPort(IReadOnlyList<ScsPanelPort> inPorts, int inletFromIndex, out ScsPanelPort inPort, DbWires.CordTypeEnum cordType)
    {
        inPort = null;
        if (inletFromIndex >= inPorts.Count)
        {
            return inletFromIndex;
        }

        do
        {
            if (inletFromIndex >= inPorts.Count)
            {
                inPort = null;
                break;
            }

            inPort = inPorts[inletFromIndex];
            inletFromIndex++;
        } while (inPort.PortType.EnvType != cordType || !inPort.IsUsePort);

        return inletFromIndex;
    }

    /// <summary>
    /// Mirrors GetNextCord without changing the caller's indices. It reports whether another cord
    /// follows, either in the current record or in a later one. Example: for records with counts
    /// [2, 1] at position (0, 2), 3 exceeds 2, so the next record is tried and 1 ≤ 1 gives true.
    /// </summary>
    private static bool HasNextCord(int currentRecordIndex, int currentCordIndex, IReadOnlyList<CabelRecord> usingCords)
    {
        for (int i = currentRecordIndex, k = currentCordIndex; i < usingCords.Count; i++)
        {
            k ++;
            if (k <= usingCords[i].CabelCount)
                return true;
            k = 0;
        }

        return false;
    }

    /// <summary>
    /// Each cord is addressed by its record index and a 1-based position within that record's
    /// CabelCount. Each call moves one position forward and rolls over into the next record;
    /// records with a count of 0 are passed over. After the last record, null is returned and the
    /// record index is left at the list count.
    /// </summary>
    private static ScsCord GetNextCord(ref int curRecordIndex, ref int curCordIndex, IReadOnlyList<CabelRecord> usingCords)
    {
        while (curRecordIndex < usingCords.Count)
        {
            curCordIndex ++;
            CabelRecord record = usingCords[curRecordIndex];
            if (curCordIndex <= record.CabelCount)
                return record.UsingCord as ScsCord;

            curRecordIndex++;
            curCordIndex = 0;
        }

        return null;
    }

    /// <summary>
    /// Only 0 to 9 are padded, so 7 becomes 07. Negative numbers and numbers from 10 up are written
    /// unchanged.
    /// </summary>
    internal static string DoubleFormatPort(int portNum)
    {
        if (portNum is < 10 and >= 0)
            return "0" + portNum;
        return portNum.ToString();
    }

    /// <summary>
    /// An index outside the list, including the count GetNextCord leaves after the last record,
    /// gives "-".
    /// </summary>
    internal static string GetCurCordMarkName(int curRecordIndex, IReadOnlyList<CabelRecord> usingCords)
    {
        if (curRecordIndex >= usingCords.Count || curRecordIndex < 0)
            return "-";
        CabelRecord record = usingCords[curRecordIndex];
        if (record == null)
            return "-";
        return record.UsingCordMark;
    }
    #endregion
}
