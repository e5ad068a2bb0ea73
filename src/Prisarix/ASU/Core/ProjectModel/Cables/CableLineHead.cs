namespace Prisarix.ASU.Core.ProjectModel.Cables;

/// <summary>
/// Шапка кабельной линии: обозначение, назначение и журнал.
/// </summary>
public sealed record CableLineHead(string Marking, string? Title, CableJournal Journal);
