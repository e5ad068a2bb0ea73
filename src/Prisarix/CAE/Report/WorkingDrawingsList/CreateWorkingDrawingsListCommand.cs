/*
 * Declares the working drawings list creation command, whose behaviour all comes from the generic
 * list command typed to that document.
 */
using Prisarix.Acad;
using Prisarix.CAE.Report._Common;
using static Prisarix.OS;

using CaeProject = Prisarix.CAE.Project.CaeProject;

namespace Prisarix.CAE.Report.WorkingDrawingsList;

/// <summary>
/// Only binds CreateBaseListCommand to CAE.WorkingDrawingsList and passes on its dependencies.
/// </summary>
public sealed class CreateWorkingDrawingsListCommand : CreateBaseListCommand<CAE.WorkingDrawingsList>
{
    /// <summary>
    /// Nothing is checked or stored here, and all four arguments go to the base constructor
    /// unchanged.
    /// </summary>
    public CreateWorkingDrawingsListCommand(
        ICaeApplication caeApplication,
        Platform.PlatformIfaces.IMessageBox messageBoxOutput,
        IAcadReportService acadReportService,
        IDocReportSettingsService docReportSettings)
        : base(caeApplication, messageBoxOutput, acadReportService, docReportSettings)
    {
    }
}
