/*
 * A check exposes the errors it found as a list, along with a settable error count.
 */
using System.Collections.Generic;
using Prisarix.Studio.Tree;

namespace Prisarix.CAE
{
    public interface ICheck : IItemCompositeSingleImage
    {
        List<CaeCheckErrorObj> ErrorList { get; }
        int ErrorCount { get; set; }
    }
}
