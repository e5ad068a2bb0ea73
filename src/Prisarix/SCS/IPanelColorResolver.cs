/*
 * Maps an object of any type to a colour.
 */
using Prisarix.Utils;

namespace Prisarix.SCS
{
	public interface IPanelColorResolver
	{
		CwColor GetColor(object obj);
	}
}
