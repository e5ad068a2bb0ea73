namespace Prisarix.ASU.ProjectEditor.Location;

/// <summary>
/// Лист плана уровня для выборки.
/// </summary>
/// <param name="PaperId">Формат бумаги.</param>
/// <param name="Text">Текст листа.</param>
public sealed record PlanOption(int PaperId, string Text);
