namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// The direction in which the units of a rack are numbered.
/// </summary>
public enum AsuUnitNumbering
{
    /// <summary>Unit 1 is at the top.</summary>
    TopDown = 0,
    /// <summary>Unit 1 is at the bottom.</summary>
    BottomUp = 1,
}
