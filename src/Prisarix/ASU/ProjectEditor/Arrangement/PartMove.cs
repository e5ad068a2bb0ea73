namespace Prisarix.ASU.ProjectEditor.Arrangement;

/// <summary>
/// Перемещение элемента: новое положение его левого и нижнего края.
/// </summary>
public readonly record struct PartMove(ArrangedPartView Part, double Left, double Bottom);
