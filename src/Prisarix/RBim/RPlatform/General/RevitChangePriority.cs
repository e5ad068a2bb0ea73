namespace Prisarix.RBim.RPlatform.General
{
    /// <summary>
    /// Represents an independent active change priority
    /// </summary>
    public enum RevitChangePriority
    {
        /// <summary>
        /// Datum elements:
        /// Grids,
        /// Levels,
        /// Reference Planes
        /// </summary>
        GridsLevelsReferencePlanes = 0,

        /// <summary>
        /// Masses
        /// </summary>
        Masses = 1,

        /// <summary>
        /// All floors,
        /// Roofs,
        /// All structural framing,
        /// Structural columns,
        /// Structural walls in
        /// structural models
        /// </summary>
        FloorsRoofsStructuralWalls = 2,

        /// <summary>
        /// Other elements that host other elements (such as trusses, purlins, joists, and stringers)
        /// </summary>
        Structure = 3,

        /// <summary>
        /// Walls in building models,
        /// Curtain walls,
        /// Windows in wall models resized from
        /// their host family,
        /// CurtaSystems and their constituent panels and frames
        /// </summary>
        InteriorWalls = 4,

        /// <summary>
        /// Doors,
        /// Openings cut by walls,
        /// Dormers (architectural windows in roofs),
        /// Architectural (non-MEP) windows in building models and wall families
        /// </summary>
        DoorsOpeningsWindows = 5,

        /// <summary>
        /// All MEP fixtures
        /// </summary>
        MEPFixtures = 6,

        /// <summary>
        /// Rooms,
        /// Spaces,
        /// Zones
        /// </summary>
        RoomsSpacesZones = 7,

        /// <summary>
        /// Calculations within MEP systems
        /// </summary>
        MEPCalculations = 8,

        /// <summary>
        /// Any MEP components not directly hosted by walls, floors, etc. such as mechanical equipment, lighting fixtures and electrical equipment
        /// </summary>
        FreeStandingComponents = 9,

        /// <summary>
        /// Annotation families placed on walls, floors, etc. and the associated attributes such as doors, windows, Areas, Rooms,
        /// tags etc.
        /// </summary>
        Connections = 10,

        /// <summary>
        /// Reinforcement elements
        /// </summary>
        Rebar = 11,

        /// <summary>
        /// MEP Accessories,
        /// fittings,
        /// segments and
        /// wires
        /// </summary>
        MEPAccessoriesFittingsSegmentsWires = 12,

        /// <summary>
        /// The association between multiple elements contained within an MEP system
        /// </summary>
        MEPSystems = 13,

        /// <summary>
        /// All views,
        /// ViewSchedules, and
        /// Sheets
        /// </summary>
        Views = 14,

        /// <summary>
        /// Detail elements such as masking regions,
        /// detail curves, and
        /// TextNotes
        /// </summary>
        DetailComponents = 15,

        /// <summary>
        /// Revision clouds,
        /// SpotDimensions,
        /// Spot elevations,
        /// Spot coordinates and
        /// Dimensions in views
        /// </summary>
        Annotations = 16
    }
}
