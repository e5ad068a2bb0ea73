using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Prisarix.ASU.Core.ProjectModel;
using Prisarix.ASU.Core.ProjectModel.Tables;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Platform.Localization;
using Prisarix.Platform.UI.Commands;
using Prisarix.Studio.Tree;
using Prisarix.ObjectLib.ASU.Db.Project;

namespace Prisarix.ASU.ProjectEditor.Systems;

/// <summary>
/// Выбор части проекта, которую показывает дерево: один документ со
/// своими вложениями или весь проект.
/// </summary>
public sealed class PartFilter : INotifyPropertyChanged
{
    #region Поля
    private readonly AsuProjectModel _model;
    private readonly IEditorSelection _selection;

    /// <summary>
    /// Id документа выбранной части; <see langword="null"/> — весь проект.
    /// </summary>
    private int? _partId;
    #endregion

    #region Свойства
    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Части проекта для списка выбора, «Весь проект» первой.
    /// </summary>
    public ImmutableArray<ProjectPart> Parts { get; private set; }
        = ImmutableArray<ProjectPart>.Empty;

    /// <summary>
    /// Выбранная сейчас часть.
    /// </summary>
    public ProjectPart Part => Parts.First(part => part.IsCurrent);

    /// <summary>
    /// Показывает часть проекта, переданную параметром команды.
    /// </summary>
    public ICommand ShowPartCommand { get; }
    #endregion

    #region Конструктор
    internal PartFilter(AsuProjectModel model, IEditorSelection selection)
    {
        Guard.ThrowIf.Argument.IsNull(model);
        Guard.ThrowIf.Argument.IsNull(selection);

        _model = model;
        _selection = selection;

        ShowPartCommand = new RelayCommand(
            part =>
            {
                if (part is ProjectPart projectPart)
                {
                    ShowPart(projectPart.Element);
                }
            },
            part => part is ProjectPart);
    }
    #endregion

    #region Методы
    /// <summary>
    /// Выбор части проекта и пересборка дерева с сохранением выбранных
    /// строк.
    /// </summary>
    /// <param name="element">
    /// Документ части; <c>null</c> — весь проект.
    /// </param>
    public void ShowPart(DbAsuSystemElement? element)
    {
        // Choosing the part already shown does nothing, so the tree is not rebuilt and the
        // selection is not disturbed; a null element matches the whole project.
        if (element?.DbId == _partId)
        {
            return;
        }

        var keep = ImmutableArray.CreateBuilder<TreeRowKey>();

        // Rows are kept only when something is selected; the rows above the first selected row are
        // kept too, so the selection can be reached again in the rebuilt tree.
        if (_selection.SelectedRows is [{ } target, ..])
        {
            keep.AddRange(_selection.SelectedRows.Select(row => row.Key));
            keep.AddRange(_selection.RowsAbove(target));

            // The chosen document's own row is kept as well, so the tree still shows where the
            // part starts.
            if (element is not null)
            {
                keep.Add(element.Key());
            }
        }

        // Set before ShowTrees, which may read the new part while rebuilding.
        _partId = element?.DbId;

        _selection.ShowTrees(keep.ToImmutable());
    }

    /// <summary>
    /// Перечитывает части проекта и возвращает документ выбранной части.
    /// </summary>
    internal DbAsuSystemElement? Read()
    {
        // If the remembered document is gone, no part matches and the whole project is marked
        // current; the id is then reset to null from Part.
        Parts = ProjectPart.AllOf(_model, _partId);

        var element = Part.Element;
        _partId = element?.DbId;

        // Part is raised after Parts, since Part is looked up in the new list.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Parts)));
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Part)));

        return element;
    }

    /// <summary>
    /// Выбирает весь проект; <c>false</c>, если он уже выбран.
    /// </summary>
    internal bool ShowWhole()
    {
        // Returns false when the whole project is already shown, so the caller can skip a rebuild.
        if (_partId is null)
        {
            return false;
        }

        _partId = null;
        return true;
    }

    /// <summary>
    /// Выбирает часть, в документе которой лежит строка; <c>false</c>, если
    /// у строки нет документа.
    /// </summary>
    internal bool Bring(IItem row)
    {
        Guard.ThrowIf.Argument.IsNull(row);

        // Rows outside any document leave the current part as it is.
        if (row is not IElementRow { Container: { } container })
        {
            return false;
        }

        _partId = container.DbId;
        return true;
    }
    #endregion
}
