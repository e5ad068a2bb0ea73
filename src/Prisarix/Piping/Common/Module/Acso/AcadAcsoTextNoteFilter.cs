/*
 * Rejects attribute notes and text elements and lets every other object through the net filter.
 */
namespace Prisarix.Piping.Common.Module.Acso
{
    using Acad;
    using Utils;

    [Component]
    public sealed class AcadAcsoTextNoteFilter : IAcadAcsoNetFilter
    {
        public bool IsValid(IAcadObject cadObject)
        {
            if (cadObject is AcadAttributeNote || cadObject is AcadTextElement)
            {
                return false;
            }

            return true;
        }
    }
}
