namespace Prisarix.Acad;

/// <summary>
/// Nine alignment positions; values 1 to 9 run top, middle, bottom within left, centre and right.
/// </summary>
public enum RpAlign
{
    aTopLeft = 1,
    aMiddleLeft = 2,
    aBottomLeft = 3,
    aTopCenter = 4,
    aMiddleCenter = 5,
    aBottomCenter = 6,
    aTopRight = 7,
    aMiddleRight = 8,
    aBottomRight = 9,

    // Other names the callers give to the same positions. Left, Center and Right name the
    // horizontal place only: the text stands at the middle of its line (a table row's centre).
    TopLeft = aTopLeft,
    TopLeftAligned = aTopLeft,
    acTopLeft = aTopLeft,
    MiddleLeft = aMiddleLeft,
    LeftMiddle = aMiddleLeft,
    LeftCenter = aMiddleLeft,
    RpLeftVCenter = aMiddleLeft,
    Left = aMiddleLeft,
    BottomLeft = aBottomLeft,
    LeftBottom = aBottomLeft,
    BottomLeftAligned = aBottomLeft,
    acBottomLeft = aBottomLeft,
    BaseLeft = aBottomLeft,          // the baseline's start: the nearest of the nine is the bottom left
    TopCenter = aTopCenter,
    TopMiddle = aTopCenter,
    MiddleCenter = aMiddleCenter,
    MiddleMiddle = aMiddleCenter,
    Center = aMiddleCenter,
    BottomCenter = aBottomCenter,
    BottomMiddle = aBottomCenter,
    TopRight = aTopRight,
    acTopRight = aTopRight,
    MiddleRight = aMiddleRight,
    Right = aMiddleRight,
    BottomRight = aBottomRight,
    BottomRightAligned = aBottomRight,
    acBottomRight = aBottomRight
}
