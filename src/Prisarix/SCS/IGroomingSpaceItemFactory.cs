/*
 * Builds a list of grooming space items for a canal and a number.
 */
using System.Collections.Generic;

namespace Prisarix.SCS
{
	public interface IGroomingSpaceItemFactory
	{
		List<GroomingSpaceItem> CreateSpaceItems(IScsCanal canal, int number);
	}
}
