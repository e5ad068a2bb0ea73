/*
 * Maps each tool wire name to one of four kinds (read, add, edit or delete) through a fixed table,
 * and looks a name's kind up on demand. The table is built from the ToolNames constants, so the
 * strings stay in step with them. Of walks the table in order and throws for any name the table
 * lacks.
 */
using System;
using System.Collections.Immutable;
using Prisarix.CAE.AiBridge.Contract;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>Kind of each ASU tool: read, add, edit or delete.</summary>
public static class ToolKinds
{
    /// <summary>
    /// Each of the 45 names in ToolNames.All appears exactly once here, grouped by kind: 10 read,
    /// 16 add, 13 edit and 6 delete. The kind follows the effect, not the verb: place_complex
    /// counts as edit, disconnect and unplace count as delete, and link_devices and draw_scheme
    /// count as add. A name added to ToolNames but not to this table makes Of throw for it.
    /// </summary>
    public static ImmutableArray<(string Tool, ToolKind Kind)> All { get; } =
        ImmutableArray.Create(
            (ToolNames.GetProject, ToolKind.Read),
            (ToolNames.GetLocation, ToolKind.Read),
            (ToolNames.GetLinks, ToolKind.Read),
            (ToolNames.GetCables, ToolKind.Read),
            (ToolNames.GetWaiting, ToolKind.Read),
            (ToolNames.GetSignals, ToolKind.Read),
            (ToolNames.GetExtraEquipment, ToolKind.Read),
            (ToolNames.FindCatalog, ToolKind.Read),
            (ToolNames.Describe, ToolKind.Read),
            (ToolNames.RunChecks, ToolKind.Read),

            (ToolNames.AddElement, ToolKind.Add),
            (ToolNames.AddComplexes, ToolKind.Add),
            (ToolNames.AddDevice, ToolKind.Add),
            (ToolNames.AddCabinet, ToolKind.Add),
            (ToolNames.AddCabinetDevice, ToolKind.Add),
            (ToolNames.AddLevel, ToolKind.Add),
            (ToolNames.AddPlan, ToolKind.Add),
            (ToolNames.AddRoom, ToolKind.Add),
            (ToolNames.AddExtraEquipment, ToolKind.Add),
            (ToolNames.LinkDevices, ToolKind.Add),
            (ToolNames.Connect, ToolKind.Add),
            (ToolNames.CreateRecord, ToolKind.Add),
            (ToolNames.CreateComplex, ToolKind.Add),
            (ToolNames.DrawScheme, ToolKind.Add),
            (ToolNames.CopyElement, ToolKind.Add),
            (ToolNames.CopyLevel, ToolKind.Add),

            (ToolNames.Rename, ToolKind.Edit),
            (ToolNames.EditDevice, ToolKind.Edit),
            (ToolNames.ReplaceDevice, ToolKind.Edit),
            (ToolNames.MoveCabinet, ToolKind.Edit),
            (ToolNames.MoveCabinetDevice, ToolKind.Edit),
            (ToolNames.SetModulePort, ToolKind.Edit),
            (ToolNames.SetCable, ToolKind.Edit),
            (ToolNames.Place, ToolKind.Edit),
            (ToolNames.PlaceComplex, ToolKind.Edit),
            (ToolNames.UpdateModel, ToolKind.Edit),
            (ToolNames.MoveElement, ToolKind.Edit),
            (ToolNames.EditLocation, ToolKind.Edit),
            (ToolNames.EditRecord, ToolKind.Edit),

            (ToolNames.Delete, ToolKind.Delete),
            (ToolNames.Disconnect, ToolKind.Delete),
            (ToolNames.UnlinkDevices, ToolKind.Delete),
            (ToolNames.Unplace, ToolKind.Delete),
            (ToolNames.RemoveExtraEquipment, ToolKind.Delete),
            (ToolNames.DeleteRecord, ToolKind.Delete));

    public static ToolKind Of(string tool)
    {
        Guard.ThrowIf.Argument.IsNull(tool, nameof(tool));

        // Linear scan over the 45 entries; because each name occurs once, the first match is the
        // only one.
        foreach(var entry in All)
        {
            // String == compares ordinally and case-sensitively, so Of("connect") returns Add and
            // Of("disconnect") returns Delete, while Of("Connect") matches nothing.
            if(entry.Tool == tool)
                return entry.Kind;
        }

        // Reached for any name not in the table, including a differently cased spelling of a known
        // one.
        throw new ArgumentException($"The tool '{tool}' has no kind", nameof(tool));
    }
}
