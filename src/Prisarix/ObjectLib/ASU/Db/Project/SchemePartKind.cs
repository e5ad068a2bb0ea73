namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// What part of the project a scheme sheet is drawn for.
/// </summary>
public enum SchemePartKind
{
    /// <summary>No kind of part is recorded.</summary>
    None = 0,
    /// <summary>A system element.</summary>
    Element = 1,
}
