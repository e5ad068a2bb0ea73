using System;
using System.Collections.Immutable;
using Prisarix.Common.Guard;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Представляет группу устройств на схеме автоматизации.
/// </summary>
public sealed class SchemeGroup
{
    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="SchemeGroup"/>.
    /// </summary>
    /// <param name="title">
    /// Наименование группы.
    /// </param>
    /// <param name="note">
    /// Примечание к группе.
    /// </param>
    /// <param name="devices">
    /// Устройства группы.
    /// </param>
    /// <param name="kinds">
    /// Типы портов устройств.
    /// </param>
    public SchemeGroup(String title, String note, ImmutableArray<SchemeDevice> devices, ImmutableArray<String> kinds)
    {
        // Title and note must be non-null; an empty string is accepted.
        Guard.ThrowIf.Argument.IsNull(title);
        Guard.ThrowIf.Argument.IsNull(note);
        this.Title = title;
        this.Note = note;
        // Devices and kinds are stored as given with no check. A default ImmutableArray throws
        // when enumerated, so callers should pass an empty array rather than default.
        this.Devices = devices;
        this.Kinds = kinds;
    }

    public String Title { get; }
    public String Note { get; }
    public ImmutableArray<SchemeDevice> Devices { get; }
    public ImmutableArray<String> Kinds { get; }
}
