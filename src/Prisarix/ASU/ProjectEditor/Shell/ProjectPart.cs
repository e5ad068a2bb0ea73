using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Systems;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Shell;

/// <summary>
/// Часть проекта из раскрывающегося списка панели инструментов. 
/// </summary>
public sealed class ProjectPart
{
    private ProjectPart(DbAsuSystemElement? element, string text, int depth, bool isCurrent)
    {
        Element = element;
        Text = text;
        Depth = depth;
        IsCurrent = isCurrent;
    }

    /// <summary>Возвращает элемент проекта или null для позиции "весь проект". </summary>
    public DbAsuSystemElement? Element { get; }

    /// <summary>Возвращает текст элемента.</summary>
    public string Text { get; }

    /// <summary>Возвращает глубину вложенности элемента в дереве.</summary>
    public int Depth { get; }

    /// <summary>Возвращает значение, показывающее, что элемент соответствует текущему представлению.</summary>
    public bool IsCurrent { get; }

    /// <summary>
    /// Формирует список частей проекта вместе с позицией "весь проект".
    /// </summary>
    internal static ImmutableArray<ProjectPart> AllOf(AsuProjectModel model, int? currentId)
    {
        // Walks the whole tree depth-first: each element is added before its children, so the flat
        // list reads in tree order with depth giving the indent.
        Guard.ThrowIf.Argument.IsNull(model);

        var parts = ImmutableArray.CreateBuilder<ProjectPart>();
        AddElements(parts, model, model.Systems.Roots, depth: 0, currentId);

        // The "whole project" entry is current only when no element matched currentId, so a null
        // or unknown id marks it, and exactly one entry is marked at most.
        var whole = new ProjectPart(
            element: null,
            text: AsuProjectEditorLocalizationDictionary.ВесьПроект.GetLocalizedString(),
            depth: 0,
            isCurrent: !parts.Any(part => part.IsCurrent));

        // Inserted at index 0 after the walk because its current mark depends on the finished
        // list; e.g. two roots with one child each give five entries, "whole project" first.
        return parts.ToImmutable().Insert(0, whole);
    }

    private static void AddElements(
        ImmutableArray<ProjectPart>.Builder parts,
        AsuProjectModel model,
        ImmutableArray<DbAsuSystemElement> elements,
        int depth,
        int? currentId)
    {
        foreach (var element in elements)
        {
            // A null currentId never equals a DbId, so no element is marked current then.
            parts.Add(new ProjectPart(
                element,
                text: element.DisplayTitle(),
                depth,
                isCurrent: element.DbId == currentId));

            // Recursion depth follows tree depth; children sit one level deeper than their parent.
            AddElements(parts, model, model.Systems.ChildrenOf(element), depth + 1, currentId);
        }
    }
}
