/*
 * Copies an Acad object like CopyAcadObject but leaves data-child properties untouched, since
 * DoChildFieldsCopy is false, while child objects are still cloned by CopyChildren. The remembered
 * source is never set here, so SkipSource returns false.
 */
namespace Prisarix.Acad
{
    public sealed class CopyAcadObjectWithoutChildren: CopyAcadObject
    {
        private CopyAcadObjectWithoutChildren(
            int paperId)
           : base(paperId)
        {
        }

        public static new void Do(IAcadObject srcObj, IAcadObject dstObj, bool copyOwnerData = true)
        {
            if (dstObj == null)
            {
                return;
            }

            var service = new CopyAcadObjectWithoutChildren(dstObj.AcId.paperId)
            {
                DoReferenceFieldsCopy = false,
                DoChildFieldsCopy = false
            };
            service.DoCopy(srcObj, dstObj);
        }
    }
}
