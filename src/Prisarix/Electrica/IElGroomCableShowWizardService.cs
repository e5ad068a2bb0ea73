/*
 * Declares showing the wizard, either in general or for one trace segment.
 */
using Prisarix.SCS;

namespace Prisarix.Electrica;

public interface IElGroomCableShowWizardService
{
    void ShowWizardForm(IScsWireTraceSegment trace);

    void ShowWizard();
}
