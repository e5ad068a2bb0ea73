using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection.Coordinates;
using Prisarix.Platform.FormExtension;
using Prisarix.Utils;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection;

/// <summary>
/// Сервис выбора иерархии дерева контуров для создания площадки элементов здания.
/// </summary>
[Component]
public sealed class HierarchySelectionService : IHierarchySelectionService
{
    /// <summary>
    /// Хранилище матриц иерархии дерева контуров.
    /// </summary>
    private readonly IAreaHierarchyTransformationStorageService _transformationStorage;

    /// <summary>
    /// Стек модальных диалогов.
    /// </summary>
    private readonly IDialogStack _dialogStack;

    /// <summary>
    /// Создает сервис выбора иерархии дерева контуров.
    /// </summary>
    /// <param name="transformationStorage">Хранилище матриц иерархии дерева контуров.</param>
    /// <param name="dialogStack">Стек модальных диалогов.</param>
    /// <exception cref="ArgumentNullException">transformationStorage или dialogStack равен null.</exception>
    public HierarchySelectionService(
        IAreaHierarchyTransformationStorageService transformationStorage,
        IDialogStack dialogStack)
    {
        ThrowIf.Argument.IsNull(transformationStorage);
        ThrowIf.Argument.IsNull(dialogStack);

        _transformationStorage = transformationStorage;
        _dialogStack = dialogStack;
    }

    /// <inheritdoc />
    public HierarchySelection? Show(AreaHierarchyModel model)
    {
        ThrowIf.Argument.IsNull(model);

        // Storage is reloaded on every call so the dialog lists placements saved since the last
        // time it was shown.
        _transformationStorage.LoadData();

        // The form receives the same storage instance that was just loaded, so the view model
        // reads the fresh matrices.
        HierarchySelectionForm form = new(model, _transformationStorage);
        // Only an explicit true result returns the selection; a cancelled or closed dialog (false
        // or null) yields null, so callers must treat null as "nothing chosen".
        return form.ShowDialogOnOwner(_dialogStack) == true
            ? form.Selection
            : null;
    }
}
