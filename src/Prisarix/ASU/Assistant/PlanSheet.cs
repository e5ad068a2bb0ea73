namespace Prisarix.ASU.Assistant;

/// <summary>A plan sheet of the scheme, as the scheme keeps it.</summary>
/// <param name="PaperId">The id of the sheet.</param>
/// <param name="Name">The name of the sheet.</param>
public sealed record PlanSheet(int PaperId, string Name);
