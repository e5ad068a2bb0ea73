using System;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Имена подуровней: свободное по умолчанию и копия с нового номера.
/// </summary>
internal static class LevelNames
{
    /// <summary>
    /// Matches the last run of digits in the name: in "B2-L07a" it finds "07".
    /// </summary>
    static readonly Regex LastNumber = new("[0-9]+(?=[^0-9]*$)");

    /// <summary>
    /// Имя подуровня по умолчанию: локализованный шаблон с первым свободным
    /// номером, начиная с числа уровней плюс один.
    /// </summary>
    public static string Next(ImmutableArray<DbSpatialLevel> levels)
    {
        var format = AsuProjectEditorLocalizationDictionary.УровеньПоУмолчанию.GetLocalizedString();
        // Numbering starts at count plus one and moves past taken names: with three levels where
        // the third name is taken, the result uses 4.
        var number = levels.Length + 1;
        while (levels.Any(level => level.Name == string.Format(format, number)))
        {
            number++;
        }
        return string.Format(format, number);
    }

    /// <summary>
    /// Имя копии: последнее число в имени увеличивается до первого свободного
    /// значения с сохранением ширины: «Уровень 3» → «Уровень 4», «L2» → «L3».
    /// Если числа в имени нет, через пробел приписывается номер, начиная с 2.
    /// </summary>
    public static string CopyOf(DbSpatialLevel level, ImmutableArray<DbSpatialLevel> levels)
    {
        Guard.ThrowIf.Argument.IsNull(level, nameof(level));
        var name = level.Name;
        var match = LastNumber.Match(name);
        // Without a number, or if the digits overflow int, " 2" is appended, then " 3" and so on
        // until free.
        if (!match.Success || !int.TryParse(match.Value, NumberStyles.None, CultureInfo.InvariantCulture, out var number))
        {
            return FirstFree(levels, n => $"{name} {n.ToString(CultureInfo.InvariantCulture)}", 2);
        }

        // Text around the number is kept and the new number is zero-padded to the old width: "L07"
        // becomes "L08", "L99" becomes "L100".
        var head = name[..match.Index];
        var tail = name[(match.Index + match.Length)..];
        return FirstFree(
            levels,
            n => head + n.ToString(CultureInfo.InvariantCulture).PadLeft(match.Length, '0') + tail,
            number + 1);
    }

    static string FirstFree(ImmutableArray<DbSpatialLevel> levels, Func<int, string> nameOf, int number)
    {
        // Names are compared ordinally, so names differing only in case count as different.
        var names = levels.Select(level => level.Name).ToHashSet(StringComparer.Ordinal);
        while (names.Contains(nameOf(number)))
        {
            number++;
        }
        return nameOf(number);
    }
}
