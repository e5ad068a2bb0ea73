/*
 * Declares two pairs of lifecycle calls for a component: initialize and deinitialize, activate and
 * deactivate.
 */
namespace Prisarix.ModuleBase;


public interface ICwComponent
{

	void Initialize();

	void Deinitialize();

	void Activate();

	void Deactivate();
}
