/*
 * Report serializer that passes its type argument T to the DocReportSerializer base as a Type.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report;

namespace Prisarix.SCS.Reports
{
  public class CabelDictSerializer<T> : DocReportSerializer where T : class
  {
    public CabelDictSerializer()
      : base(typeof(T))
    {
    }
  }
}
