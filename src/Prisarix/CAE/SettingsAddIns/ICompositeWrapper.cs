/*
 * Adds a child with no arguments and removes a given IItem child.
 */
using Prisarix.Studio.Tree;

namespace Prisarix.CAE.SettingsAddIns
{
	internal interface ICompositeWrapper
	{
		void AddChild();

		void RemoveChild(IItem child);
	}
}
