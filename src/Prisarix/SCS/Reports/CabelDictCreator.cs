/*
 * Report creator that passes its type argument T to the DocReportCreator base as a Type.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report;

namespace Prisarix.SCS.Reports
{
  public class CabelDictCreator<T> : DocReportCreator where T : class
  {
    public CabelDictCreator()
      : base(typeof(T))
    {
    }
  }
}
