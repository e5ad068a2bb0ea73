using System;
using System.Collections.Immutable;
using Guard;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Roles;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Studio.Tree;
using static Prisarix.ASU.ProjectEditor.Localization.AsuProjectEditorLocalizationDictionary;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Команды редактора для модуля компоновки: показать/свернуть компоновку.
/// </summary>
public sealed class ArrangementCommands : ICommandSet
{
    /// <summary>Создает команды по признаку и действию показа компоновки.</summary>
    internal ArrangementCommands(Func<bool> isShown, Action<bool> show)
    {
        ThrowIf.Argument.IsNull(isShown);
        ThrowIf.Argument.IsNull(show);
        (_isShown, _show) = (isShown, show);
        // The menu entry is offered only for exactly one selected row that is a cabinet with a
        // non-null Cabinet, and only while the layout is collapsed, so it never appears when the
        // layout is already shown.
        _showArrangement = new(new("_showArrangement", ОткрытьКомпоновку, ArrangementImages.Arrangement),
                               CommandGroup.View,
                               rows => rows.Length == 1
                                    && rows[0] is ICabinetRow { Cabinet: not null }
                                    && !_isShown(),
                               ShowArrangement);
        // The toolbar toggle reads and writes the same delegates as the menu entry, so both always
        // agree on whether the layout is shown.
        Toggle = new(new BarLabel(Компоновка, ПоказатьКомпоновкуШкафа, "ArrangementIcon"), isShown, show);
        // The separator comes first so the toggle sits apart from the buttons placed before it on
        // the toolbar.
        Bar = ImmutableArray.Create<object>(new BarSeparator(), Toggle);
    }

    /// <summary>Состав строки меню для набора документов, по всем его узлам.</summary>
    public ImmutableArray<MenuEntry> MenuOf(ImmutableArray<IItem> rows)
        => EditorCommand.EntriesFor(rows, new[] { _showArrangement });

    /// <summary>Состав кнопок на панели инструментов.</summary>
    public ImmutableArray<object> Bar { get; }

    /// <summary>Кнопка, которая показывает или сворачивает компоновку.</summary>
    public CommandToggle Toggle { get; }

    /// <summary>Команда View, которая открывает компоновку выбранного шкафа, если она свернута.</summary>
    private readonly EditorCommand _showArrangement;

    private readonly Func<bool> _isShown;

    private readonly Action<bool> _show;

    /// <summary>
    /// Passes true to the show delegate; collapsing is left to the toggle.
    /// </summary>
    public void ShowArrangement() => _show(true);
}
