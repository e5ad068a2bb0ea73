using System.Collections.Generic;

namespace Prisarix.SCS.CableGrooming;

/// <summary>
///     Структура для распределения кабелей
/// </summary>
public class ElGroomingStruct
{
    /// <summary>
    /// Conflict groups in the order they were added.
    /// </summary>
    public List<ConflictGroup> ConflictGroups { get; } = new();

    public ConflictGroup U { get; set; }
}
