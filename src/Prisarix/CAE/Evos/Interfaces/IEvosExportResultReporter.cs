/*
 * Reports export results for a publish context: success, success without changes, errors with a
 * boolean result, and fatal error messages.
 */
using Prisarix.CAE.Db.Evos.Interface;

namespace Prisarix.CAE.Evos.Interfaces;

internal interface IEvosExportResultReporter
{
    void ReportSuccess(IPublishContext publishContext);
    void ReportSuccessWithoutChanges(IPublishContext publishContext);
    bool TryReportErrors(IPublishContext publishContext);
    void ReportFatalError(string message);
}
