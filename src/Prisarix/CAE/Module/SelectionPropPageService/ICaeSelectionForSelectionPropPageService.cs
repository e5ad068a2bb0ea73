namespace Prisarix.CAE.Module.SelectionPropPageService;

/// <summary>
/// Marks a selection item (a tree item) that the selection property page lists under its root,
/// in the order the items are registered.
/// </summary>
public interface ICaeSelectionForSelectionPropPageService
{
}
