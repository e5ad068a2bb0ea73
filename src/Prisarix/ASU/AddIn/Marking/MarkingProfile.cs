using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Prisarix.ASU.Core.ProjectModel.Marking;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Marking;

/// <summary>
/// Именованный набор масок категорий маркировки.
/// </summary>
public sealed class MarkingProfile
{
    private readonly ConstantDictionary<string, CategoryMask> _rows;


    private MarkingProfile(string name, ConstantDictionary<string, CategoryMask> rows)
    {
        Name = name;
        _rows = rows;
    }


    public string Name { get; }


    /// <summary>
    /// Наборы из файла программы.
    /// <para>
    /// Нет файла или он не читается — наборов нет; ошибка чтения передается в <paramref name="failed"/>.
    /// </para>
    /// </summary>
    public static ImmutableArray<MarkingProfile> Read(string path, Action<Exception> failed)
    {
        Guard.ThrowIf.Argument.IsNull(path);
        Guard.ThrowIf.Argument.IsNull(failed);

        // A missing file is normal and gives no profiles, without calling failed.
        if (!File.Exists(path))
            return ImmutableArray<MarkingProfile>.Empty;

        XDocument document;
        try
        {
            document = XDocument.Load(path);
        }
        catch (Exception exception) when (exception is XmlException or IOException or UnauthorizedAccessException)
        {
            failed(exception);
            return ImmutableArray<MarkingProfile>.Empty;
        }

        if (document.Root is not { } root)
            return ImmutableArray<MarkingProfile>.Empty;

        // Profiles without a usable Name are dropped. Document order is kept.
        return root.Elements("Profile").Select(Of).OfType<MarkingProfile>().ToImmutableArray();
    }

    public override string ToString() => Name;


    /// <summary>
    /// Маска категории в наборе; категория, которой в наборе нет, получает свою маску по умолчанию с автоматической маркировкой.
    /// </summary>
    public CategoryMask MaskOf(MarkingCategory category)
    {
        Guard.ThrowIf.Argument.IsNull(category);

        return _rows.TryGetValue(category.Variant, out var mask)
            ? mask
            : new CategoryMask(category.DefaultMask, true);
    }


    private static MarkingProfile? Of(XElement profile)
    {
        // A missing or blank Name drops the whole profile, since Name is shown in the picker.
        if (string.IsNullOrWhiteSpace((string?)profile.Attribute("Name")))
            return null;

        var rows = ConstantDictionary.CreateBuilder<string, CategoryMask>();

        // Обход с конца: при повторе идентификатора действует последняя запись.
        foreach (var row in profile.Elements().Reverse())
        {
            var variant = (string?)row.Element("VariantId");
            var mask = (string?)row.Element("Mask");
            // Rows without VariantId, or without a Mask element, are skipped. An empty Mask text
            // is kept.
            if (string.IsNullOrEmpty(variant) || mask is null)
                continue;

            // A missing or unparsable IsDoAutoMarking counts as true. Only an explicit "false"
            // disables auto marking.
            var automatic = !bool.TryParse((string?)row.Element("IsDoAutoMarking"), out var parsed) || parsed;

            // TryAdd keeps the first added key. Since iteration is reversed, the later row in the
            // file wins.
            rows.TryAdd(variant, new CategoryMask(mask, automatic));
        }

        return new(
            (string)profile.Attribute("Name")!,
            rows.MoveToConstant());
    }
}
