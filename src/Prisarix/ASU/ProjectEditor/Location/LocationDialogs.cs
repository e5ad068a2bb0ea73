/*
 * Shows the location window's modal dialogs, each owned by the window from the base class's Owner
 * and bound to a question object set as its DataContext. The dialog edits that same question
 * instance, and the caller reads its answer only when ShowDialog returns true. AskLevel builds a
 * new-level question and ChoosePlan wraps the plan list. AskRoomImport shows a question the caller
 * has already prepared.
 */
using System;
using System.Collections.Immutable;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Prisarix.ASU.ProjectEditor.Localization;
using Prisarix.ASU.ProjectEditor.Shell;
using Prisarix.Data;
using Prisarix.ObjectLib.Spatial.Db;
using Prisarix.ObjectLib.Spatial.Model;
using Prisarix.Platform.Localization;

namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Модальные диалоги локационного окна.
/// </summary>
internal sealed class LocationDialogs : EditorDialogs, ILocationDialogs
{
    /// <summary>
    /// Конструктор класса.
    /// </summary>
    /// <param name="owner">Поставщик родительского окна</param>
    /// <param name="dataSource">Источник данных</param>
    public LocationDialogs(Func<Window> owner, IDataSource dataSource)
        : base(owner, dataSource)
    {
    }

    /// <inheritdoc />
    public LevelChoice? AskLevel(AsuProjectEditorLocalizationDictionary title, string name,
        double elevation, double height)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        var question = LevelQuestion.NewLevel(title, name, elevation, height);
        var dialog = new LevelDialog { Owner = Owner, DataContext = question };
        // ShowDialog returns bool?, so cancelling, closing or a null result all give null, and
        // Choice() is read only after a confirmed close.
        return dialog.ShowDialog() == true ? question.Choice() : null;
    }

    /// <inheritdoc />
    public int? ChoosePlan(ImmutableArray<(int PlanId, string Name)> plans)
    {
        var question = new PlanQuestion(plans);
        var dialog = new PlanChoiceDialog { Owner = Owner, DataContext = question };
        // Even after OK, Picked can be null, which also yields null. Otherwise the result is the
        // picked entry's PaperId.
        return dialog.ShowDialog() == true ? question.Picked?.PaperId : null;
    }

    /// <inheritdoc />
    public bool AskRoomImport(RoomImportQuestion question)
    {
        Guard.ThrowIf.Argument.IsNull(question);
        // Cancelling, closing and a null dialog result all count as false.
        return new RoomImportDialog { Owner = Owner, DataContext = question }.ShowDialog() == true;
    }
}
