/*
 * Drives group building for a selected device id and can reset the wizard.
 */
namespace Prisarix.Electrica;

using Prisarix.Acad;

public interface IGroupBuilderWizard
{
    GlobalId SelectedDeviceId
    {
        get;
        set;
    }

    void GroupBuildCommand();

    void ResetWizard();
}
