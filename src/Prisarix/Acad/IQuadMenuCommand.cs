/*
 * Nameable quad menu command. It checks whether it supports a read-only collection of selected
 * objects and invokes on them. It reports a label and whether several objects are allowed.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad.CadContextMenu;

namespace Prisarix.Acad;

public interface IQuadMenuCommand : INameable
{
    bool Support(ReadOnlyCollection<IAcadObject> objects);
    void Invoke(ReadOnlyCollection<IAcadObject> objects);
    string Label { get; }
    bool SupportMultipleObjects { get; }
}
