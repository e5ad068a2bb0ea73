/*
 * Declares a wizard entry point and an int-returning comparison of two category strings.
 */
namespace Prisarix.Kit.CategoryOrderService
{
	public interface ICategoryOrderService
	{
		void ShowWizard();

		int CompareCategories(string categ1, string categ2);
	}
}
