/*
 * Installs the four ASU report kinds in one call: specification, signal list, embedded parts and
 * cable journals. Each sub-installer is injected and null-checked in the constructor. Install then
 * runs them one after another in that fixed order, so an exception from one stops those after it.
 */
using Prisarix.ASU.AddIn.Reports.CableJournals;
using Prisarix.ASU.AddIn.Reports.EmbeddedParts;
using Prisarix.ASU.AddIn.Reports.Specification;
using Prisarix.ASU.AddIn.Reports.SignalList;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Reports;

[Component]
public sealed class AsuReportsInstaller : IAsuReportsInstaller
{
    private readonly IAsuSpecificationInstaller _specification;
    private readonly IAsuSignalListInstaller _signalList;
    private readonly IAsuEmbeddedPartsInstaller _embeddedParts;
    private readonly IAsuCableJournalInstaller _cableJournals;

    public AsuReportsInstaller(IAsuSpecificationInstaller specification, IAsuSignalListInstaller signalList, IAsuEmbeddedPartsInstaller embeddedParts, IAsuCableJournalInstaller cableJournals)
    {
        Guard.ThrowIf.Argument.IsNull(specification);
        Guard.ThrowIf.Argument.IsNull(signalList);
        Guard.ThrowIf.Argument.IsNull(embeddedParts);
        Guard.ThrowIf.Argument.IsNull(cableJournals);
        _specification = specification;
        _signalList = signalList;
        _embeddedParts = embeddedParts;
        _cableJournals = cableJournals;
    }

    public void Install()
    {
        _specification.Install();
        _signalList.Install();
        _embeddedParts.Install();
        _cableJournals.Install();
    }
}
