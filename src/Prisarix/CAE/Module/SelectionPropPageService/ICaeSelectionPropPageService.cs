/*
 * Shows a wizard and tells whether hidden objects are shown.
 */
namespace Prisarix.CAE.Module.SelectionPropPageService;

public interface ICaeSelectionPropPageService
{
	bool ShowHiddenObjects { get; }

	void ShowWizard();
}
