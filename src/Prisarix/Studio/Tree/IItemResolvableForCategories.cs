using System;
using System.Collections.Generic;

namespace Prisarix.Studio.Tree
{
	/// <summary>
	/// An element that chooses the extra images of the category folder it sits in: the tree asks
	/// the first such element of a folder to resolve the images from all of them.
	/// </summary>
	public interface IItemResolvableForCategories : IItem
	{
		/// <summary>
		/// Images of the folder that holds <paramref name="children"/>; null when the folder shows
		/// none.
		/// </summary>
		/// <param name="children">The elements of the folder that take part in the choice.</param>
		IEnumerable<Enum> ResolveImageForCategory(IEnumerable<IItemResolvableForCategories> children);
	}
}
