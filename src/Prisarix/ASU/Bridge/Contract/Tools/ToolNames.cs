/*
 * Declares the snake_case string for each tool as a constant and gathers all of them into one
 * immutable list. ToolKinds builds its kind table from these constants, so a wire name is changed
 * in one place. Adding a tool needs three steps: a new constant, an entry in All here, and an
 * entry in ToolKinds.All.
 */
using System.Collections.Immutable;

namespace Prisarix.ASU.Bridge.Contract.Tools;

/// <summary>Wire names of the ASU tools.</summary>
public static class ToolNames
{
    /// <summary>
    /// These values are const, so they are copied into each referencing assembly at compile time. A
    /// changed string only takes effect once callers are rebuilt. The spelling must be exact,
    /// because ToolKinds.Of matches names case-sensitively.
    /// </summary>
    public const string GetProject = "get_project";
    public const string GetWaiting = "get_waiting";
    public const string FindCatalog = "find_catalog";
    public const string Describe = "describe";
    public const string RunChecks = "run_checks";
    public const string AddElement = "add_element";
    public const string AddComplexes = "add_complexes";
    public const string CreateComplex = "create_complex";
    public const string CreateRecord = "create_record";
    public const string AddDevice = "add_device";
    public const string AddCabinet = "add_cabinet";
    public const string PlaceComplex = "place_complex";
    public const string AddCabinetDevice = "add_cabinet_device";
    public const string Connect = "connect";
    public const string Disconnect = "disconnect";
    public const string MoveCabinetDevice = "move_cabinet_device";
    public const string MoveCabinet = "move_cabinet";
    public const string SetModulePort = "set_module_port";
    public const string ReplaceDevice = "replace_device";
    public const string EditDevice = "edit_device";
    public const string Rename = "rename";
    public const string Delete = "delete";
    public const string GetLinks = "get_links";
    public const string LinkDevices = "link_devices";
    public const string UnlinkDevices = "unlink_devices";
    public const string GetLocation = "get_location";
    public const string AddLevel = "add_level";
    public const string AddPlan = "add_plan";
    public const string AddRoom = "add_room";
    public const string Place = "place";
    public const string Unplace = "unplace";
    public const string GetExtraEquipment = "get_extra_equipment";
    public const string AddExtraEquipment = "add_extra_equipment";
    public const string RemoveExtraEquipment = "remove_extra_equipment";
    public const string GetCables = "get_cables";
    public const string SetCable = "set_cable";
    public const string GetSignals = "get_signals";
    public const string UpdateModel = "update_model";
    public const string DrawScheme = "draw_scheme";
    public const string CopyElement = "copy_element";
    public const string MoveElement = "move_element";
    public const string CopyLevel = "copy_level";
    public const string EditLocation = "edit_location";
    public const string EditRecord = "edit_record";
    public const string DeleteRecord = "delete_record";

    /// <summary>
    /// Lists the 45 constants in declaration order, each once. This order differs from
    /// ToolKinds.All, which groups entries by kind, so code must not assume the two lists line up
    /// by index. As an ImmutableArray it can be shared with callers without copying and cannot be
    /// changed by them.
    /// </summary>
    public static ImmutableArray<string> All { get; } = ImmutableArray.Create(
        GetProject, GetWaiting, FindCatalog, Describe, RunChecks,
        AddElement, AddComplexes, CreateComplex, CreateRecord, AddDevice,
        AddCabinet, PlaceComplex, AddCabinetDevice, Connect, Disconnect,
        MoveCabinetDevice, MoveCabinet, SetModulePort, ReplaceDevice,
        EditDevice, Rename, Delete, GetLinks, LinkDevices, UnlinkDevices,
        GetLocation, AddLevel, AddPlan, AddRoom, Place, Unplace,
        GetExtraEquipment, AddExtraEquipment, RemoveExtraEquipment,
        GetCables, SetCable, GetSignals, UpdateModel, DrawScheme,
        CopyElement, MoveElement, CopyLevel, EditLocation,
        EditRecord, DeleteRecord);
}
