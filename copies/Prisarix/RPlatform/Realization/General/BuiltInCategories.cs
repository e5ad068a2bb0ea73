/*
 * Supplies a fixed table of category identifiers: each of the 75 read-only properties wraps one
 * negative integer constant in a RevitElementId, built once when the instance is constructed.
 * Callers reach it only through IBuiltInCategories, because the class is internal. Nothing here
 * reads a model or changes after construction.
 */
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General;

/// <summary>
/// There is no state beyond the initializers, so every instance holds the same integers, though
/// each instance allocates its own RevitElementId objects.
/// </summary>
internal sealed class BuiltInCategories : IBuiltInCategories
{
    /// <summary>
    /// The auto-property initializer runs once per instance, so reading GenericModel twice returns
    /// the same object carrying -2000151; with no setter, the id cannot be swapped after
    /// construction.
    /// </summary>
    public RevitElementId GenericModel { get; } = new(-2000151);
    public RevitElementId AnalyticSpaces { get; } = new(-2008185);
    public RevitElementId MepSpaces { get; } = new(-2003600);
    public RevitElementId LightingFixtures { get; } = new(-2001120);
    public RevitElementId LightingDevices { get; } = new(-2008087);
    public RevitElementId ElectricalCircuit { get; } = new(-2008037);
    public RevitElementId ProjectInformation { get; } = new(-2003101);
    public RevitElementId SpecialityEquipment { get; } = new(-2001350);
    public RevitElementId DetailComponents { get; } = new(-2002000);
    public RevitElementId FireAlarmDevices { get; } = new(-2008085);
    public RevitElementId ElectricalFixture { get; } = new(-2001060);
    public RevitElementId MechanicalEquipment { get; } = new(-2001140);
    public RevitElementId ElectricalEquipment { get; } = new(-2001040);
    public RevitElementId DuctTerminal { get; } = new(-2008013);
    public RevitElementId SecurityDevices { get; } = new(-2008079);
    public RevitElementId Materials { get; } = new(-2000700);
    public RevitElementId Topography { get; } = new(-2001340);
    /// <summary>
    /// LightingFixtureSource holds -2001121, next to LightingFixtures at -2001120; the two must
    /// stay distinct ids.
    /// </summary>
    public RevitElementId LightingFixtureSource { get; } = new(-2001121);
    public RevitElementId Walls { get; } = new(-2000011);
    public RevitElementId Floors { get; } = new(-2000032);
    public RevitElementId Doors { get; } = new(-2000023);
    public RevitElementId Windows { get; } = new(-2000014);
    public RevitElementId StructuralColumns { get; } = new(-2001330);
    public RevitElementId Columns { get; } = new(-2000100);
    public RevitElementId Roofs { get; } = new(-2000035);
    public RevitElementId RoofSoffit { get; } = new(-2001393);
    public RevitElementId SlabEdge { get; } = new(-2001392);
    /// <summary>
    /// CurtaSystem (-2000340) and CurtainSystems on the next line (-2000090) carry different
    /// integers, so despite the similar names they are not interchangeable.
    /// </summary>
    public RevitElementId CurtaSystem { get; } = new(-2000340);
    public RevitElementId CurtainSystems { get; } = new(-2000090);
    public RevitElementId CurtainWallPanels { get; } = new(-2000170);
    public RevitElementId CurtainWallMullions { get; } = new(-2000171);
    public RevitElementId StairsRailing { get; } = new(-2000126);
    public RevitElementId RailingTermination { get; } = new(-2000949);
    public RevitElementId RailingSupport { get; } = new(-2000948);
    public RevitElementId Ramps { get; } = new(-2000180);
    public RevitElementId Stairs { get; } = new(-2000120);
    public RevitElementId StructuralFraming { get; } = new(-2001320);
    public RevitElementId StructuralFoundation { get; } = new(-2001300);
    public RevitElementId StructuralStiffener { get; } = new(-2001354);
    public RevitElementId StructConnections { get; } = new(-2009030);
    public RevitElementId DuctCurves { get; } = new(-2008000);
    public RevitElementId DuctInsulations { get; } = new(-2008123);
    public RevitElementId DuctLining { get; } = new(-2008124);
    public RevitElementId DuctFitting { get; } = new(-2008010);
    public RevitElementId DuctAccessory { get; } = new(-2008016);
    public RevitElementId FlexDuctCurves { get; } = new(-2008020);
    public RevitElementId PipeCurves { get; } = new(-2008044);
    public RevitElementId PipeInsulations { get; } = new(-2008122);
    public RevitElementId PipeFitting { get; } = new(-2008049);
    public RevitElementId PipeAccessory { get; } = new(-2008055);
    public RevitElementId FlexPipeCurves { get; } = new(-2008050);
    public RevitElementId CableTray { get; } = new(-2008130);
    public RevitElementId CableTrayFitting { get; } = new(-2008126);
    public RevitElementId Conduit { get; } = new(-2008132);
    /// <summary>
    /// Spellings such as ConductFitting, StructConnections and CurtaSystem are the interface member
    /// names this class implements implicitly, so renaming one here means renaming it in
    /// IBuiltInCategories and at its callers.
    /// </summary>
    public RevitElementId ConductFitting { get; } = new(-2008128);
    public RevitElementId CommunicationDevices { get; } = new(-2008081);
    public RevitElementId DataDevices { get; } = new(-2008083);
    public RevitElementId NurseCallDevices { get; } = new(-2008077);
    public RevitElementId TelephoneDevices { get; } = new(-2008075);
    public RevitElementId PlumbingFixtures { get; } = new(-2001160);
    public RevitElementId Sprinklers { get; } = new(-2008099);
    public RevitElementId Planting { get; } = new(-2001360);
    public RevitElementId Parking { get; } = new(-2001180);
    public RevitElementId BuildingPad { get; } = new(-2001263);
    public RevitElementId Furniture { get; } = new(-2000080);
    public RevitElementId FurnitureSystems { get; } = new(-2001100);
    public RevitElementId Site { get; } = new(-2001260);
    public RevitElementId Entourage { get; } = new(-2001370);
    public RevitElementId Mass { get; } = new(-2003400);
    public RevitElementId Casework { get; } = new(-2001000);
    public RevitElementId ReferenceLines { get; } = new(-2000083);
    public RevitElementId Fascia { get; } = new(-2001390);
    public RevitElementId Gutter { get; } = new(-2001391);
    public RevitElementId Ceilings { get; } = new(-2000038);
    /// <summary>
    /// No check ties a value to its name, so a changed digit would still compile and quietly refer
    /// to another category; Cornices (-2000181) and Ramps (-2000180) differ by one.
    /// </summary>
    public RevitElementId Cornices { get; } = new(-2000181);
}
