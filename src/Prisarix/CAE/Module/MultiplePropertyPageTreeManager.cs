/*
 * Supplies the display text, identifier, category and image for each selected object shown in the
 * property page tree. IAcadObject instances give their own title and image. The identifier and
 * category both come from the object's runtime type.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.Module;
using Prisarix.CAE.Localization;
using Prisarix.Platform.Localization;
using Prisarix.Studio;
using Prisarix.Studio.PropertyGrid;
using Prisarix.Utils;

namespace Prisarix.CAE.Module;

/// <summary>
/// Менеджер страниц свойств элементов для выделенных элементов на плане.
/// </summary>
/// <remarks>
/// Необходим для отображения групп свойств элементов на панели свойств элементов.
/// </remarks>
[Component]
public sealed class MultiplePropertyPageTreeManager : PropertyPageTreeManager, IMultiplePropertyPageTreeManager
{
    /// <inheritdoc/>
    protected override string GetText(object currentObject)
    {
        // Every override rejects a null object up front, so the tree never asks for text of an
        // empty slot.
        Guard.ThrowIf.Argument.IsNull(currentObject, nameof(currentObject));

        // Non-acad objects fall back to ToString, and a null ToString result becomes an empty
        // string, so the tree never receives null text.
        return currentObject is IAcadObject acadObject ? acadObject.TitleName : currentObject.ToString() ?? string.Empty;
    }

    /// <inheritdoc/>
    protected override string GetId(object currentObject)
    {
        Guard.ThrowIf.Argument.IsNull(currentObject, nameof(currentObject));

        // The identifier is built by exactly the same call as the category text, so all objects of
        // one runtime type share one identifier.
        return UgoTextByType.GetUgoTypeText(currentObject.GetType(), CaeProjectLocalizationDictionary.Другое.GetLocalizedString());
    }

    /// <inheritdoc/>
    protected override string GetCategoryText(object currentObject)
    {
        Guard.ThrowIf.Argument.IsNull(currentObject, nameof(currentObject));

        return UgoTextByType.GetUgoTypeText(currentObject.GetType(), CaeProjectLocalizationDictionary.Другое.GetLocalizedString());
    }

    /// <inheritdoc/>
    protected override Enum? GetImage(object currentObject)
    {
        Guard.ThrowIf.Argument.IsNull(currentObject, nameof(currentObject));

        // Objects that are not IAcadObject get a null image.
        return (currentObject as IAcadObject)?.Image;
    }
}
