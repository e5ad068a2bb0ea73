/*
 * Numeric type codes for CAD object kinds, used as plain ints by callers. For example,
 * ModelFittingDwgCreator passes (int)FittingModel, which is 109, to get a fitting creator.
 */
namespace Prisarix.Acad;

public enum AcadDevices
{
    TextNote = 5,
    Attribute = 6,
    TextTable = 100,
    UtilitySet,
    UtilityContainer,
    UtilityUnit,
    SystemLayer,
    SchemaElement,
    SchemaTrace,

    FloorMarker = 6508,
    LinkPoint = 6511,

    /// <summary>
    /// The sequence resumes at 107 after SchemaTrace (106). FarLinkData is pinned to 119, so 118 is
    /// unused.
    /// </summary>
    ConnectorModel = 107,
    ElementModel,
    FittingModel,
    NewRoomContour,
    AcadBlockObject,
    StampFrame,
    StampFrameSettings,
    AcadEncircling,
    CaeRoomExtension,
    RoomContourDwgView,
    AcadObjectTransform,
    FarLinkData = 119,
    OldPaperData,
    SpdsRoomContour,
    IfcRoomContour,
    RevitRoomContour,
    GraphicObject,
    TraceGapSegment,
    DbDwgElement,
    AcadOpeningKit,
    BimTerritoryContour,
    BimZoneContour,
    BimBuildingContour
}
