/*
 * Property page button action that opens the modal id picker and, only when it returns an int,
 * writes it back and runs any sync strategy.
 */
using Prisarix.Reflection;

namespace Prisarix.Data.UI;

public sealed class DbIdEditorButtonHandler : SyncPropPageButtonHandler
{
    public override void Do()
    {
        var editor = new DbIdEditorModal();
        var obj = ObjDesc.GetPropertyOwner(PropDesc);
        var value = editor.EditValue(ObjDesc, PropDesc, PropDesc.GetValue(obj));
        if(value is not int)
            return;
        PropDesc.SetValue(obj,value);
        SyncStrategy?.Run(obj);
    }
}
