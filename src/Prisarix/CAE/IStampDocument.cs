/*
 * Document fields shown on a stamp, plus a factory that creates report stamp data for a given
 * project.
 */
using Prisarix.CAE.Project;

namespace Prisarix.CAE
{
    public interface IStampDocument
    {
        string DocumentLabel { get; }
        string DocumentNumber { get;}
        string DocumentCode { get; }
        string PageNumber { get; }
        string SheetNumber { get; }
        string DocumentTitle { get; }

        IReportStampData CreateStampData(ICaeProject project);

    }
}
