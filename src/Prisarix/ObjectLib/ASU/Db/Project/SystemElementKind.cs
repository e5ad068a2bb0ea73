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
    /// <summary>A territorial block at the top of the territorial ones: a building, which carries the origin of its plans.</summary>
    Building = TerritorialBlock,
    /// <summary>A territorial block inside a building: a section of it.</summary>
    Section = TerritorialBlock,
    /// <summary>The name an older generation of the editor and the assistant gives a territorial block.</summary>
    Territorial = TerritorialBlock,
    /// <summary>The name an older generation of the editor and the assistant gives a functional subsystem.</summary>
    Functional = FunctionalSubsystem,
    /// <summary>The name the older tree menu gives a territorial block.</summary>
    TerritorialSector = TerritorialBlock,
    /// <summary>The name the older tree menu gives a functional subsystem.</summary>
    FunctionGroup = FunctionalSubsystem,
}
