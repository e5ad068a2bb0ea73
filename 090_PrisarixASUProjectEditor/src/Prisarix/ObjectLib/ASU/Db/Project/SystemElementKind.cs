namespace Prisarix.ObjectLib.ASU.Db.Project;

/// <summary>
/// What an element of the project's system tree stands for; the value is stored with the element.
/// </summary>
public enum SystemElementKind
{
    /// <summary>A system, the top of a branch.</summary>
    System = 0,
    /// <summary>A territorial block.</summary>
    TerritorialBlock = 1,
    /// <summary>A functional subsystem.</summary>
    FunctionalSubsystem = 2,
    /// <summary>A building, which carries the origin of its plans.</summary>
    Building = 3,
    /// <summary>A section of a building.</summary>
    Section = 4,
    /// <summary>A territorial division.</summary>
    Territorial = 5,
    /// <summary>A functional division.</summary>
    Functional = 6,
    /// <summary>A sector of a territory.</summary>
    TerritorialSector = 7,
    /// <summary>A group of functions.</summary>
    FunctionGroup = 8,
}
