namespace Prisarix.OPS.Db.Enums;

/// <summary>
/// Kind of camera accessory.
/// </summary>
public enum CameraAccessoriesType
{
    CameraHousingBracket,
    Casing,
    MemoryCard
}
