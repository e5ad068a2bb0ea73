/*
 * Moves data from one Acad object to another without duplicating it. Both copy flags are on, and
 * CloneObject and CloneDataObject return the source instance, so child objects, lists and data
 * objects end up shared with the destination, and references take the source ids.
 */
namespace Prisarix.Acad
{
    public sealed class MoveFieldsToAcadObject : CloneAcadDataService
    {
        public static void Do(IAcadObject srcObj, IAcadObject dstObj)
        {
            var service = new MoveFieldsToAcadObject {DoReferenceFieldsCopy = true, DoChildFieldsCopy = true};
            service.DoCopy(srcObj, dstObj);
        }

        private void DoCopy(IAcadObject srcObj, IAcadObject dstObj)
        {
            CloneData(((INetObject)dstObj).Net, srcObj, dstObj);
        }

        protected override object CloneObject(IAcadNet destNet, object src)
        {
            return src;
        }

        protected override object CloneDataObject(IAcadNet destNet, object src)
        {
            return src;
        }
    }
}
