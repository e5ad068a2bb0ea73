namespace Prisarix.ASU.AddIn.Reports.StructuralScheme;

/// <summary>
/// A cabinet joint with the level of its stub: how far down the trunk it starts.
/// </summary>
internal readonly record struct LinkLevel(CabinetLink Link, int Level);
