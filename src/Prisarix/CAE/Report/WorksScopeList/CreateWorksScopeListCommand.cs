/*
 * Specializes CreateBaseListCommand for WorksScopeList; the constructor only forwards its
 * dependencies, so all creation behavior lives in the base class.
 */
using Prisarix.Acad;
using Prisarix.CAE.Report._Common;
using static Prisarix.OS;

using CaeProject = Prisarix.CAE.Project.CaeProject;

namespace Prisarix.CAE.Report.WorksScopeList;

public sealed class CreateWorksScopeListCommand : CreateBaseListCommand<WorksScopeList>
{
    public CreateWorksScopeListCommand(
        ICaeApplication caeApplication,
        Platform.PlatformIfaces.IMessageBox messageBoxOutput,
        IAcadReportService acadReportService,
        IDocReportSettingsService docReportSettings)
        : base(caeApplication, messageBoxOutput, acadReportService, docReportSettings)
    {
    }
}
