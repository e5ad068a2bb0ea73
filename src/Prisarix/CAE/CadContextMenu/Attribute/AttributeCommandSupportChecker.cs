/*
 * Allows the add-attribute command only when the selection holds exactly one object that is an
 * IAcadNode of type RoomContour; the guard rejects a null collection.
 */
using System.Collections.ObjectModel;
using Prisarix.Acad;

namespace Prisarix.CAE.CadContextMenu.Attribute;

public sealed class AttributeCommandSupportChecker
{
    public bool Support(ReadOnlyCollection<IAcadObject> objects)
    {
        Guard.ThrowIf.Argument.IsNull(objects);
        if (objects.Count != 1)
            return false;
        
        var node = objects[0] as IAcadNode;
        return node != null && node.WiseObjectType == WiseObjectType.RoomContour;
    }
}
