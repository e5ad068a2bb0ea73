/*
 * Command that rebuilds the embedded parts report. It collects rows from the current project,
 * builds a document from them using the stored pattern and the document type name, stores that
 * document on the report object and then raises the change notification.
 */
using Prisarix.CAE;
using Prisarix.CAE.Report._Common;
using Prisarix.Common.Guard;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Studio.DocCore;

namespace Prisarix.ASU.AddIn.Reports.EmbeddedParts;

public sealed class AsuEmbeddedPartsUpdateCmd : DocReportCommand<AsuEmbeddedPartsReport>
{
    private readonly IProjectEmbeddedParts _embeddedParts;
    public AsuEmbeddedPartsUpdateCmd(ICaeApplication caeApplication,
                                     IMessageBox messageBoxOutput,
                                     IDocReportSettingsService docReportSettings,
                                     IProjectEmbeddedParts embeddedParts)
        : base(caeApplication, messageBoxOutput, docReportSettings)
    {
        Guard.ThrowIf.Argument.IsNull(caeApplication, nameof(caeApplication));
        Guard.ThrowIf.Argument.IsNull(messageBoxOutput, nameof(messageBoxOutput));
        Guard.ThrowIf.Argument.IsNull(docReportSettings, nameof(docReportSettings));
        Guard.ThrowIf.Argument.IsNull(embeddedParts, nameof(embeddedParts));
        _embeddedParts = embeddedParts;
    }
    public override void DoImpl()
    {
        // A missing pattern is passed as an empty string, so the build still runs.
        DocumentObject.Report = new DocBuilder().BuildDocument(_embeddedParts.Collect(), GetPattern() ?? string.Empty, DocumentTypeName);
        // This is raised only after the new report is assigned, so change handlers see the rebuilt
        // content.
        DocumentObject.OnChange();
    }
}
