/*
 * Contract for removing old boxes.
 */
#nullable enable
namespace Prisarix.OPS;

public interface IOpsOldBoxRemoverService
{
	void RemoveOldBoxes();
}
