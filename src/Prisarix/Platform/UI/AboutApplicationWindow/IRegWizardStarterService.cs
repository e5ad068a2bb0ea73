/*
 * Starts the RegWizard program; the void call gives callers no outcome.
 */
namespace Prisarix.Platform.UI.AboutApplicationWindow;

public interface IRegWizardStarterService
{
  void StartRegWizard();
}
