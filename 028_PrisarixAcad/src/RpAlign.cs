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
    aBottomRight = 9
}
