using Prisarix.ASU.Core.ProjectModel.Arrangements;

namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Изменяемая установка сборки вместе с диалогами окружения, передаваемая в свойства элементов.
/// </summary>
public sealed record PartEditing(
    ProjectArrangements Arrangements,
    IArrangementDialogs Dialogs);
