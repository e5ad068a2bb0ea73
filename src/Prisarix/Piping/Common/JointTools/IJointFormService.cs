/*
 * Shows a form and processes a given joint model.
 */
namespace Prisarix.Piping.Common.JointTools
{
    public interface IJointFormService
    {
        void ShowForm();

        void ProcessModel(IJointModel jointModel);
    }
}
