/*
 * Exposes ids of built-in categories by name, each a read-only RevitElementId. Callers reach them
 * through document.Application.BuiltInCategories, as ProjectInformationExtensibleStorageService
 * does when filtering a document by category.
 */
namespace Prisarix.RBim.RPlatform.General {
    public interface IBuiltInCategories {
        /// <summary>
        /// RevitElementId equality and hash code depend only on its integer Id, so ids from here
        /// can be compared with Equals or used as dictionary keys regardless of object identity.
        /// </summary>
        RevitElementId GenericModel {
            get;
        }

        RevitElementId AnalyticSpaces {
            get;
        }

        RevitElementId MepSpaces {
            get;
        }

        RevitElementId LightingFixtures {
            get;
        }

        RevitElementId LightingDevices {
            get;
        }

        RevitElementId ElectricalCircuit {
            get;
        }

        /// <summary>
        /// ProjectInformationExtensibleStorageService passes this id to GetElementByCategory and
        /// uses the first match for both Load and Save; both fail through their guard when the
        /// filter finds nothing for it.
        /// </summary>
        RevitElementId ProjectInformation {
            get;
        }

        RevitElementId SpecialityEquipment {
            get;
        }

        RevitElementId DetailComponents {
            get;
        }

        RevitElementId FireAlarmDevices {
            get;
        }

        RevitElementId ElectricalFixture {
            get;
        }

        RevitElementId MechanicalEquipment {
            get;
        }

        RevitElementId ElectricalEquipment {
            get;
        }

        RevitElementId DuctTerminal {
            get;
        }

        RevitElementId SecurityDevices {
            get;
        }

        RevitElementId Materials {
            get;
        }

        RevitElementId Topography {
            get;
        }

        RevitElementId LightingFixtureSource {
            get;
        }

        RevitElementId Walls {
            get;
        }

        RevitElementId Floors {
            get;
        }

        RevitElementId Doors {
            get;
        }

        RevitElementId Windows {
            get;
        }

        RevitElementId StructuralColumns {
            get;
        }

        RevitElementId Columns {
            get;
        }

        RevitElementId Roofs {
            get;
        }

        RevitElementId RoofSoffit {
            get;
        }

        RevitElementId SlabEdge {
            get;
        }

        RevitElementId CurtaSystem {
            get;
        }

        RevitElementId CurtainSystems {
            get;
        }

        RevitElementId CurtainWallPanels {
            get;
        }

        RevitElementId CurtainWallMullions {
            get;
        }

        RevitElementId StairsRailing {
            get;
        }

        RevitElementId RailingTermination {
            get;
        }

        RevitElementId RailingSupport {
            get;
        }

        RevitElementId Ramps {
            get;
        }

        RevitElementId Stairs {
            get;
        }

        RevitElementId StructuralFraming {
            get;
        }

        RevitElementId StructuralFoundation {
            get;
        }

        RevitElementId StructuralStiffener {
            get;
        }

        RevitElementId StructConnections {
            get;
        }

        RevitElementId DuctCurves {
            get;
        }

        RevitElementId DuctInsulations {
            get;
        }

        RevitElementId DuctLining {
            get;
        }

        RevitElementId DuctFitting {
            get;
        }

        RevitElementId DuctAccessory {
            get;
        }

        RevitElementId FlexDuctCurves {
            get;
        }

        RevitElementId PipeCurves {
            get;
        }

        RevitElementId PipeInsulations {
            get;
        }

        RevitElementId PipeFitting {
            get;
        }

        RevitElementId PipeAccessory {
            get;
        }

        RevitElementId FlexPipeCurves {
            get;
        }

        RevitElementId CableTray {
            get;
        }

        RevitElementId CableTrayFitting {
            get;
        }

        RevitElementId Conduit {
            get;
        }

        RevitElementId ConductFitting {
            get;
        }

        RevitElementId CommunicationDevices {
            get;
        }

        RevitElementId DataDevices {
            get;
        }

        RevitElementId NurseCallDevices {
            get;
        }

        RevitElementId TelephoneDevices {
            get;
        }

        RevitElementId PlumbingFixtures {
            get;
        }

        RevitElementId Sprinklers {
            get;
        }

        RevitElementId Planting {
            get;
        }

        RevitElementId Parking {
            get;
        }

        RevitElementId Furniture {
            get;
        }

        RevitElementId FurnitureSystems {
            get;
        }

        RevitElementId Site {
            get;
        }

        RevitElementId Entourage {
            get;
        }

        RevitElementId Mass {
            get;
        }

        RevitElementId Casework {
            get;
        }

        RevitElementId ReferenceLines {
            get;
        }

        RevitElementId Fascia {
            get;
        }

        RevitElementId Gutter {
            get;
        }

        RevitElementId Ceilings {
            get;
        }

        RevitElementId Cornices {
            get;
        }
    }
}
