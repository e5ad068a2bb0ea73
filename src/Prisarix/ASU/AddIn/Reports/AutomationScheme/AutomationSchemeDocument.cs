using System;
using System.Collections.Immutable;

using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.Reports.Sheets;
using Prisarix.ASU.Core.ProjectModel.Schemes;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.AddIn.Reports.AutomationScheme;

/// <summary>
/// Документ на лист схемы автоматизации
/// </summary>
/// <param name="Key">Ключ схемы</param>
/// <param name="Title">Заголовок</param>
/// <param name="Sections">Разделы</param>
public sealed record AutomationSchemeDocument(
    SchemePartKey Key,
    string Title,
    ImmutableArray<SchemeSection> Sections
)
{
    /// <summary>
    /// Имя листа
    /// </summary>
    public string Name =>
        String.Format(AsuAddinLocalizationDictionary.СхемаАвтоматизации_0_.GetLocalizedString(), Title);

    /// <summary>
    /// Условные обозначения
    /// </summary>
    public ImmutableArray<ElementListGroup> Elements { get; init; } = ImmutableArray<ElementListGroup>.Empty;
}
