namespace Prisarix.ASU.ProjectEditor.Systems;

/// <summary>
/// Значки систем. Значки нумеруются с нулевой строки.
/// </summary>
public enum SystemImages
{
    /// <summary>
    /// Implicit values 0 to 4 are icon rows; reordering changes shown icons.
    /// </summary>
    System,
    TerritorialBlock,
    FunctionalSubsystem,
    SplitTerritorially,
    SplitFunctionally,
}
