namespace Prisarix.Acad;

/// <summary>
/// Values after ClassElement count up from 1; ClassCurveConn jumps to 9, so 8 is unused and later
/// values continue from 10.
/// </summary>
public enum ClassType
{
    ClassElement = 1,
    ClassConnector,
    ClassNode,
    ClassAttribute,
    ClassNotetext,
    ClassFitting,
    ClassComplex,
    ClassCurveConn = 9,
    ClassCircletext,

    ClassTextelem,
    ClassRegionelem,

    ClassBracket,
    ClassTablelist,
    ClassContour,
    ClassDotfield,
    ClassBlockobject,

    // Other names the callers give to the same classes.
    Unknown = 0,
    Ugo = ClassElement,
    wcElement = ClassElement,
    wcConcentr = ClassConnector,
    wcText = ClassNotetext,
    wcComplex = ClassComplex,
    wcCurveConcentr = ClassCurveConn,
    TextElement = ClassTextelem,
    wcKontour = ClassContour,
    wcDotField = ClassDotfield,
    wcBlocks = ClassBlockobject,
    ctContourRect = ClassContour    // the rectangle contour of the room-zone editor
}
