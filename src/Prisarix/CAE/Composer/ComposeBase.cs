/*
 * Base for compose devices. By default add and replace do nothing, delete reports false, and up or
 * down reorders the object among its parent's children. Support is decided by applying the
 * abstract root check to the object's main node owner, and derived composers override the
 * operations they handle.
 */
using Prisarix.Acad;

namespace Prisarix.CAE.Composer;

public abstract class ComposeBase : IComposeDevice
{
    protected abstract bool IsSupportingRootObject(IAcadObject obj);

    public virtual void AddDevice(IAcadObject obj)
    {
    }

    public virtual bool DeleteDevice(IAcadObject obj)
    {
        return false;
    }

    public virtual void ReplaceItem(IAcadObject obj)
    {
    }

    public virtual bool IsSupportingObject(IAcadObject obj)
    {
        // Support is judged on MainAcadNodeOwner, not on the object itself, so any object owned by
        // a supported root also counts.
        return IsSupportingRootObject(obj.MainAcadNodeOwner);
    }

    public virtual void UpItem(IAcadObject obj)
    {
        MoveItemUp(obj);
    }

    public static void MoveItemUp(IAcadObject obj)
    {
        obj.ParentObject?.UpChild(obj);
    }

    public virtual void DownItem(IAcadObject obj)
    {
        MoveItemDown(obj);
    }

    public static void MoveItemDown(IAcadObject obj)
    {
        obj.ParentObject?.DownChild(obj);
    }

    protected void RenumberStructureElements(IAcadObject obj)
    {
        if (obj is not IComposeRenumberDevice renumObj)
        {
            return;
        }

        renumObj.RenumberStructureElements();
        // The object is saved only after renumbering. Objects that do not implement
        // IComposeRenumberDevice are neither renumbered nor saved.
        obj.Save();
    }
}
