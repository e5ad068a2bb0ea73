using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Prisarix.Data;
using Prisarix.ObjectLib.ASU.Db.Catalog.Templates;

namespace Prisarix.ASU.Assistant.Catalog;

/// <summary>
/// Ссылка на запись справочника: источник, таблица и номер.
/// </summary>
public readonly record struct CatalogRef(string Source, string Table, int Id)
{
    /// <summary>
    /// Источник проектной записи каталога.
    /// </summary>
    public const string ProjectSource = "project";

    /// <summary>
    /// Таблица модели.
    /// </summary>
    public const string TemplateTable = "AsuNodeTemplate";

    /// <summary>
    /// Узнаёт ссылку в начале текста: <c>project/AsuSensor/620140</c>. За ней могут стоять
    /// слова.
    /// </summary>
    public static CatalogRef? TryParse(string? text)
    {
        // Only the start of the trimmed text must match, so "project/AsuSensor/620140 датчик"
        // parses too.
        if (text is null || Reference.Match(text.Trim()) is not { Success: true } match)
        {
            return null;
        }

        // Digits that overflow int fail here and give null rather than throwing; NumberStyles.None
        // rejects signs and spaces.
        return int.TryParse(match.Groups["id"].Value, NumberStyles.None, CultureInfo.InvariantCulture, out var id)
            ? new CatalogRef(match.Groups["source"].Value, match.Groups["table"].Value, id)
            : null;
    }

    /// <summary>
    /// Ссылка на модель из проекта.
    /// </summary>
    public static CatalogRef Of(DbAsuNodeTemplate template)
    {
        ArgumentNullException.ThrowIfNull(template);
        // Always a project model reference, so ToString gives "project/AsuNodeTemplate/" followed
        // by the record's DbId.
        return new CatalogRef(ProjectSource, TemplateTable, template.DbId);
    }

    /// <summary>
    /// Вид ссылки, который разбирает <see cref="TryParse"/>.
    /// </summary>
    public override string ToString() => $"{Source}/{Table}/{Id}";

    /// <summary>
    /// Шаблон ссылки в начале текста, после неё могут стоять слова описания.
    /// </summary>
    private static readonly Regex Reference =
        new(@"^(?<source>[^/]+)/(?<table>[^/\s]+)/(?<id>[0-9]+)(\s|$)");
}
