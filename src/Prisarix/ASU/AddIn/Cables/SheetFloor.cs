namespace Prisarix.ASU.AddIn.Cables;

/// <summary>
/// Этаж для выборки
/// </summary>
public enum SheetFloor
{
    /// <summary>
    /// The explicit values stay fixed, so reordering the members changes nothing.
    /// </summary>
    Floor = 0,
    NoLevel = 1,
    NotFirstPlan = 2,
}
