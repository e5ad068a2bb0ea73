/*
 * Builds the flat list of rows for the project-part picker. It walks the system element tree
 * depth-first, so each element becomes a row with its title, its nesting depth and whether its
 * DbId equals the current id. A "whole project" row is then put first. That row is current only
 * when no element matched. Rows are immutable and can only be built through AllOf.
 */
using System.Collections.Immutable;
using System.Linq;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ObjectLib.ASU.Db.Project;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Systems;

/// <summary>
/// Строка списка частей проекта: документ проекта или «Весь проект».
/// </summary>
public sealed class ProjectPart
{
    private ProjectPart(
        DbAsuSystemElement? element, string text, int depth, bool isCurrent)
    {
        Element = element;
        Text = text;
        Depth = depth;
        IsCurrent = isCurrent;
    }

    #region Свойства
    /// <summary>
    /// Документ части; <c>null</c> — весь проект.
    /// </summary>
    public DbAsuSystemElement? Element { get; }

    /// <summary>
    /// Текст строки списка.
    /// </summary>
    public string Text { get; }

    /// <summary>
    /// Nesting level in the system tree: 0 for root elements and for the whole-project row, and one
    /// more for each level below.
    /// </summary>
    public int Depth { get; }

    /// <summary>
    /// Часть выбрана сейчас.
    /// </summary>
    public bool IsCurrent { get; }
    #endregion

    #region Методы
    internal static ImmutableArray<ProjectPart> AllOf(
        AsuProjectModel model, int? currentId)
    {
        Guard.ThrowIf.Argument.IsNull(model);

        var parts = ImmutableArray.CreateBuilder<ProjectPart>();
        AddElements(parts, model, model.Systems.Roots, 0, currentId);

        // Current when no element row matched currentId. That happens when currentId is null or
        // when the id is no longer in the model, so the picker falls back to the whole project.
        var whole = new ProjectPart(
            null,
            LocalizationManagerExtension.GetLocalizedString(
                AsuProjectEditorLocalizationDictionary.ВесьПроект),
            0,
            !parts.Any(part => part.IsCurrent));

        // «Весь проект» первой.
        return parts.ToImmutable().Insert(0, whole);
    }

    /// <summary>
    /// Добавляет элементы и, рекурсивно, их вложения.
    /// </summary>
    private static void AddElements(
        ImmutableArray<ProjectPart>.Builder parts,
        AsuProjectModel model,
        ImmutableArray<DbAsuSystemElement> elements,
        int depth,
        int? currentId)
    {
        // Pre-order walk: each element is added before its children, so children follow their
        // parent directly. For example, root A with child B, plus root C, gives A(0), B(1), C(0).
        foreach (var element in elements)
        {
            parts.Add(new ProjectPart(
                element,
                element.DisplayTitle(),
                depth,
                element.DbId == currentId));

            AddElements(
                parts, model, model.Systems.ChildrenOf(element), depth + 1, currentId);
        }
    }
    #endregion
}
