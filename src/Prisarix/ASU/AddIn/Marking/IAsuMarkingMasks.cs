using System;
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Marking;

namespace Prisarix.ASU.AddIn.Marking;

/// <summary>
/// Маски маркировки проекта.
/// </summary>
public interface IAsuMarkingMasks
{
    /// <summary>
    /// Действующие маски маркировки.
    /// </summary>
    MarkingMasks Masks { get; }

    /// <summary>
    /// Изменились маски маркировки.
    /// </summary>
    event EventHandler Changed;

    /// <summary>
    /// Профили маркировки.
    /// </summary>
    ImmutableArray<MarkingProfile> Profiles();

    /// <summary>
    /// Загружает маски маркировки проекта.
    /// </summary>
    void Load(string projectPath);

    /// <summary>
    /// Применяет профиль.
    /// </summary>
    void Apply(MarkingProfile profile);

    /// <summary>
    /// Записывает маски маркировки.
    /// </summary>
    void Commit();
}
