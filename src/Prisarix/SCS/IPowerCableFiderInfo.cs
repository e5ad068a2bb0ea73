/*
 * Read-only fider group number and board label of a power cable.
 */
using Prisarix.CAE.Model;

namespace Prisarix.SCS
{
	public interface IPowerCableFiderInfo
	{
		string FiderGroupNumber { get; }

		string BoardLabel { get; }
	}
}
