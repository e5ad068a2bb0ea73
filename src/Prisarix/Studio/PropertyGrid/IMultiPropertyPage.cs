/*
 * A page that selects and expands a tree item, hides, and keeps a reopen flag.
 */
namespace Prisarix.Studio.PropertyGrid;

using System.Windows.Forms;

public interface IMultiPropertyPage
{
    bool ReOpenWindow { get; set; }

    void SelectAndExpandItem(Tree.IItem item);
    void Hide();
}
