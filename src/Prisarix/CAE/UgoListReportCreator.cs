/*
 * Named as UgoList's creator; each Create returns a fresh UgoList.
 */
using Prisarix.Studio.Solution;

namespace Prisarix.CAE;

public sealed class UgoListReportCreator : IObjectCreator
{
    #region Члены IObjectCreator

    public object Create()
    {
        return new UgoList();
    }
    #endregion
}
