/*
 * Supplies a fixed set of Revit category ids through IBuiltInCategories. Every member is a
 * get-only auto-property whose initializer wraps one negative integer literal in a new
 * RevitElementId when the object is constructed. Each instance therefore holds its own id objects,
 * and none of them change afterwards. No method or constructor is declared, so the initializers
 * are the whole behaviour.
 */
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
    /// <summary>
    /// With no access modifier the class is internal to this assembly, and being sealed, no
    /// subclass can replace any id.
    /// </summary>
    sealed class BuiltInCategories : IBuiltInCategories
    {
        /// <summary>
        /// Unlike BuiltInParameters, which casts API enum members, these ids are written out as
        /// numbers. The compiler does not check that a number matches the property name, so adding
        /// or changing a category means verifying the value by hand.
        /// </summary>
        public RevitElementId GenericModel { get; } = new RevitElementId(-2000151);

        public RevitElementId AnalyticSpaces { get; } = new RevitElementId(-2008185);

        /// <summary>
        /// AnalyticSpaces and MepSpaces hold different ids, so code that must handle both kinds of
        /// space has to test each property.
        /// </summary>
        public RevitElementId MepSpaces { get; } = new RevitElementId(-2003600);

        public RevitElementId LightingFixtures { get; } = new RevitElementId(-2001120);

        public RevitElementId LightingDevices { get; } = new RevitElementId(-2008087);

        public RevitElementId ElectricalCircuit { get; } = new RevitElementId(-2008037);

        public RevitElementId ProjectInformation { get; } = new RevitElementId(-2003101);

        public RevitElementId SpecialityEquipment { get; } = new RevitElementId(-2001350);

        public RevitElementId DetailComponents { get; } = new RevitElementId(-2002000);

        public RevitElementId FireAlarmDevices { get; } = new RevitElementId(-2008085);

        public RevitElementId ElectricalFixture { get; } = new RevitElementId(-2001060);

        public RevitElementId MechanicalEquipment { get; } = new RevitElementId(-2001140);

        public RevitElementId ElectricalEquipment { get; } = new RevitElementId(-2001040);

        public RevitElementId DuctTerminal { get; } = new RevitElementId(-2008013);

        public RevitElementId SecurityDevices { get; } = new RevitElementId(-2008079);

        public RevitElementId Materials { get; } = new RevitElementId(-2000700);

        public RevitElementId Topography { get; } = new RevitElementId(-2001340);

        /// <summary>
        /// LightingFixtureSource (-2001121) is a separate id from LightingFixtures (-2001120), one
        /// apart, and matching one does not match the other.
        /// </summary>
        public RevitElementId LightingFixtureSource { get; } = new RevitElementId(-2001121);

        public RevitElementId Walls { get; } = new RevitElementId(-2000011);

        public RevitElementId Floors { get; } = new RevitElementId(-2000032);

        public RevitElementId Doors { get; } = new RevitElementId(-2000023);

        public RevitElementId Windows { get; } = new RevitElementId(-2000014);

        public RevitElementId StructuralColumns { get; } = new RevitElementId(-2001330);

        public RevitElementId Columns { get; } = new RevitElementId(-2000100);

        public RevitElementId Roofs { get; } = new RevitElementId(-2000035);

        public RevitElementId RoofSoffit { get; } = new RevitElementId(-2001393);

        public RevitElementId SlabEdge { get; } = new RevitElementId(-2001392);

        /// <summary>
        /// CurtaSystem (-2000340) and CurtainSystems (-2000090) look alike by name but carry
        /// unrelated ids, so they are not interchangeable when filtering.
        /// </summary>
        public RevitElementId CurtaSystem { get; } = new RevitElementId(-2000340);

        public RevitElementId CurtainSystems { get; } = new RevitElementId(-2000090);

        public RevitElementId CurtainWallPanels { get; } = new RevitElementId(-2000170);

        public RevitElementId CurtainWallMullions { get; } = new RevitElementId(-2000171);

        /// <summary>
        /// Stairs railings, their terminations and their supports are three distinct ids.
        /// </summary>
        public RevitElementId StairsRailing { get; } = new RevitElementId(-2000126);

        public RevitElementId RailingTermination { get; } = new RevitElementId(-2000949);

        public RevitElementId RailingSupport { get; } = new RevitElementId(-2000948);

        public RevitElementId Ramps { get; } = new RevitElementId(-2000180);

        public RevitElementId Stairs { get; } = new RevitElementId(-2000120);

        public RevitElementId StructuralFraming { get; } = new RevitElementId(-2001320);

        public RevitElementId StructuralFoundation { get; } = new RevitElementId(-2001300);

        public RevitElementId StructuralStiffener { get; } = new RevitElementId(-2001354);

        public RevitElementId StructConnections { get; } = new RevitElementId(-2009030);

        /// <summary>
        /// Ducts and pipes are each split into separate ids for rigid runs, flexible runs,
        /// fittings, accessories and insulation, plus lining for ducts. A query meant to cover a
        /// whole duct or pipe system must include each one.
        /// </summary>
        public RevitElementId DuctCurves { get; } = new RevitElementId(-2008000);

        public RevitElementId DuctInsulations { get; } = new RevitElementId(-2008123);

        public RevitElementId DuctLining { get; } = new RevitElementId(-2008124);

        public RevitElementId DuctFitting { get; } = new RevitElementId(-2008010);

        public RevitElementId DuctAccessory { get; } = new RevitElementId(-2008016);

        public RevitElementId FlexDuctCurves { get; } = new RevitElementId(-2008020);

        public RevitElementId PipeCurves { get; } = new RevitElementId(-2008044);

        public RevitElementId PipeInsulations { get; } = new RevitElementId(-2008122);

        public RevitElementId PipeFitting { get; } = new RevitElementId(-2008049);

        public RevitElementId PipeAccessory { get; } = new RevitElementId(-2008055);

        public RevitElementId FlexPipeCurves { get; } = new RevitElementId(-2008050);

        /// <summary>
        /// Cable tray and conduit likewise keep runs and fittings under separate ids.
        /// </summary>
        public RevitElementId CableTray { get; } = new RevitElementId(-2008130);

        public RevitElementId CableTrayFitting { get; } = new RevitElementId(-2008126);

        public RevitElementId Conduit { get; } = new RevitElementId(-2008132);

        public RevitElementId ConductFitting { get; } = new RevitElementId(-2008128);

        /// <summary>
        /// The communication, data, nurse call and telephone devices each have their own id, as do
        /// the fire alarm, security and lighting devices above. No shared parent in this class ties
        /// them together.
        /// </summary>
        public RevitElementId CommunicationDevices { get; } = new RevitElementId(-2008081);

        public RevitElementId DataDevices { get; } = new RevitElementId(-2008083);

        public RevitElementId NurseCallDevices { get; } = new RevitElementId(-2008077);

        public RevitElementId TelephoneDevices { get; } = new RevitElementId(-2008075);

        public RevitElementId PlumbingFixtures { get; } = new RevitElementId(-2001160);

        public RevitElementId Sprinklers { get; } = new RevitElementId(-2008099);

        public RevitElementId Planting { get; } = new RevitElementId(-2001360);

        public RevitElementId Parking { get; } = new RevitElementId(-2001180);

        public RevitElementId BuildingPad { get; } = new RevitElementId(-2001263);

        public RevitElementId Furniture { get; } = new RevitElementId(-2000080);

        public RevitElementId FurnitureSystems { get; } = new RevitElementId(-2001100);

        public RevitElementId Site { get; } = new RevitElementId(-2001260);

        public RevitElementId Entourage { get; } = new RevitElementId(-2001370);

        public RevitElementId Mass { get; } = new RevitElementId(-2003400);

        public RevitElementId Casework { get; } = new RevitElementId(-2001000);

        public RevitElementId ReferenceLines { get; } = new RevitElementId(-2000083);

        public RevitElementId Fascia { get; } = new RevitElementId(-2001390);

        public RevitElementId Gutter { get; } = new RevitElementId(-2001391);

        /// <summary>
        /// No two properties here share a number, so each id maps back to a single property name.
        /// The order the properties are declared in has no effect on their values.
        /// </summary>
        public RevitElementId Ceilings { get; } = new RevitElementId(-2000038);

        public RevitElementId Cornices { get; } = new RevitElementId(-2000181);
    }
}
