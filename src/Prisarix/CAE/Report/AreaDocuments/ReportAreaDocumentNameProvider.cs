using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.Report.AreaDocuments;

/// <summary>
/// Выдаёт имена отчётов областей с гарантией уникальности. Суффиксы
/// " (2)", " (3)" и т.д. добавляются только тогда, когда имена файлов
/// совпадают без учёта регистра.
/// Не потокобезопасен.
/// </summary>
internal sealed class ReportAreaDocumentNameProvider
{
    /// <summary>
    /// Предельная длина имени файла (без расширения).
    /// Длинные имена могут превысить ограничение на полный путь, и
    /// сохранение документа падает. Имя документа в дереве решения
    /// не усекается.
    /// </summary>
    private const int MaxFileNameLength = 120;

    private const string Ellipsis = "…";

    private readonly IReportAreaDocumentNaming _naming;

    private int _fallbackNumber = 0;

    private readonly HashSet<string> _usedNames = new(StringComparer.OrdinalIgnoreCase);

    public ReportAreaDocumentNameProvider(IReportAreaDocumentNaming naming)
    {
        ThrowIf.Argument.IsNull(naming);
        _naming = naming;
    }

    public ReportAreaDocumentName CreateReportName(string nodeName, string parentFileName)
    {
        ThrowIf.Argument.IsNull(nodeName);
        ThrowIf.Argument.IsNull(parentFileName);

        // The composed name is shortened before the suffix is added, so a suffixed name can run a
        // few characters past the limit.
        var fileName = Shorten(_naming.Compose(ToFileName(nodeName), parentFileName));
        var suffix = AllocateSuffix(fileName);

        return new(nodeName + suffix, fileName + suffix);
    }

    /// <summary>
    /// Усекает длинное имя, отбрасывая его начало: сохраняется хвост,
    /// отсечение продолжается до первого пробела, чтобы имя начиналось
    /// с полного слова, а не с его остатка, и в начало ставится эллипсис.
    /// </summary>
    private static string Shorten(string fileName)
    {
        if (fileName.Length <= MaxFileNameLength)
        {
            return fileName;
        }

        // Оставляем хвост, освобождая место под эллипсис
        var remainder = fileName[(fileName.Length - MaxFileNameLength + Ellipsis.Length)..];

        // Отбрасываем оборванное слово до первого пробела
        var separatorIndex = remainder.IndexOf(' ');
        // With no space in the tail, the whole tail is kept, even if it begins mid-word.
        var keepFrom = separatorIndex >= 0 ? separatorIndex + 1 : 0;
        return Ellipsis + remainder[keepFrom..];
    }

    private static string Suffix(int index) => $" ({index})";

    private string AllocateSuffix(string fileName)
    {
        // Names are compared ignoring case, so "Area" and "AREA" collide and the second one
        // becomes "AREA (2)".
        if (_usedNames.Add(fileName))
        {
            return string.Empty;
        }

        // The first duplicate gets " (2)"; the loop keeps counting up past any suffixed names
        // already taken.
        var index = 2;
        var suffix = Suffix(index);
        while (!_usedNames.Add(fileName + suffix))
        {
            index++;
            suffix = Suffix(index);
        }

        return suffix;
    }

    private string ToFileName(string nodeName)
    {
        var fileName = Prisarix.Utils.IO.IO.GetValidFileName(nodeName);

        // A node name that leaves only whitespace or nothing once made valid is replaced by a
        // running number, 1, 2 and so on.
        if (!string.IsNullOrWhiteSpace(fileName))
        {
            return fileName;
        }

        _fallbackNumber++;
        return _fallbackNumber.ToString();
    }
}
