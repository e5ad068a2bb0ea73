using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Prisarix.CAE.Localization;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection.Coordinates;
using Prisarix.Platform.Localization;
using Prisarix.Studio.Tree;
using Prisarix.Utils;
using Prisarix.Common.Guard;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Selection;

/// <summary>
/// View model of the hierarchy selection dialog; a root node, at least one checked contour and a
/// placement matrix must all be set before the selection can be accepted.
/// </summary>
internal sealed class HierarchySelectionViewModel : INotifyPropertyChanged
{
    /// <summary>
    /// Хранилище матриц иерархии дерева контуров.
    /// </summary>
    private readonly IAreaHierarchyTransformationStorageService _transformationStorage;

    /// <summary>
    /// Null means no top node is chosen; the contour list, the matrix list and the texts all depend
    /// on this field.
    /// </summary>
    private HierarchyNodeSelectionItem? _selectedRootItem;
    /// <summary>
    /// Cached count of checked contours, refreshed only by UpdateSelection, so the view must call
    /// it after any checkbox change.
    /// </summary>
    private int _selectedContourCount;
    private List<HierarchyContourSelectionItem> _contourItems = [];
    private AreaHierarchyInsertAreaMatrix? _selectedTransformMatrix;
    private bool _isRootDropDownOpen;

    /// <summary>
    /// Создает модель представления страницы выбора иерархии.
    /// </summary>
    /// <param name="model">Дерево доступных контуров.</param>
    /// <param name="transformationStorage">Хранилище матриц иерархии дерева контуров.</param>
    /// <exception cref="ArgumentNullException">model или transformationStorage равен null.</exception>
    public HierarchySelectionViewModel(
        AreaHierarchyModel model,
        IAreaHierarchyTransformationStorageService transformationStorage)
    {
        ThrowIf.Argument.IsNull(model);
        ThrowIf.Argument.IsNull(transformationStorage);

        _transformationStorage = transformationStorage;

        foreach (AreaHierarchyNode item in model.Items)
            RootItems.Add(new HierarchyNodeSelectionItem(item, includeContours: false));

        // Если в дереве один верхний элемент, корень выбирается автоматически.
        if (RootItems.Count == 1)
            SelectRoot((HierarchyNodeSelectionItem)RootItems[0]);
    }

    /// <summary>
    /// Верхние элементы дерева в списке изменения набора контуров.
    /// </summary>
    public IList<IItem> RootItems { get; } = new List<IItem>();

    /// <summary>
    /// Верхний элемент дерева в списке изменения набора контуров.
    /// </summary>
    public HierarchyNodeSelectionItem? SelectedRootItem
        => _selectedRootItem;

    /// <summary>
    /// Корневой элемент выбора с элементами дерева в режиме просмотра.
    /// </summary>
    public HierarchyNodeSelectionItem? SelectionRoot { get; private set; }

    /// <summary>
    /// Текст заголовка корневого элемента выбора.
    /// </summary>
    public string RootText
        => _selectedRootItem?.Text ?? CaeProjectLocalizationDictionary.ВыберитеКорень.GetLocalizedString();

    /// <summary>
    /// Текст итогового выбора контуров.
    /// </summary>
    public string SelectionText
    {
        get
        {
            if (_selectedRootItem is null)
                return CaeProjectLocalizationDictionary.ВыберитеКонтуры.GetLocalizedString();

            // With two contours, both checked, the "all selected" format is used; with one of two
            // checked, the count format gets 1.
            return _selectedContourCount == 0
                ? CaeProjectLocalizationDictionary.КонтурыНеВыбраны.GetLocalizedString()
                : string.Format(
                    (_selectedContourCount == _contourItems.Count
                        ? CaeProjectLocalizationDictionary.ВыбранВсе
                        : CaeProjectLocalizationDictionary.ВыбореноКонтуров).GetLocalizedString(),
                _selectedContourCount);
        }
    }

    /// <summary>
    /// Признак доступности создания выбранной иерархии.
    /// </summary>
    public bool CanAccept
        => _selectedRootItem is not null && _selectedContourCount > 0 && _selectedTransformMatrix is not null;

    /// <summary>
    /// Признак выбранного верхнего элемента дерева.
    /// </summary>
    public bool HasRoot
        => _selectedRootItem is not null;

    /// <summary>
    /// Признак открытого выпадающего списка корня.
    /// </summary>
    public bool IsRootDropDownOpen
    {
        get => _isRootDropDownOpen;
        set
        {
            _isRootDropDownOpen = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Матрицы иерархии композита контуров.
    /// </summary>
    public IReadOnlyList<AreaHierarchyInsertAreaMatrix> TransformMatrices { get; private set; } =
        Array.Empty<AreaHierarchyInsertAreaMatrix>();

    /// <summary>
    /// Выбранная матрица иерархии композита контуров.
    /// </summary>
    public AreaHierarchyInsertAreaMatrix? SelectedTransformMatrix
    {
        get => _selectedTransformMatrix;
        set
        {
            _selectedTransformMatrix = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(CanAccept));
        }
    }

    /// <summary>
    /// Обновляет итоговый выбор контуров.
    /// </summary>
    public void UpdateSelection()
    {
        // IsChecked is nullable, so only explicit true counts; an indeterminate (null) state is
        // not counted as selected.
        _selectedContourCount = _contourItems.Count(item => item.IsChecked == true);
        OnPropertyChanged(nameof(SelectionText));
        OnPropertyChanged(nameof(CanAccept));
    }

    /// <summary>
    /// Asks storage to pick or create a matrix for the current root, then reloads the list so a
    /// newly added matrix appears.
    /// </summary>
    public void SelectMatrix()
    {
        if (_selectedRootItem is null)
            return;

        AreaHierarchyInsertAreaMatrix? matrix = _transformationStorage.SelectMatrix(_selectedRootItem.Node, _selectedRootItem.Text);
        TransformMatrices = _transformationStorage.GetMatrices(_selectedRootItem.Node);
        // If storage returns no matrix, the current choice is kept when it is still in the
        // reloaded list, otherwise the first one is taken, or none when the list is
        // empty.
        matrix ??= TransformMatrices.Contains(_selectedTransformMatrix) ? _selectedTransformMatrix : TransformMatrices.FirstOrDefault();
        // The list change is raised before the selection is set so the bound control already holds
        // the new item when it is selected.
        OnPropertyChanged(nameof(TransformMatrices));
        SelectedTransformMatrix = matrix;
    }

    /// <summary>
    /// Создает выбранную иерархию контуров.
    /// </summary>
    /// <returns>Результат выбора иерархии контуров.</returns>
    /// <exception cref="InvalidOperationException">Корневой элемент невыбран.</exception>
    public HierarchySelection CreateSelection()
    {
        if (_selectedRootItem is null)
            throw new InvalidOperationException("A hierarchy root must be selected.");

        AreaHierarchyInsertAreaMatrix transformMatrix = _selectedTransformMatrix
            ?? throw new InvalidOperationException("A transformation matrix must be selected.");

        // Checked contours are grouped by their owning node, so each node maps to a read-only
        // array of its own chosen contours; nodes with none checked are left out.
        Dictionary<AreaHierarchyNode, IReadOnlyList<Acad.Ifaces.Contours.ILocalCoordinateSystemContour>> selections = _contourItems
            .Where(item => item.IsChecked == true)
            .GroupBy(item => item.Node)
            .ToDictionary(
                group => group.Key,
                group => (IReadOnlyList<Acad.Ifaces.Contours.ILocalCoordinateSystemContour>)group
                    .Select(item => item.Contour)
                    .ToArray()
                    .AsReadOnly());

        return new HierarchySelection(_selectedRootItem.Node, selections, transformMatrix);
    }

    /// <summary>
    /// Выбирает корневой элемент и формирует пересоздаваемую копию его дерева.
    /// </summary>
    /// <param name="item">Выбранный верхний элемент или null, если выбор сброшен.</param>
    public void SelectRoot(HierarchyNodeSelectionItem? item)
    {
        // The drop-down is closed even when the same root is picked again, before the early
        // return.
        IsRootDropDownOpen = false;

        // Reselecting the current root is a no-op so the user's contour checks and matrix choice
        // are not reset.
        if (ReferenceEquals(item, _selectedRootItem))
            return;

        _selectedRootItem = item;
        // A fresh read-only copy of the tree is built so checkbox state from an earlier root never
        // carries over.
        SelectionRoot = _selectedRootItem is null
            ? null
            : new HierarchyNodeSelectionItem(_selectedRootItem.Node, includeContours: true);

        // The contour list must be taken from the new copy before checking its root, so the check
        // reaches the same items that are counted.
        _contourItems = SelectionRoot?.GetChildrenRecursively<HierarchyContourSelectionItem>() ?? [];
        if (SelectionRoot is not null)
            SelectionRoot.IsChecked = true;

        TransformMatrices = _selectedRootItem is null
            ? Array.Empty<AreaHierarchyInsertAreaMatrix>()
            : _transformationStorage.GetMatrices(_selectedRootItem.Node);
        OnPropertyChanged(nameof(TransformMatrices));

        // The matrix flagged LastUsed is preferred; otherwise the first one, or null when the root
        // has no saved matrices, which keeps CanAccept false.
        SelectedTransformMatrix = TransformMatrices.FirstOrDefault(matrix => matrix.LastUsed) ?? TransformMatrices.FirstOrDefault();
        // Recount after the default check so SelectionText and CanAccept reflect the new tree.
        UpdateSelection();

        OnPropertyChanged(nameof(SelectedRootItem));
        OnPropertyChanged(nameof(SelectionRoot));
        OnPropertyChanged(nameof(RootText));
        OnPropertyChanged(nameof(HasRoot));
    }

    public event PropertyChangedEventHandler? PropertyChanged;
    private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
