/*
 * Plain settings bag for user selection that holds a filter text and three flags.
 */
namespace Prisarix.Data;

public sealed class UserSelectOptions
{
    public string FilterText { get; set; }
    public bool CanSelectFiltredItem { get; set; }
    public bool InvertCheckBox { get; set; }
    public bool DefaultCheckBoxState { get; set; }
}
