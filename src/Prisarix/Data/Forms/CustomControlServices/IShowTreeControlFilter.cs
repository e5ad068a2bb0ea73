/*
 * Declares a single yes-or-no check on any object, for filtering what a tree control shows.
 */
namespace Prisarix.Data.Forms.CustomControlServices;

public interface IShowTreeControlFilter
{
	bool IsShow(object obj);
}
