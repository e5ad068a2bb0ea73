/*
 * Exposes a GroomingItem through the read-only StructItem property.
 */
using Prisarix.ObjectLib.WireCommon.Canals.Grooming.Model;

namespace Prisarix.SCS
{
	public interface IGroomingItemProvider
	{
		GroomingItem StructItem { get; }
	}
}
