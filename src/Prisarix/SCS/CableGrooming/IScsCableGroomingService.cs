/*
 * Contract for showing the cable grooming wizard and loading its settings.
 */
namespace Prisarix.SCS.CableGrooming
{
    public interface IScsCableGroomingService
    {
        void ShowWizard();
        void LoadSettings(string projectPath, string fileName);
    }
}
